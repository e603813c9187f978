/*
 * Draws an 800x600 comparison chart for up to five exams, with a left panel driven by each exam's
 * DatiEsameSx and a right panel driven by DatiEsameDx. Each exam adds a coloured vector from its
 * panel's origin to the point (Bx, By) scaled by YScala, plus two dashed guide lines at the
 * vector's end coordinates. It also adds a table row holding Bx, By, the angle and the vector
 * length, and an optional one-line note. Paint rebuilds the whole bitmap on every call, looping
 * over _IstanzaEsami, and MonoPodalico decides which panels an exam touches. AggiungiEsame keeps
 * the list at five exams or fewer.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using static ValbeFen.Entita.Paziente;

namespace ValbeFen.Grafici
{
    public class GraficoVettoriAppoggioSD : Grafico
    {
        public static float DefaultPen = 1.0f;

        protected double XMax = -1;
        protected double YMax = -1;

        /// <summary>
        /// Multiplier applied to Bx and By before they are passed to di; CalcolaYScala resets it to
        /// 5 at the start of each Paint.
        /// </summary>
        protected int YScala = 5;
        private Entita.IDatiStatisticiEsame DatiEsame;
        private Entita.IDatiStatisticiEsame DatiEsameSx;
        private Entita.IDatiStatisticiEsame DatiEsameDx;


        /// <summary>
        /// Recreated for every exam as a dashed copy of that exam's colour pen.
        /// </summary>
        protected Pen tratteggio;

        /// <summary>
        /// The image size is fixed at 800x600; dpen is passed straight to the base class.
        /// </summary>
        public GraficoVettoriAppoggioSD(Entita.Paziente p, Entita.Esame e, float dpen) : base(p, e, new Size(800, 600), dpen) { }

        protected void CalcolaYScala()
        {
            YScala = 5; 
        }

        /// <summary>
        /// These four helpers forward to the static Entita.Pesata methods of the same name.
        /// </summary>
        protected double BDX(double BarX)
        {
            return Entita.Pesata.BDX(BarX);
        }

        protected double BDY(double BarY)
        {
            return Entita.Pesata.BDY(BarY);
        }

        protected double BSX(double BarX)
        {
            return Entita.Pesata.BSX(BarX);
        }

        protected double BSY(double BarY)
        {
            return Entita.Pesata.BSY(BarY);
        }




        protected override Bitmap Paint()
        {
            // A new bitmap and Graphics are created per call, so nothing drawn by an earlier Paint
            // survives.
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);
            g.DrawRectangle(nero, r(5, 5, 394, 410));  //seziona sinistra vettore deviazione
            g.DrawRectangle(nero, r(405, 5, 390, 410));  //seziona destra vettore deviazione
            g.DrawRectangle(nero, r(5, 420, 394, 100));  //seziona sinistra punti e statistiche
            g.DrawRectangle(nero, r(405, 420, 390, 100));  //seziona destra punti e statistiche
            g.DrawRectangle(nero, r(5, 522, 790, 77));  //sezione note

            // YScala must be set before the loop, because every vector and guide line is scaled by
            // it.
            CalcolaYScala();
            // Panel origins where the axes cross: (202,207) for the left panel and (602,207) for
            // the right one, both given in the same coordinates as the frames above.
            int xf = x(202);
            int yf = y(207);
            int xg = x(602);
            int yg = y(207);

            //SX
            //  X negative a sinistra
            g.DrawLine(neroDoppio, p(10, 207), p(389, 207));
            // Y negative in basso
            g.DrawLine(neroDoppio, p(202, 10), p(202, 404));
            g.DrawString("+X", fontDin, nero.Brush, new PointF(x(371),  y(216)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(12),  y(216)));
            g.DrawString("+Y", fontDin, nero.Brush, new PointF(x(204),  y(12)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(204),  y(402)));
            StampaFrecciaAsseX(p(389, 207));
            StampaFrecciaAsseY(p(202, 10));


            //DX
            g.DrawLine(neroDoppio, p(410, 207), p(789, 207));
            g.DrawLine(neroDoppio, p(602, 10), p(602, 404));
            g.DrawString("+X", fontDin, nero.Brush, new PointF(x(762), y(216)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(412), y(216)));
            g.DrawString("+Y", fontDin, nero.Brush, new PointF(x(604), y(12)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(604), y(402)));
            StampaFrecciaAsseX(p(789, 207));
            StampaFrecciaAsseY(p(602, 10));


            for (int j = 0; j < _IstanzaEsami.Count; j++)
            {
                Pen colore = ScegliColori(j);
                // The dash pattern goes on a clone, so colore stays solid for the vector line and
                // the table text.
                tratteggio = (Pen)colore.Clone();
                tratteggio.DashStyle = DashStyle.Custom;
                tratteggio.DashPattern = new float[] { 5f, 5f, 2f, 5f };

                Entita.Esame esame = _IstanzaEsami[j];
                // Statistics are calculated here, before the three statistic objects are read from
                // esame.
                Pedana.DatiStatisticiEsame.CalcolaDatiStatisticiEsame(esame);
                this.DatiEsame = esame.DatiEsame;
                this.DatiEsameSx = esame.DatiEsameSx;
                this.DatiEsameDx = esame.DatiEsameDx;

                // A Destra exam skips the left panel and a Sinistra exam skips the right one; any
                // other value draws both.
                if (esame.MonoPodalico != Entita.MonoPodalicoEnum.Destra)
                {
                    // The guide lines run across the panel from 20 to 384, at the vector's y level
                    // and at its x level. The y offset is subtracted from yf so that a positive By
                    // lands above the axis.
                    g.DrawLine(tratteggio, new Point(x(20), yf - y(di(DatiEsameSx.By * YScala))), new Point(x(384), yf - y(di(DatiEsameSx.By * YScala))));
                    g.DrawLine(tratteggio, new Point(xf + x(di(DatiEsameSx.Bx * YScala)), y(20)), new Point(xf + x(di(DatiEsameSx.Bx * YScala)), y(384)));
                }
                if (esame.MonoPodalico != Entita.MonoPodalicoEnum.Sinistra)
                {
                    g.DrawLine(tratteggio, new Point(x(420), yg - y(di(DatiEsameDx.By * YScala))), new Point(x(784), yg - y(di(DatiEsameDx.By * YScala))));
                    g.DrawLine(tratteggio, new Point(xg + x(di(DatiEsameDx.Bx * YScala)), y(20)), new Point(xg + x(di(DatiEsameDx.Bx * YScala)), y(384)));
                }
                

                // The vector end is the same point where the two guide lines cross; for example,
                // Bx = 10 gives di an argument of 10 * 5 = 50.
                if (esame.MonoPodalico != Entita.MonoPodalicoEnum.Destra) 
                    g.DrawLine(colore, p(202, 207), new Point(xf + x(di(DatiEsameSx.Bx * YScala)), yf - y(di(DatiEsameSx.By * YScala))));
                if (esame.MonoPodalico != Entita.MonoPodalicoEnum.Sinistra)
                    g.DrawLine(colore, p(602, 207), new Point(xg + x(di(DatiEsameDx.Bx * YScala)), yg - y(di(DatiEsameDx.By * YScala))));


                // The header row sits at yDati for j = 0, and exam j's values sit one H lower. So
                // exam 2's values are drawn at y(421) + 3 * H.
                int H = y(17);
                int hEsame = y(15);
                int x2 = x(85);
                int xSx = x(1);
                int yDati = y(421) + j * H;
                int xDx = x(401);
                int xDiff = x(50);

                //SX
                double vmodsx = Math.Sqrt(Math.Pow(DatiEsameSx.Bx, 2) + Math.Pow(DatiEsameSx.By, 2));

                // acos(|By| / length) gives the angle from the vertical axis, between 0 and 90.
                // The branches below turn it into a counter-clockwise angle from +X. For (3, -4):
                // acos(0.8) is 36.87, and the fourth branch gives 270 + 36.87 = 306.87. When Bx
                // and By are both 0 the ratio is 0/0, so the angle is NaN.
                double cosSx = Math.Abs(DatiEsameSx.By) / vmodsx;
                double alfaSx = Math.Acos(cosSx) * 180 / Math.PI;

                if (DatiEsameSx.Bx >= 0 && DatiEsameSx.By >= 0)
                {
                    alfaSx = 90 - alfaSx;
                }
                else if (DatiEsameSx.Bx < 0 && DatiEsameSx.By >= 0)
                {
                    alfaSx = 90 + alfaSx;
                }
                else if (DatiEsameSx.Bx < 0 && DatiEsameSx.By < 0)
                {
                    alfaSx = 270 - alfaSx;
                }
                else if (DatiEsameSx.Bx >= 0 && DatiEsameSx.By < 0)
                {
                    alfaSx = 270 + alfaSx;
                }

                //DX
                double vmoddx = Math.Sqrt(Math.Pow(DatiEsameDx.Bx, 2) + Math.Pow(DatiEsameDx.By, 2));
  
                // Same angle conversion as the left side, applied to DatiEsameDx.
                double cosDx = Math.Abs(DatiEsameDx.By) / vmoddx;
                double alfaDx = Math.Acos(cosDx) * 180 / Math.PI;

                if (DatiEsameDx.Bx >= 0 && DatiEsameDx.By >= 0)
                {
                    alfaDx = 90 - alfaDx;
                }
                else if (DatiEsameDx.Bx < 0 && DatiEsameDx.By >= 0)
                {
                    alfaDx = 90 + alfaDx;
                }
                else if (DatiEsameDx.Bx < 0 && DatiEsameDx.By < 0)
                {
                    alfaDx = 270 - alfaDx;
                }
                else if (DatiEsameDx.Bx >= 0 && DatiEsameDx.By < 0)
                {
                    alfaDx = 270 + alfaDx;
                }


                // Column headers are drawn once, in black, on the first pass. Columns start at
                // xDiff and step by x2, matching the value columns below.
                if (j == 0)
                {
                    g.DrawString(Lingue.XSx + " mm", fontDin, Brushes.Black, new PointF(xSx + xDiff, yDati));
                    g.DrawString(Lingue.YSx + " mm", fontDin, Brushes.Black, new PointF(xSx + xDiff + x2, yDati));
                    g.DrawString(Lingue.AngoloSx + " (°)", fontDin, Brushes.Black, new PointF(xSx + xDiff + x2 * 2, yDati));
                    g.DrawString(Lingue.VettSx + " mm", fontDin, Brushes.Black, new PointF(xSx + xDiff + x2 * 3, yDati));
                }
                if (esame.MonoPodalico != Entita.MonoPodalicoEnum.Destra)
                {
                    // The exam code goes at the start of the row, and the values follow with two
                    // decimals in the exam's colour.
                    g.DrawString(esame.CODESAME, fontDin, colore.Brush, new PointF(xSx + x(5), yDati + H));
                    g.DrawString(DatiEsameSx.Bx.ToString("0.00"), fontDin, colore.Brush, new PointF(xSx + xDiff, yDati + H));
                    g.DrawString(DatiEsameSx.By.ToString("0.00"), fontDin, colore.Brush, new PointF(xSx + xDiff + x2, yDati + H));
                    g.DrawString(alfaSx.ToString("0.00") + "°", fontDin, colore.Brush, new PointF(xSx + xDiff + x2 * 2, yDati + H));
                    g.DrawString(vmodsx.ToString("0.00"), fontDin, colore.Brush, new PointF(xSx + xDiff + x2 * 3, yDati + H));
                }

                // The right table repeats the left layout, offset by xDx.
                if (j == 0)
                {
                    g.DrawString(Lingue.XDx + " mm", fontDin, Brushes.Black, new PointF(xDx + xDiff, yDati));
                    g.DrawString(Lingue.YDx + " mm", fontDin, Brushes.Black, new PointF(xDx + xDiff + x2, yDati));
                    g.DrawString(Lingue.AngoloDx + " (°)", fontDin, Brushes.Black, new PointF(xDx + xDiff + x2 * 2, yDati));
                    g.DrawString(Lingue.VettDx + " mm", fontDin, Brushes.Black, new PointF(xDx + xDiff + x2 * 3, yDati));
                }
                if (esame.MonoPodalico != Entita.MonoPodalicoEnum.Sinistra)
                {
                    g.DrawString(esame.CODESAME, fontDin, colore.Brush, new PointF(xDx + x(5), yDati + H));
                    g.DrawString(DatiEsameDx.Bx.ToString("0.00"), fontDin, colore.Brush, new PointF(xDx + xDiff, yDati + H));
                    g.DrawString(DatiEsameDx.By.ToString("0.00"), fontDin, colore.Brush, new PointF(xDx + xDiff + x2, yDati + H));
                    g.DrawString(alfaDx.ToString("0.00") + "°", fontDin, colore.Brush, new PointF(xDx + xDiff + x2 * 2, yDati + H));
                    g.DrawString(vmoddx.ToString("0.00"), fontDin, colore.Brush, new PointF(xDx + xDiff + x2 * 3, yDati + H));
                }
                

                // Notes are flattened to one line, and any text beyond 110 characters is replaced
                // with "...". Each exam's note sits hEsame lower than the previous one, starting
                // six table rows below the table's top.
                String s = esame.GetNote();
                if (s != null && s.Length > 0)
                {
                    s = s.Replace("\n", " ");
                    s = s.Replace("\r", " ");
                    s = s.Replace("\r\n", " ");
                    if (s.Length > 110)
                    {
                        s = s.Substring(0, 110) + "...";
                    }
                    int posx = xSx + x(5);
                    int posy = y(425) + H * 6 + hEsame * j;
                    g.DrawString(esame.CODESAME + ": " + s, fontDinSmall, colore.Brush, posx, posy);
                }
            }

            // The logo is drawn last, so it sits above the exam drawings.
            StampaLogoLizard(x(790), y(405), true);
            return _ImmagineGrafico;
        }

        protected override Bitmap PaintLegenda()
        {
            // The legend background is built on the first request and cached in _ImmagineLegenda
            // for later calls.
            if (_ImmagineLegenda == null)
                _ImmagineLegenda = GetSfondoLegenda(false, false);
            return _ImmagineLegenda;
        }

        public override bool AggiungiEsame(Entita.Esame e)
        {
            // A sixth exam is refused with false and is not added to the list.
            if (_IstanzaEsami.Count >= 5) return false;
            _IstanzaEsami.Add(e);
            return true;
        }

        public override bool IsAggiungiEsameAbilitato()
        {
            // Adding stays enabled at all times; the five-exam limit is enforced only by
            // AggiungiEsame.
            return true;
        }
    }
}
