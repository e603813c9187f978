/*
 * Provides one reusable dialog that a wizard step (IGenericStep) fills in and reads back. For each
 * page the step calls Clear, then the Set methods, to show a title, an image, up to six radio
 * choices, up to three labelled text boxes and the buttons. On the right button the form reports
 * the checked radio index and the text of the visible boxes, advances the step only if
 * SetButtonDestro asked for it, then calls GestisciPasso. The left button always reports choice 99
 * and "Ignora" and advances. All controls are created once and afterwards only shown, hidden or
 * moved, so Clear must restore the default layout between pages.
 */
namespace ValbeFen
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Finestra comune delle procedure guidate: titolo, sottotitolo, descrizione, immagine,
    /// fino a sei scelte, tre caselle di testo e i pulsanti sinistro/destro.
    /// </summary>
    internal class FormGenericStep : Form
    {
        /// <summary>
        /// Receives every answer and the step calls; it is set once in the constructor.
        /// </summary>
        private readonly IGenericStep Step;
        private readonly Label lTitolo = new Label { Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold), AutoSize = false };
        private readonly Label lSottoTitolo = new Label { Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold) };
        private readonly Label lDescrizione = new Label();
        private readonly PictureBox pbImmagine = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        /// <summary>
        /// The radio buttons and the text boxes both start at y 156 in the same column, so they
        /// occupy the same area of the page.
        /// </summary>
        internal readonly RadioButton[] RB = new RadioButton[6];
        internal readonly Label[] lTB = new Label[3];
        internal readonly TextBox[] TB = new TextBox[3];
        internal readonly XButton bDestro = new XButton();
        internal readonly XButton bSinistro = new XButton();
        /// <summary>
        /// Set by SetButtonDestro: when true, the right button calls IncrementaPasso before
        /// GestisciPasso. Clear does not reset it.
        /// </summary>
        private bool Avanza;

        public FormGenericStep(IGenericStep step)
        {
            this.Step = step;
            this.Text = "ValbeFen";
            this.ClientSize = new Size(640, 420);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.pbImmagine.SetBounds(12, 12, 128, 128);
            this.lTitolo.SetBounds(152, 12, 476, 28);
            this.lSottoTitolo.SetBounds(152, 44, 476, 22);
            this.lDescrizione.SetBounds(152, 70, 476, 80);
            this.Controls.AddRange(new Control[] { this.pbImmagine, this.lTitolo, this.lSottoTitolo, this.lDescrizione });
            for (int i = 0; i < 6; i++)
            {
                this.RB[i] = new RadioButton();
                // Choices are 26 px apart: choice i sits at y 156 + 26i, so the sixth one (i = 5)
                // spans y 286 to 310.
                this.RB[i].SetBounds(152, 156 + (i * 26), 476, 24);
                this.Controls.Add(this.RB[i]);
            }
            for (int i = 0; i < 3; i++)
            {
                this.lTB[i] = new Label();
                // Text rows are 34 px apart and each label starts 4 px below its box. Clear
                // restores exactly these bounds after the multiline and wide variants have moved
                // them.
                this.lTB[i].SetBounds(152, 160 + (i * 34), 180, 24);
                this.TB[i] = new TextBox();
                this.TB[i].SetBounds(336, 156 + (i * 34), 292, 24);
                this.Controls.Add(this.lTB[i]);
                this.Controls.Add(this.TB[i]);
            }
            this.bDestro.SetBounds(488, 376, 140, 32);
            this.bSinistro.SetBounds(336, 376, 140, 32);
            this.bDestro.Click += new EventHandler(this.bDestro_Click);
            this.bSinistro.Click += new EventHandler(this.bSinistro_Click);
            // The arrow keys are wired through XButton.AddHandlerKey to PerformClick, which raises
            // the same Click handlers as a mouse click.
            this.bDestro.AddHandlerKey(Keys.Right, delegate { this.bDestro.PerformClick(); });
            this.bSinistro.AddHandlerKey(Keys.Left, delegate { this.bSinistro.PerformClick(); });
            // Enter also triggers the right button.
            this.AcceptButton = this.bDestro;
            this.Controls.Add(this.bDestro);
            this.Controls.Add(this.bSinistro);
            // Starts with every choice, every text box and the left button hidden, so each page
            // shows only what its step sets.
            this.Clear();
        }

        private void bDestro_Click(object sender, EventArgs e)
        {
            // FindIndex returns -1 when no visible button is checked, so the answer is 0 for no
            // choice and 1 to 6 otherwise. For example, the third button checked gives 2 + 1 = 3.
            int scelta = Array.FindIndex(this.RB, r => r.Visible && r.Checked) + 1;
            this.Step.SetRispostaRB(scelta);
            // The setters are called only for boxes shown on the current page.
            if (this.TB[0].Visible) this.Step.SetValoreTB1(this.TB[0].Text);
            if (this.TB[1].Visible) this.Step.SetValoreTB2(this.TB[1].Text);
            if (this.TB[2].Visible) this.Step.SetValoreTB3(this.TB[2].Text);
            // The step counter moves before GestisciPasso runs. With Avanza false, GestisciPasso
            // runs with the counter unchanged but with the new answers already set.
            if (this.Avanza)
                this.Step.IncrementaPasso();
            this.Step.GestisciPasso();
        }

        private void bSinistro_Click(object sender, EventArgs e)
        {
            // 99 lies outside the 0 to 6 range the right button can produce. TB1 receives "Ignora"
            // whether or not it is visible.
            this.Step.SetRispostaRB(99);
            this.Step.SetValoreTB1("Ignora");
            this.Step.IncrementaPasso();
            this.Step.GestisciPasso();
        }

        public void SetTitolo(string s) { this.lTitolo.Text = s; }
        public void SetSottoTitolo(string s) { this.lSottoTitolo.Text = s; }
        public void SetDescrizione(string s) { this.lDescrizione.Text = s; }
        public void SetImmagine(Image img) { this.pbImmagine.Image = img; }

        /// <summary>
        /// Shared by SetRB1 to SetRB6, which map the 1-based names to slots 0 to 5. Checking one
        /// radio button unchecks the others in the same container, so the last call with true wins.
        /// </summary>
        private void SetRB(int i, string testo, bool isChecked)
        {
            this.RB[i].Text = testo;
            this.RB[i].Checked = isChecked;
            this.RB[i].Visible = true;
        }
        public void SetRB1(string testo, bool isChecked) { this.SetRB(0, testo, isChecked); }
        public void SetRB2(string testo, bool isChecked) { this.SetRB(1, testo, isChecked); }
        public void SetRB3(string testo, bool isChecked) { this.SetRB(2, testo, isChecked); }
        public void SetRB4(string testo, bool isChecked) { this.SetRB(3, testo, isChecked); }
        public void SetRB5(string testo, bool isChecked) { this.SetRB(4, testo, isChecked); }
        public void SetRB6(string testo, bool isChecked) { this.SetRB(5, testo, isChecked); }

        private void SetTextBox(int i, string caption, bool password)
        {
            this.lTB[i].Text = caption;
            this.lTB[i].Visible = true;
            this.TB[i].UseSystemPasswordChar = password;
            this.TB[i].Visible = true;
        }
        /// <summary>
        /// Box 1 never masks its input; only boxes 2 and 3 can be password fields.
        /// </summary>
        public void SetTextBox1(string caption) { this.SetTextBox(0, caption, false); }
        public void SetTextBox2(string caption, bool password) { this.SetTextBox(1, caption, password); }
        public void SetTextBox3(string caption, bool password) { this.SetTextBox(2, caption, password); }
        /// <summary>
        /// Turns box 1 into a 476x200 text area covering the whole column, hides its caption and
        /// fills in the text. Clear restores single-line mode and the default bounds.
        /// </summary>
        public void SetTextBox1_multiline(string caption, string testo)
        {
            this.SetTextBox(0, caption, false);
            this.TB[0].Multiline = true;
            this.TB[0].ScrollBars = ScrollBars.Vertical;
            this.TB[0].SetBounds(152, 156, 476, 200);
            this.lTB[0].Visible = false;
            this.TB[0].Text = testo;
        }
        /// <summary>
        /// Shows box 2 without a caption, moved left to x 152 and widened to 476 px. y 190 equals
        /// its default row (156 + 34).
        /// </summary>
        public void SetTextBox2_largo()
        {
            this.SetTextBox(1, string.Empty, false);
            this.lTB[1].Visible = false;
            this.TB[1].SetBounds(152, 190, 476, 24);
        }
        /// <summary>
        /// Shows caption 1 alone as a full-width line of text without showing box 1. Clear later
        /// restores its 180 px width through SetBounds.
        /// </summary>
        public void SetLabeltB1(string testo)
        {
            this.lTB[0].Text = testo;
            this.lTB[0].Width = 476;
            this.lTB[0].Visible = true;
        }
        /// <summary>
        /// Clear never hides the right button, so its text, visibility and Avanza carry over to
        /// later pages until this is called again.
        /// </summary>
        public void SetButtonDestro(string testo, bool avanza)
        {
            this.bDestro.Text = testo;
            this.bDestro.Visible = true;
            this.Avanza = avanza;
        }
        public void SetButtonSinistro(string testo)
        {
            this.bSinistro.Text = testo;
            this.bSinistro.Visible = true;
        }

        /// <summary>
        /// Resets what a page can change: radio state and text, text-box visibility, content,
        /// password mask, multiline and bounds, and the left button. The title, subtitle,
        /// description, image and right button keep their values.
        /// </summary>
        public void Clear()
        {
            foreach (RadioButton r in this.RB)
            {
                r.Checked = false;
                r.Text = string.Empty;
                r.Visible = false;
            }
            for (int i = 0; i < 3; i++)
            {
                this.lTB[i].Visible = false;
                this.lTB[i].Text = string.Empty;
                this.lTB[i].SetBounds(152, 160 + (i * 34), 180, 24);
                this.TB[i].Visible = false;
                this.TB[i].Text = string.Empty;
                this.TB[i].Multiline = false;
                this.TB[i].UseSystemPasswordChar = false;
                this.TB[i].SetBounds(336, 156 + (i * 34), 292, 24);
            }
            this.bSinistro.Visible = false;
        }
    }
}
