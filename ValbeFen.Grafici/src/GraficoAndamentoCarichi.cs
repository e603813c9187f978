/*
 * Draws one exam's six load readings over time: S1–S3 for the left foot and D1–D3 for the right,
 * with a cursor-driven legend. The constructor lays out the legend labels and computes the exam
 * statistics. Paint works out the vertical scale once from the largest reading, then builds one
 * point array per reading. It adds second ticks and, for continuous exams, red repetition markers.
 * Finally it draws the grid, the axes and the curves for the foot in use. PaintLegenda draws the
 * swatches and variances once, then refreshes the cursor values and time on every call.
 */
using System.Drawing;
using ValbeFen.Entita;

namespace ValbeFen.Grafici
{
    public class GraficoAndamentoCarichi : Grafico
    {
        public static float DefaultPen = 2f;

        /// <summary>
        /// Whole-exam, left-foot and right-foot statistics, filled in the constructor; the legend
        /// reads only the left and right variances.
        /// </summary>
        IDatiStatisticiEsame DatiEsame;
        IDatiStatisticiEsame DatiEsameSx;
        IDatiStatisticiEsame DatiEsameDx;

        /// <summary>
        /// The _a labels are colour swatches, the g labels show the sample under the cursor, the v
        /// labels show per-foot variances and gTempo shows the cursor time.
        /// </summary>
        protected GLabel vS1, vS2, vS3, vD1, vD2, vD3, gS1, gS2, gS3, gD1, gD2, gD3, gS1_a, gS2_a, gS3_a,
            gD1_a, gD2_a, gD3_a, gTempo;


        /// <summary>
        /// -1 means the scale has not been computed yet; Paint calls CalcolaYScala only while YMax
        /// is negative, so the scale is fixed after the first positive maximum is found.
        /// </summary>
        protected double YMax = -1;
        /// <summary>
        /// YScala multiplies each load value before plotting, YScalaPeso is the load step between
        /// grid lines and YScalaPixel is the spacing of those lines. YScala is recomputed as
        /// YScalaPixel / YScalaPeso.
        /// </summary>
        protected int YScala = 16;
        protected int YScalaPeso = 5;
        protected int YScalaPixel = 80;
        public GraficoAndamentoCarichi(Paziente p, Esame e, float dpen)
            : base(p, e, new Size(800, 600), dpen)
        {
            // Legend rows are 25 units apart starting at 170: swatches at left, current values at
            // left+12, variances at left+57, and the time row below the six reading rows at 320.
            int left = 5;

            gS1_a = new GLabel(fontsmall, new Rectangle(left, 176, 10, 10));
            gS2_a = new GLabel(fontsmall, new Rectangle(left, 201, 10, 10));
            gS3_a = new GLabel(fontsmall, new Rectangle(left, 226, 10, 10));
            gD1_a = new GLabel(fontsmall, new Rectangle(left, 251, 10, 10));
            gD2_a = new GLabel(fontsmall, new Rectangle(left, 276, 10, 10));
            gD3_a = new GLabel(fontsmall, new Rectangle(left, 301, 10, 10));


            gS1 = new GLabel(fontsmall, new Rectangle(left + 12, 170, 45, 20));
            gS2 = new GLabel(fontsmall, new Rectangle(left + 12, 195, 45, 20));
            gS3 = new GLabel(fontsmall, new Rectangle(left + 12, 220, 45, 20));
            gD1 = new GLabel(fontsmall, new Rectangle(left + 12, 245, 45, 20));
            gD2 = new GLabel(fontsmall, new Rectangle(left + 12, 270, 45, 20));
            gD3 = new GLabel(fontsmall, new Rectangle(left + 12, 295, 45, 20));

            vS1 = new GLabel(fontsmall, new Rectangle(left + 57, 170, 45, 20));
            vS2 = new GLabel(fontsmall, new Rectangle(left + 57, 195, 45, 20));
            vS3 = new GLabel(fontsmall, new Rectangle(left + 57, 220, 45, 20));
            vD1 = new GLabel(fontsmall, new Rectangle(left + 57, 245, 45, 20));
            vD2 = new GLabel(fontsmall, new Rectangle(left + 57, 270, 45, 20));
            vD3 = new GLabel(fontsmall, new Rectangle(left + 57, 295, 45, 20));

            gTempo = new GLabel(fontsmall, new Rectangle(left + 12, 320, 45, 20));

            // Statistics must be computed before the three result sets are read from the exam,
            // because PaintLegenda later formats their variance values.
            Pedana.DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);
            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;
        }

