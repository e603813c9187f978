/*
 * Builds an 800×600 report bitmap for one examination. At the top is a table of mean, RMS
 * deviation and variance. Below it are two filled histograms of each weighing's overall centre of
 * pressure as a percent deviation from the examination mean, and under those a time trace of the X
 * and Y coordinates. The constructor computes the statistics once, and Paint only reads them from
 * DatiEsame. Paint fills the bins and raises YMaxX and YMaxY before it calls CalcolaYScala, which
 * also scans the weighings for YMax, so every scale it uses is set by that call. The legend is
 * built once and cached, and adding a second examination is always refused.
 */
using System;
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Pedana;

namespace ValbeFen.Grafici
{
    /// <summary>
    /// Report sheet with deviation histograms in percent of the mean, the X and Y
    /// centre-of-pressure traces over time, and a table of mean, RMS deviation and variance.
    /// </summary>
    public class GraficoStatisticheCDP : Grafico
    {
        public static float DefaultPen = 2f;

        private IDatiStatisticiEsame DatiEsame;
        private IDatiStatisticiEsame DatiEsameSx;
        private IDatiStatisticiEsame DatiEsameDx;

        /// <summary>
        /// Starts at -1 and is raised only in CalcolaYScala, so repeated paints keep the largest
        /// coordinate seen. With no weighings it stays -1, which falls in the "&lt; 12" band and
        /// gives a step of 3.
        /// </summary>
        protected double YMax = -1;
        protected float YScala = 5;
        protected int YScalaPeso = 4;
        /// <summary>
        /// Pixel spacing of the trace gridlines. With the 80-px limit in Paint, each side gets
        /// lines at 0, 18, 36, 54 and 72 px.
        /// </summary>
        protected int YScalaPixel = 18;
        protected double YMaxX = -1;
        protected double YMaxY = -1;
        /// <summary>
        /// Pixels per count for the X and Y histograms. CalcolaYScala sets them from YMaxX and
        /// YMaxY, which Paint must raise first.
        /// </summary>
        protected float YScala1 = 1, YScala2 = 1;

        public GraficoStatisticheCDP(Paziente p, Esame e, float dpen) : base(p, e, new Size(800, 600), dpen)
        {
            // Bx, By, the RMS deviations and the variances that Paint reads come from this single
            // call, because Paint does not recompute them.
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);
            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;
        }

        /// <summary>
        /// YMax is the largest absolute X or Y coordinate. It picks the trace step (YScalaPeso
        /// units per 18 px) so about 4 steps fit the 80-px half-height. For example, YMax = 25
        /// gives a step of 6 and a scale of 3 px per unit.
        /// </summary>
        protected void CalcolaYScala()
        {
            // Both coordinates feed one shared maximum, so the X and Y traces use the same
            // vertical scale.
            foreach (Pesata p in _IstanzaEsame.ListaPesate)
            {
                if (YMax < Math.Abs(p.BaricentroGenerale.Y))
                    YMax = Math.Abs(p.BaricentroGenerale.Y);
                if (YMax < Math.Abs(p.BaricentroGenerale.X))
                    YMax = Math.Abs(p.BaricentroGenerale.X);
            }

            // For example, YMax = 35 gives a step of 9 and a scale of 18/9 = 2 px per unit, so the
            // top gridline at 72 px is labelled 36.
            if (YMax < 12) YScalaPeso = 3;
            else if (YMax < 20) YScalaPeso = 4;
            else if (YMax < 30) YScalaPeso = 6;
            else if (YMax < 40) YScalaPeso = 9;
            else if (YMax < 80) YScalaPeso = 18;
            else YScalaPeso = 36;

            // Both operands are cast to float. Integer division would turn 18/4 into 4 instead of
            // 4.5.
            YScala = (float)YScalaPixel / (float)YScalaPeso;

            // Histogram bands with strict thresholds. For example, a peak bin of 60 counts gives 2
            // px per count, so a 120-px bar within the 150-px axis.
            if (YMaxX > 500) YScala1 = 0.25f;
            else if (YMaxX > 400) YScala1 = 0.3f;
            else if (YMaxX > 300) YScala1 = 0.375f;
            else if (YMaxX > 200) YScala1 = 0.5f;
            else if (YMaxX > 150) YScala1 = 0.75f;
            else if (YMaxX > 100) YScala1 = 1;
            else if (YMaxX > 75) YScala1 = 1.5f;
            else if (YMaxX > 50) YScala1 = 2f;
            else if (YMaxX > 30) YScala1 = 3f;
            else if (YMaxX > 15) YScala1 = 5f;
            else YScala1 = 10;

            if (YMaxY > 500) YScala2 = 0.25f;
            else if (YMaxY > 400) YScala2 = 0.3f;
            else if (YMaxY > 300) YScala2 = 0.375f;
            else if (YMaxY > 200) YScala2 = 0.5f;
            else if (YMaxY > 150) YScala2 = 0.75f;
            else if (YMaxY > 100) YScala2 = 1;
            else if (YMaxY > 75) YScala2 = 1.5f;
            else if (YMaxY > 50) YScala2 = 2f;
            else if (YMaxY > 30) YScala2 = 3f;
            else if (YMaxY > 15) YScala2 = 5f;
            else YScala2 = 10;
        }

