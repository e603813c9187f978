/*
 * Draws two side-by-side histograms of how far each sample in ListaPesate strays from the exam's
 * mean centre, one for the X offset and one for the Y offset. The constructor computes the exam
 * statistics and keeps the mean whose Bx and By Paint subtracts from each sample's
 * BaricentroGenerale. Paint counts the offsets into 101 bins and derives a vertical scale from the
 * tallest bin through CalcolaYScala. It then draws filled polygons, axes, tick labels and the
 * total X and Y span. The legend image is built once and reused, and adding further exams is
 * refused.
 */
using System;
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Pedana;

namespace ValbeFen.Grafici
{
    public class GraficoIstogrammaOscillazioni : Grafico
    {
        public static float DefaultPen = 1f;

        /// <summary>
        /// Mean statistics of the whole exam; only its Bx and By are read, as the origin of every
        /// offset.
        /// </summary>
        private IDatiStatisticiEsame DatiEsame;
        private IDatiStatisticiEsame DatiEsameSx;
        private IDatiStatisticiEsame DatiEsameDx;

        protected Pen tratteggio;

        /// <summary>
        /// Largest bin count seen for X and Y. They start at -1 and are only ever raised in Paint,
        /// so a later Paint keeps any larger maximum left by an earlier one.
        /// </summary>
        protected double YMaxX = -1;
        protected double YMaxY = -1;
        /// <summary>
        /// Vertical multipliers applied to bin counts, set by CalcolaYScala from YMaxX and YMaxY.
        /// </summary>
        protected float YScala1 = 1, YScala2 = 1;

        public GraficoIstogrammaOscillazioni(Paziente p, Esame e, float dpen) : base(p, e, new Size(800, 600), dpen)
        {
            // Must run before the three reads below, which take the statistics it stores on the
            // exam.
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);
            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;
        }

        /// <summary>
        /// Maps the tallest bin count to a multiplier so the tallest bar fits the 150 units between
        /// the baseline at 200 and the top at 50. Each band's upper bound times its factor is 150:
        /// a maximum of 40 falls in the &gt;30 band, factor 3, bar height 120, and exactly 100
        /// gives factor 1.5 and height 150. Counts above 500 use 0.25 with no upper bound, and
        /// counts up to 15 use 10.
        /// </summary>
        protected void CalcolaYScala()
        {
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

            // The same bands, applied to the Y histogram's maximum.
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
            int num_pesi = _IstanzaEsame.ListaPesate.Count;
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);
            g.DrawRectangle(nero, r(5, 5, 394, 320));
            g.DrawRectangle(nero, r(405, 5, 390, 320));

            int ox = x(200);
            int oy = y(200);
            int ox2 = x(600);
            int oy2 = y(200);

            // Sentinels replaced by the first sample. With no samples they survive and are zeroed
            // below.
            double globalMinX = 100000, globalMaxX = -100000;
            double globalMinY = 100000, globalMaxY = -100000;

            // One bin per whole offset from -50 to +50, stored at index offset + 50.
            int[] xs = new int[101];
            for (int i = 0; i < 101; i++) xs[i] = 0;

            int[] ys = new int[101];
            for (int i = 0; i < 101; i++) ys[i] = 0;

            foreach (Pesata p in _IstanzaEsame.ListaPesate)
            {
                // Offsets are relative to the exam mean, so a sample sitting exactly on the mean
                // adds to the centre bin.
                double delta_X = p.BaricentroGenerale.X - DatiEsame.Bx;
                double delta_Y = p.BaricentroGenerale.Y - DatiEsame.By;

                if (delta_X < globalMinX)
                    globalMinX = delta_X;

                if (delta_X > globalMaxX)
                    globalMaxX = delta_X;

                if (delta_Y < globalMinY)
                    globalMinY = delta_Y;

                if (delta_Y > globalMaxY)
                    globalMaxY = delta_Y;

                int deltax1 = di(delta_X);
                int deltay1 = di(delta_Y);

                // Values returned by di outside -50..50 are dropped from the histogram but have
                // already counted toward the min/max span above.
                if (deltax1 >= -50 && deltax1 <= 50)
                    xs[deltax1 + 50]++;
                if (deltay1 >= -50 && deltay1 <= 50)
                    ys[deltay1 + 50]++;
            }

            // Without this, the sentinels would give a span of 200000 for an empty exam.
            if (_IstanzaEsame.ListaPesate.Count == 0)
            {
                globalMinX = 0;
                globalMaxX = 0;
                globalMinY = 0;
                globalMaxY = 0;
            }

            // 101 bin tops plus a baseline point at each end, so FillPolygon closes the shape
            // along the axis.
            Point[] points1 = new Point[103];
            Point[] points2 = new Point[103];