        /// <summary>
        /// Scans every sample for the largest of its six readings and picks a grid step from it.
        /// For example, a maximum of 25 gives a step of 5 and YScala = 80 / 5 = 16. With no samples
        /// YMax stays at -1, giving a step of 2.
        /// </summary>
        protected void CalcolaYScala()
        {
            foreach (Pesata pesata in _IstanzaEsame.ListaPesate)
            {
                if (YMax < pesata.S1) YMax = pesata.S1;
                if (YMax < pesata.S2) YMax = pesata.S2;
                if (YMax < pesata.S3) YMax = pesata.S3;
                if (YMax < pesata.D1) YMax = pesata.D1;
                if (YMax < pesata.D2) YMax = pesata.D2;
                if (YMax < pesata.D3) YMax = pesata.D3;
            }

            if (YMax < 12)
            {
                YScalaPeso = 2;
            }
            else if (YMax < 30)
            {
                YScalaPeso = 5;
            }
            else if (YMax < 60)
            {
                YScalaPeso = 10;
            }
            else YScalaPeso = 15;

            // Integer division, so a step of 15 gives YScala = 80 / 15 = 5, not 5.33.
            YScala = YScalaPixel / YScalaPeso;
        }

        protected override Bitmap Paint()
        {
            int Count = _IstanzaEsame.ListaPesate.Count;

            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);

            g.Clear(Color.White);
            g.DrawRectangle(nero, r(5, 5, 789, 590));

            // Only the first paint, or any paint while no positive reading has been seen, triggers
            // the scale scan.
            if (YMax < 0) CalcolaYScala();

            var PuntiGS1 = new Point[Count];
            var PuntiGS2 = new Point[Count];
            var PuntiGS3 = new Point[Count];
            var PuntiGD1 = new Point[Count];
            var PuntiGD2 = new Point[Count];
            var PuntiGD3 = new Point[Count];

            // Curves are drawn upward from the baseline at 550; the scaled value is subtracted
            // because bitmap y grows downward.
            int ZeroX = x(GraficoStartX);
            int ZeroPY = y(550);
            int seco = 1;

            int c = 0;

            int prossimaRipetizione = 1;


            foreach (Pesata pesa in _IstanzaEsame.ListaPesate)
            {
                // Each sample is placed in proportion to its index, using integer arithmetic. The
                // loop only runs when Count is at least 1, so the division never sees zero.
                int DeltaX = x(GraficoEndX) * c / Count;
                int PosX = ZeroX + DeltaX;
                PuntiGS1[c] = new Point(PosX, ZeroPY - y(di(pesa.S1 * YScala)));
                PuntiGS2[c] = new Point(PosX, ZeroPY - y(di(pesa.S2 * YScala)));
                PuntiGS3[c] = new Point(PosX, ZeroPY - y(di(pesa.S3 * YScala)));
                PuntiGD1[c] = new Point(PosX, ZeroPY - y(di(pesa.D1 * YScala)));
                PuntiGD2[c] = new Point(PosX, ZeroPY - y(di(pesa.D2 * YScala)));
                PuntiGD3[c] = new Point(PosX, ZeroPY - y(di(pesa.D3 * YScala)));

                // Time at the end of sample c. At 50 Hz, sample 49 gives 1.0 s, where the first
                // second tick is drawn.
                double RunningTime = (double)(c + 1) / IstanzaEsame.Hz;

                // At most one tick is drawn per sample, at the first sample that reaches each
                // whole second.
                if (RunningTime >= seco)
                {
                    // Every fifth second gets a longer tick and a two-digit label, such as "05".
                    // The other seconds get a short tick.
                    if (seco % 5 == 0)
                    {
                        g.DrawLine(nero, new Point(PosX, y(548)), new Point(PosX, y(557)));
                        g.DrawString((((seco / 5) * 5)).ToString("00"), fontDin, Brushes.Black, new Point(PosX - fontDinSize, y(557)));
                    }
                    else
                    {
                        g.DrawLine(nero, new Point(PosX, y(548)), new Point(PosX, y(552)));
                    }

                    g.DrawLine(grigioC, new Point(PosX, y(548)), new Point(PosX, y(70)));
                    seco++;
                }

                double RipetizioneInSecondi = 0;
                if (_IstanzaEsame.IsEsameContinuativo)
                {
                    if (RipetizioneInSecondi == 0)
                    {
                        // Length of one repetition in seconds. For example, 30000 ms with 3
                        // repetitions gives 10 s, so red markers fall at 10, 20 and 30 s.
                        RipetizioneInSecondi = _IstanzaEsame.DurataEsame_ms / 1000d / _IstanzaEsame.Num_RipetizioniEsameContinuativo;
                    }
                }
                // The IsEsameContinuativo test keeps markers off non-continuous exams, where the
                // repetition length stays 0 and the time test would otherwise always pass.
                if (RunningTime >= (RipetizioneInSecondi * prossimaRipetizione) && _IstanzaEsame.IsEsameContinuativo)
                {
                    Pen rpc = new Pen(Color.Red);
                    g.DrawLine(rpc, new Point(PosX, y(548)), new Point(PosX, y(70)));
                    prossimaRipetizione++;
                }
                c++;
            }

            int pesoRiga = 0;

            int posRiga = 0;


            // Grid lines at 0, 80, … 480 give seven lines, labelled 0, step, 2×step and so on.
            // With step 5 the top label is 30. The zero line uses the double pen.
            while (posRiga <= 500)
            {
                if (pesoRiga == 0)
                {
                    g.DrawLine(neroDoppio, p(65, 550 - posRiga), p(780, 550 - posRiga));
                }
                else
                {
                    g.DrawLine(nero, p(65, 550 - posRiga), p(780, 550 - posRiga));
                }
                g.DrawString(pesoRiga.ToString(), fontDin, Brushes.Black, x(30), y(550 - posRiga - 10));
                pesoRiga += YScalaPeso;
                posRiga += YScalaPixel;
            }

