/*
 * Draws an exam's six load channels over time, three from the left foot and three from the right,
 * as stacked panels on an 800×600 bitmap, plus a legend image with swatches, statistic values and
 * the reading under the cursor. The constructor lays out the legend labels and runs the exam
 * statistics. Paint works out the vertical scale on its first call, builds one polyline per
 * channel, and draws the time ticks, the repetition markers, the weight grid and the axes.
 * PaintLegenda builds the fixed legend parts once on a cached bitmap, then on each call rewrites
 * only the labels for sample CurPesata.
 */
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Pedana;

namespace ValbeFen.Grafici
{
    /// <summary>
    /// Chart for one exam only: both methods that would add an exam return false.
    /// </summary>
    public class GraficoCarichiSimmetrici : Grafico
    {
        private IDatiStatisticiEsame DatiEsame;
        /// <summary>
        /// Left-foot statistics, the source of the vS1–vS3 texts; DatiEsameDx feeds vD1–vD3 in the
        /// same way.
        /// </summary>
        private IDatiStatisticiEsame DatiEsameSx;
        private IDatiStatisticiEsame DatiEsameDx;

        protected GLabel vS1, vS2, vS3, vD1, vD2, vD3;
        protected GLabel gS1, gS2, gS3, gD1, gD2, gD3;
        protected GLabel gS1_a, gS2_a, gS3_a, gD1_a, gD2_a, gD3_a;
        protected GLabel gTempo;
        public static float DefaultPen = 2;

        /// <summary>
        /// -1 means the scale has not been computed yet; Paint checks this to run CalcolaYScala
        /// only until a non-negative maximum is found.
        /// </summary>
        protected double YMax = -1;
        /// <summary>
        /// Pixels per unit of load, derived in CalcolaYScala as YScalaPixel / YScalaPeso.
        /// </summary>
        protected int YScala = 5;
        protected int YScalaPeso = 5;
        /// <summary>
        /// Vertical spacing of the grid lines; every line steps the label by YScalaPeso.
        /// </summary>
        protected int YScalaPixel = 20;

        public GraficoCarichiSimmetrici(Paziente p, Esame e, float dpen)
            : base(p, e, new Size(800, 600), dpen)
        {
            // Legend columns: swatch at x 5, current value at 17, statistic at 62; each left row
            // sits 20 px above its right row, and the pairs are 70 px apart.
            int c1 = 5;
            gS1_a = new GLabel(this.fontsmall, new Rectangle(c1, 176, 10, 10));
            gS2_a = new GLabel(this.fontsmall, new Rectangle(c1, 246, 10, 10));
            gS3_a = new GLabel(this.fontsmall, new Rectangle(c1, 316, 10, 10));
            gD1_a = new GLabel(this.fontsmall, new Rectangle(c1, 196, 10, 10));
            gD2_a = new GLabel(this.fontsmall, new Rectangle(c1, 266, 10, 10));
            gD3_a = new GLabel(this.fontsmall, new Rectangle(c1, 336, 10, 10));

            gS1 = new GLabel(this.fontsmall, new Rectangle(c1+12, 170, 45, 20));
            gS2 = new GLabel(this.fontsmall, new Rectangle(c1 + 12, 240, 45, 20));
            gS3 = new GLabel(this.fontsmall, new Rectangle(c1 + 12, 310, 45, 20));
            gD1 = new GLabel(this.fontsmall, new Rectangle(c1 + 12, 190, 45, 20));
            gD2 = new GLabel(this.fontsmall, new Rectangle(c1 + 12, 260, 45, 20));
            gD3 = new GLabel(this.fontsmall, new Rectangle(c1 + 12, 330, 45, 20));

            vS1 = new GLabel(this.fontsmall, new Rectangle(c1 + 57, 170, 45, 20));
            vS2 = new GLabel(this.fontsmall, new Rectangle(c1 + 57, 240, 45, 20));
            vS3 = new GLabel(this.fontsmall, new Rectangle(c1 + 57, 310, 45, 20));
            vD1 = new GLabel(this.fontsmall, new Rectangle(c1 + 57, 190, 45, 20));
            vD2 = new GLabel(this.fontsmall, new Rectangle(c1 + 57, 260, 45, 20));
            vD3 = new GLabel(this.fontsmall, new Rectangle(c1 + 57, 330, 45, 20));

            this.gTempo = new GLabel(this.fontsmall, new Rectangle(c1 + 12, 360, 45, 20));

            // Runs before the three statistic sets are read from e, so the fields pick up whatever
            // the calculation leaves on the exam.
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);

            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;
        }