            // Finds the tallest bin in each histogram, which CalcolaYScala needs before any bar is
            // placed.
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
                // Bin i sits 3 units right of bin i-1, spanning 50 to 350 (or 450 to 750). Its
                // height is count times scale, so 12 samples at scale 5 rise 60 units above the
                // baseline.
                points1[i + 1] = new Point(x(50 + 3 * i), oy - y(di(xs[i] * YScala1)));
                points2[i + 1] = new Point(x(450 + 3 * i), oy2 - y(di(ys[i] * YScala2)));
            }
            points1[0] = new Point(x(50), oy);
            points1[102] = new Point(x(350), oy);
            points2[0] = new Point(x(450), oy2);
            points2[102] = new Point(x(750), oy2);

            g.FillPolygon(bluX.Brush, points1);
            g.FillPolygon(verdeY.Brush, points2);
            g.DrawLine(nero, p(50, 200), p(350, 200));
            g.DrawLine(nero, p(200, 50), p(200, 200));
            g.DrawLine(nero, p(450, 200), p(750, 200));
            g.DrawLine(nero, p(600, 50), p(600, 200));

            string s = Lingue.IstogrammaOscillazioniAsseX + " [mm]";
            string s2 = Lingue.IstogrammaOscillazioniAsseY + " [mm]";
            float f = g.MeasureString(s, fontDin).Width;
            float f2 = g.MeasureString(s2, fontDin).Width;

            g.DrawString(s, fontDin, Brushes.Black, x(200) - f / 2, y(260));
            g.DrawString(s2, fontDin, Brushes.Black, x(600) - f2 / 2, y(260));

            // Horizontal ticks every 10 offset units, at the same 50 + 3·(offset + 50) position
            // the bins use.
            for (int i = -50; i <= 50; i += 10)
            {
                string s1 = i.ToString();
                float e = g.MeasureString(s1, fontDinSmall).Width;
                g.DrawString(s1, fontDinSmall, Brushes.Black, x(50 + 3 * (i + 50)) - e / 2, y(207));
                g.DrawString(s1, fontDinSmall, Brushes.Black, x(450 + 3 * (i + 50)) - e / 2, y(207));
                g.DrawLine(nero, new Point(x(50 + 3 * (i + 50)), y(198)), new Point(x(50 + 3 * (i + 50)), y(202)));
                g.DrawLine(nero, new Point(x(450 + 3 * (i + 50)), y(198)), new Point(x(450 + 3 * (i + 50)), y(202)));
            }

            for (int i = 1; i <= 5; i++)
            {
                // Labels give the count at heights 30, 60 … 150, that is the height divided by the
                // scale. At scale 3 they read 10 to 50.
                string s1 = ((30 * i) / YScala1).ToString();
                float e = g.MeasureString(s1, fontDinSmall).Height;
                string s2k = ((30 * i) / YScala2).ToString();
                float f2h = g.MeasureString(s2k, fontDinSmall).Height;
                g.DrawString(s1, fontDinSmall, Brushes.Black, x(207), y(200 - 30 * i) - e / 2);
                g.DrawString(s2k, fontDinSmall, Brushes.Black, x(607), y(200 - 30 * i) - f2h / 2);
                g.DrawLine(nero, new Point(x(198), y(200 - 30 * i)), new Point(x(202), y(200 - 30 * i)));
                g.DrawLine(nero, new Point(x(598), y(200 - 30 * i)), new Point(x(602), y(200 - 30 * i)));
            }

            int oyt = y(340);

            // Span between the smallest and largest offset over all samples, shown with two
            // decimals.
            double dlt1 = Math.Abs(globalMaxX - globalMinX);
            double dlt2 = Math.Abs(globalMaxY - globalMinY);
            string maxstr1 = Lingue.MaxOscillazione + "   " + dlt1.ToString("0.00");
            float stirng_width = g.MeasureString(maxstr1, fontDin).Width;
            string maxstr2 = Lingue.MaxOscillazione + "   " + dlt2.ToString("0.00");
            float stirng_width2 = g.MeasureString(maxstr2, fontDin).Width;
            g.DrawString(maxstr1, fontDin, Brushes.Black, new PointF(x(200) - stirng_width / 2, oyt));
            g.DrawString(maxstr2, fontDin, Brushes.Black, new PointF(x(600) - stirng_width2 / 2, oyt));

            StampaLogoLizard(x(795), y(320), true);
            return _ImmagineGrafico;
        }

        protected override Bitmap PaintLegenda()
        {
            // The legend is built on first request, and the same bitmap is returned afterwards.
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(true, true);
            }

            return _ImmagineLegenda;
        }

        /// <summary>
        /// Returning false keeps this chart to a single exam.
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
