using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValbeFen.Data;
using ValbeFen.Entita;
using ValbeFen.Occhiali;
using ValbeFen.Pedana;

namespace ValbeFen
{
    /// <summary>
    /// Esame con gli occhiali BLE per il paziente selezionato (Istanze.IstanzaPaziente): inizializzazione,
    /// calibrazione, registrazione con i valori in tempo reale, salvataggio, elenco e riproduzione degli esami.
    /// </summary>
    public class FormOcchiali : Form
    {
        public GestioneOcchiali GO;
        internal readonly StatoStep SSInit = new StatoStep();
        internal StatoStep SSEsame;
        private List<EsameOcchiale> esami = new List<EsameOcchiale>();
        private readonly Timer TimerPlayer = new Timer { Interval = 100 };

        private readonly Label lblStato = new Label { AutoSize = true };
        private readonly Label lblValori = new Label { AutoSize = true, Font = new Font(FontFamily.GenericMonospace, 14f) };
        private readonly ListBox lstEsami = new ListBox { Width = 420, Height = 200 };

        public FormOcchiali()
        {
            Text = "Occhiali - " + (Istanze.IstanzaPaziente == null ? "" : Istanze.IstanzaPaziente.Cognome + " " + Istanze.IstanzaPaziente.Nome);
            ClientSize = new Size(460, 420);

            var pulsanti = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70 };
            pulsanti.Controls.Add(Pulsante("Inizializza", (s, e) => Inizializza()));
            pulsanti.Controls.Add(Pulsante("Calibra", (s, e) => { GO.StartHardwareCalibrazione(); lblStato.Text = "Calibrazione richiesta: poi Inizializza"; }));
            pulsanti.Controls.Add(Pulsante("Azzera angolo", (s, e) => GO.InizializzaAngolo()));
            pulsanti.Controls.Add(Pulsante("Registra", (s, e) => Registra()));
            pulsanti.Controls.Add(Pulsante("Stop", (s, e) => GO.FermaEsecuzioneEsameOk()));
            pulsanti.Controls.Add(Pulsante("Annulla", (s, e) => GO.AnnullaEsecuzioneEsame()));
            pulsanti.Controls.Add(Pulsante("Riproduci", (s, e) => Riproduci()));

            var colonna = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            colonna.Controls.Add(lblStato);
            colonna.Controls.Add(lblValori);
            colonna.Controls.Add(lstEsami);
            Controls.Add(colonna);
            Controls.Add(pulsanti);

            NuovaGestione();
            SSInit.StatoUpdate += (s, e) => lblStato.Text = "Inizializzazione: " + Descrivi(s, e);
            TimerPlayer.Tick += TimerPlayer_Tick;
            FormClosed += (s, e) => { TimerPlayer.Stop(); GO.Dispose(); };
            CaricaEsami();
        }

        private static Button Pulsante(string testo, EventHandler click)
        {
            var b = new Button { Text = testo, AutoSize = true };
            b.Click += click;
            return b;
        }

        private void NuovaGestione()
        {
            GO = new GestioneOcchiali();
            GO.PesataVisualizzata += (s, e) => lblValori.Text = Valori(e.Pesata);
        }

        private static string Descrivi(StatoStep s, StatoStepEventArgs e)
        {
            return "passo " + s.Step + " " + s.Stato + (string.IsNullOrEmpty(e.Messaggio) ? "" : " - " + e.Messaggio);
        }

        private static string Valori(PesataOcchiale p)
        {
            return string.Format("Yaw {0,7:0.0}\nPitch {1,7:0.0}\nRoll {2,7:0.0}", p.Yaw, p.Pitch, p.Roll);
        }

        /// <summary>
        /// Cerca e collega l'occhiale. Se e' gia' collegato lo ricollega, cosi' la calibrazione salvata
        /// (Calibrazione.ini) viene rimandata e l'occhiale risulta inizializzato.
        /// </summary>
        public void Inizializza()
        {
            if (GO.IsHardwareConnesso())
            {
                GO.Dispose();
                NuovaGestione();
            }
            SSInit.Step = 0;
            GO.InizializzaHardware(SSInit);
        }

        public void Registra()
        {
            if (Istanze.IstanzaPaziente == null)
                return;
            EsameOcchiale es = Istanze._DMEsameOcchiale.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, Istanze.IstanzaPaziente.IDPAZIENTE, 51200);
            es.CODESAME = "OCC";
            es.Hz = 100;
            Istanze.IstanzaEsame = es;

            SSEsame = new StatoStep();
            SSEsame.StatoUpdate += SSEsame_StatoUpdate;
            GO.EseguiEsame(SSEsame);
        }

        private void SSEsame_StatoUpdate(StatoStep s, StatoStepEventArgs e)
        {
            lblStato.Text = "Esame: " + Descrivi(s, e);
            // passo 4: il salvataggio attende la risposta del chiamante
            if (s.Step == 4 && s.Stato == StatoStepEnum.InCorso)
                s.CodReturn = 1;
            if (s.Step == 5 && s.Stato == StatoStepEnum.Terminato)
                CaricaEsami();
        }

        public void CaricaEsami()
        {
            lstEsami.Items.Clear();
            esami = Istanze.IstanzaPaziente == null ? new List<EsameOcchiale>() : Istanze._DMEsameOcchiale.LeggiTutto(Istanze.IstanzaPaziente.IDPAZIENTE);
            foreach (EsameOcchiale es in esami)
                lstEsami.Items.Add(es.IDESAME + "   " + es.DataStringShortConOrario + "   " + es.CODESAME + "   " + es.GetPesateCount() + " letture");
        }

        private void Riproduci()
        {
            if (lstEsami.SelectedIndex < 0)
                return;
            EsameOcchiale es = esami[lstEsami.SelectedIndex];
            GO.PlayerSetupHz(es.HzControllato, 1f);
            GO.PlayEsame(es);
            GO.PlayerPlay();
            TimerPlayer.Start();
        }

        private void TimerPlayer_Tick(object sender, EventArgs e)
        {
            int i = GO.FrameIndex;
            if (GO.ListaPesatePlaying == null || GO.FrameCount == 0)
                return;
            lblValori.Text = Valori(GO.ListaPesatePlaying[Math.Min(i, GO.FrameCount - 1)]);
            lblStato.Text = "Riproduzione: " + Math.Min(i + 1, GO.FrameCount) + " / " + GO.FrameCount;
            if (!GO.IsPlaying)
                TimerPlayer.Stop();
        }
    }
}
