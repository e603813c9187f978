/*
 * Shows the charts of one saved exam. The constructor builds a Grafico for each chart type at
 * 800x600, keeps only those that exist (dropping the continuous one for an exam that is not
 * continuous) and lists the patient's other exams as overlay candidates. Choosing a type makes it
 * GraficoCorrente and resets the zoom. Mostra then resizes the chart to the panel and zoom, and
 * Disegna renders the chart and its legend into the picture boxes. A left-button drag draws a
 * rectangle over the cached bitmap; releasing it turns the rectangle into a new zoom factor and
 * scroll position.
 */
namespace ValbeFen
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using ValbeFen.Data;
    using ValbeFen.Entita;
    using ValbeFen.Grafici;

    /// <summary>
    /// Grafici di un esame salvato: elenco dei tipi di grafico che hanno un grafico, il grafico scelto con la
    /// sua legenda (ridisegnato al ridimensionamento), sovrapposizione di altri esami del paziente e zoom a riquadro.
    /// </summary>
    internal class FormGrafici : Form
    {
        /// <summary>
        /// Lower and upper limits passed to ZoomToRectangle for the factor it derives from a
        /// dragged rectangle.
        /// </summary>
        private const float ZoomMin = 1f;
        private const float ZoomMax = 8f;
        /// <summary>
        /// Static, so the white background and the BMI bar images are set up once per process, when
        /// the first window of this kind opens. The flag is set only after every image has loaded.
        /// </summary>
        private static bool Impostato;

        internal readonly ListBox lbGrafici = new ListBox { Dock = DockStyle.Left, Width = 190, IntegralHeight = false };
        internal readonly PictureBox pbLegenda = new PictureBox { Dock = DockStyle.Left, Width = 110, BackColor = Color.White };
        internal readonly Panel pnGrafico = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
        /// <summary>
        /// AutoSize makes the picture as large as its bitmap, so inside the AutoScroll panel a
        /// zoomed chart scrolls.
        /// </summary>
        internal readonly PictureBox pbGrafico = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
        internal readonly ComboBox cbEsami = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280, FormattingEnabled = true };
        internal readonly Button bSovrapponi = new Button { Text = "Sovrapponi", AutoSize = true };
        internal readonly Button bZoom = new Button { Text = "Zoom 1:1", AutoSize = true };
        internal readonly Dictionary<TipoGrafico, Grafico> Grafici = new Dictionary<TipoGrafico, Grafico>();
        internal Grafico GraficoCorrente;
        /// <summary>
        /// Factor passed with the panel size to ZoomTo. It is reset to 1 by choosing a chart or
        /// pressing Zoom 1:1, and set from a dragged rectangle.
        /// </summary>
        internal float Zoom = 1f;
        /// <summary>
        /// Last bitmap from RefreshGrafico. The drag rectangle is drawn from it, and it is shown
        /// again when a drag is cancelled.
        /// </summary>
        private Bitmap immagine;
        /// <summary>
        /// Drag state: set on a left press and cleared on release. inizio holds the press point and
        /// riquadro the normalised rectangle so far.
        /// </summary>
        private bool trascina;
        private Point inizio;
        private Rectangle riquadro;

        public FormGrafici(Paziente paziente, Esame esame)
        {
            if (!Impostato)
            {
                Grafico.SetBackColor(Color.White);
                // The images come from the img folder relative to the working directory; see
                // Carica.
                GraficoBMI.SetupmBar(Carica("bmi_bar"), Carica("bmi_bar_red"), Carica("bmi_bar_brown"), Carica("pointer_small"));
                Impostato = true;
            }
            this.Text = "Grafici - " + FormLizard.Descrivi(paziente) + " - " + esame.DataStringShortConOrario;
            this.ClientSize = new Size(1100, 720);

            // Each kept chart is stored under its type and the same type is listed, so each
            // list-box item is a key of Grafici.
            foreach (TipoGrafico tg in TipoGrafico.GetListaGrafici(false))
            {
                Grafico g = Grafico.FromTipoGrafico(tg, paziente, esame, new Size(800, 600));
                // Only a continuous exam has the data of the "Continuo" chart.
                if (g == null || (g is GraficoContinuativo && !esame.IsEsameContinuativo))
                    continue;
                this.Grafici.Add(tg, g);
                this.lbGrafici.Items.Add(tg);
            }

            // The other exams of the same patient, excluding the one shown, are the overlay
            // candidates.
            List<Esame> esami = Istanze._DMEsame.LeggiTutto(paziente.IDPAZIENTE);
            if (esami != null)
                foreach (Esame e in esami)
                    if (e.IDESAME != esame.IDESAME)
                        this.cbEsami.Items.Add(e);
            // Items remain Esame objects and are only formatted as date with time plus exam code,
            // so the click handler can cast SelectedItem back to Esame.
            this.cbEsami.Format += delegate (object s, ListControlConvertEventArgs e) { Esame x = (Esame)e.ListItem; e.Value = x.DataStringShortConOrario + " " + x.CODESAME; };
            if (this.cbEsami.Items.Count > 0)
                this.cbEsami.SelectedIndex = 0;

            FlowLayoutPanel barra = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            barra.Controls.AddRange(new Control[] { this.cbEsami, this.bSovrapponi, this.bZoom });
            this.pnGrafico.Controls.Add(this.pbGrafico);
            this.Controls.AddRange(new Control[] { this.pnGrafico, this.pbLegenda, this.lbGrafici, barra });

            // Handlers are attached before the list selection at the end of the constructor, so
            // selecting index 0 there shows the first chart through Seleziona.
            this.lbGrafici.SelectedIndexChanged += delegate { this.Seleziona(this.lbGrafici.SelectedItem as TipoGrafico); };
            this.bSovrapponi.Click += delegate { this.Sovrapponi(this.cbEsami.SelectedItem as Esame); };
            // Returns to factor 1 on the same chart and redraws it.
            this.bZoom.Click += delegate { this.Zoom = 1f; this.Mostra(); };
            // Every resize of the panel renders the chart again at the new client size.
            this.pnGrafico.Resize += delegate { this.Mostra(); };
            this.pbGrafico.MouseDown += this.pbGrafico_MouseDown;
            this.pbGrafico.MouseMove += this.pbGrafico_MouseMove;
            this.pbGrafico.MouseUp += this.pbGrafico_MouseUp;

            if (this.lbGrafici.Items.Count > 0)
                this.lbGrafici.SelectedIndex = 0;
        }

        /// <summary>
        /// The path is relative and uses the platform separator, for example img\bmi_bar.png on
        /// Windows. A missing file makes Image.FromFile throw.
        /// </summary>
        private static Bitmap Carica(string nome)
        {
            return (Bitmap)Image.FromFile("img" + Path.DirectorySeparatorChar + nome + ".png");
        }

        internal void Seleziona(TipoGrafico tg)
        {
            if (tg == null)
                return;
            // The type always has an entry, because the list box holds only keys that were added
            // to Grafici.
            this.GraficoCorrente = this.Grafici[tg];
            this.Zoom = 1f;
            // The buttons and the legend follow flags of the chosen chart, so overlay and zoom are
            // disabled where the chart turns them off.
            this.bSovrapponi.Enabled = this.GraficoCorrente.IsAggiungiEsameAbilitato();
            this.bZoom.Enabled = !this.GraficoCorrente.DisattivaZoom;
            this.pbLegenda.Visible = !this.GraficoCorrente.DisattivaLegenda;
            this.Mostra();
        }

        /// <summary>
        /// Ridisegna il grafico corrente alla misura dell'area e allo zoom attuali, con la sua legenda.
        /// </summary>
        internal void Mostra()
        {
            Size area = this.pnGrafico.ClientSize;
            // Skips drawing while no chart is chosen or the panel is under 10 px on a side, for
            // example when the window is minimised.
            if (this.GraficoCorrente == null || area.Width < 10 || area.Height < 10)
                return;
            this.GraficoCorrente.ZoomTo(area, this.Zoom);
            this.Disegna();
        }

        private void Disegna()
        {
            // immagine is replaced on every draw and shown directly whenever no drag is in
            // progress.
            this.immagine = this.GraficoCorrente.RefreshGrafico();
            this.pbGrafico.Image = this.immagine;
            if (!this.GraficoCorrente.DisattivaLegenda)
            {
                this.pbLegenda.Image = this.GraficoCorrente.RefreshLegenda();
                this.pbLegenda.Invalidate();
            }
        }

        /// <summary>
        /// Returns false without redrawing when no exam or chart is given or the chart refuses the
        /// exam. On success only Disegna is needed, since the size and zoom are unchanged.
        /// </summary>
        internal bool Sovrapponi(Esame altro)
        {
            if (altro == null || this.GraficoCorrente == null || !this.GraficoCorrente.AggiungiEsame(altro))
                return false;
            this.Disegna();
            return true;
        }

        internal void pbGrafico_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press on a chart that has been drawn and allows zoom starts a drag.
            if (e.Button == MouseButtons.Left && this.immagine != null && !this.GraficoCorrente.DisattivaZoom)
            {
                this.trascina = true;
                this.inizio = e.Location;
                this.riquadro = Rectangle.Empty;
            }
        }

        internal void pbGrafico_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.trascina)
                return;
            // Taking min and max gives a valid rectangle whatever the drag direction. For example,
            // a press at (200,150) moved to (120,90) gives X 120, Y 90, width 80, height 60.
            this.riquadro = Rectangle.FromLTRB(System.Math.Min(this.inizio.X, e.X), System.Math.Min(this.inizio.Y, e.Y),
                                               System.Math.Max(this.inizio.X, e.X), System.Math.Max(this.inizio.Y, e.Y));
            Image vecchia = this.pbGrafico.Image;
            this.pbGrafico.Image = this.GraficoCorrente.RefreshGraficoConRettangolo(this.immagine, this.riquadro);
            // The previous overlay is disposed unless it is the cached chart or the image just
            // returned, so only temporary drag images are freed.
            if (vecchia != null && vecchia != this.immagine && vecchia != this.pbGrafico.Image)
                vecchia.Dispose();
        }

        /// <summary>
        /// Al rilascio il riquadro disegnato diventa la nuova vista: zoom e scorrimento da Grafico.ZoomToRectangle.
        /// </summary>
        internal void pbGrafico_MouseUp(object sender, MouseEventArgs e)
        {
            if (!this.trascina)
                return;
            this.trascina = false;
            Rectangle r = this.riquadro;
            float zf;
            int nx, ny;
            // ZoomToRectangle runs before the size check, so for a tiny drag its result is
            // computed and then ignored.
            this.GraficoCorrente.ZoomToRectangle(r.X, r.Y, r.Width, r.Height, ZoomMin, ZoomMax, out zf, out nx, out ny);
            // A side under 5 px, or a factor of 0 or less, cancels the zoom: the chart without the
            // rectangle is shown again and Zoom is unchanged.
            if (r.Width < 5 || r.Height < 5 || zf <= 0)
            {
                this.pbGrafico.Image = this.immagine;
                return;
            }
            this.Zoom = zf;
            // Mostra renders at the new factor first, so the picture has grown before the scroll
            // position nx, ny is applied. Applied the other way round, the position would be
            // limited to the old size.
            this.Mostra();
            this.pnGrafico.AutoScrollPosition = new Point(nx, ny);
        }
    }
}
