/*
 * Renders an 800×600 bitmap of centre-of-pressure coordinates over time in three stacked bands:
 * whole body, left foot and right foot. Each band has an X trace in blue and a Y trace in green
 * around its own zero line. Paint fixes the vertical scale once through CalcolaYScala and maps
 * every weighing in the examination's ListaPesate to one point per trace. It then adds second
 * ticks and, for continuous examinations, red series boundaries, and finally draws grids, axes and
 * the cursor. PaintLegenda builds the legend background, swatches and headings once, then on each
 * call only rewrites the value labels for the weighing at CurPesata.
 */
using ValbeFen.Entita;
using System;
using System.Drawing;

namespace ValbeFen.Grafici
{
	public class GraficoAndamentoBaricentri : Grafico
	{
        #region Inizializzazione
        public static float DefaultPen = 2.0f;

        /// <summary>
        /// Value labels: the S labels hold X and the D labels hold Y, and 1, 2, 3 stand for whole
        /// body, left foot and right foot; their text is rewritten on every legend paint.
        /// </summary>
        protected GLabel gS1;
        protected GLabel gS2;
        protected GLabel gS3;
        protected GLabel gD1;
        protected GLabel gD2;
        protected GLabel gD3;

        /// <summary>
        /// Small swatches beside the value labels, painted blue for the X rows and green for the Y
        /// rows when the legend background is first built.
        /// </summary>
        protected GLabel gS1_a;
        protected GLabel gS2_a;
        protected GLabel gS3_a;
        protected GLabel gD1_a;
        protected GLabel gD2_a;
        protected GLabel gD3_a;

        /// <summary>
        /// Shows the time of the weighing at CurPesata.
        /// </summary>
        protected GLabel gTempo;


        public GraficoAndamentoBaricentri(ValbeFen.Entita.Paziente p, ValbeFen.Entita.Esame e, float dpen)
            : base(p, e, new Size(800, 600), dpen)
        {
            // Each group puts X on one row and Y 20 pixels lower, and the three groups start 70
            // pixels apart (170, 240, 310); each swatch sits 6 pixels lower and 15 pixels further
            // left than its label.
            int startx = 5;
            gS1_a = new GLabel(fontsmall, new Rectangle(startx, 176, 10, 10));
            gS2_a = new GLabel(fontsmall, new Rectangle(startx, 246, 10, 10));
            gS3_a = new GLabel(fontsmall, new Rectangle(startx, 316, 10, 10));
            gD1_a = new GLabel(fontsmall, new Rectangle(startx, 196, 10, 10));
            gD2_a = new GLabel(fontsmall, new Rectangle(startx, 266, 10, 10));
            gD3_a = new GLabel(fontsmall, new Rectangle(startx, 336, 10, 10));

            gS1 = new GLabel(fontsmall, new Rectangle(startx + 15, 170, 65, 20));
            gS2 = new GLabel(fontsmall, new Rectangle(startx + 15, 240, 65, 20));
            gS3 = new GLabel(fontsmall, new Rectangle(startx + 15, 310, 65, 20));
            gD1 = new GLabel(fontsmall, new Rectangle(startx + 15, 190, 65, 20));
            gD2 = new GLabel(fontsmall, new Rectangle(startx + 15, 260, 65, 20));
            gD3 = new GLabel(fontsmall, new Rectangle(startx + 15, 330, 65, 20));

            gTempo = new GLabel(fontsmall, new Rectangle(startx + 15, 360, 65, 20));
        }
        #endregion

        #region Paint Grafico

        /// <summary>
        /// Largest absolute coordinate seen; -1 means the scale is not yet computed, and Paint
        /// calls CalcolaYScala only while it stays negative.
        /// </summary>
        protected double YMax = -1;
        /// <summary>
        /// Pixels per coordinate unit, set by CalcolaYScala as YScalaPixel / YScalaPeso.
        /// </summary>
        protected float YScala = 5;
        /// <summary>
        /// Coordinate units between two grid lines, while YScalaPixel is the pixel distance between
        /// them.
        /// </summary>
        protected int YScalaPeso = 4;
        protected int YScalaPixel = 18;

