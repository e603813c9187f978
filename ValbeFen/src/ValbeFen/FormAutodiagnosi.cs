/*
 * A small dialog that runs the Bluetooth self-test through the GestionePedana it is given and
 * shows the outcome as three text lines. Esegui asks for the device search, asks for pairing only
 * when the platform state is Trovata, and then reads the three states back from Istanze. The
 * dialog keeps none of the results itself.
 */
namespace ValbeFen
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ValbeFen.Data;
    using ValbeFen.Pedana;

    /// <summary>
    /// Autodiagnosi Bluetooth: cerca la radio e la pedana, poi effettua il pairing.
    /// </summary>
    internal class FormAutodiagnosi : Form
    {
        private readonly GestionePedana GP;
        private readonly bool AvvioAutomatico;
        private readonly Label lStato = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };

        public FormAutodiagnosi(GestionePedana gp, bool avvioAutomatico)
        {
            this.GP = gp;
            this.AvvioAutomatico = avvioAutomatico;
            this.Text = "Autodiagnosi";
            this.ClientSize = new Size(420, 200);
            this.StartPosition = FormStartPosition.CenterParent;
            Button bAvvia = new Button { Text = "Avvia", Dock = DockStyle.Bottom };
            Button bChiudi = new Button { Text = "Chiudi", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            bAvvia.Click += delegate { this.Esegui(); };
            this.Controls.Add(this.lStato);
            this.Controls.Add(bAvvia);
            this.Controls.Add(bChiudi);
            // The automatic run is hooked to Shown rather than done in the constructor, so it
            // starts once the dialog is on screen and its label can be painted.
            this.Shown += delegate { if (this.AvvioAutomatico) this.Esegui(); };
        }

        private void Esegui()
        {
            this.lStato.Text = "...";
            // Refresh paints the placeholder now, before the search calls below run in this same
            // handler.
            this.Refresh();
            this.GP.RicercaAutomaticaDevice();
            // Pairing is asked for only after the search set the platform state to Trovata;
            // otherwise the label shows whatever pairing state Istanze already holds.
            if (Istanze.isAutodiagnosiPedanaFound == StatoPerAutodiagnosi.Trovata)
                this.GP.RicercaAutomaticaPairing();
            this.lStato.Text = "Radio Bluetooth: " + Istanze.isAutodiagnosiHardwareBTFound + "\r\n"
                + "Pedana: " + Istanze.isAutodiagnosiPedanaFound + "\r\n"
                + "Pairing: " + Istanze.isAutodiagnosiPairingComplete;
        }
    }
}
