/*
 * Renders a chart comparing the general centre of gravity of up to five exams on an 800×600
 * bitmap, with a plot panel on the left and a statistics table on the right. Paint walks the exam
 * list in order. For each exam it computes the statistics, draws dashed mean lines and the reading
 * path in the colour picked for that exam's index, and then writes a table column and an optional
 * note line. The fields DatiEsame, DatiEsameSx, DatiEsameDx and tratteggio are overwritten on
 * every pass, so after Paint returns they hold the last exam's values. AggiungiEsame limits the
 * list that Paint iterates.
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
    public class GraficoBaricentroG: Grafico
	{
        public static float DefaultPen = 1.0f;

        private IDatiStatisticiEsame DatiEsame;
        private IDatiStatisticiEsame DatiEsameSx;
        private IDatiStatisticiEsame DatiEsameDx;
        protected Pen tratteggio;

        protected double XMax = -1;
        protected double YMax = -1;
        /// <summary>
        /// Multiplier applied to every centre-of-gravity coordinate before it is offset from the
        /// plot centre; CalcolaYScala resets it at the start of each Paint.
        /// </summary>
        protected int YScala = 5;

        /// <summary>
        /// Passes the base class a fixed 800×600 size together with the patient, the first exam and
        /// the pen width.
        /// </summary>
        public GraficoBaricentroG(ValbeFen.Entita.Paziente p, ValbeFen.Entita.Esame e, float dpen) : base(p, e, new Size(800, 600), dpen)
		{
		}
  

        /// <summary>
        /// Sets the scale to the constant 5, so a coordinate of 4 enters di as 20.
        /// </summary>
        protected void CalcolaYScala()
        {
            YScala = 5;
        }

		protected override Bitmap Paint()
        {
            // A new bitmap and Graphics are created on every call, and the returned bitmap is also
            // kept in _ImmagineGrafico.
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);

            g = Graphics.FromImage(_ImmagineGrafico);

            g.Clear(Color.White);

            // The left frame holds the plot and the right frame holds the statistics table.
            g.DrawRectangle(nero, r(5, 5, 500, 590));
            g.DrawRectangle(nero, r(510, 5, 284, 590));

            CalcolaYScala();

            // The plot origin is at (250, 300), where the two axes drawn below cross.
            int CentroX = x(250);
            int CentroY = y(300);

            g.DrawLine(neroDoppio, p(20, 300), p(480, 300));    // X
            g.DrawLine(neroDoppio, p(250, 70), p(250, 530));    // Y            
            
            g.DrawString("+X", fontDin, nero.Brush, new PointF(x(462), y(309)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(22), y(309)));

            g.DrawString("+Y", fontDin, nero.Brush, new PointF(x(252), y(72)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(252), y(528)));

            StampaFrecciaAsseX(p(480, 300));
            StampaFrecciaAsseY(p(250, 70));
 
            for (int i = 0; i < this._IstanzaEsami.Count; i++)
            {
                // The colour depends only on the exam's position in the list, so one exam's curve,
                // dashed lines, table column and note all share it.
                Pen Colore = ScegliColori(i);
                // Cloning lets the dash settings change without altering the solid pen used for
                // the curve; the pattern 5,5,2,5 gives dash, gap, short dash, gap, measured in pen
                // widths.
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
                // Dashed horizontal line at the exam's mean Y. The value is subtracted from
                // CentroY so that positive Y plots upward, since bitmap rows grow downward; By = 4
                // becomes 4 × 5 = 20 before di and y.
                g.DrawLine(tratteggio, new Point(x(25), CentroY - y(di(DatiEsame.By * YScala))), new Point(x(475), CentroY - y(di(DatiEsame.By * YScala))));

                // For single-foot exams the mean X passes through Pesata.BSX or Pesata.BDX, the
                // same mapping applied to each reading below, so the dashed line and the curve
                // share one X reference.
                if (esame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                {
                    g.DrawLine(tratteggio, new Point(CentroX + x(di(Pesata.BSX(DatiEsame.Bx) * YScala)), y(75)), new Point(CentroX + x(di(Pesata.BSX(DatiEsame.Bx) * YScala)), y(525)));
                }
                else if (esame.MonoPodalico == MonoPodalicoEnum.Destra)
                {
                    g.DrawLine(tratteggio, new Point(CentroX + x(di(Pesata.BDX(DatiEsame.Bx) * YScala)), y(75)), new Point(CentroX + x(di(Pesata.BDX(DatiEsame.Bx) * YScala)), y(525)));
                }
                else
                {
                    g.DrawLine(tratteggio, new Point(CentroX + x(di(DatiEsame.Bx * YScala)), y(75)), new Point(CentroX + x(di(DatiEsame.Bx * YScala)), y(525)));
                }

                // One point per reading in list order; k indexes the array in step with the
                // foreach.
                Point[] pts = new Point[num];

                int k = 0;
                // Only the X coordinate gets the per-foot mapping; Y is always scaled directly.
                foreach (Pesata pesata in esame.ListaPesate)
                {
                    if (esame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                    {
                        pts[k] = new Point(CentroX + x(di(Pesata.BSX((double)pesata.BaricentroGenerale.X) * YScala)), CentroY - y(di(pesata.BaricentroGenerale.Y * YScala)));
                    }
                    else if (esame.MonoPodalico == MonoPodalicoEnum.Destra)
                    {
                        pts[k] = new Point(CentroX + x(di(Pesata.BDX((double)pesata.BaricentroGenerale.X) * YScala)), CentroY - y(di(pesata.BaricentroGenerale.Y * YScala)));
                    }
                    else
                    {                        
                        pts[k] = new Point(CentroX + x(di(pesata.BaricentroGenerale.X * YScala)), CentroY - y(di(pesata.BaricentroGenerale.Y * YScala)));
                    }
                    k++;
                }

                // An exam with fewer than two readings gets its guide lines and table column but no
                // path.
                if (pts.Length > 1) g.DrawCurve(Colore, pts);

                // Table geometry: riga is the row pitch, n1r the left edge of the label column,
                // and riga1 the top row, which holds the exam codes.
                int riga = y(19);                
                int n1l = x(45);
                int n1r = x(515);
                int riga1 = y(50);
                // Each exam has its own value column, moved one n1l further right per index: exam
                // 0 starts x(60) right of the labels and exam 2 starts two n1l beyond that.
                int nVar = n1r + x(60) + i * n1l;


                // Labels are written once, with the first exam; label rows 1 to 16 line up with
                // the value rows below, and row 0 holds the exam codes.
                if (i == 0)
                {
                    g.DrawString("X mm", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga));
                    g.DrawString("Y mm", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 2));
                    g.DrawString("Xmin mm", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 3));
                    g.DrawString("Ymin mm", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 4));
                    g.DrawString("Xmax mm", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 5));
                    g.DrawString("Ymax mm", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 6));
                    g.DrawString("Var x", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 7));
                    g.DrawString("Var y", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 8));
                    g.DrawString("Var V", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 9));
                    g.DrawString("R.Forma", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 10));
                    g.DrawString("A mmq", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 11));
                    g.DrawString("V mm/s", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 12));
                    g.DrawString("L mm", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 13));
                    g.DrawString("P watt", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 14));
                    g.DrawString("kcal/h", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 15));

                    g.DrawString("L/S", fontDinSmall, Brushes.Black, new PointF(n1r, riga1 + riga * 16));
                }

                g.DrawString(esame.CODESAME, fontDinSmall, Colore.Brush, new PointF(nVar, riga1));
                g.DrawString(DatiEsame.Bx.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga));
                g.DrawString(DatiEsame.By.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 2));
                g.DrawString(DatiEsame.Bxmin.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 3));
                g.DrawString(DatiEsame.Bymin.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 4));                
                g.DrawString(DatiEsame.Bxmax.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 5));
                g.DrawString(DatiEsame.Bymax.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 6));
                g.DrawString(DatiEsame.VarianzaX.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 7));
                g.DrawString(DatiEsame.VarianzaY.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 8));
                g.DrawString(DatiEsame.VarianzaVelocita.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 9));
                g.DrawString(DatiEsame.RapportodiForma.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 10));
                g.DrawString(DatiEsame.Area.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 11));
                g.DrawString(DatiEsame.V.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 12));
                g.DrawString(DatiEsame.Lunghezza.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 13));                
                g.DrawString(DatiEsame.PotenzaLavoroBaricentro.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 14));
                // Calories are shown with one decimal place, every other value with two.
                g.DrawString(DatiEsame.ConsumoCalorieOrarie.ToString("0.0"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 15));                

                g.DrawString(DatiEsame.RapportoLunghezzaArea.ToString("0.00"), fontDinSmall, Colore.Brush, new PointF(nVar, riga1 + riga * 16));

                // A note is flattened to a single line and cut to 45 characters plus "...", so a
                // 60-character note prints as its first 45 characters followed by "...".
                String s = esame.GetNote();

                if (s != null && s.Length > 0)
                {
                    s = s.Replace("\n", " ");
                    s = s.Replace("\r", " ");
                    s = s.Replace("\r\n", " ");

                    if (s.Length > 45)
                    {
                        s = s.Substring(0, 45) + "...";
                    }

                    // Note lines start at row 17, just below the last statistic row, with one row
                    // per exam index, so exam 3's note lands on row 20; an exam without a note
                    // leaves its row empty.
                    g.DrawString(esame.CODESAME + ": " + s, fontDin, Colore.Brush, new PointF(n1r, riga1 + riga * 17 + riga * i));                    
                }
            }

            // The logo is the last thing drawn and sits near the bottom right of the plot frame.
            this.StampaLogoLizard(x(500), y(590), true);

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
            if (_IstanzaEsami.Count>= 5)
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