        protected override Bitmap Paint()
        {
            // Sizes the trace arrays and sets the horizontal spacing of the trace. With zero
            // weighings the arrays are empty and no trace is drawn.
            int num_pesi = _IstanzaEsame.ListaPesate.Count;
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);
            // Outer border, then the left histogram box and a full-width box over the same rows.
            // Together they draw the divider at x 400 between the two histograms.
            g.DrawRectangle(nero, r(5, 5, 789, 590));
            g.DrawRectangle(nero, r(5, 125, 395, 260));
            g.DrawRectangle(nero, r(5, 125, 789, 260));
            // Histogram baseline in unscaled units. The vertical axes rise 150 above it, which
            // matches the tallest tick at 5 × 30.
            int loy = 320;

            int ox = x(200);
            int oy = y(loy);
            int ox2 = x(600);
            int oy2 = y(loy);

            int[] xs = new int[101];
            for (int i = 0; i < 101; i++) xs[i] = 0;

            int[] ys = new int[101];
            for (int i = 0; i < 101; i++) ys[i] = 0;

            foreach (Pesata p in _IstanzaEsame.ListaPesate)
            {
                // The deviation is in percent of the mean, so 110 with a mean of 100 lands in bin
                // +10. A zero Bx or By makes the division give infinity or NaN, and that point is
                // counted in no bin.
                int deltax1 = di(p.BaricentroGenerale.X * 100f / DatiEsame.Bx - 100);
                int deltay1 = di(p.BaricentroGenerale.Y * 100f / DatiEsame.By - 100);

                if (deltax1 >= -50 && deltax1 <= 50)
                    xs[deltax1 + 50]++;
                if (deltay1 >= -50 && deltay1 <= 50)
                    ys[deltay1 + 50]++;
            }

            Point[] points1 = new Point[103];
            Point[] points2 = new Point[103];

            // This must run before CalcolaYScala. Otherwise the bars would be scaled from the
            // peaks of an earlier paint.
            for (int i = 0; i < 101; i++)
            {
                if (YMaxX < xs[i])
                    YMaxX = xs[i];
                if (YMaxY < ys[i])
                    YMaxY = ys[i];
            }

            CalcolaYScala();

            for (int i = 0; i < 101; i++)
            {
                // Bin i sits at x 50 + 3i, and its height is the count times the scale. For
                // example, 20 counts at a scale of 5 rise 100 px above the baseline.
                points1[i + 1] = new Point(x(50 + 3 * i), oy - y(di(xs[i] * YScala1)));
                points2[i + 1] = new Point(x(450 + 3 * i), oy2 - y(di(ys[i] * YScala2)));
            }
            // These baseline points at both ends close each polygon, so the fill runs down to the
            // axis.
            points1[0] = new Point(x(50), oy);
            points1[102] = new Point(x(350), oy);
            points2[0] = new Point(x(450), oy2);
            points2[102] = new Point(x(750), oy2);

            g.FillPolygon(bluX.Brush, points1);
            g.FillPolygon(verdeY.Brush, points2);
            g.DrawLine(nero, p(50, loy), p(350, loy));
            g.DrawLine(nero, p(200, loy - 150), p(200, loy));
            g.DrawLine(nero, p(450, loy), p(750, loy));
            g.DrawLine(nero, p(600, loy - 150), p(600, loy));

            string s = Lingue.ScostamentodallamediaAsseX;
            string s2 = Lingue.ScostamentodallamediaAsseY;
            float f = g.MeasureString(s, fontDin).Width;
            float f2 = g.MeasureString(s2, fontDin).Width;
            g.DrawString(s, fontDin, Brushes.Black, (x(200) - f / 2), y(loy + 25));
            g.DrawString(s2, fontDin, Brushes.Black, (x(600) - f2 / 2), y(loy + 25));

