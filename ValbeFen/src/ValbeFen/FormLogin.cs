/*
 * Login dialog: the name and password go to Istanze.Login, and only a successful check sets
 * DialogResult to OK, which closes the form when it is shown modally. A refusal keeps the form
 * open and shows a red message.
 */
namespace ValbeFen
{
    using System.Drawing;
    using System.Windows.Forms;
    using ValbeFen.Data;

    /// <summary>
    /// Accesso dell'utente (Istanze.Login): si chiude con OK solo con nome e password validi.
    /// </summary>
    internal class FormLogin : Form
    {
        internal readonly TextBox tbNome = new TextBox();
        internal readonly TextBox tbPassword = new TextBox { UseSystemPasswordChar = true };
        internal readonly Label lErrore = new Label { ForeColor = Color.Red };

        public FormLogin()
        {
            this.Text = "ValbeFen - " + Lingue.Nome + " / " + Lingue.Password;
            this.ClientSize = new Size(320, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            Label lNome = new Label { Text = Lingue.Nome };
            Label lPassword = new Label { Text = Lingue.Password };
            Button ok = new Button { Text = "OK" };
            lNome.SetBounds(12, 15, 90, 20);
            this.tbNome.SetBounds(110, 12, 196, 24);
            lPassword.SetBounds(12, 49, 90, 20);
            this.tbPassword.SetBounds(110, 46, 196, 24);
            this.lErrore.SetBounds(12, 80, 294, 20);
            ok.SetBounds(206, 108, 100, 30);
            ok.Click += delegate { this.Accedi(); };
            this.Controls.AddRange(new Control[] { lNome, this.tbNome, lPassword, this.tbPassword, this.lErrore, ok });
            // Enter in either box runs Accedi through the OK button.
            this.AcceptButton = ok;
        }

        /// <summary>
        /// Each attempt passes the raw text of both boxes; the password is masked only on screen.
        /// </summary>
        internal void Accedi()
        {
            if (Istanze.Login(this.tbNome.Text, this.tbPassword.Text))
                this.DialogResult = DialogResult.OK;
            else
                this.lErrore.Text = "Accesso negato";
        }
    }
}