        #region Paint

        /// <summary>
        /// Scans every sample of all six channels for the peak, then picks a grid step so the peak
        /// fits the panel height of about 160 px. Example: peak 25 gives YScalaPeso 4 and YScala 5,
        /// so the grid reads 0, 4, …, 32 and a load of 8 lands 40 px above the baseline.
        /// </summary>
        protected void CalcolaYScala()
        {
            foreach (Pesata p in _IstanzaEsame.ListaPesate)
            {
                if (YMax < p.S1) YMax = p.S1;
                if (YMax < p.S2) YMax = p.S2;
                if (YMax < p.S3) YMax = p.S3;
                if (YMax < p.D1) YMax = p.D1;
                if (YMax < p.D2) YMax = p.D2;
                if (YMax < p.D3) YMax = p.D3;
            }

            // The four bands keep the grid label step readable: 2, 4, 5 or 10 units per grid line.
            if (YMax < 12)
            {
                YScalaPeso = 2;
            }
            else if (YMax < 30)
            {
                YScalaPeso = 4;
            }
            else if (YMax < 60)
            {
                YScalaPeso = 5;
            }
            else
            {
                YScalaPeso = 10;
            }

            // Integer division; for the four possible steps it gives 10, 5, 4 and 2, so YScala ×
            // YScalaPeso is exactly 20 and the curves line up with the grid labels.
            YScala = YScalaPixel / YScalaPeso;
        }

        protected override Bitmap Paint()
        {
            int pesate_num = _IstanzaEsame.ListaPesate.Count;

            // A fresh bitmap and Graphics are created on every call, and everything below is
            // redrawn.
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);
            g.DrawRectangle(nero, r(5, 5, 789, 590));

            // With no samples, or only negative ones, YMax stays -1, so this runs again on each
            // paint and falls into the smallest band.
            if (YMax < 0) CalcolaYScala();

            // Panel baselines from top to bottom: 175 for S1/D1, 370 for S2/D2 and 565 for S3/D3.
            int x0 = x(GraficoStartX);
            int y0a = y(175);
            int y0b = y(370);
            int y0c = y(565);

            // ay* hold the left-foot channels and by* the right-foot ones. They are sized to the
            // sample count, so an empty exam gives empty arrays that the Length checks skip.
            Point[] ay1 = new Point[pesate_num];
            Point[] ay2 = new Point[pesate_num];
            Point[] ay3 = new Point[pesate_num];
            Point[] by1 = new Point[pesate_num];
            Point[] by2 = new Point[pesate_num];
            Point[] by3 = new Point[pesate_num];

            // sec is the next whole second to mark and prossimaRipetizione the next repetition
            // boundary; both advance at most once per sample.
            int sec = 1;
            int i = 0;
            int prossimaRipetizione = 1;

