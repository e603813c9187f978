/*
 * Shows the frequency spectrum of one exam's centre-of-pressure traces as three bar plots
 * (overall, left foot and right foot), with X bars in blue and Y bars in green. On the first
 * successful Paint, the weighings are copied into six arrays padded with zeros to a power of two
 * and replaced by their FFT magnitudes. A common scale is then set, and calcolato stops later
 * paints from recomputing. A cursor picks one frequency bin, and PaintLegenda shows that bin's six
 * magnitudes and its frequency from the same arrays and MaxPesata that Paint filled.
 */
using System;
using System.Drawing;
using ValbeFen.Entita;

namespace ValbeFen.Grafici
{
    public class GraficoFFT : Grafico
    {
        public static float DefaultPen = 1;

        /// <summary>
        /// In each section, the S box shows the X magnitude at the cursor and the D box the Y
        /// magnitude. The _a labels are the 10 by 10 colour swatches beside them.
        /// </summary>
        protected GLabel gS1;
        protected GLabel gS2;
        protected GLabel gS3;
        protected GLabel gD1;
        protected GLabel gD2;
        protected GLabel gD3;

        protected GLabel gS1_a;
        protected GLabel gS2_a;
        protected GLabel gS3_a;
        protected GLabel gD1_a;
        protected GLabel gD2_a;
        protected GLabel gD3_a;

        protected GLabel gTempo;
        protected GLabel gValue;

        /// <summary>
        /// Largest absolute magnitude over all six spectra. It starts at -1 so the first value
        /// replaces it, and it is not reset, since CalcolaYScala runs once per instance.
        /// </summary>
        protected double YMax = -1;
        protected double YScala = 1; //fattore di scala sull'asse Y
        protected int YScalaPeso = 4; //per riportare i valori in Khg
        protected int YScalaPixel = 18; //Altezza del grafico per CM

        /// <summary>
        /// Set once the spectra exist; after that Paint reuses the arrays and does not reread
        /// ListaPesate.
        /// </summary>
        protected bool calcolato = false;

        /// <summary>
        /// First holds the padded sample count, then the number of bins returned by fftMag.
        /// </summary>
        protected int NPesate;
        protected double[] FFT_1X;
        protected double[] FFT_1Y;
        protected double[] FFT_2X;
        protected double[] FFT_2Y;
        protected double[] FFT_3X;
        protected double[] FFT_3Y;

