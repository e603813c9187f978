/*
 * Main window after login. It lists the current user's patients (all of them, or by surname),
 * inserts new patients, and makes the selected one the current patient in Istanze. Exam windows
 * open modally, and only once a patient has been selected. The static GP hardware manager drives
 * the board menu: connecting creates a StatoStep whose updates rewrite the status bar, while a
 * one-second timer polls GP for communication errors and reports a lost link. Several menu entries
 * and ConnettiPedana cast GP to GestionePedana.
 */
namespace ValbeFen
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ValbeFen.Data;
    using ValbeFen.Entita;
    using ValbeFen.Interfaces;
    using ValbeFen.Pedana;

    /// <summary>
    /// Finestra principale: pazienti (ricerca, nuovo, selezione), pedana (procedure guidate, connessione e tara)
    /// e i comandi degli esami.
    /// </summary>
    internal class FormLizard : Form
    {
        /// <summary>
        /// Gestore dell'hardware in uso (pedana od occhiali)
        /// </summary>
        public static IGestioneHardware GP;

        internal readonly MenuStrip Menu = new MenuStrip();
        internal readonly TextBox tbCerca = new TextBox();
        internal readonly ListBox lbPazienti = new ListBox { FormattingEnabled = true };
        internal readonly TextBox tbNome = new TextBox();
        internal readonly TextBox tbCognome = new TextBox();
        internal readonly ComboBox cbSesso = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly DateTimePicker dtNascita = new DateTimePicker { Format = DateTimePickerFormat.Short };
        /// <summary>
        /// Height in whole centimetres from 0 to 250; NuovoPaziente stores it as an int.
        /// </summary>
        internal readonly NumericUpDown nAltezza = new NumericUpDown { Maximum = 250, Value = 170 };
        /// <summary>
        /// Weight in kg with one decimal, up to 300; NuovoPaziente stores it in grams.
        /// </summary>
        internal readonly NumericUpDown nPeso = new NumericUpDown { Maximum = 300, DecimalPlaces = 1, Value = 70 };
        internal readonly ToolStripStatusLabel lPaziente = new ToolStripStatusLabel();
        internal readonly ToolStripStatusLabel lPedana = new ToolStripStatusLabel();
        /// <summary>
        /// Status holder of the connection this window started. It is null before any connection,
        /// after Disconnetti and after a reported loss, and the timer checks it before reporting a
        /// loss.
        /// </summary>
        private StatoStep SSPedana;
        private readonly Timer TimerErrori = new Timer { Interval = 1000 };
        /// <summary>
        /// Connection state seen on the previous timer tick; only a change from true to false
        /// counts as a lost link.
        /// </summary>
        private bool PedanaConnessa;

        public FormLizard()
        {
            this.Text = "ValbeFen - " + Istanze.IstanzaUtente.Username;
            this.ClientSize = new Size(760, 480);

            ToolStripMenuItem pedana = new ToolStripMenuItem("Pedana");
            pedana.DropDownItems.Add("Connetti e tara", null, delegate { this.ConnettiPedana(); });
            pedana.DropDownItems.Add("Disconnetti", null, delegate { GP.DisconnettiHardware(); this.SSPedana = null; this.lPedana.Text = "Pedana: disconnessa"; });
            // ApplicaPortaCOM runs as soon as the wizard constructor returns.
            pedana.DropDownItems.Add(Lingue.ConnessioneBluetooth + "...", null, delegate { new StepWizardBT(this, false, (GestionePedana)GP); Program.ApplicaPortaCOM(); });
            pedana.DropDownItems.Add(Lingue.ConnessioneSeriale + "...", null, delegate { new StepWizardSerial(this, (GestionePedana)GP); Program.ApplicaPortaCOM(); });
            ToolStripMenuItem esami = new ToolStripMenuItem("Esami");
            // Without a selected patient these items do nothing. The using block disposes the
            // dialog after ShowDialog returns.
            esami.DropDownItems.Add("Esami pedana...", null, delegate { if (Istanze.IstanzaPaziente != null) using (FormEsame f = new FormEsame((GestionePedana)GP)) f.ShowDialog(this); });
            esami.DropDownItems.Add("Esame occhiali...", null, delegate { if (Istanze.IstanzaPaziente != null) using (FormOcchiali f = new FormOcchiali()) f.ShowDialog(this); });
            // The licence is checked again once the StepCopiaPirata constructor returns.
            ToolStripMenuItem licenza = new ToolStripMenuItem("Licenza", null, delegate { new StepCopiaPirata(this); Program.VerificaLicenza(); });
            ToolStripMenuItem assistenza = new ToolStripMenuItem("Assistenza", null, delegate { MessageBox.Show(this, DatiServizio(), "Assistenza"); });
            this.Menu.Items.AddRange(new ToolStripItem[] { pedana, esami, licenza, assistenza });
            this.MainMenuStrip = this.Menu;

            GroupBox gbPazienti = new GroupBox { Text = "Pazienti", Bounds = new Rectangle(8, 32, 360, 410) };
            this.tbCerca.SetBounds(10, 22, 250, 24);
            Button bCerca = new Button { Text = "Cerca", Bounds = new Rectangle(266, 20, 84, 26) };
            this.lbPazienti.SetBounds(10, 52, 340, 310);
            Button bSeleziona = new Button { Text = "Seleziona", Bounds = new Rectangle(250, 370, 100, 30) };
            bCerca.Click += delegate { this.CaricaPazienti(); };
            bSeleziona.Click += delegate { this.SelezionaPaziente(this.lbPazienti.SelectedItem as Paziente); };
            this.lbPazienti.DoubleClick += delegate { this.SelezionaPaziente(this.lbPazienti.SelectedItem as Paziente); };
            // Items remain Paziente objects formatted by Descrivi, so the selection handlers can
            // cast SelectedItem back.
            this.lbPazienti.Format += delegate (object s, ListControlConvertEventArgs e) { e.Value = Descrivi((Paziente)e.ListItem); };
            gbPazienti.Controls.AddRange(new Control[] { this.tbCerca, bCerca, this.lbPazienti, bSeleziona });

            GroupBox gbNuovo = new GroupBox { Text = "Nuovo paziente", Bounds = new Rectangle(376, 32, 376, 250) };
            // Sex values are char items, so NuovoPaziente can cast SelectedItem straight to char;
            // M is preselected.
            this.cbSesso.Items.AddRange(new object[] { 'M', 'F' });
            this.cbSesso.SelectedIndex = 0;
            string[] etichette = { Lingue.Nome, "Cognome", "Sesso", "Data di nascita", "Altezza (cm)", "Peso (kg)" };
            Control[] campi = { this.tbNome, this.tbCognome, this.cbSesso, this.dtNascita, this.nAltezza, this.nPeso };
            // Rows are 30 px apart, with each label 4 px below its field. etichette and campi must
            // keep the same length and order.
            for (int i = 0; i < campi.Length; i++)
            {
                gbNuovo.Controls.Add(new Label { Text = etichette[i], Bounds = new Rectangle(10, 26 + (i * 30), 120, 22) });
                campi[i].SetBounds(136, 22 + (i * 30), 228, 24);
                gbNuovo.Controls.Add(campi[i]);
            }
            Button bNuovo = new Button { Text = "Inserisci", Bounds = new Rectangle(264, 206, 100, 30) };
            bNuovo.Click += delegate { this.NuovoPaziente(); };
            gbNuovo.Controls.Add(bNuovo);

            StatusStrip stato = new StatusStrip();
            // The third label is empty for a genuine copy; otherwise it shows DEMO with the days
            // left from Program.GiorniDemoRimasti.
            stato.Items.AddRange(new ToolStripItem[] { this.lPaziente, this.lPedana, new ToolStripStatusLabel(Istanze.isGenuine ? string.Empty : "DEMO (" + Program.GiorniDemoRimasti() + ")") });
            this.lPaziente.Text = "Nessun paziente selezionato";
            this.lPedana.Text = "Pedana: non connessa";
            this.Controls.AddRange(new Control[] { gbPazienti, gbNuovo, stato, this.Menu });
            // With the search box still empty, this loads all of the user's patients.
            this.CaricaPazienti();

            // A read error drops the link (CheckErroriComunicazione): the status tells the user to connect again.
            this.TimerErrori.Tick += delegate
            {
                if (GP == null)
                    return;
                // CheckErroriComunicazione runs first, so the IsHardwareConnesso call that follows
                // already reflects a link it has dropped.
                GP.CheckErroriComunicazione();
                bool connessa = GP.IsHardwareConnesso();
                // A loss is reported only for a connection this window started (SSPedana not null)
                // that was seen connected on an earlier tick. For example, ticks true, true, false
                // give one message, and since SSPedana then becomes null, no repeat follows.
                if (this.SSPedana != null && this.PedanaConnessa && !connessa)
                {
                    this.SSPedana = null;
                    this.lPedana.Text = "Pedana: collegamento perso, riconnettere";
                }
                this.PedanaConnessa = connessa;
            };
            this.TimerErrori.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stops the polling so no tick reaches GP after the window has closed.
            this.TimerErrori.Stop();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Dati dell'azienda e dell'assistenza dalla copia locale del Servizio2026 (italiano o inglese).
        /// </summary>
        internal static string DatiServizio()
        {
            Servizio2026Manager servizio = new Servizio2026Manager();
            // Language IT selects the keys ending in _it; any other language uses _en.
            string lingua = Istanze.Lingua == "IT" ? "it" : "en";
            string azienda = servizio.LeggiValorePerChiave("GetDatiAzienda_" + lingua);
            string supporto = servizio.LeggiValorePerChiave("GetDatiSupporto_" + lingua);
            string url = servizio.LeggiValorePerChiave("GetUrlAiTecnica");
            // The not-downloaded message appears only when all three values are missing. A partial
            // set is still joined, with each null part appearing as an empty string.
            if (azienda == null && supporto == null && url == null)
                return "Dati del servizio non disponibili: non ancora scaricati.";
            return azienda + "\r\n\r\n" + supporto + "\r\n\r\n" + url;
        }

        internal static string Descrivi(Paziente p)
        {
            // Surname, then name, then the short birth date in brackets.
            return p.Cognome + " " + p.Nome + " (" + p.DataNascita.ToShortDateString() + ")";
        }

        internal void CaricaPazienti()
        {
            int idUtente = Istanze.IstanzaUtente.IDUTENTE;
            // Any text in the search box searches by surname among the current user's patients; an
            // empty box lists all of them. A null result leaves the list empty.
            List<Paziente> lista = this.tbCerca.Text.Length > 0
                ? Istanze._DMPaziente.LeggiCercaCognome(idUtente, this.tbCerca.Text)
                : Istanze._DMPaziente.LeggiTutto(idUtente);
            this.lbPazienti.Items.Clear();
            if (lista != null)
                this.lbPazienti.Items.AddRange(lista.ToArray());
        }

        internal void NuovoPaziente()
        {
            // Name and surname are both required; otherwise nothing is inserted and no message is
            // shown.
            if (this.tbCognome.Text.Length == 0 || this.tbNome.Text.Length == 0)
                return;
            Paziente p = new Paziente
            {
                IDUTENTE = Istanze.IstanzaUtente.IDUTENTE,
                Nome = this.tbNome.Text,
                Cognome = this.tbCognome.Text,
                Sesso = (char)this.cbSesso.SelectedItem,
                DataNascita = this.dtNascita.Value.Date,
                Altezza_cm = (int)this.nAltezza.Value,
                Peso_g = (int)(this.nPeso.Value * 1000),
            };
            Istanze._DMPaziente.Insert(p);
            // Putting the new surname in the search box makes the reload show the new patient
            // among those with that surname.
            this.tbCerca.Text = p.Cognome;
            this.CaricaPazienti();
        }

        internal void SelezionaPaziente(Paziente p)
        {
            if (p == null)
                return;
            // Istanze holds the current patient that the exam windows check; the status bar
            // repeats it.
            Istanze.SelezionaPaziente(p);
            this.lPaziente.Text = "Paziente: " + Descrivi(p);
        }

        /// <summary>
        /// Connessione e tara della pedana; i passi arrivano da StatoStep.
        /// </summary>
        internal void ConnettiPedana()
        {
            // A fresh StatoStep for each connection. Setting SSPedana also enables the lost-link
            // check in the timer.
            this.SSPedana = new StatoStep();
            this.SSPedana.StatoUpdate += delegate (StatoStep s, StatoStepEventArgs e)
            {
                // Once the hardware is initialised, the label shows the six tare values in kg (S1
                // to S3, D1 to D3); before that it shows the step, state and message of the
                // update.
                Pesata t = GP.IsHardwareInizializzato() ? ((GestionePedana)GP).GetValoriTara() : null;
                this.lPedana.Text = t != null
                    ? string.Format("Pedana: tarata, kg S {0:0.00} {1:0.00} {2:0.00} D {3:0.00} {4:0.00} {5:0.00}", t.S1, t.S2, t.S3, t.D1, t.D2, t.D3)
                    : "Pedana: passo " + s.Step + " " + s.Stato + " " + e.Messaggio;
            };
            // Each connection tares anew: the tare of an earlier connection is dropped first.
            ((GestionePedana)GP).StaraPedana();
            // Cleared so a loss is not reported until the timer has seen this new connection up.
            this.PedanaConnessa = false;
            ((GestionePedana)GP).InizializzaPedana(this.SSPedana);
        }
    }
}