            for (int i = -50; i <= 50; i += 10)
            {
                string s1 = i.ToString();
                float e = g.MeasureString(s1, fontDinSmall).Width;
                g.DrawString(s1, fontDinSmall, Brushes.Black, x(50 + 3 * (i + 50)) - e / 2, y(loy + 7));
                g.DrawString(s1, fontDinSmall, Brushes.Black, x(450 + 3 * (i + 50)) - e / 2, y(loy + 7));
                g.DrawLine(nero, new Point(x(50 + 3 * (i + 50)), y(loy - 2)), new Point(x(50 + 3 * (i + 50)), y(loy + 2)));
                g.DrawLine(nero, new Point(x(450 + 3 * (i + 50)), y(loy - 2)), new Point(x(450 + 3 * (i + 50)), y(loy + 2)));
            }

            for (int i = 1; i <= 5; i++)
            {
                // Each label divides the tick's pixel height by the scale. With a scale of 10 the
                // five ticks read 3, 6, 9, 12 and 15 counts.
                string s1 = ((30 * i) / YScala1).ToString();
                float e = g.MeasureString(s1, fontDinSmall).Height;
                string s2k = ((30 * i) / YScala2).ToString();
                float f2h = g.MeasureString(s2k, fontDinSmall).Height;
                g.DrawString(s1, fontDinSmall, Brushes.Black, x(207), y(loy - 30 * i) - e / 2);
                g.DrawString(s2k, fontDinSmall, Brushes.Black, x(607), y(loy - 30 * i) - e / 2);
                g.DrawLine(nero, new Point(x(198), y(loy - 30 * i)), new Point(x(202), y(loy - 30 * i)));
                g.DrawLine(nero, new Point(x(598), y(loy - 30 * i)), new Point(x(602), y(loy - 30 * i)));
            }

            //======================================================================================
            // GRAFICO CDP

            int cdp_oy = 485;
            // Left edge of the trace and the scaled screen y of its zero line at 485.
            int cdp_ox = x(GraficoStartX);
            int cdp_oxo = y(cdp_oy);

            // There is one trace point per weighing. Evenly spaced x positions across 700 scaled
            // px mean the time axis is stretched to the sample count.
            Point[] points_cx = new Point[num_pesi];
            Point[] points_cy = new Point[num_pesi];
            int prossimoSecondo = 1;

            for (int i = 0; i < num_pesi; i++)
            {
                Pesata p = _IstanzaEsame.ListaPesate[i];
                // The multiplication comes before the integer division to keep precision. The last
                // weighing lands at (n−1)/n of the width, not at the end.
                int xcoord = x(GraficoEndX) * i / num_pesi;
                // Screen y grows downward, so the scaled coordinate is subtracted from the zero
                // line to plot positive values upward.
                points_cx[i] = new Point(cdp_ox + xcoord, cdp_oxo - y(di(p.BaricentroGenerale.X * YScala)));
                points_cy[i] = new Point(cdp_ox + xcoord, cdp_oxo - y(di(p.BaricentroGenerale.Y * YScala)));
                // (i+1)/Hz marks whole elapsed seconds, with a tick and a grey grid line at each
                // second and a longer tick every 5 s. If Hz is an integer type this is integer
                // division.
                if (((i + 1) / IstanzaEsame.Hz) >= prossimoSecondo)
                {
                    // Every fifth second the tick extends 5 px further below the axis.
                    if (prossimoSecondo % 5 == 0)
                        g.DrawLine(nero, new Point(cdp_ox + xcoord, y(cdp_oy - 2)), new Point(cdp_ox + xcoord, y(cdp_oy + 2) + 5));
                    else
                        g.DrawLine(nero, new Point(cdp_ox + xcoord, y(cdp_oy - 2)), new Point(cdp_ox + xcoord, y(cdp_oy + 2)));
                    // The grey grid line spans from 88 units below the zero line to 72 above it.
                    g.DrawLine(grigioC, new Point(cdp_ox + xcoord, y(cdp_oy + 88)), new Point(cdp_ox + xcoord, y(cdp_oy - 72)));
                    prossimoSecondo++;
                }
            }

            int intervallo_valori = 0;
            int intervallo_pixels = 0;

            intervallo_valori = 0;
            intervallo_pixels = 0;

            // The loop draws gridlines each YScalaPixel px up to 80 px above the zero line,
            // labelled in steps of YScalaPeso. The thicker line marks zero.
            while (intervallo_pixels <= 80)
            {
                if (intervallo_valori == 0)
                    g.DrawLine(neroDoppio, p(65, cdp_oy - intervallo_pixels), p(780, cdp_oy - intervallo_pixels));
                else
                    g.DrawLine(nero, p(65, cdp_oy - intervallo_pixels), p(780, cdp_oy - intervallo_pixels));
                // Labels sit 10 units above their gridline so the text is roughly centred on it.
                g.DrawString(intervallo_valori.ToString(), fontDin, Brushes.Black, x(30), y(cdp_oy - intervallo_pixels - 10));
                intervallo_valori += YScalaPeso;
                intervallo_pixels += YScalaPixel;
            }

