/*
 * Compares where each exam's left-foot and right-foot barycentres sit on an X/Y cross, and
 * tabulates the tilt angle of the line joining them. Paint draws the axes and two reference lines.
 * For each added exam, up to five, it computes statistics and draws dashed guides through both
 * feet with a solid joining line in that exam's colour. It then writes that exam's two angles and
 * a shortened note as a row in the lower panel. The legend is an empty background image, built
 * once and cached.
 */
using System;
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Pedana;

namespace ValbeFen.Grafici
{
    public class GraficoAngolazioneAppoggio : Grafico
    {
        public static float DefaultPen = 1f;

        IDatiStatisticiEsame DatiEsame;
        IDatiStatisticiEsame DatiEsameSx;
        IDatiStatisticiEsame DatiEsameDx;

        /// <summary>
        /// Per-exam dashed copy of that exam's colour pen, rebuilt on each pass of the exam loop.
        /// </summary>
        protected Pen tratteggio;

        protected double XMax = -1;
        protected double YMax = -1;
        protected int YScala = 3;

        public GraficoAngolazioneAppoggio(Paziente p, Esame e, float dpen)
            : base(p, e, new Size(800, 600), dpen)
        {
        }


        /// <summary>
        /// The scale is fixed at 3 whatever the data.
        /// </summary>
        protected void CalcolaYScala()
        {
            YScala = 3;
        }

        /// <summary>
        /// These wrappers forward to the static Pesata conversions.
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
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);

            g.Clear(Color.White);
            // Upper panel holds the plot, lower panel holds the angle table.
            g.DrawRectangle(nero, r(5, 5, 785, 410));
            g.DrawRectangle(nero, r(5, 420, 785, 170));

            CalcolaYScala();

            int CenterX = x(400);
            int CenterY = y(207);

            g.DrawLine(neroDoppio, p(20, 207), p(780, 207));
            g.DrawLine(neroDoppio, p(400, 20), p(400, 404));

            // Reference lines about 307 units (102.33 × 3) either side of the vertical axis at
            // 400.
            g.DrawLine(nero, p(400 + di(-102.33333333333333 * YScala), 20), p(400 + di(-102.33333333333333 * YScala), 404));
            g.DrawLine(nero, p(400 + di(102.33333333333333 * YScala), 20), p(400 + di(102.33333333333333 * YScala), 404));

            g.DrawString("+X", fontDin, nero.Brush, new PointF(x(780 - 18), y(207 + 9)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(22), y(207 + 9)));
            g.DrawString("+Y", fontDin, nero.Brush, new PointF(x(400 + 2), y(20 + 2)));
            g.DrawString("-", fontDin, nero.Brush, new PointF(x(400 + 2), y(404 - 2)));

            StampaFrecciaAsseX(p(780, 207));
            StampaFrecciaAsseY(p(400, 20));

