/*
 * Draws an exam's sampled loads as an 800x600 chart with two stacked panels, the upper one for the
 * three left channels S1–S3 and the lower one for the three right channels D1–D3, plus a separate
 * legend image. The constructor places the legend labels at fixed positions and runs the exam
 * statistics calculation, whose left and right results later supply the legend's variance values.
 * Paint fixes the vertical scale once from the largest sample, plots every sample against time
 * with second ticks and, for continuous exams, red repetition markers, then draws only the sides
 * that MonoPodalico selects. PaintLegenda builds its static part once and on every call refreshes
 * the labels for the sample at CurPesata. Both methods turn a sample index into seconds as (index
 * + 1) / Hz, so the cursor time agrees with the axis ticks.
 */
using System.Drawing;

using Lib = ValbeFen;

namespace ValbeFen.Grafici
{
    public class GraficoCarichiDS : Grafico
    {
        //Datistatistici esame
        private Entita.IDatiStatisticiEsame DatiEsame;
        /// <summary>
        /// Left and right statistics, read by PaintLegenda for the per-channel variance labels;
        /// DatiEsame holds the combined set from the same call.
        /// </summary>
        private Entita.IDatiStatisticiEsame DatiEsameSx;
        private Entita.IDatiStatisticiEsame DatiEsameDx;

        public static float DefaultPen = 2;

        protected GLabel vS1, vS2, vS3;
        protected GLabel vD1, vD2, vD3;
        protected GLabel gS1, gS2, gS3;
        protected GLabel gD1, gD2, gD3;
        protected GLabel gS1_a, gS2_a, gS3_a;
        protected GLabel gD1_a, gD2_a, gD3_a;
        protected GLabel gTempo;


        /// <summary>
        /// -1 marks the scale as not yet computed; Paint calls CalcolaYScala only while YMax is
        /// negative.
        /// </summary>
        protected double YMax = -1;
        /// <summary>
        /// YScala multiplies each load before plotting, YScalaPeso is the load step between grid
        /// lines and YScalaPixel is the grid spacing, with YScala = YScalaPixel / YScalaPeso.
        /// </summary>
        protected int YScala = 5;
        protected int YScalaPeso = 8;
        protected int YScalaPixel = 40;

        public GraficoCarichiDS(ValbeFen.Entita.Paziente p, ValbeFen.Entita.Esame e, float dpen)
            : base(p, e, new Size(800, 600), dpen)
        {
            // Legend grid: swatch at x, value column at x + 12 and variance column at x + 57, rows
            // 25 apart (left 170–220, right 270–320). Swatches sit 6 lower than their row so the
            // 10-high box lines up with the 20-high label.
            int x = 5;
            gS1_a = new GLabel(fontsmall, new Rectangle(x, 176, 10, 10));
            gS2_a = new GLabel(fontsmall, new Rectangle(x, 201, 10, 10));
            gS3_a = new GLabel(fontsmall, new Rectangle(x, 226, 10, 10));
            gD1_a = new GLabel(fontsmall, new Rectangle(x, 276, 10, 10));
            gD2_a = new GLabel(fontsmall, new Rectangle(x, 301, 10, 10));
            gD3_a = new GLabel(fontsmall, new Rectangle(x, 326, 10, 10));
            gS1 = new GLabel(fontsmall, new Rectangle(x + 12, 170, 45, 20));
            gS2 = new GLabel(fontsmall, new Rectangle(x + 12, 195, 45, 20));
            gS3 = new GLabel(fontsmall, new Rectangle(x + 12, 220, 45, 20));
            gD1 = new GLabel(fontsmall, new Rectangle(x + 12, 270, 45, 20));
            gD2 = new GLabel(fontsmall, new Rectangle(x + 12, 295, 45, 20));
            gD3 = new GLabel(fontsmall, new Rectangle(x + 12, 320, 45, 20));

            vS1 = new GLabel(fontsmall, new Rectangle(x + 57, 170, 45, 20));
            vS2 = new GLabel(fontsmall, new Rectangle(x + 57, 195, 45, 20));
            vS3 = new GLabel(fontsmall, new Rectangle(x + 57, 220, 45, 20));
            vD1 = new GLabel(fontsmall, new Rectangle(x + 57, 270, 45, 20));
            vD2 = new GLabel(fontsmall, new Rectangle(x + 57, 295, 45, 20));
            vD3 = new GLabel(fontsmall, new Rectangle(x + 57, 320, 45, 20));

            gTempo = new GLabel(fontsmall, new Rectangle(x + 12, 350, 45, 20));

            // Runs before the three properties below are read, so the fields hold whatever this
            // call leaves on the exam.
            Lib.Pedana.DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);

            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;
        }