            intervallo_valori = 0;
            intervallo_pixels = 0;

            // This is the mirror below zero. Its zero line is redrawn thin over the thick one, and
            // its labels are negated.
            while (intervallo_pixels <= 80)
            {
                g.DrawLine(nero, p(65, cdp_oy + intervallo_pixels), p(780, cdp_oy + intervallo_pixels));
                g.DrawString((-intervallo_valori).ToString(), fontDin, Brushes.Black, x(30), y(cdp_oy + intervallo_pixels - 10));
                intervallo_valori += YScalaPeso;
                intervallo_pixels += YScalaPixel;
            }

            // The arrow and the "s" label mark the right end of the time axis.
            StampaFrecciaAsseX(p(780, cdp_oy));
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(cdp_oy + 7)));

            // The vertical trace axis at x 70 runs from 80 above zero to 88 below, and gets its
            // arrow at the top.
            g.DrawLine(neroDoppio, p(70, cdp_oy - 80), p(70, cdp_oy + 88));
            StampaFrecciaAsseY(p(70, cdp_oy - 80));

            // DrawLines is guarded for fewer than two points, since it throws on them.
            if (points_cx.Length > 1)
                g.DrawLines(bluX, points_cx);
            if (points_cy.Length > 1)
                g.DrawLines(verdeY, points_cy);

            //======================================================================================
            // Varianza/SQM

            int yt = 20;
            // yt2 is the header row of the statistics table, and yt is the row step. The X values
            // go on the first row below the header and the Y values on the second.
            int yt2 = 30;

            string totx1 = Lingue.AndamentoCoordinateBaricentro;
            float tol1 = g.MeasureString(totx1, fontDin).Width;
            // The trace title is centred at the bottom of the sheet, not in the table area.
            g.DrawString(totx1, fontDin, nero.Brush, new PointF(x(400) - tol1 / 2, y(574)));

            string totx2 = Lingue.Media;

            g.DrawString(totx2, fontDin, nero.Brush, new PointF(x(300), y(yt2)));

            string totx3 = Lingue.SQM;

            g.DrawString(totx3, fontDin, nero.Brush, new PointF(x(400), y(yt2)));

            string totx4 = Lingue.Varianza;

            g.DrawString(totx4, fontDin, nero.Brush, new PointF(x(500), y(yt2)));

            g.DrawString(Lingue.AsseX, fontDin, nero.Brush, new PointF(x(200), y(yt2 + yt)));
            g.DrawString(Lingue.AsseY, fontDin, nero.Brush, new PointF(x(200), y(yt2 + yt * 2)));

            // Column x 300 holds the mean, 400 the RMS deviation and 500 the variance, under the
            // headers drawn above.
            g.DrawString(DatiEsame.Bx.ToString("0.00"), fontDin, nero.Brush, new PointF(x(300), y(yt2 + yt)));
            g.DrawString(DatiEsame.By.ToString("0.00"), fontDin, nero.Brush, new PointF(x(300), y(yt2 + yt * 2)));

            g.DrawString(DatiEsame.ScartoQuadraticoMedioX.ToString("0.00"), fontDin, nero.Brush, new PointF(x(400), y(yt2 + yt)));
            g.DrawString(DatiEsame.ScartoQuadraticoMedioY.ToString("0.00"), fontDin, nero.Brush, new PointF(x(400), y(yt2 + yt * 2)));

            g.DrawString(DatiEsame.VarianzaX.ToString("0.00"), fontDin, nero.Brush, new PointF(x(500), y(yt2 + yt)));
            g.DrawString(DatiEsame.VarianzaY.ToString("0.00"), fontDin, nero.Brush, new PointF(x(500), y(yt2 + yt * 2)));

            StampaLogoLizard(x(790), y(80), true);
            //======================================================================================
            return _ImmagineGrafico;
        }

        protected override Bitmap PaintLegenda()
        {
            // Built on the first call and kept in _ImmagineLegenda, so later calls return the same
            // bitmap.
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(true, true);
            }

            return _ImmagineLegenda;
        }

        public override bool AggiungiEsame(Esame e)
        {
            // This chart always shows a single examination, and IsAggiungiEsameAbilitato below
            // also reports false.
            return false;
        }

        public override bool IsAggiungiEsameAbilitato()
        {
            return false;
        }
    }
}
