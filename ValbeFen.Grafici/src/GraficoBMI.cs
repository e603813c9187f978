/*
 * Draws a fixed-size summary card for one exam with three stacked indicators: body mass index from
 * the exam's mean total weight and the patient's height, then waist-to-hip and waist-to-height
 * ratios from the patient's measurements. Paint recomputes the exam statistics. For each value
 * above zero it draws a coloured bar with a pointer, the number centred in a large font, and a
 * category label centred below. The bar and pointer bitmaps are static and shared by all
 * instances, so SetupmBar must run before the first Paint.
 */
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Pedana;

namespace ValbeFen.Grafici
{
    public class GraficoBMI : Grafico
    {
        public static float DefaultPen = 1;

        protected static Bitmap bmi_bar = null;
        protected static Bitmap bmi_bar_red = null;
        protected static Bitmap bmi_bar_brown = null;
        protected static Bitmap pointer_small = null;
        protected Pen tratteggio;

        private IDatiStatisticiEsame DatiEsame;
        private IDatiStatisticiEsame DatiEsameSx;
        private IDatiStatisticiEsame DatiEsameDx;

        protected double YMaxX = -1;
        protected double YMaxY = -1;

        protected float YScala1 = 1; //La prima è nel primo grafico ML mentre la seconda è del secondo AP
        protected float YScala2 = 1;

        public GraficoBMI(Paziente p, Esame e, float dpen)
            : base(p, e, new Size(350, 470), dpen)
        {

            // Statistics are computed at construction too, so the cached DatiEsame fields are
            // filled as soon as the object exists.
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);
            this.DatiEsame = e.DatiEsame;
            this.DatiEsameSx = e.DatiEsameSx;
            this.DatiEsameDx = e.DatiEsameDx;


            // The card has no per-sample reading, so cursors, zoom and legend are switched off.
            // The window is 470 by 550, while the drawing area given to the base is 350 by 470.
            this.AttivaCursoreOrizzontale = false;
            this.AttivaCursoreOrizzontale1 = false;
            this.AttivaCursoreOrizzontale2 = false;
            this.AttivaCursoreOrizzontale3 = false;

            this.DisattivaZoom = true;
            this.IsFixedSize = true;
            this.OverrideDefaultFormSize = true;
            this.DefaultFormWidth = 470;
            this.DefaultFormHeight = 550;
            this.DisattivaLegenda = true;

        }

        /// <summary>
        /// Each shared bitmap is stored only while its slot is still null, so the first caller wins
        /// and later calls cannot replace an image other instances already draw with.
        /// </summary>
        public static void SetupmBar(Bitmap _bmi_bar, Bitmap _bmi_bar_red, Bitmap _bmi_bar_brown, Bitmap _pointer_small)
        {
            if (bmi_bar == null) bmi_bar = _bmi_bar;
            if (bmi_bar_red == null) bmi_bar_red = _bmi_bar_red;
            if (bmi_bar_brown == null) bmi_bar_brown = _bmi_bar_brown;
            if (pointer_small == null) pointer_small = _pointer_small;
        }

        /// <summary>
        /// A larger maximum gives a smaller factor: YMaxX 120 falls in the over-100 band and gives
        /// 1, 40 gives 3, and the initial -1 falls through to 10.
        /// </summary>
        protected void CalcolaYScala()
        {
            if (YMaxX > 500) YScala1 = 0.25f;
            else if (YMaxX > 400) YScala1 = 0.3f;
            else if (YMaxX > 300) YScala1 = 0.375f;
            else if (YMaxX > 200) YScala1 = 0.5f;
            else if (YMaxX > 150) YScala1 = 0.75f;
            else if (YMaxX > 100) YScala1 = 1f;
            else if (YMaxX > 75) YScala1 = 1.5f;
            else if (YMaxX > 50) YScala1 = 2f;
            else if (YMaxX > 30) YScala1 = 3f;
            else if (YMaxX > 15) YScala1 = 5f;
            else YScala1 = 10f;

            if (YMaxY > 500) YScala2 = 0.25f;
            else if (YMaxY > 400) YScala2 = 0.3f;
            else if (YMaxY > 300) YScala2 = 0.375f;
            else if (YMaxY > 200) YScala2 = 0.5f;
            else if (YMaxY > 150) YScala2 = 0.75f;
            else if (YMaxY > 100) YScala2 = 1f;
            else if (YMaxY > 75) YScala2 = 1.5f;
            else if (YMaxY > 50) YScala2 = 2f;
            else if (YMaxY > 30) YScala2 = 3f;
            else if (YMaxY > 15) YScala2 = 5f;
            else YScala2 = 10f;
        }


        /// <summary>
        /// Returns 0 when either input is not positive, and Paint treats 0 as not computable. For
        /// example, 70 kg and 175 cm give 70 / (1.75 * 1.75) ≈ 22.9.
        /// </summary>
        public static double CalcolaBMI(double peso_kg, int altezza_cm)
        {
            if (peso_kg <= 0 || altezza_cm <= 0)
                return 0;

            double altezza_m = ((double)altezza_cm) / 100;
            return peso_kg / (altezza_m * altezza_m);
        }