            // The y axis is drawn after the grid so it stays on top of the horizontal lines.
            g.DrawLine(neroDoppio, p(70, 50), p(70, 555));
            StampaFrecciaAsseX(p(780, 550));
            StampaFrecciaAsseY(p(70, 50));

            // Only the foot in use is plotted: all six curves for Entrambi, the left three for
            // Sinistra, the right three for Destra.
            if (_IstanzaEsame.MonoPodalico == Entita.MonoPodalicoEnum.Entrambi)
            {
                // The Length check keeps DrawLines from being called with fewer than two points
                // when there are fewer than two samples.
                if (PuntiGS1.Length > 1) g.DrawLines(rosso, PuntiGS1);
                if (PuntiGS2.Length > 1) g.DrawLines(viola, PuntiGS2);
                if (PuntiGS3.Length > 1) g.DrawLines(giallo, PuntiGS3);
                if (PuntiGD1.Length > 1) g.DrawLines(celeste, PuntiGD1);
                if (PuntiGD2.Length > 1) g.DrawLines(verde, PuntiGD2);
                if (PuntiGD3.Length > 1) g.DrawLines(blu, PuntiGD3);
            }
            if (_IstanzaEsame.MonoPodalico == Entita.MonoPodalicoEnum.Sinistra)
            {
                if (PuntiGS1.Length > 1) g.DrawLines(rosso, PuntiGS1);
                if (PuntiGS2.Length > 1) g.DrawLines(viola, PuntiGS2);
                if (PuntiGS3.Length > 1) g.DrawLines(giallo, PuntiGS3);
            }
            if (_IstanzaEsame.MonoPodalico == Entita.MonoPodalicoEnum.Destra)
            {
                if (PuntiGD1.Length > 1) g.DrawLines(celeste, PuntiGD1);
                if (PuntiGD2.Length > 1) g.DrawLines(verde, PuntiGD2);
                if (PuntiGD3.Length > 1) g.DrawLines(blu, PuntiGD3);
            }

            StampaCursore(g);

            return _ImmagineGrafico;
        }


        protected override Bitmap PaintLegenda()
        {
            int Count = _IstanzaEsame.ListaPesate.Count;

            // Swatches and variances depend only on the exam, so they are drawn once onto the
            // cached legend image; later calls reuse it.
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

                vS1.Text = DatiEsameSx.VarianzaVelocitaS1.ToString("0.00");
                vS2.Text = DatiEsameSx.VarianzaVelocitaS2.ToString("0.00");
                vS3.Text = DatiEsameSx.VarianzaVelocitaS3.ToString("0.00");
                vD1.Text = DatiEsameDx.VarianzaVelocitaD1.ToString("0.00");
                vD2.Text = DatiEsameDx.VarianzaVelocitaD2.ToString("0.00");
                vD3.Text = DatiEsameDx.VarianzaVelocitaD3.ToString("0.00");

                // Left-foot variances are hidden only for a right-foot exam, and right-foot
                // variances only for a left-foot exam.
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

            // An out-of-range cursor, such as a negative position, blanks every value label and
            // the time label.
            if (CurPesata >= 0 && CurPesata < Count)
            {
                Pesata pesa = _IstanzaEsame.ListaPesate[CurPesata];

                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
                {
                    gS1.Text = pesa.S1.ToString("0.00");
                    gS2.Text = pesa.S2.ToString("0.00");
                    gS3.Text = pesa.S3.ToString("0.00");
                    gD1.Text = pesa.D1.ToString("0.00");
                    gD2.Text = pesa.D2.ToString("0.00");
                    gD3.Text = pesa.D3.ToString("0.00");
                }

                // For single-foot exams the other foot's labels are emptied, so a stale value from
                // a previous mode is not repainted.
                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                {
                    gS1.Text = pesa.S1.ToString("0.00");
                    gS2.Text = pesa.S2.ToString("0.00");
                    gS3.Text = pesa.S3.ToString("0.00");
                    gD1.Text = string.Empty;
                    gD2.Text = string.Empty;
                    gD3.Text = string.Empty;
                }

                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Destra)
                {
                    gS1.Text = string.Empty;
                    gS2.Text = string.Empty;
                    gS3.Text = string.Empty;
                    gD1.Text = pesa.D1.ToString("0.00");
                    gD2.Text = pesa.D2.ToString("0.00");
                    gD3.Text = pesa.D3.ToString("0.00");
                }

                // Uses the same (index + 1) / Hz rule as the tick positions in Paint, so the time
                // shown matches the axis.
                double RunningTime = (double)(CurPesata + 1) / IstanzaEsame.Hz;

                gTempo.Text = $"t: {RunningTime:0.0} s";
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

            // Value labels are repainted on every call, while the swatches and variances above are
            // drawn only when the legend is first built.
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
        /// This chart shows a single exam, so extra exams are always refused.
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