            foreach (var p in _IstanzaEsame.ListaPesate)
            {
                // Samples are spread evenly over 700 scaled pixels whatever their count;
                // multiplying before dividing keeps integer precision, e.g. 350 samples put sample
                // 175 at x(GraficoEndX)/2.
                int offsetX = x(GraficoEndX) * i / pesate_num;
                // Bitmap y grows downward, so a larger load is drawn higher by subtracting from
                // the baseline.
                ay1[i] = new Point(x0 + offsetX, y0a - y(di(p.S1 * YScala)));
                ay2[i] = new Point(x0 + offsetX, y0b - y(di(p.S2 * YScala)));
                ay3[i] = new Point(x0 + offsetX, y0c - y(di(p.S3 * YScala)));

                by1[i] = new Point(x0 + offsetX, y0a - y(di(p.D1 * YScala)));
                by2[i] = new Point(x0 + offsetX, y0b - y(di(p.D2 * YScala)));
                by3[i] = new Point(x0 + offsetX, y0c - y(di(p.D3 * YScala)));

                // Elapsed time at the end of sample i. Example: at 50 Hz, sample 49 gives 1.0 s
                // and gets the first tick.
                double timer = (i + 1) / this.IstanzaEsame.Hz;
                if (timer >= sec)
                {
                    // Every fifth second gets a longer tick and a two-digit label under each
                    // panel's baseline; the other seconds get a short tick.
                    if (sec % 5 == 0)
                    {
                        g.DrawLine(nero, new Point(x0 + offsetX, y(563)), new Point(x0 + offsetX, y(572)));
                        g.DrawLine(nero, new Point(x0 + offsetX, y(368)), new Point(x0 + offsetX, y(377)));
                        g.DrawLine(nero, new Point(x0 + offsetX, y(173)), new Point(x0 + offsetX, y(182)));
                        g.DrawString(sec.ToString("00"), fontDin, Brushes.Black, new Point(x0 + offsetX - fontDinSize, y(572)));
                        g.DrawString(sec.ToString("00"), fontDin, Brushes.Black, new Point(x0 + offsetX - fontDinSize, y(377)));
                        g.DrawString(sec.ToString("00"), fontDin, Brushes.Black, new Point(x0 + offsetX - fontDinSize, y(182)));
                    }
                    else
                    {
                        g.DrawLine(nero, new Point(x0 + offsetX, y(563)), new Point(x0 + offsetX, y(567)));
                        g.DrawLine(nero, new Point(x0 + offsetX, y(368)), new Point(x0 + offsetX, y(372)));
                        g.DrawLine(nero, new Point(x0 + offsetX, y(173)), new Point(x0 + offsetX, y(177)));
                    }

                    //Linee Tratteggiate ogni X secondi
                    g.DrawLine(grigioC, new Point(x0 + offsetX, y(565)), new Point(x0 + offsetX, y(405)));
                    g.DrawLine(grigioC, new Point(x0 + offsetX, y(370)), new Point(x0 + offsetX, y(210)));
                    g.DrawLine(grigioC, new Point(x0 + offsetX, y(170)), new Point(x0 + offsetX, y(15)));
                    sec++;
                }

                // durataRipetizione is reset to 0 on every sample, so the repetition length is
                // computed again each time.
                double durataRipetizione = 0;
                if (_IstanzaEsame.IsEsameContinuativo && durataRipetizione == 0)
                    durataRipetizione = (this._IstanzaEsame.DurataEsame_ms / 1000.0) / this._IstanzaEsame.Num_RipetizioniEsameContinuativo;

                // A red line marks the end of each repetition once elapsed time reaches
                // prossimaRipetizione times its length; as with the seconds, at most one per
                // sample.
                if (_IstanzaEsame.IsEsameContinuativo && timer >= durataRipetizione * prossimaRipetizione)
                {
                    // Red marks the repetition boundaries, while grey marks the seconds.
                    Pen th = new Pen(Color.Red);
                    g.DrawLine(th, new Point(x0 + offsetX, y(565)), new Point(x0 + offsetX, y(405)));
                    g.DrawLine(th, new Point(x0 + offsetX, y(370)), new Point(x0 + offsetX, y(210)));
                    g.DrawLine(th, new Point(x0 + offsetX, y(170)), new Point(x0 + offsetX, y(15)));
                    prossimaRipetizione++;
                } 

                i++;
            }

            int Kg;

            Kg = 0;
            int countK = 0;
            Kg = 0;
            countK = 0;
            // Bottom panel grid: countK goes 0, 20, …, 160, which is nine lines from 565 up to
            // 405. The zero line is drawn doubled, and each line is labelled with its load.
            while (countK <= 165)
            {
                if (Kg == 0)
                    g.DrawLine(neroDoppio, p(65, 565 - countK), p(780, 565 - countK));
                else
                    g.DrawLine(nero, p(65, 565 - countK), p(780, 565 - countK));
                g.DrawString(Kg.ToString(), fontDin, Brushes.Black, x(30), y(565 - countK - 10));
                Kg += YScalaPeso;
                countK += YScalaPixel;
            }

            Kg = 0;
            // Middle panel: the same nine lines starting at the 370 baseline (565 − 195).
            countK = 195;
            while (countK <= 360)
            {
                if (Kg == 0)
                    g.DrawLine(neroDoppio, p(65, 565 - countK), p(780, 565 - countK));
                else
                    g.DrawLine(nero, p(65, 565 - countK), p(780, 565 - countK));
                g.DrawString(Kg.ToString(), fontDin, Brushes.Black, x(30), y(565 - countK - 10));
                Kg += YScalaPeso;
                countK += YScalaPixel;
            }

