/*
 * Builds a first-run dialog that shows the data folder and whether the user table already has
 * rows. The constructor also stores that check in StepWizardBenvenuto.DatiDbPresenti, so merely
 * creating the form sets the flag.
 */
namespace ValbeFen
{
    using System.Drawing;
    using System.Windows.Forms;
    using ValbeFen.Data;

    /// <summary>
    /// Prima esecuzione: mostra la cartella dei dati e se il database contiene già degli utenti.
    /// </summary>
    internal class FormPrimaEsecuzione : Form
    {
        public FormPrimaEsecuzione()
        {
            StepWizardBenvenuto.DatiDbPresenti = Istanze._DMUtente.LeggiTuttoCount() > 0;
            this.Text = "ValbeFen";
            this.ClientSize = new Size(480, 140);
            this.StartPosition = FormStartPosition.CenterParent;
            Label l = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
            l.Text = Istanze.PathDati + "\r\n" + (StepWizardBenvenuto.DatiDbPresenti ? "Database con utenti: OK" : "Nuovo database");
            // With DialogResult set, clicking it closes a modal ShowDialog with OK.
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            this.Controls.Add(l);
            this.Controls.Add(ok);
            this.AcceptButton = ok;
        }
    }
}