        /// <summary>
        /// The result is waist over hips, or 0 when either is not positive; waist 80 and hips 100
        /// give 0.80. The division is done in float and then widened to double.
        /// </summary>
        public static double CalcolaWHR(float CirconferenzaFianchi_cm, float CirconferenzaVita_cm)
        {
            double WHR = 0;
            if (CirconferenzaFianchi_cm > 0 && CirconferenzaVita_cm > 0)
            {
                WHR = CirconferenzaVita_cm / CirconferenzaFianchi_cm;
            }

            return WHR;
        }

        /// <summary>
        /// Waist 85 cm over height 170 cm gives 0.50; either value not positive gives 0.
        /// </summary>
        public static double CalcolaWHtR(float CirconferenzaVita_cm, float altezza_cm)
        {
            double WHtR = 0;
            if (CirconferenzaVita_cm > 0 && altezza_cm > 0)
            {
                WHtR = CirconferenzaVita_cm / altezza_cm;
            }

            return WHtR;
        }

        /// <summary>
        /// Centres s1 across the default width, plus a fixed 10-unit margin: width 350 and a
        /// 150-wide string give (350-150)/2 + 10 = 110. A string as wide as the area or wider
        /// returns 0.
        /// </summary>
        protected int FindSxString(Graphics g, string s1, Font font)
        {
            double w1 = g.MeasureString(s1, font).Width;
            int sx = 10, n;
            if (this._DimensionePredefinita.Width > w1)
            {
                n = (int)(((this._DimensionePredefinita.Width) - (w1)) / 2);
                sx += n;
            }
            else
            {
                return 0;
            }

            return sx;
        }

        /// <summary>
        /// Draws the 250 by 10 bar, then the 25 by 25 pointer cursorx units from the bar's left
        /// edge and 4 units above its top. Callers clamp cursorx to 0..230, and the red and brown
        /// variants differ only in the bar image.
        /// </summary>
        protected void PrintBarAndCursor(int POS_SX_BAR, int POS_H_BAR, int cursorx)
        {
            g.DrawImage(bmi_bar, x(POS_SX_BAR), y(POS_H_BAR), x(250), y(10));
            g.DrawImage(pointer_small, x(POS_SX_BAR + cursorx), y(POS_H_BAR - 4), x(25), y(25));
        }

        protected void PrintBarRedAndCursor(int POS_SX_BAR, int POS_H_BAR, int cursorx)
        {
            g.DrawImage(bmi_bar_red, x(POS_SX_BAR), y(POS_H_BAR), x(250), y(10));
            g.DrawImage(pointer_small, x(POS_SX_BAR + cursorx), y(POS_H_BAR - 4), x(25), y(25));
        }

        protected void PrintBarBrownAndCursor(int POS_SX_BAR, int POS_H_BAR, int cursorx)
        {
            g.DrawImage(bmi_bar_brown, x(POS_SX_BAR), y(POS_H_BAR), x(250), y(10));
            g.DrawImage(pointer_small, x(POS_SX_BAR + cursorx), y(POS_H_BAR - 4), x(25), y(25));
        }

        protected override Bitmap Paint()
        {
            Esame ie = _IstanzaEsame;
            int Counter = ie.ListaPesate.Count;

            // Recomputing on every paint keeps the mean weight in step with the current weighings.
            // A new bitmap and Graphics are created each time.
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(ie);
            this.DatiEsame = ie.DatiEsame;
            this.DatiEsameSx = ie.DatiEsameSx;
            this.DatiEsameDx = ie.DatiEsameDx;


            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);

