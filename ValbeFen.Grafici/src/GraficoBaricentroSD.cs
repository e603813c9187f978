/*
 * Renders a per-foot centre-of-gravity chart for up to five exams on an 800×600 bitmap. It draws
 * side-by-side plots for the left (sx) and right (dx) sides, a statistics table under each plot,
 * and a full-width strip of direction and note lines. Paint walks the exam list in order. For each
 * exam it computes the statistics and builds left and right point paths from every reading, then
 * draws guide lines, curves and table rows only for the sides that the exam's MonoPodalico value
 * selects. The fields DatiEsame, DatiEsameSx, DatiEsameDx and tratteggio are overwritten for each
 * exam, and AggiungiEsame limits the list.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using ValbeFen.Entita;
using ValbeFen.Pedana;

namespace ValbeFen.Grafici
{    
    public class GraficoBaricentroSD : Grafico
	{
        public static float DefaultPen = 1.0f;

        private IDatiStatisticiEsame DatiEsame;
        private IDatiStatisticiEsame DatiEsameSx;
        private IDatiStatisticiEsame DatiEsameDx;
        protected Pen tratteggio;

        protected double XMax = -1;
        protected double YMax = -1;
        /// <summary>
        /// Multiplier applied to every plotted coordinate after the side mapping; CalcolaYScala
        /// resets it at the start of each Paint.
        /// </summary>
        protected int YScala = 5;

        /// <summary>
        /// Passes the base class a fixed 800×600 size together with the patient, the first exam and
        /// the pen width.
        /// </summary>
        public GraficoBaricentroSD(ValbeFen.Entita.Paziente p, ValbeFen.Entita.Esame e, float dpen) : base(p, e, new Size(800, 600), dpen)
		{
		}


        protected void CalcolaYScala()
        {
            YScala = 5;
        }                       

        /// <summary>
        /// Forwards to the static Pesata method of the same name. Paint applies BDX and BDY to
        /// BaricentroDestro and applies BSX and BSY to BaricentroSinistro.
        /// </summary>
        protected double BDX(double BarX)
        {
            return Pesata.BDX(BarX);
        }

        protected double BDY(double BarY)
        {

            return Pesata.BDY(BarY);
        }

        protected double BSX(double BarX)
        {
            return Pesata.BSX(BarX);
        }

        protected double BSY(double BarY)
        {
            return Pesata.BSY(BarY);
        }

        protected override Bitmap Paint()
        {
            // A new bitmap and Graphics are created on every call, and the returned bitmap is also
            // kept in _ImmagineGrafico.
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);

            g = Graphics.FromImage(_ImmagineGrafico);

            g.Clear(Color.White);

            // Five frames: left plot, right plot, left table, right table, and a full-width strip
            // for the direction and note lines.
            g.DrawRectangle(nero, r(5, 5, 394, 410));
            g.DrawRectangle(nero, r(405, 5, 390, 410));
            g.DrawRectangle(nero, r(5, 420, 394, 100));
            g.DrawRectangle(nero, r(405, 420, 390, 100));
            g.DrawRectangle(nero, r(5, 522, 790, 77));
            
            CalcolaYScala();

            // Each plot has its own origin; both lie on row y(207), and the right origin is 400
            // units further across.
            int CentroXSX = x(202);
            int CentroYSX = y(207);

            int CentroXDX = x(602);
            int CentroYDX = y(207);

            g.DrawLine(neroDoppio, p(10, 207), p(389, 207));    // X SX
            g.DrawLine(neroDoppio, p(202, 10), p(202, 404));    // Y SX
            g.DrawString("+X", fontDin, nero.Brush, new PointF(x(371), y(216)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(12), y(216)));

            g.DrawString("+Y", fontDin, nero.Brush, new PointF(x(204), y(12)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(204), y(402)));

            StampaFrecciaAsseX(p(389, 207));
            StampaFrecciaAsseY(p(202, 10));

            g.DrawLine(neroDoppio, p(410, 207), p(789, 207));    // X DX
            g.DrawLine(neroDoppio, p(602, 10), p(602, 404));    // Y DX
            g.DrawString("+X", fontDin, nero.Brush, new PointF(x(771), y(216)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(412), y(216)));

            g.DrawString("+Y", fontDin, nero.Brush, new PointF(x(604), y(12)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(604), y(402)));

            StampaFrecciaAsseX(p(789, 207));
            StampaFrecciaAsseY(p(602, 10));


            for (int i = 0; i < this._IstanzaEsami.Count; i++)
            {
                // The colour depends only on the exam's index, so one exam's curves, guide lines,
                // table rows and text line share it.
                Pen Colore = ScegliColori(i);
                // Cloning lets the dash settings change without altering the solid pen used for
                // the curves; the pattern 5,5,2,5 gives dash, gap, short dash, gap, measured in
                // pen widths.
                this.tratteggio = (Pen)Colore.Clone();
                this.tratteggio.DashStyle = DashStyle.Custom;
                this.tratteggio.DashPattern = new float[] { 5, 5, 2, 5 };

                Esame esame = this._IstanzaEsami[i];                

                // Runs before the exam's three statistic sets are read, and runs again on every
                // Paint.
                DatiStatisticiEsame.CalcolaDatiStatisticiEsame(esame);

                this.DatiEsame = esame.DatiEsame;
                this.DatiEsameSx = esame.DatiEsameSx;
                this.DatiEsameDx = esame.DatiEsameDx;

                int num = esame.ListaPesate.Count;

                // The left guide lines are drawn only when the exam covers both sides or only the
                // left side.
                if (esame.MonoPodalico == MonoPodalicoEnum.Entrambi || esame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                {
                    // Guide lines at the side's mean X and Y use the side statistics directly,
                    // without BSX or BDX mapping; Y is subtracted from the origin so that positive
                    // values plot upward.
                    g.DrawLine(tratteggio, new Point(x(20), CentroYSX - y(di(DatiEsameSx.By * YScala))), new Point(x(384), CentroYSX - y(di(DatiEsameSx.By * YScala))));
                    g.DrawLine(tratteggio, new Point(CentroXSX + x(di(DatiEsameSx.Bx * YScala)), y(20)), new Point(CentroXSX + x(di(DatiEsameSx.Bx * YScala)), y(384)));
                }

                if (esame.MonoPodalico == MonoPodalicoEnum.Entrambi || esame.MonoPodalico == MonoPodalicoEnum.Destra)
                {
                    g.DrawLine(tratteggio, new Point(x(420), CentroYDX - y(di(DatiEsameDx.By * YScala))), new Point(x(784), CentroYDX - y(di(DatiEsameDx.By * YScala))));
                    g.DrawLine(tratteggio, new Point(CentroXDX + x(di(DatiEsameDx.Bx * YScala)), y(20)), new Point(CentroXDX + x(di(DatiEsameDx.Bx * YScala)), y(384)));
                }

                // Both arrays are filled for every reading whatever the exam mode; the mode only
                // decides which of them are drawn.
                Point[] ptsSx = new Point[num];
                Point[] ptsDx = new Point[num];
                int k = 0;
                foreach (Pesata pesata in esame.ListaPesate)
                {
                    // Each coordinate goes through the side mapping first and is then multiplied
                    // by YScala; a mapped X of 3 enters di as 15.
                    ptsSx[k] = new Point(CentroXSX + x(di(BSX(pesata.BaricentroSinistro.X) * YScala)), CentroYSX - y(di(BSY(pesata.BaricentroSinistro.Y) * YScala)));
                    ptsDx[k] = new Point(CentroXDX + x(di(BDX(pesata.BaricentroDestro.X) * YScala)), CentroYDX - y(di(BDY(pesata.BaricentroDestro.Y) * YScala)));
                    k++;
                }
                // Each DrawCurve call is guarded so an exam with fewer than two readings draws no
                // path.
                if (esame.MonoPodalico == MonoPodalicoEnum.Entrambi)
                {
                    if (ptsSx.Length > 1) g.DrawCurve(Colore, ptsSx);
                    if (ptsDx.Length > 1) g.DrawCurve(Colore, ptsDx);
                }

                // A single-foot exam draws only the curve for its own side, and an exam whose mode
                // is none of the three values draws no curve.
                if (esame.MonoPodalico == MonoPodalicoEnum.Sinistra && ptsSx.Length > 1) g.DrawCurve(Colore, ptsSx);
                if (esame.MonoPodalico == MonoPodalicoEnum.Destra && ptsDx.Length > 1) g.DrawCurve(Colore, ptsDx);

                // riga (17) spaces the table rows, and rigapicc (15) spaces the lines in the
                // bottom strip.
                int riga = y(17);
                int rigapicc = y(15);
                int n1l = x(49);
                int n1r = x(1);
                // n2sx is the header line. Labels sit on it for exam 0, and each exam's values are
                // written one riga lower, so exam i's values land at y(421) + (i + 1) × riga; exam
                // 0's values appear directly under the headers.
                int n2sx = y(421) + i * riga;

                // The right table uses the same rows, shifted across to start at x(401).
                int n2dx = x(401);

                // Headers are written once, with exam 0. Column k starts k × n1l from the table's
                // left edge, and the exam code sits in column 0 with an x(5) inset.
                if (i == 0)
                {
                    g.DrawString("X mm", fontDin, Brushes.Black, new PointF((n1r + n1l), n2sx));
                    g.DrawString("Y mm", fontDin, Brushes.Black, new PointF((n1r + n1l * 2), n2sx));
                    g.DrawString("Var V", fontDin, Brushes.Black, new PointF((n1r + n1l * 3), n2sx));
                    g.DrawString("R.For.", fontDin, Brushes.Black, new PointF((n1r + n1l * 4), n2sx));
                    g.DrawString("A mmq", fontDin, Brushes.Black, new PointF((n1r + n1l * 5), n2sx));
                    g.DrawString("V mm/s", fontDin, Brushes.Black, new PointF((n1r + n1l * 6), n2sx));
                    g.DrawString("L mm", fontDin, Brushes.Black, new PointF((n1r + n1l * 7), n2sx));
                }

                // Left values are printed only when the exam covers the left side, so a right-only
                // exam leaves its left row blank.
                if (esame.MonoPodalico == MonoPodalicoEnum.Entrambi || esame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                {
                    g.DrawString(esame.CODESAME, fontDin, Colore.Brush, new PointF(n1r + x(5), n2sx + riga));
                    g.DrawString(DatiEsameSx.Bx.ToString("0.00"), fontDin, Colore.Brush, new PointF((n1r + n1l), n2sx + riga));
                    g.DrawString(DatiEsameSx.By.ToString("0.00"), fontDin, Colore.Brush, new PointF(n1r + n1l * 2, n2sx + riga));
                    g.DrawString(DatiEsameSx.VarianzaVelocita.ToString("0.00"), fontDin, Colore.Brush, new PointF(n1r + n1l * 3, n2sx + riga));
                    g.DrawString(DatiEsameSx.RapportodiForma.ToString("0.00"), fontDin, Colore.Brush, new PointF(n1r + n1l * 4, n2sx + riga));
                    g.DrawString(DatiEsameSx.Area.ToString("0.00"), fontDin, Colore.Brush, new PointF(n1r + n1l * 5, n2sx + riga));
                    g.DrawString(DatiEsameSx.V.ToString("0.00"), fontDin, Colore.Brush, new PointF(n1r + n1l * 6, n2sx + riga));
                    g.DrawString(DatiEsameSx.Lunghezza.ToString("0.00"), fontDin, Colore.Brush, new PointF(n1r + n1l * 7, n2sx + riga));
                }

                if (i == 0)
                {
                    g.DrawString("X mm", fontDin, Brushes.Black, new PointF((n2dx + n1l), n2sx));
                    g.DrawString("Y mm", fontDin, Brushes.Black, new PointF((n2dx + n1l * 2), n2sx));
                    g.DrawString("Var V", fontDin, Brushes.Black, new PointF((n2dx + n1l * 3), n2sx));
                    g.DrawString("R.For.", fontDin, Brushes.Black, new PointF((n2dx + n1l * 4), n2sx));
                    g.DrawString("A mmq", fontDin, Brushes.Black, new PointF((n2dx + n1l * 5), n2sx));
                    g.DrawString("V mm/s", fontDin, Brushes.Black, new PointF((n2dx + n1l * 6), n2sx));
                    g.DrawString("L mm", fontDin, Brushes.Black, new PointF((n2dx + n1l * 7), n2sx));
                }

                if (esame.MonoPodalico == MonoPodalicoEnum.Entrambi || esame.MonoPodalico == MonoPodalicoEnum.Destra)
                {
                    g.DrawString(esame.CODESAME, fontDin, Colore.Brush, new PointF(n2dx + x(5), n2sx + riga));
                    g.DrawString(DatiEsameDx.Bx.ToString("0.00"), fontDin, Colore.Brush, new PointF(n2dx + n1l, n2sx + riga));
                    g.DrawString(DatiEsameDx.By.ToString("0.00"), fontDin, Colore.Brush, new PointF(n2dx + n1l * 2, n2sx + riga));
                    g.DrawString(DatiEsameDx.VarianzaVelocita.ToString("0.00"), fontDin, Colore.Brush, new PointF(n2dx + n1l * 3, n2sx + riga));
                    g.DrawString(DatiEsameDx.RapportodiForma.ToString("0.00"), fontDin, Colore.Brush, new PointF(n2dx + n1l * 4, n2sx + riga));
                    g.DrawString(DatiEsameDx.Area.ToString("0.00"), fontDin, Colore.Brush, new PointF(n2dx + n1l * 5, n2sx + riga));
                    g.DrawString(DatiEsameDx.V.ToString("0.00"), fontDin, Colore.Brush, new PointF(n2dx + n1l * 6, n2sx + riga));
                    g.DrawString(DatiEsameDx.Lunghezza.ToString("0.00"), fontDin, Colore.Brush, new PointF(n2dx + n1l * 7, n2sx + riga));
                }

                // Angles are computed for both sides whatever the mode, from the min and max
                // values in each side's statistics.
                double angoloSx = DatiStatisticiEsame.CalcolaAngoloConAsseY(DatiEsameSx.Bxmin, DatiEsameSx.Bymax, DatiEsameSx.Bxmax, DatiEsameSx.Bymin);
                double angoloDx = DatiStatisticiEsame.CalcolaAngoloConAsseY(DatiEsameDx.Bxmin, DatiEsameDx.Bymax, DatiEsameDx.Bxmax, DatiEsameDx.Bymin);

                // Both angles are shifted down by 15 before they are shown.
                angoloSx -= 15;
                angoloDx -= 15;

                String s = "DIR ";

                // An infinite or NaN angle is shown as "-" instead of a number.
                if (Double.IsInfinity(angoloSx) || Double.IsNaN(angoloSx))
                    s = s + "- (sx) " ;
                else
                    s = s + angoloSx.ToString("0.00") + "° (sx) ";


                if (Double.IsInfinity(angoloDx) || Double.IsNaN(angoloDx))
                    s = s + "- (dx) ";
                else
                    s = s  + angoloDx.ToString("0.00") + "° (dx) ";

                // When present, the note follows a " | " separator, so the line reads "DIR <angle>
                // (sx) <angle> (dx) | <note>".
                String n = esame.GetNote();

                if (n != null && n.Length > 0)
                {
                    s += " | " + n;
                }

                // s always holds at least the DIR text here, so every exam gets a line. It is
                // flattened and cut at 110 characters plus "...": a 130-character line prints its
                // first 110 characters followed by "...".
                if (s != null && s.Length > 0)
                {
                    s = s.Replace("\n", " ");
                    s = s.Replace("\r", " ");
                    s = s.Replace("\r\n", " ");

                    if (s.Length > 110)
                    {
                        s = s.Substring(0, 110) + "...";
                    }

                    int posX = n1r + x(5);
                    // The lines start six table rows below y(425), under the rows used by up to
                    // five exams, and move down one rigapicc per exam index.
                    int posY = y(425) + riga * 6 + rigapicc * i;

                    g.DrawString(esame.CODESAME + ": " + s, fontDinSmall, Colore.Brush, new PointF(posX, posY));
                }
            }

            // The logo is the last thing drawn and sits near the bottom right of the right plot
            // frame.
            this.StampaLogoLizard(x(790), y(405), true);

            return _ImmagineGrafico;
        }


        protected override Bitmap PaintLegenda()
        {
            // The legend background is built on the first call and reused on later calls; nothing
            // else is drawn into it.
            if (_ImmagineLegenda == null) _ImmagineLegenda = GetSfondoLegenda(false, false);
            return _ImmagineLegenda;
        }



        /// <summary>
        /// Accepts at most five exams. When five are already present the exam is not added and
        /// false is returned, so the caller can tell that a sixth was refused. Duplicate exams are
        /// not checked.
        /// </summary>
        public override bool AggiungiEsame(Esame e)
        {
            if (_IstanzaEsami.Count >= 5)
                return false;
            _IstanzaEsami.Add(e);
            return true;
        }

        /// <summary>
        /// Always reports that adding is enabled, even when the list is full; only AggiungiEsame
        /// enforces the limit.
        /// </summary>
        public override bool IsAggiungiEsameAbilitato()
        {
            return true;
        }
    }
}
