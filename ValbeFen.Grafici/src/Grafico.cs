/*
 * Abstract base for chart renderers that draw an exam's data into a chart bitmap and a separate
 * legend bitmap. The static factory builds a concrete subclass from a chart code string. ZoomTo
 * fits the reference size to a window and zoom factor, recomputes the scale ratios and fonts, and
 * then calls the subclass Paint. The x, y, p and r helpers scale reference coordinates by those
 * ratios, so ZoomTo must run before anything that uses them. Two cursors work on the same scaled
 * space: a vertical one maps an x pixel to a weighing index, and a horizontal one maps a y pixel
 * to a value measured from up to three baselines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ValbeFen.Entita;

namespace ValbeFen.Grafici
{
    public abstract class Grafico
    {
        #region F U N Z I O N A L I T À    S H A R E D    S T A T I C H E

        public int DefaultFormWidth = 924;
        public int DefaultFormHeight = 713;
        public double DeltaValue = 1.0;

        public bool OverrideDefaultFormSize;

        /// <summary>
        /// Static, so whichever instance last called SetupColors or SetupGrey decides this flag for
        /// every instance, including which legend background GetSfondoLegenda loads.
        /// </summary>
        protected static bool IsGrayscale;

        /// <summary>
        /// Static background shared by all charts and set only through SetBackColor, which keeps
        /// the pen and the colour in step.
        /// </summary>
        protected static Pen BackPen;
        protected static Color BackColor;

        /// <summary>
        /// Legend width in pixels; the constructor pairs it with the reference height to build the
        /// default legend size.
        /// </summary>
        private const int _WLegenda = 90;

        /// <summary>
        ///     Imposta il colore di sfondo.
        /// </summary>
        /// <param name="backColor">Il colore richiesto.</param>
        public static void SetBackColor(Color backColor)
        {
            BackColor = backColor;
            BackPen = new Pen(BackColor);
        }

        #endregion

        #region D E C L A R A T I O N S

        // Parametri che identificano l'oggetto.
        protected Paziente _IstanzaPaziente;
        protected Esame _IstanzaEsame;
        protected List<Esame> _IstanzaEsami;
        /// <summary>
        /// Factor from data values to reference y units: GetYFromValue multiplies by it and
        /// GetIndexValue divides by it.
        /// </summary>
        protected double ScalaValue = 1.0;
        /// <summary>
        /// Starts at positive infinity, so IsRedCursoreValue stays false until SetRedCursoreValue
        /// supplies a finite limit.
        /// </summary>
        protected double RedLimitValue = Double.PositiveInfinity;

        // Le dimensioni saranno proporzionate a questa dimensione.
        protected Size _DimensionePredefinita;

        // Per inserire una spessore diverso nelle linee del grafico.
        protected float _DimensionePennello = 1;

        // Superfici di disegno del grafico e della legenda.
        protected Graphics g;
        /// <summary>
        /// Surface for the legend bitmap; the ImmagineLegenda setter disposes it together with the
        /// old bitmap, so it has to be created again for a new legend.
        /// </summary>
        protected Graphics gl;

        // Se il grafico è reso in Bitmap bastano le dimensioni memorizzate.
        protected Size _Dimensione;

        // Le dimensioni della legenda.
        protected Size _DimensioneLegenda;

        // Attivazione dei cursori
        protected bool _AttivaCursoreOrizzontale;
        protected bool _AttivaCursoreOrizzontale1;
        protected bool _AttivaCursoreOrizzontale2;
        protected bool _AttivaCursoreOrizzontale3;
        protected bool _AttivaTextBoxPerCursoreOrizzontale;

        // Attivazione dello zoom.
        protected bool _DisattivaZoom;

        // Attivazione della dimensione fissa
        protected bool _IsFixedSize;
        protected int _FixedX = 0;
        protected int _FixedY = 0;

        // Attivazione della legenda.
        protected bool _DisattivaLegenda;

        /// <summary>
        /// Reference x where the plot area starts; the cursor code uses x(GraficoEndX) as the span
        /// of the plot measured from this start, not as an end coordinate.
        /// </summary>
        protected int GraficoStartX = 71;
        protected int GraficoEndX = 700;

        public static Bitmap LogoLizard;

        #endregion

        #region A T T R I B U T I

        // Proprietà
        public Bitmap ImmagineGrafico { get => _ImmagineGrafico; set => _ImmagineGrafico = value; }
        public Bitmap ImmagineLegenda
        {
            get => _ImmagineLegenda;
            set
            {
                // Only when a legend already exists are the old bitmap and its drawing surface
                // disposed before the new bitmap is stored; if there was no previous bitmap, gl is
                // left as it is.
                if (_ImmagineLegenda != null)
                {
                    _ImmagineLegenda.Dispose();
                    _ImmagineLegenda = null;

                    if (gl != null)
                    {
                        gl.Dispose();
                        gl = null;
                    }
                }
                _ImmagineLegenda = value;
            }
        }
        public Paziente IstanzaPaziente { get => _IstanzaPaziente; set => _IstanzaPaziente = value; }
        public Esame IstanzaEsame { get => _IstanzaEsame; set => _IstanzaEsame = value; }
        public List<Esame> IstanzaEsami { get => _IstanzaEsami; set => _IstanzaEsami = value; }
        public Size Dimensione { get => _Dimensione; set => _Dimensione = value; }
        public Size DimensionePredefinita { get => _DimensionePredefinita; set => _DimensionePredefinita = value; }
        public Size DimensioneLegenda { get => _DimensioneLegenda; set => _DimensioneLegenda = value; }
        public float DimensionePennello { get => _DimensionePennello; set => _DimensionePennello = value; }

        public bool AttivaCursoreOrizzontale
        {
            get => _AttivaCursoreOrizzontale;
            set => _AttivaCursoreOrizzontale = value;
        }

        public bool AttivaCursoreOrizzontale1 { get => _AttivaCursoreOrizzontale1; set => _AttivaCursoreOrizzontale1 = value; }
        public bool AttivaCursoreOrizzontale2 { get => _AttivaCursoreOrizzontale2; set => _AttivaCursoreOrizzontale2 = value; }
        public bool AttivaCursoreOrizzontale3 { get => _AttivaCursoreOrizzontale3; set => _AttivaCursoreOrizzontale3 = value; }

        public bool AttivaTextBoxPerCursoreOrizzontale
        {
            get => _AttivaTextBoxPerCursoreOrizzontale;
            set => _AttivaTextBoxPerCursoreOrizzontale = value;
        }

        public bool DisattivaZoom
        {
            get => _DisattivaZoom;
            set => _DisattivaZoom = value;
        }

        public bool IsFixedSize { get => _IsFixedSize; set => _IsFixedSize = value; }
        public int FixedX { get => _FixedX; set => _FixedX = value; }
        public int FixedY { get => _FixedY; set => _FixedY = value; }

        public bool DisattivaLegenda
        {
            get => _DisattivaLegenda;
            set => _DisattivaLegenda = value;
        }
        /// <summary>
        /// Pixel positions of the cursors, filled in by SetStampaCursore and SetStampaCursoreY and
        /// read back by the caller for drawing.
        /// </summary>
        public int XCursore { get => _XCursore; set => _XCursore = value; }
        public int YCursorea { get => _YCursorea; set => _YCursorea = value; }
        public int YCursoreb { get => _YCursoreb; set => _YCursoreb = value; }
        public int YCursorec { get => _YCursorec; set => _YCursorec = value; }

        #endregion

        #region P E N N E L L I
        protected Pen Black;
        protected Pen bianco;
        protected Pen nero;
        protected Pen neroDoppio;
        public Pen penCursore;
        protected Pen grigioC;
        protected Pen rosso;
        protected Pen viola;
        protected Pen giallo;
        protected Pen celeste;
        protected Pen verde;
        protected Pen blu;
        protected Font font;
        protected Font fontsmall;
        protected Font fontsmall8;
        protected Font fontbold;
        protected Font fontDin;
        protected Font fontDinBold;
        protected Font fontDinMedium;
        protected Font fontDinSmall;

        protected Pen bluX;
        protected Pen verdeY;


        #endregion

        #region V A R I A B I L I   I N T E R N E
        // Rapporti per il Zoom sul grafico.
        protected float ratio_w;
        protected float ratio_h;
        /// <summary>
        /// Reference aspect ratio (width / height) set in the constructor; ZoomTo and
        /// ZoomToRectangle keep every size at this ratio.
        /// </summary>
        protected float ratio_wh;
        protected float ZoomFactorAttuale;

        //Immagini Bitmap
        protected Bitmap _ImmagineGrafico;
        protected Bitmap _ImmagineLegenda;

        protected int CurX, CurY;
        protected int fontDinSize;

        // Grafici di tipo Circonferenziale
        protected int CurPesata, OldPesata, MaxPesata;
        int _XCursore;

        // Grafici di tipo lineare
        protected double CurValue, OldValue, MaxValue, MinValue;
        int _YCursorea;
        int _YCursoreb;
        int _YCursorec;
        /// <summary>
        /// Baselines in reference y of up to three plotted series; a value of 0 or less turns that
        /// series off in SetStampaCursoreY.
        /// </summary>
        protected int GraficoCenterYa;
        protected int GraficoCenterYb;
        protected int GraficoCenterYc;

        #endregion

        #region M E T O D I  A B S T R A C T

        /// <summary>
        /// Draws the chart at the current size; every public caller catches its exceptions and
        /// falls back to the last stored bitmap.
        /// </summary>
        protected abstract Bitmap Paint();

        protected abstract Bitmap PaintLegenda();

        public abstract bool AggiungiEsame(Esame e);

        public abstract bool IsAggiungiEsameAbilitato();

        #endregion

        #region C O S T R U T T O R E

        /// <summary>
        /// The exam must be non-null and have a weighing list, since MaxPesata comes from its count
        /// minus one; with 10 weighings MaxPesata is 9. The aspect ratio is taken from the
        /// reference size, so a 924 x 713 size gives about 1.296, and a zero height gives infinity.
        /// SetupColors runs last because it reads the pen width stored above. fontDinMedium is only
        /// created by ZoomTo.
        /// </summary>
        public Grafico(Paziente p, Esame e, Size dp, float dpen)
        {
            _IstanzaPaziente = p;
            _IstanzaEsame = e;
            _DimensionePredefinita = dp;
            _DimensionePennello = dpen;
            _DimensioneLegenda = new Size(_WLegenda, _DimensionePredefinita.Height);
            _IstanzaEsami = new List<Esame>();
            _IstanzaEsami.Add(e);
            MaxPesata = _IstanzaEsame.ListaPesate.Count - 1;
            ratio_wh = (float)dp.Width / (float)dp.Height;
            font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
            fontsmall = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            fontsmall8 = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
            fontbold = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
            fontDin = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            fontDinBold = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            fontDinSmall = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
            fontDinSize = di(fontDin.Size);
            bianco = new Pen(Color.White);
            nero = new Pen(Color.Black);
            neroDoppio = new Pen(Color.Black, 2);
            grigioC = new Pen(Color.LightGray);
            penCursore = new Pen(Color.FromArgb(45, 80, 127), 2);
            SetupColors();
        }

        #endregion

        #region F A C T O R Y

        /// <summary>
        /// Every code test runs in order and a later match replaces an earlier one, so a code
        /// containing both "ANDCAR" and "CARDS" (such as "ANDCARDS") yields GraficoCarichiDS. An
        /// unmatched code returns null. The size is not passed to the subclass constructors; it is
        /// only stored as the current Dimensione.
        /// </summary>
        public static Grafico FromTipoGrafico(TipoGrafico tg, Paziente p, Esame e, Size dp)
        {

            Grafico g = null;
            if (tg.CodGrafico.Contains("ANDCAR")) g = new GraficoAndamentoCarichi(p, e, GraficoAndamentoCarichi.DefaultPen);
            if (tg.CodGrafico.Contains("CARDS")) g = new GraficoCarichiDS(p, e, GraficoCarichiDS.DefaultPen);
            if (tg.CodGrafico.Contains("PUNTPRSIM")) g = new GraficoCarichiSimmetrici(p, e, GraficoCarichiSimmetrici.DefaultPen);
            if (tg.CodGrafico.Contains("ANDBAR")) g = new GraficoAndamentoBaricentri(p, e, GraficoAndamentoBaricentri.DefaultPen);
            if (tg.CodGrafico.Contains("ISTOSC")) g = new GraficoIstogrammaOscillazioni(p, e, GraficoIstogrammaOscillazioni.DefaultPen);
            if (tg.CodGrafico.Contains("STATCDP")) g = new GraficoStatisticheCDP(p, e, GraficoStatisticheCDP.DefaultPen);
            if (tg.CodGrafico.Contains("BARGEN")) g = new GraficoBaricentroG(p, e, GraficoBaricentroG.DefaultPen);
            if (tg.CodGrafico.Contains("BARSD")) g = new GraficoBaricentroSD(p, e, GraficoBaricentroSD.DefaultPen);
            if (tg.CodGrafico.Contains("ANDTEOAP")) g = new GraficoAngolazioneAppoggio(p, e, GraficoAngolazioneAppoggio.DefaultPen);
            if (tg.CodGrafico.Contains("VETAPPSD")) g = new GraficoVettoriAppoggioSD(p, e, GraficoVettoriAppoggioSD.DefaultPen);
            if (tg.CodGrafico.Contains("FFT")) g = new GraficoFFT(p, e, GraficoFFT.DefaultPen);
            if (tg.CodGrafico.Contains("CONTIN")) g = new GraficoContinuativo(p, e, GraficoContinuativo.DefaultPen);
            if (tg.CodGrafico.Contains("PRONOSUP")) g = new GraficoPronoSupinazione(p, e, GraficoContinuativo.DefaultPen);
            if (tg.CodGrafico.Contains("BMI")) g = new GraficoBMI(p, e, GraficoContinuativo.DefaultPen);

            if (g != null) g.Dimensione = dp;
            return g;
        }

        #endregion

        #region C O L O R I   D I   S T A M P A
        /// <summary>
        /// Replaces the series pens using the current pen width, so a change to DimensionePennello
        /// only applies to them after this or SetupGrey runs again.
        /// </summary>
        public void SetupColors()
        {
            IsGrayscale = false;
            rosso = new Pen(Color.FromArgb(255, 0, 0), _DimensionePennello);
            viola = new Pen(Color.FromArgb(178, 0, 255), _DimensionePennello);
            giallo = new Pen(Color.FromArgb(196, 163, 0), _DimensionePennello);
            celeste = new Pen(Color.FromArgb(0, 148, 255), _DimensionePennello);
            verde = new Pen(Color.FromArgb(38, 127, 0), _DimensionePennello);
            blu = new Pen(Color.FromArgb(0, 19, 127), _DimensionePennello);
            bluX = new Pen(Color.FromArgb(0, 0, 180), _DimensionePennello);
            verdeY = new Pen(Color.FromArgb(0, 180, 0), _DimensionePennello);
        }

        /// <summary>
        /// Grey counterpart of SetupColors; the shades differ in lightness, so the series stay
        /// distinct in monochrome output.
        /// </summary>
        public void SetupGrey()
        {
            IsGrayscale = true;
            rosso = new Pen(Color.FromArgb(200, 200, 200), _DimensionePennello);
            viola = new Pen(Color.FromArgb(170, 170, 170), _DimensionePennello);
            giallo = new Pen(Color.FromArgb(140, 140, 140), _DimensionePennello);
            celeste = new Pen(Color.FromArgb(110, 110, 110), _DimensionePennello);
            verde = new Pen(Color.FromArgb(80, 80, 80), _DimensionePennello);
            blu = new Pen(Color.FromArgb(50, 50, 50), _DimensionePennello);
            bluX = new Pen(Color.FromArgb(60, 60, 60), _DimensionePennello);
            verdeY = new Pen(Color.FromArgb(120, 120, 120), _DimensionePennello);
        }

        /// <summary>
        /// Picks a series pen from i modulo 5: 0 gives blue, 1 green, 2 red, 3 yellow and 4 violet,
        /// so i = 7 gives red. A negative i has a negative remainder in C#, so -1 falls through to
        /// blue.
        /// </summary>
        protected Pen ScegliColori(int i)
        {
            Pen c = blu;
            if (i % 5 == 5) c = celeste;
            else if (i % 5 == 4) c = viola;
            else if (i % 5 == 3) c = giallo;
            else if (i % 5 == 2) c = rosso;
            else if (i % 5 == 1) c = verde;
            return c;
        }
        #endregion

        #region S T A M P A   F R E C C E

        /// <summary>
        /// Draws a right-pointing arrowhead with its tip at pi on the chart surface, in raw pixels
        /// that are not scaled by the zoom ratios.
        /// </summary>
        protected void StampaFrecciaAsseX(Point pi)
        {
            g.DrawLine(neroDoppio, new Point(pi.X - 2, pi.Y - 1), new Point(pi.X - 7, pi.Y - 6));
            g.DrawLine(neroDoppio, new Point(pi.X - 2, pi.Y), new Point(pi.X - 7, pi.Y + 5));
        }

        protected void StampaFrecciaAsseX_Small(Point pi)
        {
            g.DrawLine(nero, new Point(pi.X, pi.Y), new Point(pi.X - 5, pi.Y - 5));
            g.DrawLine(nero, new Point(pi.X, pi.Y), new Point(pi.X - 5, pi.Y + 5));
        }

        /// <summary>
        /// Same as the x arrow but pointing up, with the strokes starting one pixel below the tip.
        /// </summary>
        protected void StampaFrecciaAsseY(Point pi)
        {
            g.DrawLine(neroDoppio, new Point(pi.X - 1, pi.Y + 1), new Point(pi.X - 6, pi.Y + 6));
            g.DrawLine(neroDoppio, new Point(pi.X, pi.Y + 1), new Point(pi.X + 5, pi.Y + 6));
        }

        protected void StampaFrecciaAsseY_Small(Point pi)
        {
            g.DrawLine(nero, new Point(pi.X, pi.Y), new Point(pi.X - 5, pi.Y + 5));
            g.DrawLine(nero, new Point(pi.X, pi.Y), new Point(pi.X + 5, pi.Y + 5));
        }

        #endregion

        #region C O N V E R S I O N I

        // Converti da double a int
        protected int di(double d) // double to integer
        {
            // NaN and infinities become 0 instead of throwing. Convert.ToInt32 rounds halves to
            // even (2.5 gives 2 and 3.5 gives 4) and throws OverflowException outside the int
            // range.
            if (double.IsNaN(d)) return 0;
            if (double.IsInfinity(d)) return 0;
            return Convert.ToInt32(d);
        }

        // Converti le dimensioni da Int32
        public int x(int _x)
        {
            // Rounds the scaled value; with ratio_w 1.5, x(71) is 106.5 and rounds to even, giving
            // 106.
            return Convert.ToInt32(_x * ratio_w);
        }
        public int y(int _y)
        {
            return Convert.ToInt32(_y * ratio_h);
        }

        public double x(double _x)
        {
            // Unrounded version, for sizes and drawing positions given as floats.
            return _x * ratio_w;
        }
        public double y(double _y)
        {
            return _y * ratio_h;
        }

        // Converti da Sagoma a Windows punto e rettangolo.
        protected Point p(int _x, int _y)
        {
            return new Point(x(_x), y(_y));
        }
        protected System.Drawing.Rectangle r(int _x, int _y, int _w, int _h)
        {
            // Position and size are scaled and rounded separately, so the far edge can be off by a
            // pixel from scaling that edge directly.
            return new System.Drawing.Rectangle(x(_x), y(_y), x(_w), y(_h));
        }
        #endregion

        #region S T A M P A
        /// <summary>
        /// Turns a selection in current pixels into a new zoom factor and the matching offset. A
        /// zero width or height returns all zeros. Dividing by ZoomFactorAttuale gives the size at
        /// zoom 1, so ZoomTo must have run first. For example, at 924 x 713 and zoom 1, a selection
        /// of 231 x 100 is wider than 1.296, so zf = 924 / 231 = 4, w = 3696 and h is about 2852.
        /// </summary>
        public void ZoomToRectangle(int x, int y, int w, int h,
                                    float MINZOOM, float MAXZOOM,
                                    out float newZoomFactor, out int newx, out int newy)
        {
            if ((w == 0) || (h == 0))
            {
                newZoomFactor = 0;
                newx = 0;
                newy = 0;
                return;
            }

            float ratio_wh_new = (float)w / (float)h;
            float zf = ZoomFactorAttuale;
            float oldw = _Dimensione.Width / zf;
            float oldh = _Dimensione.Height / zf;

            if (ratio_wh_new > ratio_wh)
            {
                //--Problema verticale--
                zf = oldw / w;
                // The requested zoom is clamped to the caller's limits before the size is rebuilt,
                // so the result may show more or less than the selection.
                if (zf > MAXZOOM) zf = MAXZOOM;
                if (zf < MINZOOM) zf = MINZOOM;
                w = Convert.ToInt32(oldw * zf);
                h = Convert.ToInt32(w / ratio_wh);
            }
            else
            {
                //--Problema orizzontale--
                zf = oldh / h;
                if (zf > MAXZOOM) zf = MAXZOOM;
                if (zf < MINZOOM) zf = MINZOOM;
                h = Convert.ToInt32(oldh * zf);
                w = Convert.ToInt32((float)h * ratio_wh);
            }

            float ratio_wnew = (float)w / (float)_DimensionePredefinita.Width;
            float ratio_hnew = (float)h / (float)_DimensionePredefinita.Height;

            newZoomFactor = zf;
            // The selection corner is divided by the old ratio to return to reference coordinates,
            // then multiplied by the new ratio to get the pixel offset at the new zoom.
            newx = Convert.ToInt32(x / ratio_w * ratio_wnew);
            newy = Convert.ToInt32(y / ratio_h * ratio_hnew);
        }

        public Bitmap ZoomTo(Size DimensioneFinestra, float ZoomFactor)
        {
            _Dimensione = new Size();

            // A window wider than the reference aspect is fitted by its height, otherwise by its
            // width. For a 1200 x 700 window at zoom 1 with ratio 1.296, height 700 drives and the
            // width becomes about 907.
            if ((float)DimensioneFinestra.Width /
                (float)DimensioneFinestra.Height >
                ratio_wh)
            {
                _Dimensione.Height = Convert.ToInt32(DimensioneFinestra.Height * ZoomFactor);
                _Dimensione.Width = Convert.ToInt32(Dimensione.Height * ratio_wh);
            }
            else
            {
                _Dimensione.Width = Convert.ToInt32(DimensioneFinestra.Width * ZoomFactor);
                _Dimensione.Height = Convert.ToInt32(Dimensione.Width / ratio_wh);
            }

            ratio_w = (float)Dimensione.Width / (float)_DimensionePredefinita.Width;
            ratio_h = (float)Dimensione.Height / (float)_DimensionePredefinita.Height;

            ZoomFactorAttuale = ZoomFactor;

            // Chart fonts follow the horizontal scale, with a floor of 0.1 because a Font needs a
            // positive size.
            float new_size = 9.0f * ratio_w;
            float new_sizeSmall = 8.5f * ratio_w;
            float new_sizeSmall8 = 8.0f * ratio_w;

            if (new_size < 0.1) new_size = 0.1f;
            if (new_sizeSmall < 0.1) new_sizeSmall = 0.1f;
            if (new_sizeSmall8 < 0.1) new_sizeSmall8 = 0.1f;

            fontDin = new Font(FontFamily.GenericSansSerif, new_size, FontStyle.Regular);
            fontDinBold = new Font(FontFamily.GenericSansSerif, new_size, FontStyle.Bold);
            fontDinMedium = new Font(FontFamily.GenericSansSerif, new_sizeSmall, FontStyle.Regular);
            fontDinSmall = new Font(FontFamily.GenericSansSerif, new_sizeSmall8, FontStyle.Regular);
            fontDinSize = di(fontDin.Size);

            // If Paint throws, the previous bitmap is returned, or null if nothing has been
            // painted yet, while the new size and ratios stay in place.
            try
            {
                return Paint();
            }
            catch
            {
                return _ImmagineGrafico;
            }
        }

        public void SetupLegenda(Size dimensioneLegenda)
        {
            // Only stores the size; the legend is not redrawn until RefreshLegenda is called.
            DimensioneLegenda = dimensioneLegenda;
        }

        public Bitmap RefreshLegenda()
        {
            // Repaints the legend at the current size; on failure the last legend bitmap is
            // returned.
            try
            {
                return PaintLegenda();
            }

            catch
            {
                return _ImmagineLegenda;
            }
        }

        public Bitmap RefreshGrafico()
        {
            // Repaints without changing size, ratios or fonts, for example after a cursor or data
            // change.
            try
            {
                return Paint();
            }
            catch
            {
                return _ImmagineGrafico;
            }
        }

        public Bitmap RefreshGraficoConRettangolo(Bitmap Grafico, Rectangle rett)
        {
            // Returns a copy of the given chart with the zoom selection drawn on it, leaving the
            // chart bitmap itself untouched.
            return PaintRettangoloZoom(Grafico, rett);
        }

        #endregion

        #region C U R S O R E   V E R T I C A L E (x)
        // Seleziona la Pesata in Base alla X
        public void SetCurPesataX(int x)
        {
            // Maps the pixel to an index with GetIndexPesata, then clamps it through SetCurPesata,
            // so a click left of the plot selects 0.
            SetCurPesata(GetIndexPesata(x));
        }

        public void SetCurPesataDelta(int Delta)
        {
            SetCurPesata(CurPesata + Delta);
        }

        // Seleziona la Pesata.
        public void SetCurPesata(int Pesata)
        {
            // Any out-of-range input is clamped rather than rejected; with MaxPesata 9, both 12
            // and -3 are accepted as 9 and 0.
            CurPesata = Pesata;
            if (CurPesata < 0) CurPesata = 0;
            if (CurPesata > MaxPesata) CurPesata = MaxPesata;
        }
        #region GRAFICO CIRCONFERENZIALE

        public void SetStampaCursore()
        {
            // With no more than one weighing there is no span to place a cursor on, so _XCursore
            // keeps its previous value.
            if (MaxPesata <= 0) return;
            OldPesata = CurPesata;

            // For a continuous exam drawn by GraficoContinuativo, the index counts repetitions, so
            // it is capped at the last repetition and its offset is scaled by the number of
            // weighings in each repetition. With 100 weighings and 4 repetitions, each repetition
            // holds 25; at ratio 1 and CurPesata 2, x2 = 700 * 2 * 25 / 100 = 350. A repetition
            // count of 0 throws DivideByZeroException.
            if (IstanzaEsame.IsEsameContinuativo && (this as GraficoContinuativo) != null)
            {
                if (CurPesata > IstanzaEsame.Num_RipetizioniEsameContinuativo - 1)
                    CurPesata = IstanzaEsame.Num_RipetizioniEsameContinuativo - 1;

                int ripetizioni = IstanzaEsame.ListaPesate.Count / IstanzaEsame.Num_RipetizioniEsameContinuativo;
                int x1 = x(GraficoStartX);
                int x2 = x(GraficoEndX) * CurPesata * ripetizioni / (MaxPesata+1); 
                _XCursore = x1 + x2;
            }
            else
            {
                int x1 = x(GraficoStartX);
                // Multiplying before the integer division keeps the truncation small: at ratio 1
                // with MaxPesata 99 and CurPesata 50, x2 = 700 * 50 / 100 = 350 and the cursor
                // lands at 71 + 350 = 421.
                int x2 = x(GraficoEndX) * CurPesata / (MaxPesata+1); 
                _XCursore = x1 + x2;                
            }               
        }

        protected void StampaCursore(Graphics g)
        {
            if (CurPesata == 0) return;
        }
        #endregion

        #region C O N V E R S I O N I   X - Pesata
        // Ritorna che Pesata corripsonde alla coord. x
        protected int GetIndexPesata(int x_graph)
        {
            // Works back from the cursor placement with integer division and adds 1: at ratio 1
            // with MaxPesata 99, x = 421 gives offset 350, 100 * 350 / 700 = 50, and the result is
            // 51. Before ZoomTo, x(GraficoEndX) is 0 and the division throws.
            int offsetX = x_graph - this.x(GraficoStartX);                
            return (((MaxPesata+1) * offsetX) / this.x(GraficoEndX)) + 1;
        }
        #endregion

        #endregion
        #region CURSORE ORIZZONTALE (y)
        // Seleziona il valore in base alla Y
        public void SetCurValueY(int y)
        {
            // Converts the pixel to a value with GetIndexValue and then clamps it to the value
            // range.
            SetCurValue(GetIndexValue(y));
        }

        public void SetCurValueDelta(double Delta)
        {
            SetCurValue(CurValue + Delta);
        }

        // Seleziona il valore.
        public void SetCurValue(double Value)
        {
            CurValue = Value;
            if (CurValue < MinValue) CurValue = MinValue;
            if (CurValue > MaxValue) CurValue = MaxValue;
        }

        public void SetStampaCursoreY()
        {
            OldValue = CurValue;
            // For each active baseline, the cursor pixel is the scaled baseline minus the scaled
            // value, truncated to int. With baseline 400, ScalaValue 2, value 50 and ratio_h 1,
            // this gives 400 - 100 = 300. Baselines of 0 or less keep their previous cursor.
            double gy = GetYFromValue(CurValue);            
            if (GraficoCenterYa > 0)
            {
                _YCursorea = (int)(y(GraficoCenterYa) - y(gy));
            }
            if (GraficoCenterYb > 0)
            {
                _YCursoreb = (int)(y(GraficoCenterYb) - y(gy));
            }
            if (GraficoCenterYc > 0)
            {
                _YCursorec = (int)(y(GraficoCenterYc) - y(gy));
            }
        }

        public bool IsRedCursoreValue()
        {
            // Strictly greater, so a value equal to the limit is not flagged.
            if (CurValue > RedLimitValue) return true;
            return false;
        }

        public void SetRedCursoreValue(double newLimit) 
        {
            RedLimitValue = newLimit;
        }
        #region GRAFICO LINEARE
        
        // Restituisce la y in valore
        protected virtual double GetYFromValue(double value)
        {
            // Virtual so subclasses can use a non-linear mapping; the default only scales,
            // skipping the multiply when the scale is 1.
            if (ScalaValue != 1.0) return value * ScalaValue;
            else return value;
        }

        protected void StampaCursoreY(Graphics g)
        {
            if (CurValue == 0) return;
        }
        #endregion

        #region C O N V E R S I O N I   Y - Valore
        // Ritorna che valore corrisponde alla coord. y
        protected double GetIndexValue(int y_graph)
        {
            // Screen y grows downward, so a non-negative distance means the pointer is at or above
            // that baseline. The smallest non-negative distance wins, which means the nearest
            // baseline below the pointer is used. With an equal distance, the strict comparison
            // passes the choice to b or c. Unset baselines at 0 give negative distances for any
            // pointer below the top edge.
            int posa = y(this.GraficoCenterYa) - y_graph;
            int posb = y(this.GraficoCenterYb) - y_graph;
            int posc = y(this.GraficoCenterYc) - y_graph;
            double pos = posa;
            if (posa >= 0 && posb >= 0 && posc >= 0)
            {
                if (posa < posb && posa < posc) pos = posa;
                else if (posb < posc) pos = posb;
                else pos = posc;
            }
            else if (posa >= 0 && posb >= 0)
            {
                pos = (posa < posb) ? posa : posb;
            }
            else if (posa >= 0 && posc >= 0)
            {
                pos = (posa < posc) ? posa : posc;
            }
            else if (posb >= 0 && posc >= 0)
            {
                pos = (posb < posc) ? posb : posc;
            }
            else if (posa >= 0)
            {
                pos = posa;
            }
            else if (posb >= 0)
            {
                pos = posb;
            }
            else if (posc >= 0)
            {
                pos = posc;
            }
            else
            {
                pos = 0;
            }
            // The pixel distance is divided by ScalaValue; when the scale is not positive the
            // divisor is the distance itself. For example, baseline a at 400, pointer at 350,
            // scale 2: pos 50 gives 25.
            return (pos) / ((ScalaValue > 0) ? ScalaValue : pos);
        }
        #endregion

        #endregion

        #region Z O O M
        protected System.Drawing.Bitmap PaintRettangoloZoom(System.Drawing.Bitmap Graficol, Rectangle rett)
        {
            // A zero or negative width returns the very same bitmap; otherwise the returned clone
            // belongs to the caller, and the source stays unmarked.
            if (rett.Width > 0)
            {
                System.Drawing.Bitmap b = (System.Drawing.Bitmap)Graficol.Clone();
                Graphics g = Graphics.FromImage(b);
                g.DrawRectangle(rosso, rett);
                return b;
            }
            else return Graficol;
        }
        #endregion

        #region P I E D I    L E G E N D A

        public System.Drawing.Bitmap GetSfondoLegenda(bool ConPiedi, bool ConPiediAssi)
        {
            // The axis variant takes priority over plain feet, and the static grey flag picks the
            // shade. Paths are relative to the working directory, Image.FromFile throws
            // FileNotFoundException when a file is missing, and each call loads a new bitmap that
            // the caller must dispose.
            if (ConPiediAssi)
            {
                if (IsGrayscale)
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromFile("img" + Path.DirectorySeparatorChar + "piedi_grigibar_small.png");
                return (System.Drawing.Bitmap)System.Drawing.Image.FromFile("img" + Path.DirectorySeparatorChar + "piedi_coloratibar_small.png");
            }
            else if (ConPiedi)
            {
                if (IsGrayscale)
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromFile("img" + Path.DirectorySeparatorChar + "piedi_grigi_small.png");
                return (System.Drawing.Bitmap)System.Drawing.Image.FromFile("img" + Path.DirectorySeparatorChar + "piedi_colorati_small.png");
            }
            return (System.Drawing.Bitmap)System.Drawing.Image.FromFile("img" + Path.DirectorySeparatorChar + "piedi_small.png");
        }
        #endregion

        #region LOGO LIZARD
        protected void StampaLogoLizard(float posX, float posY, bool CoordBottomDx)
        {
            // The static logo is drawn only when it has been assigned, scaled with the current
            // ratios. With CoordBottomDx, the position is treated as the bottom-right corner with
            // a one-pixel margin.
            if (LogoLizard != null)
            {
                float w = x(LogoLizard.Width);
                float h = y(LogoLizard.Height);
                if (CoordBottomDx)
                {
                    g.DrawImage(LogoLizard, posX - w - 1, posY - h - 1, w, h);
                }
                else
                    g.DrawImage(LogoLizard, posX, posY, w, h);
            }
        }
        #endregion
    }
}