            Font biggerFont = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold);
            Font underFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);

            // A missing height leaves BMI at 0, which routes to the error label instead of the
            // bar.
            double bmi = (_IstanzaPaziente.Altezza_cm > 0) ? CalcolaBMI(DatiEsame.PesoMedio.PesoTotale, _IstanzaPaziente.Altezza_cm) : 0;
            string bmi_string_level;
            if (bmi > 0)
            {
                // BMI 8..53 maps linearly onto offsets 0..230, and values outside are clamped. For
                // example, BMI 22.9 gives (14.9*230)/45 ≈ 76.
                int sx = (int)(((bmi - 8) * 230) / (45));
                if (sx <= 0)
                    sx = 0;
                if (sx >= 230)
                    sx = 230;

                PrintBarRedAndCursor(60, 35, sx);

                // The category checks below run lowest first, so each band ends just below its
                // bound; a BMI of exactly 25 falls in BMI_3.
                string n = string.Format("BMI {0:0.0}", bmi);
                int pos_sx = FindSxString(g, n, biggerFont);
                g.DrawString(n, biggerFont, Brushes.Black, x(pos_sx), y(60));

                /**
                    Underweight  <18.5
                    Normal weight	18.5–24.9
                    Overweight	25–29.9 sul 25
                    Obesity	30–34.9 che si suddivide in I-II-III in base al 30, 35 e 40
                */

                if (bmi < 18.5) //<18.5
                    bmi_string_level = Lingue.BMI_1;
                else if (bmi < 25) //18.5–24.9
                    bmi_string_level = Lingue.BMI_2;
                else if (bmi < 30) //25–29.9
                    bmi_string_level = Lingue.BMI_3; //sovrappeso
                else if (bmi < 35) //30–34.99
                    bmi_string_level = Lingue.BMI_4; //obeso
                else if (bmi < 40) //35–39.9
                    bmi_string_level = Lingue.BMI_5; //grave-obeso
                else
                    bmi_string_level = Lingue.BMI_6; //super-obeso

            }
            else
            {
                // Only the bracketed error text is produced here; the label drawing after the if
                // runs in both cases.
                bmi_string_level = "[" + Lingue.BMI_ERR + "]";
            }

            int bmi_string_level_sx = FindSxString(g, bmi_string_level, underFont);
            g.DrawString(bmi_string_level, underFont, Brushes.Black, x(bmi_string_level_sx), y(95));

            double WHR = CalcolaWHR(_IstanzaPaziente.CirconferenzaFianchi_cm, _IstanzaPaziente.CirconferenzaVita_cm);
            if (WHR > 0)
            {
                double threshold;

                // Any Sesso other than 'F' uses 0.90, and a WHR equal to the cut-off already
                // counts as WHR_3.
                if (_IstanzaPaziente.Sesso == 'F')
                    threshold = 0.85;
                else
                    threshold = 0.90;

                string WHR_string_level;
                if (WHR < threshold)
                    WHR_string_level = Lingue.WHR_0;
                else
                    WHR_string_level = Lingue.WHR_3;


                // WHR 0..1.5 maps onto 0..230, so 0.80 gives 122. Each block sits 130 units below
                // the previous one, with bars at 35, 165 and 295.
                int sx = (int)(((WHR) * 230) / (1.5));
                if (sx <= 0)
                    sx = 0;
                if (sx >= 230)
                    sx = 230;

                PrintBarAndCursor(60, 165, sx);

                string n = string.Format("WHR {0:0.00}", WHR);
                int pos_sx = FindSxString(g, n, biggerFont);
                g.DrawString(n, biggerFont, Brushes.Black, x(pos_sx), y(190));

                n = string.Format("{0} {1}", Lingue.WHR_R, WHR_string_level);
                pos_sx = FindSxString(g, n, underFont);
                g.DrawString(n, underFont, Brushes.Black, x(pos_sx), y(225));
            }

            double WHtR = CalcolaWHtR(_IstanzaPaziente.CirconferenzaVita_cm, _IstanzaPaziente.Altezza_cm);
            if (WHtR> 0)
            {
                string WHtR_string_level = "";
                // The bands are half-open: below 0.4, then up to but not including 0.5, then 0.6,
                // then 0.6 or more.
                if (WHtR < 0.4)
                    WHtR_string_level = Lingue.WHtR_0;
                else if (WHtR < 0.5)
                    WHtR_string_level = Lingue.WHtR_1;
                else if (WHtR < 0.6)
                    WHtR_string_level = Lingue.WHtR_2;
                else
                    WHtR_string_level = Lingue.WHtR_3;


                // WHR 0..1 maps straight onto 0..230, so 0.50 puts the pointer at 115 and any
                // ratio of 1 or more is clamped to the end.
                int sx = (int)(((WHtR) * 230) / (1.0));
                if (sx <= 0)
                    sx = 0;
                if (sx >= 230)
                    sx = 230;

                PrintBarBrownAndCursor(60, 295, sx);

                string n = string.Format("WHtR {0:0.00}", WHtR);
                int pos_sx = FindSxString(g, n, biggerFont);
                g.DrawString(n, biggerFont, Brushes.Black, x(pos_sx), y(320));

                pos_sx = FindSxString(g, WHtR_string_level, underFont);
                g.DrawString(WHtR_string_level, underFont, Brushes.Black, x(pos_sx), y(355));
            }




            //=========
            StampaLogoLizard(x(0), y(410), false);

            return _ImmagineGrafico;
        }

        /// <summary>
        /// Builds the legend background once and returns the cached bitmap afterwards; nothing is
        /// written on it, since DisattivaLegenda is set.
        /// </summary>
        protected override Bitmap PaintLegenda()
        {
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(false, false);
            }

            return _ImmagineLegenda;
        }

        /// <summary>
        /// The card describes only the exam given at construction, so adding another is refused.
        /// </summary>
        public override bool AggiungiEsame(Esame e)
        {
            return false;
        }
        public override bool IsAggiungiEsameAbilitato()
        {
            return false;
        }

    }

}
