/*
 * Shows, for the left and right sides, the mean X offset of the centre of pressure, both in
 * millimetres and as an angle against a fixed 60 mm height, next to a picture chosen by the size
 * and sign of the offset. The constructor computes the exam statistics and turns off cursors, zoom
 * and legend, fixing the window size. Paint recomputes the statistics and classifies each side
 * against the 3 mm and 6 mm thresholds. It then loads the matching image from the Img folder and
 * writes two text lines under each picture.
 */
using System;
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Pedana;

namespace ValbeFen.Grafici
{
    public class GraficoPronoSupinazione : Grafico
    {
        public static float DefaultPen = 1f;

        private IDatiStatisticiEsame DatiEsame;
        private IDatiStatisticiEsame DatiEsameSx;
        private IDatiStatisticiEsame DatiEsameDx;

        protected Pen tratteggio;

        /// <summary>
        /// The height is the vertical leg used with the offset to derive the angle. The thresholds
        /// split offsets into three bands: below 3 mm, from 3 up to 6 mm, and 6 mm or more.
        /// </summary>
        public const double AltezzaMallelolo_mm = 60;
        public const double SogliaCorretto_mm = 3;
        public const double SogliaGiallo_mm = 6;

        protected double YMaxX = -1;
        protected double YMaxY = -1;
        protected float YScala1 = 1, YScala2 = 1;

        /// <summary>
        /// Computes the statistics before reading the per-side results, then fixes the display: a
        /// 350x470 bitmap inside a 470x550 form with no horizontal cursors, zoom or legend.
        /// </summary>
        public GraficoPronoSupinazione(Paziente p, Esame e, float dpen) : base(p, e, new Size(350, 470), dpen)
        {
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);
            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;

            AttivaCursoreOrizzontale = false;
            AttivaCursoreOrizzontale1 = false;
            AttivaCursoreOrizzontale2 = false;
            AttivaCursoreOrizzontale3 = false;
            DisattivaZoom = true;

            IsFixedSize = true;
            OverrideDefaultFormSize = true;
            DefaultFormWidth = 470;
            DefaultFormHeight = 550;

            DisattivaLegenda = true;
        }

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

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        private double RadianToDegree(double angle)
        {
            return (angle * (180.0 / Math.PI));
        }

        /// <summary>
        /// Returns, in radians, the angle opposite cateto_base in a right triangle, i.e.
        /// atan(base/height). The second branch gives the same value as π/2 − atan(height/base),
        /// equal legs give π/4, and non-positive input gives 0. For example, base 6 and height 60
        /// give atan(0.1) ≈ 0.0997 rad ≈ 5.71°.
        /// </summary>
        protected double CalcolaAngoloOppostoCatetoBase(double cateto_base, double cateto_altezza)
        {
            if (cateto_base <= 0 || cateto_altezza <= 0) return 0;

            if (cateto_base < cateto_altezza)
                return Math.Atan(cateto_base / cateto_altezza);
            else if (cateto_base > cateto_altezza)
                return Math.PI / 2 - Math.Atan(cateto_altezza / cateto_base);
            else
                return Math.PI / 4;
        }

        protected override Bitmap Paint()
        {
            Esame e = _IstanzaEsame;
            int num_pesi = e.ListaPesate.Count;
            // Recomputed here so the values reflect the exam as it stands when painting, not only
            // as it was at construction.
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);
            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;

            // Only the X component of each side's mean is used. Its sign picks the image direction
            // and the arrow, and its magnitude picks the band and the angle.
            double bsx = DatiEsameSx.Bx;
            double bdx = DatiEsameDx.Bx;
            double px = Math.Abs(bsx);
            double pdx = Math.Abs(bdx);
            double asx = RadianToDegree(CalcolaAngoloOppostoCatetoBase(px, AltezzaMallelolo_mm));
            double adx = RadianToDegree(CalcolaAngoloOppostoCatetoBase(pdx, AltezzaMallelolo_mm));
            Color colore = Color.Black;
            Color cx = Color.Black;