        /// <summary>
        /// Scans every weighing for the largest absolute X or Y among the whole-body point and both
        /// foot points, taking the foot values after BSX, BSY, BDX and BDY, then picks a grid step
        /// from that peak. With an empty ListaPesate YMax stays at -1, the step becomes 3, and the
        /// scan repeats on every paint.
        /// </summary>
        protected void CalcolaYScala()
        {
            foreach (ValbeFen.Entita.Pesata p in this._IstanzaEsame.ListaPesate)
            {
                if (YMax < Math.Abs(p.BaricentroGenerale.Y)) YMax = Math.Abs(p.BaricentroGenerale.Y);
                if (YMax < Math.Abs(p.BaricentroGenerale.X)) YMax = Math.Abs(p.BaricentroGenerale.X);

                if (YMax < Math.Abs(ValbeFen.Entita.Pesata.BSY(p.BaricentroSinistro.Y))) YMax = Math.Abs(ValbeFen.Entita.Pesata.BSY(p.BaricentroSinistro.Y));
                if (YMax < Math.Abs(ValbeFen.Entita.Pesata.BSX(p.BaricentroSinistro.X))) YMax = Math.Abs(ValbeFen.Entita.Pesata.BSX(p.BaricentroSinistro.X));

                if (YMax < Math.Abs(ValbeFen.Entita.Pesata.BDY(p.BaricentroDestro.Y))) YMax = Math.Abs(ValbeFen.Entita.Pesata.BDY(p.BaricentroDestro.Y));
                if (YMax < Math.Abs(ValbeFen.Entita.Pesata.BDX(p.BaricentroDestro.X))) YMax = Math.Abs(ValbeFen.Entita.Pesata.BDX(p.BaricentroDestro.X));
            }

            // Example: a peak of 25 fails the under-20 test and passes the under-30 one, so each
            // 18-pixel grid line is worth 6 units.
            if (YMax < 12) YScalaPeso = 3; else
            if (YMax < 20) YScalaPeso = 4; else
            if (YMax < 30) YScalaPeso = 6; else
            if (YMax < 40) YScalaPeso = 9; else
            if (YMax < 80) YScalaPeso = 18;
            else YScalaPeso = 36;

            // Continuing the example, 18 / 6 gives 3 pixels per unit; float division keeps
            // fractional scales such as 18 / 36 = 0.5.
            YScala = (float)YScalaPixel / (float)YScalaPeso;
        }