        public GraficoFFT(Paziente p, Esame e, float dpen)
            : base(p, e, new Size(800, 600), dpen)
        {
            // Each section's labels sit 70 units below the previous section's, with S rows at 170,
            // 240 and 310 and D rows 20 below them. Each swatch is 6 units lower and 15 units left
            // of its text box.
            int BorderLeft = 5;

            gS1_a = new GLabel(fontsmall, new Rectangle(BorderLeft, 176, 10, 10));
            gS2_a = new GLabel(fontsmall, new Rectangle(BorderLeft, 246, 10, 10));
            gS3_a = new GLabel(fontsmall, new Rectangle(BorderLeft, 316, 10, 10));
            gD1_a = new GLabel(fontsmall, new Rectangle(BorderLeft, 196, 10, 10));
            gD2_a = new GLabel(fontsmall, new Rectangle(BorderLeft, 266, 10, 10));
            gD3_a = new GLabel(fontsmall, new Rectangle(BorderLeft, 336, 10, 10));

            gS1 = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 170, 65, 20));
            gS2 = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 240, 65, 20));
            gS3 = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 310, 65, 20));

            gD1 = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 190, 65, 20));
            gD2 = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 260, 65, 20));
            gD3 = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 330, 65, 20));

            gTempo = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 360, 65, 20));
            gValue = new GLabel(fontsmall, new Rectangle(BorderLeft + 15, 380, 65, 20));

            // Every horizontal cursor and the cursor text box are enabled so a bin can be picked
            // and read off.
            this.AttivaCursoreOrizzontale = true;
            this.AttivaCursoreOrizzontale1 = true;
            this.AttivaCursoreOrizzontale2 = true;
            this.AttivaCursoreOrizzontale3 = true;
            this.AttivaTextBoxPerCursoreOrizzontale = true;

            this.DeltaValue = 0.5;
        }

        /// <summary>
        /// Scans every bin of the six spectra for the largest absolute value and for the signed
        /// MaxValue and MinValue kept by the base class. It then scales so the tallest bar is 150
        /// units high; YMax 30 gives YScala 5.
        /// </summary>
        protected void CalcolaYScala()
        {
            for (int i = 0; i < NPesate; i++)
            {
                // Find MinY & MaxY value
                if (YMax < Math.Abs(FFT_1Y[i])) YMax = Math.Abs(FFT_1Y[i]);
                if (YMax < Math.Abs(FFT_1X[i])) YMax = Math.Abs(FFT_1X[i]);

                if (YMax < Math.Abs(FFT_2Y[i])) YMax = Math.Abs(FFT_2Y[i]);
                if (YMax < Math.Abs(FFT_2X[i])) YMax = Math.Abs(FFT_2X[i]);
                if (YMax < Math.Abs(FFT_3Y[i])) YMax = Math.Abs(FFT_3Y[i]);
                if (YMax < Math.Abs(FFT_3X[i])) YMax = Math.Abs(FFT_3X[i]);

                if (MaxValue < FFT_1Y[i]) MaxValue = FFT_1Y[i];
                if (MinValue > FFT_1Y[i]) MinValue = FFT_1Y[i];
                if (MaxValue < FFT_1X[i]) MaxValue = FFT_1X[i];
                if (MinValue > FFT_1X[i]) MinValue = FFT_1X[i];

                if (MaxValue < FFT_2Y[i]) MaxValue = FFT_2Y[i];
                if (MinValue > FFT_2Y[i]) MinValue = FFT_2Y[i];
                if (MaxValue < FFT_2X[i]) MaxValue = FFT_2X[i];
                if (MinValue > FFT_2X[i]) MinValue = FFT_2X[i];
                if (MaxValue < FFT_3Y[i]) MaxValue = FFT_3Y[i];
                if (MinValue > FFT_3Y[i]) MinValue = FFT_3Y[i];
                if (MaxValue < FFT_3X[i]) MaxValue = FFT_3X[i];
                if (MinValue > FFT_3X[i]) MinValue = FFT_3X[i];

            }

            YScala = (150 / YMax);
            ScalaValue = YScala;

        }

        protected override Bitmap Paint()
        {
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);
            g.DrawRectangle(nero, r(5, 5, 789, 590));

            int Counter = 0;
            int center_x, center_ya, center_yb, center_yc;

            // If there are more than 65536 weighings, the framed blank image is returned with
            // calcolato still false, so the next paint tries again.
            if (!calcolato)
            {

                NPesate = _IstanzaEsame.ListaPesate.Count;

                // Rounds the count up to the next power of two from 2 to 65536, so 300 weighings
                // become 512. The new arrays start at zero and samples fill from index 0, so slots
                // 300..511 act as zero padding.
                if (NPesate <= 2) { NPesate = 2; }
                else if (NPesate <= 4) { NPesate = 4; }
                else if (NPesate <= 8) { NPesate = 8; }
                else if (NPesate <= 16) { NPesate = 16; }
                else if (NPesate <= 32) { NPesate = 32; }
                else if (NPesate <= 64) { NPesate = 64; }
                else if (NPesate <= 128) { NPesate = 128; }
                else if (NPesate <= 256) { NPesate = 256; }
                else if (NPesate <= 512) { NPesate = 512; }
                else if (NPesate <= 1024) { NPesate = 1024; }
                else if (NPesate <= 2048) { NPesate = 2048; }
                else if (NPesate <= 4096) { NPesate = 4096; }
                else if (NPesate <= 8192) { NPesate = 8192; }
                else if (NPesate <= 16384) { NPesate = 16384; }
                else if (NPesate <= 32768) { NPesate = 32768; }
                else if (NPesate <= 65536) { NPesate = 65536; }
                else
                {
                    return _ImmagineGrafico;
                }

                FFT_1X = new double[NPesate];
                FFT_1Y = new double[NPesate];
                FFT_2X = new double[NPesate];
                FFT_2Y = new double[NPesate];
                FFT_3X = new double[NPesate];
                FFT_3Y = new double[NPesate];

                foreach (Pesata p in IstanzaEsame.ListaPesate)
                {
                    FFT_1X[Counter] = p.BaricentroGenerale.X; FFT_1Y[Counter] = p.BaricentroGenerale.Y;
                    FFT_2X[Counter] = Pesata.BSX(p.BaricentroSinistro.X); FFT_2Y[Counter] = Pesata.BSY(p.BaricentroSinistro.Y);
                    FFT_3X[Counter] = Pesata.BDX(p.BaricentroDestro.X); FFT_3Y[Counter] = Pesata.BDY(p.BaricentroDestro.Y);
                    Counter++;
                }

                // Each array is replaced by the magnitude spectrum of its padded samples.
                FFT_1X = FastFourierTransform.fftMag(FFT_1X);
                FFT_2X = FastFourierTransform.fftMag(FFT_2X);
                FFT_3X = FastFourierTransform.fftMag(FFT_3X);
                FFT_1Y = FastFourierTransform.fftMag(FFT_1Y);
                FFT_2Y = FastFourierTransform.fftMag(FFT_2Y);
                FFT_3Y = FastFourierTransform.fftMag(FFT_3Y);

                // NPesate is reset from the returned length so that the bar loop and the cursor
                // range set by MaxPesata match the spectrum, not the padded input.
                NPesate = FFT_1X.Length;
                MaxPesata = NPesate - 1;

                calcolato = true;

                CalcolaYScala();

            }

            // Baselines of the overall, left and right plots, 195 units apart; bars grow upward
            // from them.
            GraficoCenterYa = 175;
            GraficoCenterYb = 370;
            GraficoCenterYc = 565;

            center_x = x(GraficoStartX);
            center_ya = y(GraficoCenterYa);
            center_yb = y(GraficoCenterYb);
            center_yc = y(GraficoCenterYc);

            Counter = 0;
            for (; Counter < NPesate; Counter++)
            {

                // Bar Counter starts Counter/NPesate of the way along x(GraficoEndX) after
                // center_x and ends 2 units before the next bar. With x(GraficoEndX) at 512 and
                // 256 bins, each slot is 2 wide, leaving 0, which is forced up to 2, so narrow
                // bars touch.
                int xInizioBarra = center_x + (x(GraficoEndX) * Counter) / NPesate;
                int xFineBarra = center_x + (x(GraficoEndX) * (Counter + 1)) / NPesate - 2;

                int w = xFineBarra - (xInizioBarra);
                if (w <= 1)
                {
                    w = 2;
                }

                int baX = di(FFT_1X[Counter] * YScala);
                int bsX = di(FFT_2X[Counter] * YScala);
                int bdX = di(FFT_3X[Counter] * YScala);
                int baY = di(FFT_1Y[Counter] * YScala);
                int bsY = di(FFT_2Y[Counter] * YScala);
                int bdY = di(FFT_3Y[Counter] * YScala);

                // The taller of the X and Y bars is drawn first, so the shorter one drawn on top
                // stays visible.
                if (baX > baY)
                {
                    g.FillRectangle(bluX.Brush, xInizioBarra, center_ya - y(baX), w, y(baX));
                    g.FillRectangle(verdeY.Brush, xInizioBarra, center_ya - y(baY), w, y(baY));
                }
                else
                {
                    g.FillRectangle(verdeY.Brush, xInizioBarra, center_ya - y(baY), w, y(baY));
                    g.FillRectangle(bluX.Brush, xInizioBarra, center_ya - y(baX), w, y(baX));
                }

                // The overall plot is drawn for every exam; the left and right plots appear only
                // for the side or sides the exam measured.
                if ((IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi) || (IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Sinistra))
                {
                    if (bsX > bsY)
                    {
                        g.FillRectangle(bluX.Brush, xInizioBarra, center_yb - y(bsX), w, y(bsX));
                        g.FillRectangle(verdeY.Brush, xInizioBarra, center_yb - y(bsY), w, y(bsY));
                    }
                    else
                    {
                        g.FillRectangle(verdeY.Brush, xInizioBarra, center_yb - y(bsY), w, y(bsY));
                        g.FillRectangle(bluX.Brush, xInizioBarra, center_yb - y(bsX), w, y(bsX));
                    }
                }

                if ((IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi) || (IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Destra))
                {
                    if (bdX > bdY)
                    {
                        g.FillRectangle(bluX.Brush, xInizioBarra, center_yc - y(bdX), w, y(bdX));
                        g.FillRectangle(verdeY.Brush, xInizioBarra, center_yc - y(bdY), w, y(bdY));
                    }
                    else
                    {
                        g.FillRectangle(verdeY.Brush, xInizioBarra, center_yc - y(bdY), w, y(bdY));
                        g.FillRectangle(bluX.Brush, xInizioBarra, center_yc - y(bdX), w, y(bdX));
                    }
                }
            }

            //latest lines
            g.DrawLine(nero, p(65, 565), p(780, 565));
            // Horizontal axes lie on the three baselines, each ending in an arrow and an f (Hz)
            // label.
            g.DrawLine(nero, p(65, 370), p(780, 370));
            g.DrawLine(nero, p(65, 175), p(780, 175));

            StampaFrecciaAsseX_Small(p(780, 175));
            StampaFrecciaAsseX_Small(p(780, 370));
            StampaFrecciaAsseX_Small(p(780, 565));

            g.DrawString("f (Hz)", fontDin, nero.Brush, x(740), y(182));
            g.DrawString("f (Hz)", fontDin, nero.Brush, x(740), y(377));
            g.DrawString("f (Hz)", fontDin, nero.Brush, x(740), y(572));

            //OrdinateLeft
            g.DrawLine(nero, p(70, 17), p(70, 185));
            // Vertical axes at x 70, one per plot, each with an arrow at the top.
            g.DrawLine(nero, p(70, 213), p(70, 380));
            g.DrawLine(nero, p(70, 407), p(70, 575));

            StampaFrecciaAsseY_Small(p(70, 17));
            StampaFrecciaAsseY_Small(p(70, 213));
            StampaFrecciaAsseY_Small(p(70, 407));

            // The cursor is drawn last so it lies over the bars.
            StampaCursore(g);

            return _ImmagineGrafico;
        }

        protected override Bitmap PaintLegenda()
        {
            // Background, swatches and headings are drawn once, and gl is created only here. Later
            // calls draw on that same Graphics and refresh only the value boxes.
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(true, true);
                gl = Graphics.FromImage(_ImmagineLegenda);

                gS1_a.Paint(gl, bluX.Brush, null, nero);
                gS2_a.Paint(gl, bluX.Brush, null, nero);
                gS3_a.Paint(gl, bluX.Brush, null, nero);

                gD1_a.Paint(gl, verdeY.Brush, null, nero);
                gD2_a.Paint(gl, verdeY.Brush, null, nero);
                gD3_a.Paint(gl, verdeY.Brush, null, nero);

                // Section headings sit 25 units above each section's first swatch.
                gl.DrawString(Lingue.Baricentro, fontbold, Brushes.Black, gS1_a.rect.X, gS1_a.rect.Y - 25);
                gl.DrawString(Lingue.Sinistro, fontbold, Brushes.Black, gS2_a.rect.X, gS2_a.rect.Y - 25);
                gl.DrawString(Lingue.Destro, fontbold, Brushes.Black, gS3_a.rect.X, gS3_a.rect.Y - 25);
            }

            // Values are shown only while the cursor is on a bin from 0 to MaxPesata; otherwise
            // every box is emptied.
            if (CurPesata >= 0 && CurPesata <= MaxPesata)
            {
                gS1.Text = "X: " + FFT_1X[CurPesata].ToString("0.00");
                gD1.Text = "Y: " + FFT_1Y[CurPesata].ToString("0.00");

                // The unmeasured side's boxes are emptied so that numbers from an earlier cursor
                // position do not stay on the cached legend.
                if (IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
                {
                    gS2.Text = "X: " + FFT_2X[CurPesata].ToString("0.00");
                    gD2.Text = "Y: " + FFT_2Y[CurPesata].ToString("0.00");

                    gS3.Text = "X: " + FFT_3X[CurPesata].ToString("0.00");
                    gD3.Text = "Y: " + FFT_3Y[CurPesata].ToString("0.00");
                }
                else if (IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                {
                    gS2.Text = "X: " + FFT_2X[CurPesata].ToString("0.00");
                    gD2.Text = "Y: " + FFT_2Y[CurPesata].ToString("0.00");
                    gS3.Text = string.Empty;
                    gD3.Text = string.Empty;
                }
                else if (IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Destra)
                {
                    gS2.Text = string.Empty;
                    gD2.Text = string.Empty;
                    gS3.Text = "X: " + FFT_3X[CurPesata].ToString("0.00");
                    gD3.Text = "Y: " + FFT_3Y[CurPesata].ToString("0.00");
                }


                // Maps bin 0 to 0 Hz and bin MaxPesata to Hz/2. For example, Hz 50, MaxPesata 255
                // and cursor 51 give 51*25/255 = 5 Hz.
                double ValueHz = (CurPesata * (IstanzaEsame.Hz / 2)) / MaxPesata;

                gTempo.Text = string.Format("f: {0:0.00} Hz", ValueHz);
                gValue.Text = string.Format("a: {0:0.00}", CurValue);
            }
            else
            {
                gS1.Text = string.Empty;
                gS2.Text = string.Empty;
                gS3.Text = string.Empty;

                gD1.Text = string.Empty;
                gD2.Text = string.Empty;
                gD3.Text = string.Empty;

                gTempo.Text = string.Empty;
                gValue.Text = string.Empty;
            }

            // Each box is repainted on every call with the background brush, which covers its
            // previous text on the cached legend image.
            gS1.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gS2.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gS3.Paint(gl, BackPen.Brush, Brushes.Black, null);

            gD1.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gD2.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gD3.Paint(gl, BackPen.Brush, Brushes.Black, null);

            gTempo.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gValue.Paint(gl, BackPen.Brush, Brushes.Black, null);
            return _ImmagineLegenda;
        }

        /// <summary>
        /// The spectra come from a single exam, so adding another is refused.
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
