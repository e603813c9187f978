/*
 * Splits a continuous examination into its series and plots one statistics point per series. The
 * constructor cuts the weighings into series with DividiEsameInSezioni, computes
 * DatiStatisticiEsame for each, and keeps the first result of each call. Paint sizes the vertical
 * scale once from the largest value and spreads the series evenly along x, labelling each with its
 * end time and putting a red divider before every series after the first. It then draws the three
 * traces over a single grid. PaintLegenda caches the swatch background and shows the values of the
 * series at CurPesata, which here indexes series rather than weighings.
 */
using ValbeFen.Entita;
using System.Collections.Generic;
using System.Drawing;

namespace ValbeFen.Grafici
{
	/// <summary>
	/// Plots one point per repetition (series) of a continuous examination: sway area in blue,
	/// velocity variance in green, and work power in red scaled by 10. Points are drawn only when
	/// the mode is Entrambi.
	/// </summary>
	public class GraficoContinuativo : Grafico
	{
		#region Inizializzazione

		public static float DefaultPen = 2.0f;

		/// <summary>
		/// Seconds per series: 45000 ms over 3 repetitions gives 15.
		/// </summary>
		private double durata_sezione;
        /// <summary>
        /// One statistics entry per series, in time order; empty when the examination is not
        /// continuous, because no series are produced.
        /// </summary>
        private List<ValbeFen.Pedana.DatiStatisticiEsame>
            datiEsamePerGrafico_generale
            = new List<ValbeFen.Pedana.DatiStatisticiEsame>();

        ValbeFen.Entita.IDatiStatisticiEsame DatiEsame;
        ValbeFen.Entita.IDatiStatisticiEsame DatiEsameSx;
        ValbeFen.Entita.IDatiStatisticiEsame DatiEsameDx;
        
        protected GLabel vS1;
        protected GLabel vS2;
        protected GLabel vS3;
        protected GLabel vD1;
        protected GLabel vD2;
        protected GLabel vD3;

        protected GLabel gS1;
        protected GLabel gS2;
        protected GLabel gS3;
        protected GLabel gD1;
        protected GLabel gD2;
        protected GLabel gD3;

        protected GLabel gS1_a;
        protected GLabel gS2_a;
        protected GLabel gS3_a;
        protected GLabel gD1_a;
        protected GLabel gD2_a;
        protected GLabel gD3_a;

        protected GLabel gTempo;


        public GraficoContinuativo(ValbeFen.Entita.Paziente p, ValbeFen.Entita.Esame e, float dpen)
			: base(p, e, new Size(800, 600), dpen)
		{
            int startx = 5;
            // Three rows 25 pixels apart, one per metric: area, velocity variance, power.
            gS1_a = new GLabel(fontsmall, new Rectangle(startx, 176, 10, 10));
            gS2_a = new GLabel(fontsmall, new Rectangle(startx, 201, 10, 10));
            gS3_a = new GLabel(fontsmall, new Rectangle(startx, 226, 10, 10));

            gS1 = new GLabel(fontsmall, new Rectangle(startx + 12, 170, 75, 20));
            gS2 = new GLabel(fontsmall, new Rectangle(startx + 12, 195, 75, 20));
            gS3 = new GLabel(fontsmall, new Rectangle(startx + 12, 220, 75, 20));
            
            vS1 = new GLabel(fontsmall, new Rectangle(startx + 57, 170, 45, 20));
            vS2 = new GLabel(fontsmall, new Rectangle(startx + 57, 195, 45, 20));
            vS3 = new GLabel(fontsmall, new Rectangle(startx + 57, 220, 45, 20));

            gTempo = new GLabel(fontsmall, new Rectangle(startx + 12, 320, 75, 20));

            List<Esame> lesami = DividiEsameInSezioni(e);
            durata_sezione = ((double)e.DurataEsame_ms / (double)e.Num_RipetizioniEsameContinuativo / 1000);
            foreach (Esame le in lesami)
            {
                ValbeFen.Pedana.DatiStatisticiEsame d, dd, ds;
                // Of the three out results, only the first is kept for the chart.
                ValbeFen.Pedana.DatiStatisticiEsame.CalcolaDatiStatisticiEsame(le, out d, out dd, out ds);
                datiEsamePerGrafico_generale.Add(d);
            }

            DatiEsame = e.DatiEsame;
            DatiEsameSx = e.DatiEsameSx;
            DatiEsameDx = e.DatiEsameDx;
		}
		#endregion

		#region Paint Grafico

		protected double YMax = -1;
		protected int YScala = 16; // per Area
		protected int YScalaPeso = 5;
		protected int YScalaPixel = 80;