        /// <summary>
        /// Takes the largest value over all six channels of every sample and picks a grid step from
        /// it. Example: a peak of 25 gives YScalaPeso 8 and YScala 40 / 8 = 5, so a load of 8 rises
        /// one 40-unit grid step. All four steps divide 40 exactly. With an empty list YMax stays
        /// -1, the 4 branch applies, and Paint recomputes on every call.
        /// </summary>
        protected void CalcolaYScala()
        {
            foreach (var item in _IstanzaEsame.ListaPesate)
            {
                if (YMax < item.S1)
                    YMax = item.S1;
                if (YMax < item.S2)
                    YMax = item.S2;
                if (YMax < item.S3)
                    YMax = item.S3;
                if (YMax < item.D1)
                    YMax = item.D1;
                if (YMax < item.D2)
                    YMax = item.D2;
                if (YMax < item.D3)
                    YMax = item.D3;
            }

            if (YMax < 12)
            {
                YScalaPeso = 4;
            }
            else if (YMax < 30)
            {
                YScalaPeso = 8;
            }
            else if (YMax < 60)
            {
                YScalaPeso = 10;
            }
            else
            {
                YScalaPeso = 20;
            }

            YScala = YScalaPixel / YScalaPeso;

        }
        protected override Bitmap Paint()
        {
            // With zero samples the arrays below are empty, the loop is skipped and the Length > 1
            // guards draw no curves.
            int NPesate = _IstanzaEsame.ListaPesate.Count;

            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);

            g.DrawRectangle(nero, r(5, 5, 789, 590));

            // Runs once per instance while data exists, so later samples do not change the scale.
            if (YMax < 0)
                CalcolaYScala();


            int o_x = x(GraficoStartX);
            // Baselines of the two panels: 275 for the left (upper) panel and 565 for the right
            // (lower) panel.
            int o_sx = y(275);
            int o_dx = y(565);

            Point[] D1 = new Point[NPesate];
            Point[] D2 = new Point[NPesate];
            Point[] D3 = new Point[NPesate];
            Point[] S1 = new Point[NPesate];
            Point[] S2 = new Point[NPesate];
            Point[] S3 = new Point[NPesate];

            //Assi
            int prossimoSecondo = 1;