            Kg = 0;
            // Top panel: the same again from the 175 baseline (565 − 390).
            countK = 390;
            while (countK <= 555)
            {
                if (Kg == 0)
                    g.DrawLine(neroDoppio, p(65, 565 - countK), p(780, 565 - countK));
                else
                    g.DrawLine(nero, p(65, 565 - countK), p(780, 565 - countK));
                g.DrawString(Kg.ToString(), fontDin, Brushes.Black, x(30), y(565 - countK - 10));
                Kg += YScalaPeso;
                countK += YScalaPixel;
            }

            // Arrowheads at the right end of each baseline, followed by the "s" unit label.
            StampaFrecciaAsseX(p(780, 175));
            StampaFrecciaAsseX(p(780, 370));
            StampaFrecciaAsseX(p(780, 565));

            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(182)));
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(377)));
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(572)));

            // The vertical axes at x 70, one per panel, each ending in an arrowhead at its top.
            g.DrawLine(neroDoppio, p(70, 7), p(70, 180));
            g.DrawLine(neroDoppio, p(70, 203), p(70, 375));
            g.DrawLine(neroDoppio, p(70, 397), p(70, 570));

            StampaFrecciaAsseY(p(70, 7));
            StampaFrecciaAsseY(p(70, 203));
            StampaFrecciaAsseY(p(70, 397));
            
            // Left foot uses the red, violet and yellow curves and the right foot light blue,
            // green and blue, matching the legend swatches; only the examined foot or feet are
            // drawn. DrawLines throws on fewer than two points, so the Length check skips a
            // lone sample.
            if(_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
            {
                if (ay1.Length > 1) g.DrawLines(rosso, ay1);
                if (ay2.Length > 1) g.DrawLines(viola, ay2);
                if (ay3.Length > 1) g.DrawLines(giallo, ay3);
                if (by1.Length > 1) g.DrawLines(celeste, by1);
                if (by2.Length > 1) g.DrawLines(verde, by2);
                if (by3.Length > 1) g.DrawLines(blu, by3);
            }

            // Left foot only: the right-foot arrays are built but not drawn.
            if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Sinistra)
            {
                if (ay1.Length > 1) g.DrawLines(rosso, ay1);
                if (ay2.Length > 1) g.DrawLines(viola, ay2);
                if (ay3.Length > 1) g.DrawLines(giallo, ay3);
            }

            if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Destra)
            {
                if (by1.Length > 1) g.DrawLines(celeste, by1);
                if (by2.Length > 1) g.DrawLines(verde, by2);
                if (by3.Length > 1) g.DrawLines(blu, by3);
            }
            // Drawn last so the cursor sits over the curves.
            StampaCursore(g);
            return _ImmagineGrafico;
        }

        protected override Bitmap PaintLegenda()
        {
            int pesate_num = _IstanzaEsame.ListaPesate.Count;

            // The swatches, section titles and statistic texts are drawn only once on the cached
            // legend image; later calls reuse that image and its Graphics.
            if (_ImmagineLegenda == null)
            {
                this._ImmagineLegenda = GetSfondoLegenda(true, false);
                gl = Graphics.FromImage(_ImmagineLegenda);
                gS1_a.Paint(gl, rosso.Brush, null, nero);
                gS2_a.Paint(gl, viola.Brush, null, nero);
                gS3_a.Paint(gl, giallo.Brush, null, nero);
                gD1_a.Paint(gl, celeste.Brush, null, nero);
                gD2_a.Paint(gl, verde.Brush, null, nero);
                gD3_a.Paint(gl, blu.Brush, null, nero);

                // Section titles are placed 25 px above the left-foot swatch of each pair, which
                // is the pair's upper row.
                gl.DrawString(Lingue.Anteriore, fontbold, Brushes.Black, new PointF(gS1_a.rect.X, gS1_a.rect.Y - 25));
                gl.DrawString(Lingue.Laterale, fontbold, Brushes.Black, new PointF(gS2_a.rect.X, gS2_a.rect.Y - 25));
                gl.DrawString(Lingue.Posteriore, fontbold, Brushes.Black, new PointF(gS3_a.rect.X, gS3_a.rect.Y - 25));

                // All six statistic texts are set, but only those for the examined foot or feet
                // are painted, in grey.
                this.vS1.Text = DatiEsameSx.VarianzaVelocitaS1.ToString("0.00");
                this.vS2.Text = DatiEsameSx.VarianzaVelocitaS2.ToString("0.00");
                this.vS3.Text = DatiEsameSx.VarianzaVelocitaS3.ToString("0.00");
                this.vD1.Text = DatiEsameDx.VarianzaVelocitaD1.ToString("0.00");
                this.vD2.Text = DatiEsameDx.VarianzaVelocitaD2.ToString("0.00");
                this.vD3.Text = DatiEsameDx.VarianzaVelocitaD3.ToString("0.00");

                if (_IstanzaEsame.MonoPodalico != MonoPodalicoEnum.Destra) 
                    vS1.Paint(gl, BackPen.Brush, Brushes.Gray, null);

                if (_IstanzaEsame.MonoPodalico != MonoPodalicoEnum.Destra)
                    vS2.Paint(gl, BackPen.Brush, Brushes.Gray, null);

                if (_IstanzaEsame.MonoPodalico != MonoPodalicoEnum.Destra)
                    vS3.Paint(gl, BackPen.Brush, Brushes.Gray, null);

                if (_IstanzaEsame.MonoPodalico != MonoPodalicoEnum.Sinistra)
                    vD1.Paint(gl, BackPen.Brush, Brushes.Gray, null);

                if (_IstanzaEsame.MonoPodalico != MonoPodalicoEnum.Sinistra)
                    vD2.Paint(gl, BackPen.Brush, Brushes.Gray, null);

                if (_IstanzaEsame.MonoPodalico != MonoPodalicoEnum.Sinistra)
                    vD3.Paint(gl, BackPen.Brush, Brushes.Gray, null);
            }

            // Out-of-range CurPesata values, such as a negative index or one past the last sample,
            // clear every value label instead of indexing the list.
            if (CurPesata >= 0 && CurPesata < pesate_num)
            {
                Pesata curpeso = this._IstanzaEsame.ListaPesate[CurPesata];
                // The channels of a foot not examined are blanked, so stale numbers from another
                // mode don't stay on screen.
                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
                {
                    gS1.Text = curpeso.S1.ToString("0.00");
                    gS2.Text = curpeso.S2.ToString("0.00");
                    gS3.Text = curpeso.S3.ToString("0.00");
                    gD1.Text = curpeso.D1.ToString("0.00");
                    gD2.Text = curpeso.D2.ToString("0.00");
                    gD3.Text = curpeso.D3.ToString("0.00");
                }

                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                {
                    gS1.Text = curpeso.S1.ToString("0.00");
                    gS2.Text = curpeso.S2.ToString("0.00");
                    gS3.Text = curpeso.S3.ToString("0.00");
                    gD1.Text = string.Empty;
                    gD2.Text = string.Empty;
                    gD3.Text = string.Empty;
                }

                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Destra)
                {
                    gS1.Text = string.Empty;
                    gS2.Text = string.Empty;
                    gS3.Text = string.Empty;
                    gD1.Text = curpeso.D1.ToString("0.00");
                    gD2.Text = curpeso.D2.ToString("0.00");
                    gD3.Text = curpeso.D3.ToString("0.00");
                }

                // The same (index + 1) / Hz time that Paint uses for its ticks. Example: CurPesata
                // 99 at 50 Hz shows "t: 2.0 s".
                double timer = (CurPesata + 1) / this.IstanzaEsame.Hz;
                gTempo.Text = string.Format("t: {0:0.0} s", timer);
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
            }

            // These labels are painted on every call, over the same cached bitmap, with the legend
            // background brush behind the text.
            gS1.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gS2.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gS3.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gD1.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gD2.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gD3.Paint(gl, BackPen.Brush, Brushes.Black, null);

            gTempo.Paint(gl, BackPen.Brush, Brushes.Black, null);
            return _ImmagineLegenda;
        }

        #endregion

        /// <summary>
        /// Refuses any further exam by always returning false.
        /// </summary>
        public override bool AggiungiEsame(Esame e)
        {
            return false;
        }

        /// <summary>
        /// Reports that adding an exam is never enabled for this chart, consistent with
        /// AggiungiEsame.
        /// </summary>
        public override bool IsAggiungiEsameAbilitato()
        {
            return false;
        }
    }
}