		/// <summary>
		/// Takes the peak over area, velocity variance and power of every series, with power not
		/// multiplied by the factor of 10 used in Paint, then chooses a grid step from that peak.
		/// </summary>
		protected void CalcolaYScala()
		{
            foreach (ValbeFen.Pedana.DatiStatisticiEsame p in this.datiEsamePerGrafico_generale)
            {
                if (YMax < p.Area) YMax = p.Area;
                if (YMax < p.VarianzaVelocita) YMax = p.VarianzaVelocita;
                if (YMax < p.PotenzaLavoroBaricentro) YMax = p.PotenzaLavoroBaricentro;
            }

            // Example: a peak of 45 passes the under-60 test, giving a step of 10.
            if (YMax < 12) YScalaPeso = 2; else
            if (YMax < 30) YScalaPeso = 5; else
            if (YMax < 60) YScalaPeso = 10; else
            if (YMax < 90) YScalaPeso = 15; else
            if (YMax < 120) YScalaPeso = 20; else
            if (YMax < 150) YScalaPeso = 25; else
            if (YMax < 180) YScalaPeso = 30; else
            if (YMax < 210) YScalaPeso = 35; else
            if (YMax < 240) YScalaPeso = 40;
            else YScalaPeso = 50;

            // 80 / 10 gives 8 pixels per unit; integer division truncates, so a step of 30 gives 2
            // and a step of 50 gives 1.
            YScala = YScalaPixel / YScalaPeso;
        }