            int i = 0;
            int prossimaRipetizione = 1;
            foreach (var item in _IstanzaEsame.ListaPesate)
            {
                // Spreads samples evenly by integer arithmetic, so the last sample lands at (N -
                // 1) / N of the width. Example: with 400 samples, index 200 is at half.
                int t = ((x(GraficoEndX) * i) / NPesate);
                // The scaled load is subtracted from the panel baseline so larger loads sit
                // higher, since bitmap y grows downward.
                S1[i] = new Point(o_x + t, (o_sx - (y(di(item.S1 * (YScala))))));
                S2[i] = new Point(o_x + t, (o_sx - (y(di(item.S2 * (YScala))))));
                S3[i] = new Point(o_x + t, (o_sx - (y(di(item.S3 * (YScala))))));

                D1[i] = new Point(o_x + t, (o_dx - (y(di(item.D1 * (YScala))))));
                D2[i] = new Point(o_x + t, (o_dx - (y(di(item.D2 * (YScala))))));
                D3[i] = new Point(o_x + t, (o_dx - (y(di(item.D3 * (YScala))))));

                // Example at 100 Hz: index 99 gives 1.0 s, so the first tick is drawn at that
                // sample.
                double tempo = (i + 1) / IstanzaEsame.Hz;

                // At most one tick is drawn per sample, because prossimoSecondo advances by one
                // each time.
                if (tempo >= prossimoSecondo)
                {
                    // Every fifth second (5, 10, 15…) gets a longer tick and a two-digit label in
                    // both panels, shifted left by fontDinSize; the other seconds get a short
                    // tick.
                    if ((prossimoSecondo % 5) == 0)
                    {
                        //secondo
                        g.DrawLine(nero, new Point(o_x + t, y(563)), new Point(o_x + t, y(572)));
                        g.DrawLine(nero, new Point(o_x + t, y(273)), new Point(o_x + t, y(282)));

                        g.DrawString(prossimoSecondo.ToString("00"), fontDin, Brushes.Black, new Point(o_x + t - fontDinSize, y(572)));
                        g.DrawString(prossimoSecondo.ToString("00"), fontDin, Brushes.Black, new Point(o_x + t - fontDinSize, y(282)));

                    }
                    else
                    {
                        g.DrawLine(nero, new Point((o_x + t), y(563)), new Point((o_x + t), y(567)));
                        g.DrawLine(nero, new Point((o_x + t), y(273)), new Point((o_x + t), y(277)));
                    }
                    // Grey guide lines span 240 units of each panel, six grid steps, reaching the
                    // top grid line.
                    g.DrawLine(grigioC, new Point((o_x + t), y(565)), new Point((o_x + t), y(325)));
                    g.DrawLine(grigioC, new Point((o_x + t), y(275)), new Point((o_x + t), y(35)));
                    prossimoSecondo++;
                }

                // Example: a 30000 ms continuous exam with 3 repetitions gives 10 s, so red lines
                // mark the first samples at or past 10, 20 and 30 s. With zero repetitions the
                // floating-point quotient is infinite or NaN and no marker is drawn.
                double intervallo_esame = 0;
                if (_IstanzaEsame.IsEsameContinuativo && intervallo_esame == 0)
                {
                    intervallo_esame = (_IstanzaEsame.DurataEsame_ms / 1000.0) / _IstanzaEsame.Num_RipetizioniEsameContinuativo;
                }

                if (_IstanzaEsame.IsEsameContinuativo && tempo >= intervallo_esame * prossimaRipetizione)
                {
                    Pen redp = new Pen(Color.Red);
                    g.DrawLine(redp, new Point((o_x + t), y(565)), new Point((o_x + t), y(325)));
                    g.DrawLine(redp, new Point((o_x + t), y(275)), new Point((o_x + t), y(35)));
                    prossimaRipetizione++;
                }

                i++;
            }

            int IntY = 0;
            int offsetRiga = 0;

            IntY = 0; offsetRiga = 0;

            // Horizontal grid of the lower panel: offsets 0 to 240 in 40-unit steps give seven
            // lines from 565 up to 325, labelled 0 to 6 × YScalaPeso (0–48 when the step is 8);
            // the zero line uses neroDoppio.
            for (offsetRiga = 0; offsetRiga <= 270; offsetRiga += YScalaPixel)
            {
                if (IntY == 0)
                {
                    g.DrawLine(neroDoppio, p(65, 565 - offsetRiga), p(780, 565 - offsetRiga));
                }
                else
                {
                    g.DrawLine(nero, p(65, 565 - offsetRiga), p(780, 565 - offsetRiga));
                }
                g.DrawString(IntY.ToString(), fontDin, Brushes.Black, x(30), y(565 - offsetRiga - 10));
                IntY += YScalaPeso;
            }