            string IMG_SX_PATH;
            // For example, bsx = -4.5 gives px 4.5, inside the 3–6 band, so the _neg_1 image is
            // shown, while bsx = 7 gives the _pos_max image.
            if (px < SogliaCorretto_mm)
                IMG_SX_PATH = "pronosup_sx_ok.png";
            else if (px < SogliaGiallo_mm)
            {
                cx = Color.Orange;
                if (bsx > 0)
                    IMG_SX_PATH = "pronosup_sx_pos_1.png";
                else
                    IMG_SX_PATH = "pronosup_sx_neg_1.png";
            }
            else
            {
                cx = Color.Red;
                if (bsx > 0)
                    IMG_SX_PATH = "pronosup_sx_pos_max.png";
                else
                    IMG_SX_PATH = "pronosup_sx_neg_max.png";
            }

            string IMG_DX_PATH;
            if (pdx < SogliaCorretto_mm)
                IMG_DX_PATH = "pronosup_dx_ok.png";
            else if (pdx < SogliaGiallo_mm)
            {
                colore = Color.Orange;
                if (bdx > 0)
                    IMG_DX_PATH = "pronosup_dx_pos_1.png";
                else
                    IMG_DX_PATH = "pronosup_dx_neg_1.png";
            }
            else
            {
                colore = Color.Red;
                if (bdx > 0)
                    IMG_DX_PATH = "pronosup_dx_pos_max.png";
                else
                    IMG_DX_PATH = "pronosup_dx_neg_max.png";
            }

            // An offset of exactly 0 gets no arrow.
            string fsx = string.Empty;
            if (bsx > 0) fsx = " [>] ";
            else if (bsx < 0) fsx = " [<] ";

            string fdx = string.Empty;
            if (bdx > 0) fdx = " [>] ";
            else if (bdx < 0) fdx = " [<] ";

            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);
            Font f = fontDinMedium;

            // A relative path, resolved against the process working directory; Image.FromFile
            // throws if the file is missing.
            g.DrawImage(Image.FromFile("Img/" + IMG_SX_PATH), x(15), y(0), x(187), y(380));
            g.DrawImage(Image.FromFile("Img/" + IMG_DX_PATH), x(203), y(0), x(186), y(380));

            string s = Lingue.PronoSupLabel1 + "   " + px.ToString("0.00") + " mm    " + fsx;
            string s2 = Lingue.PronoSupLabel1 + "   " + pdx.ToString("0.00") + " mm    " + fdx;

            float ndx1 = g.MeasureString(s, f).Width;
            // Line spacing for the second row is 1.7 times the measured height of the first label.
            float ndy = g.MeasureString(s, f).Height * 1.7f;
            float ndx2 = g.MeasureString(s2, f).Width;

            g.DrawString(s, f, Brushes.Black, new PointF(x(57), y(400)));
            g.DrawString(s2, f, Brushes.Black, new PointF(x(218), y(400)));

            s = Lingue.PronoSupLabel2 + "   " + asx.ToString("0.00") + " °";
            s2 = Lingue.PronoSupLabel2 + "   " + adx.ToString("0.00") + " °";

            ndx1 = g.MeasureString(s, f).Width;
            ndx2 = g.MeasureString(s2, f).Width;

            g.DrawString(s, f, Brushes.Black, new PointF(x(57), y(400 + (int)ndy)));
            g.DrawString(s2, f, Brushes.Black, new PointF(x(218), y(400 + (int)ndy)));

            StampaLogoLizard(x(0), y(30), false);

            return _ImmagineGrafico;
        }

        /// <summary>
        /// Built once and cached, although the constructor disables the legend.
        /// </summary>
        protected override Bitmap PaintLegenda()
        {
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(false, false);
            }

            return _ImmagineLegenda;
        }

        /// <summary>
        /// This chart refuses additional exams.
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