		protected override Bitmap Paint()
		{
            _ImmagineGrafico = new Bitmap(_Dimensione.Width, _Dimensione.Height);
			g = Graphics.FromImage(_ImmagineGrafico);
			g.Clear(Color.White);
			g.DrawRectangle(nero, r(5, 5, 789, 590));

            // YMax starts at -1, so the scale is computed on the first paint and then reused; with
            // no series it stays negative and is recomputed on every paint.
            if (YMax < 0) CalcolaYScala();

            Point[] puntiArea = new Point[datiEsamePerGrafico_generale.Count];
            Point[] puntiVarianza = new Point[datiEsamePerGrafico_generale.Count];
            Point[] puntiPotenza = new Point[datiEsamePerGrafico_generale.Count];

            int x_offset = x(GraficoStartX);
			int y_offset = y(550);

			int i = 0;
            foreach (ValbeFen.Pedana.DatiStatisticiEsame p in this.datiEsamePerGrafico_generale)
            {
				// Series are placed by index: with 3 series the points sit at 0, 1/3 and 2/3 of
				// x(GraficoEndX).
				int offsetX = x(GraficoEndX) * i / datiEsamePerGrafico_generale.Count;
				int x_curva = x_offset + offsetX;
                puntiArea[i] = new Point(x_curva, y_offset - y(di(p.Area * YScala)));
                puntiVarianza[i] = new Point(x_curva, y_offset - y(di(p.VarianzaVelocita * YScala)));
                puntiPotenza[i] = new Point(x_curva, y_offset - y(di(p.PotenzaLavoroBaricentro * YScala * 10)));

                // A red divider goes before every series except the first, and each series is
                // labelled with (i + 1) * durata_sezione, giving 15.0, 30.0 and 45.0 for three 15
                // s series.
                if (i > 0)
                {
                    Pen prossimaSerie = new Pen(Color.Red);
                    g.DrawLine(prossimaSerie, new Point(x_curva, y(548)), new Point(x_curva, y(70)));

                    g.DrawString(((i + 1) * durata_sezione).ToString("0.0"), fontDin, Brushes.Black, new Point(x_curva - fontDinSize - 5, y(557)));
                }
                else
                {
                    g.DrawString(((i + 1) * durata_sezione).ToString("0.0"), fontDin, Brushes.Black, new Point(x_curva - fontDinSize - 5, y(557)));
                }

				i++;
			}

            // Stampa le righe della scala
            int valoreLinea = 0, offsetScala = 0;
            // Grid lines every YScalaPixel (80) pixels up to 500 above the base line at 550, so at
            // offsets 0 to 480: seven lines, the first drawn with the double pen.
            valoreLinea = 0; offsetScala = 0; while (offsetScala <= 500)
            {
                if (valoreLinea == 0)
                    g.DrawLine(neroDoppio, p(65, 550 - offsetScala), p(780, 550 - offsetScala));
                else
                    g.DrawLine(nero, p(65, 550 - offsetScala), p(780, 550 - offsetScala));

                valoreLinea += YScalaPeso;
                offsetScala += YScalaPixel;
            }

            // Stampa gli assi
            g.DrawLine(neroDoppio, p(70, 50), p(70, 555));

            // Stampa le frecce degli assi
            StampaFrecciaAsseX(p(780, 550));
            StampaFrecciaAsseY(p(70, 50));

            // Stampa le tracce

            if (this._IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
            {
                if (puntiArea.Length > 1) g.DrawLines(blu, puntiArea);
                if (puntiVarianza.Length > 1) g.DrawLines(verde, puntiVarianza);
                if (puntiPotenza.Length > 1) g.DrawLines(rosso, puntiPotenza);
            }

            // Stampa cursore
            StampaCursore(g);

            return _ImmagineGrafico;
		}

		/// <summary>
		/// Builds the background and three swatches once, then on every call writes the metrics of
		/// series CurPesata into the labels and repaints them; CurPesata is checked against the
		/// series count, not the weighing count.
		/// </summary>
		protected override Bitmap PaintLegenda()
		{
            int nump = this.datiEsamePerGrafico_generale.Count;

            // Sfondo
            if (_ImmagineLegenda == null)
            {
                _ImmagineLegenda = GetSfondoLegenda(true, false);
                gl = Graphics.FromImage(_ImmagineLegenda);

                gS1_a.Paint(gl, blu.Brush, null, nero);
                gS2_a.Paint(gl, verde.Brush, null, nero);
                gS3_a.Paint(gl, rosso.Brush, null, nero);

                if (nump > 0)
                {
                    vS1.Text = this.datiEsamePerGrafico_generale[0].Area.ToString("0.00") + " mmq";
                    vS2.Text = this.datiEsamePerGrafico_generale[0].VarianzaVelocita.ToString("0.00") + " VV";
                    vS3.Text = this.datiEsamePerGrafico_generale[0].PotenzaLavoroBaricentro.ToString("0.00") + " W";
                }
            }

            // Testi
            if (CurPesata >= 0 && CurPesata < nump)
            {
                ValbeFen.Pedana.DatiStatisticiEsame p = this.datiEsamePerGrafico_generale[CurPesata];

                if (this._IstanzaEsame.MonoPodalico == MonoPodalicoEnum.Entrambi)
                {
                    gS1.Text = p.Area.ToString("0.00") + " mmq";
                    gS2.Text = p.VarianzaVelocita.ToString("0.00") + " VV";
                    gS3.Text = p.PotenzaLavoroBaricentro.ToString("0.00") + " W";
                }

                // Series numbers are shown counting from one.
                gTempo.Text = string.Format("serie: {0:0}  ", CurPesata + 1);;
            }
            else
            {
                gS1.Text = string.Empty;
                gS2.Text = string.Empty;
                gS3.Text = string.Empty;
                gTempo.Text = string.Empty;
            }

            // Stampa
            gS1.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gS2.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
            gS3.Paint(gl, Grafico.BackPen.Brush, Brushes.Black, null);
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

        /// <summary>
        /// A partire dal singolo esame continuativo (p.es. 3x15s, calcola le serie)
        /// </summary>
        /// <param name="e">Input, esame continuativo, p.es. 3x15s</param>
        /// <returns>Un elenco di serie in sequenze, p.es. 45/15...</returns>
        private static List<Esame> DividiEsameInSezioni(Entita.Esame e)
        {
            // Walks the weighings, and each time the end-of-weighing time reaches the next
            // multiple of the series length, it closes the current series with the weighings
            // gathered so far and opens a new one. The weighing that crosses the boundary becomes
            // the first of the new series: at Hz 50 with 15 s series, weighing 749 reaches 15.0 s,
            // so the first series holds weighings 0 to 748.
            List<Esame> sezioni = new List<Esame>();

            Esame cur = new Esame();
            Esame.CopiaEsameSemplice(e, cur);

            double sec_per_sezione = 0;
            if (e.IsEsameContinuativo && sec_per_sezione == 0) { sec_per_sezione = (double)e.DurataEsame_ms / 1000.0 / (double)e.Num_RipetizioniEsameContinuativo; }
            int i = 0, cursec = 1;
            List<Pesata> curvalori = new List<Pesata>();
            foreach (Pesata p in e.ListaPesate)
            {
                double nsec = (double)(i + 1) / e.Hz;
                // When IsEsameContinuativo is false no boundary ever fires and the final check
                // also fails, so the returned list is empty.
                if (e.IsEsameContinuativo && nsec >= sec_per_sezione * cursec)
                {
                    cur.ListaPesate = curvalori;
                    // Each series gets the duration held by cur divided by the repetition count.
                    cur.DurataEsame_ms = cur.DurataEsame_ms / e.Num_RipetizioniEsameContinuativo;
                    sezioni.Add(cur);

                    cur = new Esame();
                    curvalori = new List<Pesata>();
                    Esame.CopiaEsameSemplice(e, cur);

                    cursec++;
                }
                curvalori.Add(p);
                i++;
            }

            // The last series may end short of its boundary: it still counts, but samples past
            // the last boundary do not start another.
            if (e.IsEsameContinuativo && curvalori.Count > 0 && cursec <= e.Num_RipetizioniEsameContinuativo)
            {
                // With 3 repetitions, two crossed boundaries leave cursec at 3, so the weighings
                // gathered after the second boundary become the third series.
                cur.ListaPesate = curvalori;
                cur.DurataEsame_ms = cur.DurataEsame_ms / e.Num_RipetizioniEsameContinuativo;
                sezioni.Add(cur);
            }

            return sezioni;
        }
		#endregion
	}
}