        protected override Bitmap Paint()
        {
            // Each of the six traces gets one point per weighing, placed along x in proportion to
            // the weighing's index.
            int nump = this._IstanzaEsame.ListaPesate.Count;

            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
            g = Graphics.FromImage(_ImmagineGrafico);
            g.Clear(Color.White);
            g.DrawRectangle(nero, r(5, 5, 789, 590));

            if (YMax < 0) CalcolaYScala();

            // Zero lines of the three bands are at 97 (whole body), 292 (left foot) and 487 (right
            // foot); a scaled value is subtracted from these, so positive values plot upward.
            int x_temp = x(GraficoStartX);
            int y_temp_1 = y(97);
            int y_temp_2 = y(292);
            int y_temp_3 = y(487);

            // p1 to p3 hold the X traces and p4 to p6 the Y traces, each in the order whole body,
            // left foot, right foot.
            Point[] p1 = new Point[nump];
            Point[] p2 = new Point[nump];
            Point[] p3 = new Point[nump];
            Point[] p4 = new Point[nump];
            Point[] p5 = new Point[nump];
            Point[] p6 = new Point[nump];
            // cursec is the next whole second to mark and cursez the next series boundary to mark.
            int cursec = 1;

            int i = 0;
            int cursez = 1;
            foreach (ValbeFen.Entita.Pesata p in this._IstanzaEsame.ListaPesate)
            {
                // Multiplying before dividing keeps the integer result from truncating to zero.
                // For example, with nump 1500 and i 750, the point lands halfway along
                // x(GraficoEndX).
                int offsetX = x(GraficoEndX) * i / nump;
                p1[i] = new Point(x_temp + offsetX, y_temp_1 - y(di(p.BaricentroGenerale.X * YScala)));
                p2[i] = new Point(x_temp + offsetX, y_temp_2 - y(di(ValbeFen.Entita.Pesata.BSX(p.BaricentroSinistro.X) * YScala)));
                p3[i] = new Point(x_temp + offsetX, y_temp_3 - y(di(ValbeFen.Entita.Pesata.BDX(p.BaricentroDestro.X) * YScala)));

                p4[i] = new Point(x_temp + offsetX, y_temp_1 - y(di(p.BaricentroGenerale.Y * YScala)));
                p5[i] = new Point(x_temp + offsetX, y_temp_2 - y(di(ValbeFen.Entita.Pesata.BSY(p.BaricentroSinistro.Y) * YScala)));
                p6[i] = new Point(x_temp + offsetX, y_temp_3 - y(di(ValbeFen.Entita.Pesata.BDY(p.BaricentroDestro.Y) * YScala)));

                // Se è il secondo, disegno una linea verticale ogni secondo
                double nsec = (double)(i + 1) / IstanzaEsame.Hz;
                // nsec is the time at the end of weighing i; with Hz 50, weighing 49 gives 1.0 and
                // fires the first tick. Each crossing advances cursec by one, so at most one tick
                // is drawn per weighing.
                if (nsec >= cursec)
                {
                    // Every fifth second gets a longer tick on the bands' zero lines.
                    if (cursec % 5 == 0) {
                        g.DrawLine(nero, new Point(x_temp + offsetX, y(485)), new Point(x_temp + offsetX, y(494)));
                        g.DrawLine(nero, new Point(x_temp + offsetX, y(280)), new Point(x_temp + offsetX, y(299)));
                        g.DrawLine(nero, new Point(x_temp + offsetX, y(95)), new Point(x_temp + offsetX, y(104)));
                    }
                    else {
                        g.DrawLine(nero, new Point(x_temp + offsetX, y(485)), new Point(x_temp + offsetX, y(489)));
                        g.DrawLine(nero, new Point(x_temp + offsetX, y(290)), new Point(x_temp + offsetX, y(294)));
                        g.DrawLine(nero, new Point(x_temp + offsetX, y(95)), new Point(x_temp + offsetX, y(99)));
                    }
                    // Light grey guides run through the full height of each band at every marked
                    // second.
                    g.DrawLine(grigioC, new Point(x_temp + offsetX, y(575)), new Point(x_temp + offsetX, y(415)));
                    g.DrawLine(grigioC, new Point(x_temp + offsetX, y(380)), new Point(x_temp + offsetX, y(220)));
                    g.DrawLine(grigioC, new Point(x_temp + offsetX, y(180)), new Point(x_temp + offsetX, y( 25)));
                    cursec++;
                }

                // Se esame continuativo, segna la traccia rossa per ogni ripetizione continuativa
                double sec_per_sezione = 0;
                if (_IstanzaEsame.IsEsameContinuativo && sec_per_sezione == 0) { sec_per_sezione = (_IstanzaEsame.DurataEsame_ms / 1000.0) / (double)_IstanzaEsame.Num_RipetizioniEsameContinuativo; }
                // sec_per_sezione is the examination length divided by its repetitions: 45000 ms
                // over 3 gives 15 s, so red lines mark the weighings that reach 15 s, 30 s and, if
                // the data gets there, 45 s.
                if (_IstanzaEsame.IsEsameContinuativo && nsec >= sec_per_sezione * cursez)
                {
                    Pen penSezione = new Pen(Color.Red);
                    g.DrawLine(penSezione, new Point(x_temp + offsetX, y(575)), new Point(x_temp + offsetX, y(415)));
                    g.DrawLine(penSezione, new Point(x_temp + offsetX, y(380)), new Point(x_temp + offsetX, y(220)));
                    g.DrawLine(penSezione, new Point(x_temp + offsetX, y(180)), new Point(x_temp + offsetX, y(25)));
                    cursez++;
                }

                i++;
            }

            // Linee dei riferimenti, con scala
            int cur_et = 0, curyscala;
            // For each band, grid lines are drawn every YScalaPixel pixels up to 80 pixels above
            // and below the zero line, and labelled in steps of YScalaPeso. With 18 pixels that
            // gives offsets 0, 18, 36, 54 and 72, so five labels on each side.
            cur_et = 0;
            curyscala = 0;

            // POD DESTRO
            curyscala = 0;
            while (curyscala <= 80)
            {
                if (cur_et == 0) g.DrawLine(neroDoppio, p(65, 487 - curyscala), p(780, 487 - curyscala));
                else g.DrawLine(nero, p(65, 487 - curyscala), p(780, 487 - curyscala));
                g.DrawString(cur_et.ToString(), fontDin, Brushes.Black, x(30), y(487 - curyscala - 10));
                cur_et += YScalaPeso;
                curyscala += YScalaPixel;
            }
            cur_et = 0;
            curyscala = 0;
            // The lower half mirrors the upper one with negated labels; its first pass lands on
            // the zero line again.
            while (curyscala <= 80)
            {
                g.DrawLine(nero, p(65, 487 + curyscala), p(780, 487 + curyscala));
                g.DrawString((-cur_et).ToString(), fontDin, Brushes.Black, x(30), y(487 + curyscala - 10));
                cur_et += YScalaPeso;
                curyscala += YScalaPixel;
            }

            // POD SINISTRO
            cur_et = 0;
            curyscala = 0;
            // Same grid around the left-foot band's zero line at 292.
            while (curyscala <= 80)
            {
                if (cur_et == 0) g.DrawLine(neroDoppio, p(65, 292 - curyscala), p(780, 292 - curyscala));
                else g.DrawLine(nero, p(65, 292 - curyscala), p(780, 292 - curyscala));
                g.DrawString(cur_et.ToString(), fontDin, Brushes.Black, x(30), y(292 - curyscala - 10));
                cur_et += YScalaPeso;
                curyscala += YScalaPixel;
            }
            cur_et = 0;
            curyscala = 0;
            while (curyscala <= 80)
            {
                g.DrawLine(nero, p(65, 292 + curyscala), p(780, 292 + curyscala));
                g.DrawString((-cur_et).ToString(), fontDin, Brushes.Black, x(30), y(292 + curyscala - 10));
                cur_et += YScalaPeso;
                curyscala += YScalaPixel;
            }

            // BARICENTRO
            cur_et = 0;
            curyscala = 0;
            // Same grid around the whole-body band's zero line at 97.
            while (curyscala <= 80)
            {
                if (cur_et == 0) g.DrawLine(neroDoppio, p(65, 97 - curyscala), p(780, 97 - curyscala));
                else g.DrawLine(nero, p(65, 97 - curyscala), p(780, 97 - curyscala));
                g.DrawString(cur_et.ToString(), fontDin, Brushes.Black, x(30), y(97 - curyscala - 10));
                cur_et += YScalaPeso;
                curyscala += YScalaPixel;
            }
            cur_et = 0;
            curyscala = 0;
            while (curyscala <= 80)
            {
                g.DrawLine(nero, p(65, 97 + curyscala), p(780, 97 + curyscala));
                g.DrawString((-cur_et).ToString(), fontDin, Brushes.Black, x(30), y(97 + curyscala - 10));
                cur_et += YScalaPeso;
                curyscala += YScalaPixel;
            }

            // Frecce degli assi X
            StampaFrecciaAsseX(p(780, 97));
            StampaFrecciaAsseX(p(780, 292));
            StampaFrecciaAsseX(p(780, 487));

            // Scritte s
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(104)));
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(299)));
            g.DrawString("s", fontDin, nero.Brush, new PointF(x(772), y(494)));

            // Assi Y
            g.DrawLine(neroDoppio, p(70, 17), p(70, 185));
            g.DrawLine(neroDoppio, p(70, 213), p(70, 380));
            g.DrawLine(neroDoppio, p(70, 407), p(70, 575));

            // Frecce degli assi Y
            StampaFrecciaAsseY(p(70, 17));
            StampaFrecciaAsseY(p(70, 213));
            StampaFrecciaAsseY(p(70, 407));

            // DrawLines is skipped on fewer than two points. Only the whole-body traces are drawn for
            // every MonoPodalico mode.
            if (p1.Length > 1) g.DrawLines(bluX, p1);
            if (p4.Length > 1) g.DrawLines(verdeY, p4);

            // Foot traces are drawn only for the foot or feet the examination loads: both when
            // Entrambi, one foot otherwise.
            if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
            {
                if (p2.Length > 1) g.DrawLines(bluX, p2);
                if (p5.Length > 1) g.DrawLines(verdeY, p5);
                if (p3.Length > 1) g.DrawLines(bluX, p3);
                if (p6.Length > 1) g.DrawLines(verdeY, p6);
            }
            // Only the left-foot traces are drawn; the right-foot arrays are filled but left
            // undrawn.
            if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Sinistra)
            {
                if (p2.Length > 1) g.DrawLines(bluX, p2);
                if (p5.Length > 1) g.DrawLines(verdeY, p5);
            }

            if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Destra)
            {
                if (p3.Length > 1) g.DrawLines(bluX, p3);
                if (p6.Length > 1) g.DrawLines(verdeY, p6);
            }

            // Stampa cursore
            StampaCursore(g);

            return _ImmagineGrafico;
        }

		/// <summary>
		/// Builds the legend background, the six swatches and the three group headings only once,
		/// with each heading 25 pixels above its group's X swatch. On every call it fills the
		/// labels for the weighing at CurPesata, or blanks them when CurPesata is outside the list,
		/// and then repaints them over the cached background.
		/// </summary>
		protected override Bitmap PaintLegenda()
		{
            int nump = this._IstanzaEsame.ListaPesate.Count;

            // Sfondo
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(true, true);
                gl = Graphics.FromImage(_ImmagineLegenda);

                gS1_a.Paint(gl, bluX.Brush, null, nero);
                gS2_a.Paint(gl, bluX.Brush, null, nero);
                gS3_a.Paint(gl, bluX.Brush, null, nero);
                gD1_a.Paint(gl, verdeY.Brush, null, nero);
                gD2_a.Paint(gl, verdeY.Brush, null, nero);
                gD3_a.Paint(gl, verdeY.Brush, null, nero);

                gl.DrawString(Lingue.Baricentro, fontbold, Brushes.Black, new PointF(gS1_a.rect.X, gS1_a.rect.Y - 25));
                gl.DrawString(Lingue.Sinistro, fontbold, Brushes.Black, new PointF(gS2_a.rect.X, gS2_a.rect.Y - 25));
                gl.DrawString(Lingue.Destro, fontbold, Brushes.Black, new PointF(gS3_a.rect.X, gS3_a.rect.Y - 25));
            }

            // Testi
            if (CurPesata >= 0 && CurPesata < nump)
            {
                ValbeFen.Entita.Pesata p = this._IstanzaEsame.ListaPesate[CurPesata];

                gS1.Text = "X: " + p.BaricentroGenerale.X.ToString("0.00");
                gD1.Text = "Y: " + p.BaricentroGenerale.Y.ToString("0.00");

                // The foot labels follow the same mode rules as the traces, and the foot that is
                // not loaded is blanked; if MonoPodalico matches none of the three values, the
                // foot labels keep their previous text.
                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
                {
                    gS2.Text = "X: " + ValbeFen.Entita.Pesata.BSX(p.BaricentroSinistro.X).ToString("0.00");
                    gD2.Text = "Y: " + ValbeFen.Entita.Pesata.BSY(p.BaricentroSinistro.Y).ToString("0.00");
                    gS3.Text = "X: " + ValbeFen.Entita.Pesata.BDX(p.BaricentroDestro.X).ToString("0.00");
                    gD3.Text = "Y: " + ValbeFen.Entita.Pesata.BDY(p.BaricentroDestro.Y).ToString("0.00");
                }

                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Sinistra)
                {
                    gS2.Text = "X: " + ValbeFen.Entita.Pesata.BSX(p.BaricentroSinistro.X).ToString("0.00");
                    gD2.Text = "Y: " + ValbeFen.Entita.Pesata.BSY(p.BaricentroSinistro.Y).ToString("0.00");
                    gS3.Text = string.Empty;
                    gD3.Text = string.Empty;
                }

                if (_IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Destra)
                {
                    gS2.Text = string.Empty;
                    gD2.Text = string.Empty;
                    gS3.Text = "X: " + ValbeFen.Entita.Pesata.BDX(p.BaricentroDestro.X).ToString("0.00");
                    gD3.Text = "Y: " + ValbeFen.Entita.Pesata.BDY(p.BaricentroDestro.Y).ToString("0.00");
                }

                // Uses the same end-of-weighing time as the ticks in Paint: CurPesata 99 at Hz 50
                // gives 2.0 s.
                double sec = (double)(CurPesata + 1) / IstanzaEsame.Hz;
                gTempo.Text = string.Format("t: {0:0.0} s", sec);
            }
            else
            {
                // The labels are cleared here so that the repaint below replaces the values shown
                // for an earlier cursor position.
                gS1.Text = string.Empty;
                gS2.Text = string.Empty;
                gS3.Text = string.Empty;
                gD1.Text = string.Empty;
                gD2.Text = string.Empty;
                gD3.Text = string.Empty;
                gTempo.Text = string.Empty;
            }


            // Stampa
            gS1.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gS2.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gS3.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gD1.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gD2.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gD3.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gTempo.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);

            // Termina
			return _ImmagineLegenda;
		}

        /// <summary>
        /// This chart holds a single examination: it refuses additional ones and reports adding as
        /// disabled.
        /// </summary>
        public override bool AggiungiEsame(Esame e) { return false; }
        public override bool IsAggiungiEsameAbilitato() { return false; }

        #endregion
    }
}
