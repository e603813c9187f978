/*
 * Runs glasses exams for the current patient through a GestioneOcchiali instance, GO. Inizializza
 * connects the device and reports progress through SSInit. Registra creates a new exam record in
 * Istanze and has GO record it, and the list of saved exams reloads when recording finishes. Yaw,
 * pitch and roll appear live through PesataVisualizzata, or from a saved exam through GO's player,
 * which a 100 ms timer polls. GO is replaced when an already connected device is initialised
 * again.
 */
namespace ValbeFen
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ValbeFen.Data;
    using ValbeFen.Entita;
    using ValbeFen.Occhiali;
    using ValbeFen.Pedana;

    /// <summary>
    /// Esame con gli occhiali BLE per il paziente selezionato (Istanze.IstanzaPaziente): inizializzazione,
    /// calibrazione, registrazione con i valori in tempo reale, salvataggio, elenco e riproduzione degli esami.
    /// </summary>
    public class FormOcchiali : Form
    {
        public GestioneOcchiali GO;
        /// <summary>
        /// A single StatoStep reused for every initialisation. Its handler is attached once in the
        /// constructor, and Step is reset to 0 before each run.
        /// </summary>
        internal readonly StatoStep SSInit = new StatoStep();
        internal StatoStep SSEsame;
        /// <summary>
        /// Kept in the same order as lstEsami, whose rows are plain strings, so Riproduci maps the
        /// selected index back to an exam.
        /// </summary>
        private List<EsameOcchiale> esami = new List<EsameOcchiale>();
        /// <summary>
        /// Polls the player ten times a second during playback.
        /// </summary>
        private readonly Timer TimerPlayer = new Timer { Interval = 100 };

        private readonly Label lblStato = new Label { AutoSize = true };
        private readonly Label lblValori = new Label { AutoSize = true, Font = new Font(FontFamily.GenericMonospace, 14f) };
        private readonly ListBox lstEsami = new ListBox { Width = 420, Height = 200 };

        public FormOcchiali()
        {
            this.Text = "Occhiali - " + (Istanze.IstanzaPaziente == null ? "" : Istanze.IstanzaPaziente.Cognome + " " + Istanze.IstanzaPaziente.Nome);
            this.ClientSize = new Size(460, 420);

            var pulsanti = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70 };
            pulsanti.Controls.Add(Pulsante("Inizializza", (s, e) => this.Inizializza()));
            // Only asks GO to start calibration; the label tells the user to initialise
            // afterwards.
            pulsanti.Controls.Add(Pulsante("Calibra", (s, e) => { this.GO.StartHardwareCalibrazione(); this.lblStato.Text = "Calibrazione richiesta: poi Inizializza"; }));
            pulsanti.Controls.Add(Pulsante("Azzera angolo", (s, e) => this.GO.InizializzaAngolo()));
            pulsanti.Controls.Add(Pulsante("Registra", (s, e) => this.Registra()));
            pulsanti.Controls.Add(Pulsante("Stop", (s, e) => this.GO.FermaEsecuzioneEsameOk()));
            pulsanti.Controls.Add(Pulsante("Annulla", (s, e) => this.GO.AnnullaEsecuzioneEsame()));
            pulsanti.Controls.Add(Pulsante("Riproduci", (s, e) => this.Riproduci()));

            var colonna = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            colonna.Controls.Add(this.lblStato);
            colonna.Controls.Add(this.lblValori);
            colonna.Controls.Add(this.lstEsami);
            this.Controls.Add(colonna);
            this.Controls.Add(pulsanti);

            this.NuovaGestione();
            this.SSInit.StatoUpdate += (s, e) => this.lblStato.Text = "Inizializzazione: " + Descrivi(s, e);
            this.TimerPlayer.Tick += this.TimerPlayer_Tick;
            // Closing stops the timer and disposes whichever GO is current at that moment.
            this.FormClosed += (s, e) => { this.TimerPlayer.Stop(); this.GO.Dispose(); };
            this.CaricaEsami();
        }

        private static Button Pulsante(string testo, EventHandler click)
        {
            var b = new Button { Text = testo, AutoSize = true };
            b.Click += click;
            return b;
        }

        private void NuovaGestione()
        {
            // The live-value handler is attached per instance, so each new GO gets it here.
            this.GO = new GestioneOcchiali();
            this.GO.PesataVisualizzata += (s, e) => this.lblValori.Text = Valori(e.Pesata);
        }

        private static string Descrivi(StatoStep s, StatoStepEventArgs e)
        {
            // Gives, for example, "passo 2 InCorso - text"; the dash and message are left out when
            // the message is empty.
            return "passo " + s.Step + " " + s.Stato + (string.IsNullOrEmpty(e.Messaggio) ? "" : " - " + e.Messaggio);
        }

        private static string Valori(PesataOcchiale p)
        {
            // Each angle is right-aligned in 7 characters with one decimal, one per line, in the
            // monospaced label. For example, a yaw of 12.34 shows as "Yaw    12.3".
            return string.Format("Yaw {0,7:0.0}\nPitch {1,7:0.0}\nRoll {2,7:0.0}", p.Yaw, p.Pitch, p.Roll);
        }

        /// <summary>
        /// Cerca e collega l'occhiale. Se e' gia' collegato lo ricollega, cosi' la calibrazione salvata
        /// (Calibrazione.ini) viene rimandata e l'occhiale risulta inizializzato.
        /// </summary>
        public void Inizializza()
        {
            if (this.GO.IsHardwareConnesso())
            {
                this.GO.Dispose();
                this.NuovaGestione();
            }
            // Resetting to 0 makes each press run the initialisation sequence from the beginning.
            this.SSInit.Step = 0;
            this.GO.InizializzaHardware(this.SSInit);
        }

        public void Registra()
        {
            // Without a current patient, nothing is recorded.
            if (Istanze.IstanzaPaziente == null)
                return;
            // The new record gets code OCC and 100 Hz and becomes Istanze.IstanzaEsame before GO
            // starts recording.
            EsameOcchiale es = Istanze._DMEsameOcchiale.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, Istanze.IstanzaPaziente.IDPAZIENTE, 51200);
            es.CODESAME = "OCC";
            es.Hz = 100;
            Istanze.IstanzaEsame = es;

            // A new StatoStep for each recording, so only this run's updates reach the handler.
            this.SSEsame = new StatoStep();
            this.SSEsame.StatoUpdate += this.SSEsame_StatoUpdate;
            this.GO.EseguiEsame(this.SSEsame);
        }

        private void SSEsame_StatoUpdate(StatoStep s, StatoStepEventArgs e)
        {
            this.lblStato.Text = "Esame: " + Descrivi(s, e);
            // passo 4: il salvataggio attende la risposta del chiamante
            if (s.Step == 4 && s.Stato == StatoStepEnum.InCorso)
                s.CodReturn = 1;
            // Reloads the list when step 5 ends, so the new exam appears.
            if (s.Step == 5 && s.Stato == StatoStepEnum.Terminato)
                this.CaricaEsami();
        }

        public void CaricaEsami()
        {
            this.lstEsami.Items.Clear();
            // No current patient gives an empty list; otherwise all glasses exams of the patient
            // are read again.
            this.esami = Istanze.IstanzaPaziente == null ? new List<EsameOcchiale>() : Istanze._DMEsameOcchiale.LeggiTutto(Istanze.IstanzaPaziente.IDPAZIENTE);
            foreach (EsameOcchiale es in this.esami)
                this.lstEsami.Items.Add(es.IDESAME + "   " + es.DataStringShortConOrario + "   " + es.CODESAME + "   " + es.GetPesateCount() + " letture");
        }

        private void Riproduci()
        {
            // Nothing selected gives index -1, and nothing is played.
            if (this.lstEsami.SelectedIndex < 0)
                return;
            EsameOcchiale es = this.esami[this.lstEsami.SelectedIndex];
            // The rate (the exam's HzControllato, speed 1) and the exam are set up before seeking
            // to frame 0 and playing; the timer starts last.
            this.GO.PlayerSetupHz(es.HzControllato, 1f);
            this.GO.PlayEsame(es);
            this.GO.PlayerSeek(0);
            this.GO.PlayerPlay();
            this.TimerPlayer.Start();
        }

        private void TimerPlayer_Tick(object sender, EventArgs e)
        {
            // The frame index is clamped to the last frame and the shown count to FrameCount. For
            // example, 300 frames at index 300 show frame 299 as 300 / 300.
            int i = this.GO.FrameIndex;
            if (this.GO.ListaPesatePlaying == null || this.GO.FrameCount == 0)
                return;
            this.lblValori.Text = Valori(this.GO.ListaPesatePlaying[Math.Min(i, this.GO.FrameCount - 1)]);
            this.lblStato.Text = "Riproduzione: " + Math.Min(i + 1, this.GO.FrameCount) + " / " + this.GO.FrameCount;
            // The timer stops itself only after a tick has shown the current frame, so the last
            // frame stays on screen.
            if (!this.GO.IsPlaying)
                this.TimerPlayer.Stop();
        }
    }
}