            IntY = 0; offsetRiga = 0;
            // Same grid for the upper panel: offsets 290 to 530 put lines from 275 up to 35, with
            // labels restarting at 0.
            for (offsetRiga = 290; offsetRiga <= 560; offsetRiga += YScalaPixel)
            {
                if (IntY == 0)
                {
                    g.DrawLine(neroDoppio, p(65, 565 - offsetRiga), p(780, 565 - offsetRiga));
                }
                else
                {
                    g.DrawLine(nero, p(65, 565 - offsetRiga), p(780, 565 - offsetRiga));
                }
                g.DrawString(IntY.ToString(), fontDin, Brushes.Black, x(30), y(565 - offsetRiga - 10));
                IntY += YScalaPeso;
            }

            // Arrow and "s" unit mark the end of each time axis.
            StampaFrecciaAsseX(p(780, 275));
            StampaFrecciaAsseX(p(780, 565));
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(282)));
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(572)));

            // Vertical axes of the two panels, with a gap between 285 and 315 that separates them.
            g.DrawLine(neroDoppio, p(70, 25), p(70, 285));
            g.DrawLine(neroDoppio, p(70, 285 + 30), p(70, 290 + 280));

            StampaFrecciaAsseY(p(70, 25));
            StampaFrecciaAsseY(p(70, 315));

            switch (_IstanzaEsame.MonoPodalico)
            {
                case Entita.MonoPodalicoEnum.Entrambi:
                    // Each series needs at least two points for DrawLines, hence the guards. The
                    // pens must match the swatch colours used in PaintLegenda.
                    if (S1.Length > 1)
                        g.DrawLines(rosso, S1);
                    if (S2.Length > 1)
                        g.DrawLines(viola, S2);
                    if (S3.Length > 1)
                        g.DrawLines(giallo, S3);
                    if (D1.Length > 1)
                        g.DrawLines(celeste, D1);
                    if (D2.Length > 1)
                        g.DrawLines(verde, D2);
                    if (D3.Length > 1)
                        g.DrawLines(blu, D3);
                    break;
                case Entita.MonoPodalicoEnum.Sinistra:
                    if (S1.Length > 1)
                        g.DrawLines(rosso, S1);
                    if (S2.Length > 1)
                        g.DrawLines(viola, S2);
                    if (S3.Length > 1)
                        g.DrawLines(giallo, S3);
                    break;
                case Entita.MonoPodalicoEnum.Destra:
                    if (D1.Length > 1)
                        g.DrawLines(celeste, D1);
                    if (D2.Length > 1)
                        g.DrawLines(verde, D2);
                    if (D3.Length > 1)
                        g.DrawLines(blu, D3);
                    break;
                default:
                    break;
            }


            StampaCursore(g);

            return _ImmagineGrafico;
        }

        protected override Bitmap PaintLegenda()
        {
            int NPesate = _IstanzaEsame.ListaPesate.Count;

            // The background, swatches, side headings and variances are drawn only when no legend
            // image exists yet; later calls reuse the image and its graphics object.
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(true, false);
                gl = Graphics.FromImage(_ImmagineLegenda);


                gS1_a.Paint(gl, rosso.Brush, null, nero);
                gS2_a.Paint(gl, viola.Brush, null, nero);
                gS3_a.Paint(gl, giallo.Brush, null, nero);
                gD1_a.Paint(gl, celeste.Brush, null, nero);
                gD2_a.Paint(gl, verde.Brush, null, nero);
                gD3_a.Paint(gl, blu.Brush, null, nero);

                // Side headings sit 25 units above the first swatch of each group.
                gl.DrawString(Lingue.Sinistro, fontbold, Brushes.Black, new PointF(gS1_a.rect.X, gS1_a.rect.Y - 25));
                gl.DrawString(Lingue.Destro, fontbold, Brushes.Black, new PointF(gD1_a.rect.X, gD1_a.rect.Y - 25));

                // Variances are formatted for both sides, but only the sides MonoPodalico selects
                // are painted below.
                vS1.Text = this.DatiEsameSx.VarianzaVelocitaS1.ToString("0.00");
                vS2.Text = this.DatiEsameSx.VarianzaVelocitaS2.ToString("0.00");
                vS3.Text = this.DatiEsameSx.VarianzaVelocitaS3.ToString("0.00");

                vD1.Text = this.DatiEsameDx.VarianzaVelocitaD1.ToString("0.00");
                vD2.Text = this.DatiEsameDx.VarianzaVelocitaD2.ToString("0.00");
                vD3.Text = this.DatiEsameDx.VarianzaVelocitaD3.ToString("0.00");

                switch (this._IstanzaEsame.MonoPodalico)
                {
                    case Entita.MonoPodalicoEnum.Destra:
                        break;
                    case Entita.MonoPodalicoEnum.Entrambi:
                    case Entita.MonoPodalicoEnum.Sinistra:
                        vS1.Paint(gl, BackPen.Brush, Brushes.Gray, null);
                        vS2.Paint(gl, BackPen.Brush, Brushes.Gray, null);
                        vS3.Paint(gl, BackPen.Brush, Brushes.Gray, null);
                        break;
                }

                switch (this._IstanzaEsame.MonoPodalico)
                {
                    case Entita.MonoPodalicoEnum.Sinistra:
                        break;
                    case Entita.MonoPodalicoEnum.Entrambi:
                    case Entita.MonoPodalicoEnum.Destra:
                        vD1.Paint(gl, BackPen.Brush, Brushes.Gray, null);
                        vD2.Paint(gl, BackPen.Brush, Brushes.Gray, null);
                        vD3.Paint(gl, BackPen.Brush, Brushes.Gray, null);
                        break;
                }
            }

            // An out-of-range cursor, such as a negative value, blanks every value label and the
            // time.
            if (CurPesata >= 0 && CurPesata < NPesate)
            {
                Entita.Pesata p = _IstanzaEsame.ListaPesate[CurPesata];

                switch (this._IstanzaEsame.MonoPodalico)
                {

                    case Entita.MonoPodalicoEnum.Entrambi:
                        gS1.Text = p.S1.ToString("0.00");
                        gS2.Text = p.S2.ToString("0.00");
                        gS3.Text = p.S3.ToString("0.00");
                        gD1.Text = p.D1.ToString("0.00");
                        gD2.Text = p.D2.ToString("0.00");
                        gD3.Text = p.D3.ToString("0.00");
                        break;
                    case Entita.MonoPodalicoEnum.Sinistra:
                        gS1.Text = p.S1.ToString("0.00");
                        gS2.Text = p.S2.ToString("0.00");
                        gS3.Text = p.S3.ToString("0.00");
                        // The unused side is blanked so values left from a previous cursor
                        // position do not remain.
                        gD1.Text = string.Empty;
                        gD2.Text = string.Empty;
                        gD3.Text = string.Empty;
                        break;
                    case Entita.MonoPodalicoEnum.Destra:
                        gS1.Text = string.Empty;
                        gS2.Text = string.Empty;
                        gS3.Text = string.Empty;
                        gD1.Text = p.D1.ToString("0.00");
                        gD2.Text = p.D2.ToString("0.00");
                        gD3.Text = p.D3.ToString("0.00");
                        break;
                    default:
                        break;
                }

                // Same index-to-seconds rule as the ticks in Paint. Example: at 100 Hz, index 149
                // shows "t: 1.5 s".
                double tempo = ((CurPesata + 1) / IstanzaEsame.Hz);
                gTempo.Text = string.Format("t: {0:0.0} s", tempo);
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

            // Value labels and time are painted on every call, unlike the cached block above, so
            // they follow CurPesata.
            gS1.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gS2.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gS3.Paint(gl, BackPen.Brush, Brushes.Black, null);

            gD1.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gD2.Paint(gl, BackPen.Brush, Brushes.Black, null);
            gD3.Paint(gl, BackPen.Brush, Brushes.Black, null);

            gTempo.Paint(gl, BackPen.Brush, Brushes.Black, null);

            return _ImmagineLegenda;
        }
        /// <summary>
        /// This chart shows a single exam, so adding another is refused and the option reports as
        /// disabled.
        /// </summary>
        public override bool AggiungiEsame(Entita.Esame e)
        {
            return false;
        }
        public override bool IsAggiungiEsameAbilitato() { return false; }
    }
}