            for (int i = 0; i < _IstanzaEsami.Count; i++)
            {
                Esame esame = _IstanzaEsami[i];
                Pen colore = ScegliColori(i);
                // Cloned so the dash settings do not change the shared colour pen used for the
                // solid line and text. The pattern is dash 5, gap 5, dash 2, gap 5, in multiples
                // of the pen width.
                tratteggio = (Pen)colore.Clone();
                tratteggio.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                tratteggio.DashPattern = new float[] { 5F, 5F, 2F, 5F };

                // Statistics must be computed before BxCentrato and ByCentrato are read for this
                // exam.
                DatiStatisticiEsame.CalcolaDatiStatisticiEsame(esame);
                DatiEsame = esame.DatiEsame;
                DatiEsameSx = esame.DatiEsameSx;
                DatiEsameDx = esame.DatiEsameDx;


                // Centred barycentre coordinates scaled by YScala and offset from the cross
                // centre; y is subtracted when drawing because bitmap y grows downward.
                int SX = di(DatiEsameSx.BxCentrato * YScala);
                int SY = di(DatiEsameSx.ByCentrato * YScala);
                int DX = di(DatiEsameDx.BxCentrato * YScala);
                int DY = di(DatiEsameDx.ByCentrato * YScala);

                //LINEE 
                g.DrawLine(tratteggio, new Point(x(20), CenterY - y(SY)), new Point(x(384), CenterY - y(SY)));
                g.DrawLine(tratteggio, new Point(CenterX + x(SX), y(20)), new Point(CenterX + x(SX), y(384)));

                // Right-foot guides span x 420–784 and left-foot guides span x 20–384, so the two
                // sets stay on their own halves of the cross.
                g.DrawLine(tratteggio, new Point(x(420), CenterY - y(DY)), new Point(x(784), CenterY - y(DY)));
                g.DrawLine(tratteggio, new Point(CenterX + x(DX), y(20)), new Point(CenterX + x(DX), y(384)));



                //Angoli Baricentro
                g.DrawLine(colore, new Point(CenterX + x(SX), CenterY - y(SY)), new Point(CenterX + x(DX), CenterY - y(DY)));

                //Calcoli
                int Interlinea = y(19);
                int ColWidth = x(165);
                int LMargin = x(10);

                // The header sits at TopMargin, and exam i's row one line below, at y(430) +
                // Interlinea × (i + 1).
                int TopMargin = y(430) + (Interlinea * i);

                // Example: SX = -30, SY = 0, DX = 30, DY = 10 gives DeltaX 60, DeltaY 10 and h ≈
                // 60.83. AnglePoster is then about 9.46°, AngleIpoter about 80.54°, and
                // AnglePoster becomes -9.46° because DY > SY.
                double DeltaX = (DX - SX);
                double DeltaY = Math.Abs(DY - SY);
                double h = Math.Sqrt(Math.Pow(DeltaX, 2) + Math.Pow(DeltaY, 2));
                double AnglePoster = Math.Acos(Math.Abs(DeltaX) / h) * 180 / Math.PI;
                // Coinciding feet make h zero and the ratio NaN; the angle is then reported as 0.
                if (double.IsNaN(AnglePoster)) AnglePoster = 0;
                double AngleIpoter = 90 - AnglePoster;
                if (DY > SY) AnglePoster = -1 * AnglePoster;


                // Column headings are written once, above the first exam's row.
                if (i == 0)
                {
                    g.DrawString(Lingue.AngolooppostoAscissa, fontDin, Brushes.Black, new PointF(LMargin + (ColWidth / 2), TopMargin));
                    g.DrawString(Lingue.AngoloadiacenteAscissa, fontDin, Brushes.Black, new PointF(LMargin + (ColWidth / 2) + ColWidth, TopMargin));
                    g.DrawString(Lingue.Note, fontDin, Brushes.Black, new PointF(LMargin + (ColWidth / 2) + (ColWidth * 2), TopMargin));
                }

                // Line breaks become spaces and notes longer than 45 characters are cut to 45 plus
                // "..." to fit the column.
                string sr = esame.GetNote();
                if(sr != null)
                {
                    sr = sr.Replace("\n", " ");
                    sr = sr.Replace("\r", " ");
                    sr = sr.Replace("\r\n", " ");
                    if (sr.Length > 45) sr = sr.Substring(0, 45) + "...";
                }
                else
                {
                    sr = string.Empty;
                }

                g.DrawString(esame.CODESAME, fontDin, colore.Brush, new PointF(LMargin + (LMargin), TopMargin + Interlinea));
                // AngleIpoter goes in the first angle column and AnglePoster in the second, each
                // followed by a degree sign.
                g.DrawString(AngleIpoter.ToString("0.00") + "°", fontDin, colore.Brush, new PointF(LMargin + (ColWidth / 2), TopMargin + Interlinea));
                g.DrawString(AnglePoster.ToString("0.00") + "°", fontDin, colore.Brush, new PointF(LMargin + (ColWidth / 2) + ColWidth, TopMargin + Interlinea));
                g.DrawString(sr, fontDin, colore.Brush, new PointF(LMargin + (ColWidth / 2) + (ColWidth * 2), TopMargin + Interlinea));
            }

            StampaLogoLizard(x(790), y(460), true);

            return _ImmagineGrafico;
        }

        protected override Bitmap PaintLegenda()
        {
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(false, false);
            }

            return _ImmagineLegenda;
        }

        /// <summary>
        /// Up to five exams can be overlaid; a sixth is refused and the method returns false.
        /// </summary>
        public override bool AggiungiEsame(Esame e)
        {
            if (_IstanzaEsami.Count >= 5) return false; //consenti solo fino a 5 sovrapposizioni
            _IstanzaEsami.Add(e);
            return true;
        }

        public override bool IsAggiungiEsameAbilitato()
        {
            return true;
        }
    }
}
