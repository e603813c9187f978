using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValbeFen.Data;
using ValbeFen.Display;
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using ValbeFen.Pedana;

namespace ValbeFen
{
    /// <summary>
    /// Finestra esame del paziente selezionato (Istanze.IstanzaPaziente): esegue un esame della pedana
    /// (o di biofeedback) mostrandolo dal vivo sul display, elenca gli esami salvati e ne riproduce uno.
    /// La GestionePedana (FormLizard.GP) deve essere gia' connessa e tarata.
    /// </summary>
    public class FormEsame : Form
    {
        readonly GestionePedana GP;

        internal PictureBox pbPedana = new PictureBox();
        internal PictureBox pbBaricentri = new PictureBox();
        internal ComboBox cbTipoEsame = new ComboBox();
        internal ListBox lbEsami = new ListBox();
        internal Label lStato = new Label();
        internal Button bEsegui = new Button(), bFerma = new Button(), bAnnulla = new Button();
        internal Button bPlay = new Button(), bPausa = new Button(), bReset = new Button(), bChiudi = new Button(), bGrafici = new Button();

        /// <summary>Display della pedana (vista piedi o biofeedback) e display dei baricentri.</summary>
        internal IDisplay DisplayPedana, DisplayBaricentri;
        bool BaricentroSingolo;

        StatoStep SS;
        int ContoAllaRovescia;
        Esame EsameInPlay;

        public FormEsame(GestionePedana gp)
        {
            GP = gp;
            Paziente paz = Istanze.IstanzaPaziente;
            Text = "Esame" + (paz != null ? " - " + paz.Cognome + " " + paz.Nome : string.Empty);
            ClientSize = new Size(956, 505);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;

            cbTipoEsame.SetBounds(10, 12, 300, 24);
            cbTipoEsame.DropDownStyle = ComboBoxStyle.DropDownList;
            Pulsante(bEsegui, "Esegui", 320, 10, (s, e) => Esegui());
            Pulsante(bFerma, "Ferma", 410, 10, (s, e) => GP.FermaEsecuzioneEsame());
            Pulsante(bAnnulla, "Annulla", 500, 10, (s, e) => Annulla());
            lStato.SetBounds(600, 14, 350, 24);
            pbPedana.SetBounds(10, 45, 438, 450);
            pbBaricentri.SetBounds(460, 45, 486, 266);
            lbEsami.SetBounds(460, 320, 486, 140);
            lbEsami.SelectedIndexChanged += (s, e) => AbilitaComandi(false);
            Pulsante(bPlay, "Play", 460, 470, (s, e) => Play());
            Pulsante(bPausa, "Pausa", 555, 470, (s, e) => GP.PlayerPause());
            Pulsante(bReset, "Reset", 650, 470, (s, e) => { GP.PlayerReset(); EsameInPlay = null; });
            Pulsante(bChiudi, "Chiudi", 745, 470, (s, e) => ChiudiPlayer());
            Pulsante(bGrafici, "Grafici", 856, 470, (s, e) => Grafici());
            Controls.AddRange(new Control[] { cbTipoEsame, lStato, pbPedana, pbBaricentri, lbEsami });
            // In the manual-position game the operator places each target with a click on the platform view.
            pbPedana.MouseClick += (s, e) => (Istanze.IstanzaEsame as EsameBioPosizioneManuale)?.AggiungiBersaglioPosizioneAssoluta(e.X, e.Y);

            CreaDisplay(false);
            CaricaTipiEsame();
            CaricaEsami(null);
            AbilitaComandi(false);
        }

        void Pulsante(Button b, string testo, int x, int y, EventHandler click)
        {
            b.Text = testo;
            b.SetBounds(x, y, 85, 26);
            b.Click += click;
            Controls.Add(b);
        }

        #region Display
        /// <summary>
        /// DirectX quando abilitato e la sua inizializzazione riesce (Istanze.isDirectX), altrimenti GDI.
        /// </summary>
        static IDisplay Avvia(Func<IDisplay> dx, Func<IDisplay> gdi)
        {
            if (Istanze.AbilitaDirectX)
            {
                IDisplay d = dx();
                d.SetupDisplay(0);
                Istanze.isDirectX = d.DisplayInizialize();
                if (Istanze.isDirectX) return d;
            }
            IDisplay g = gdi();
            g.SetupDisplay(0);
            g.DisplayInizialize();
            return g;
        }

        /// <summary>
        /// Crea i due display (vista pedana; baricentri a tre piani per gli esami bipodalici, a un
        /// piano per quelli monopodalici) e li consegna alla GestionePedana al posto dei precedenti.
        /// </summary>
        void CreaDisplay(bool singolo)
        {
            // The player threads walk DisplayMonitor: stop them before the list changes.
            GP.ThreadsClose();
            IDisplay vecchioPedana = DisplayPedana, vecchioBaricentri = DisplayBaricentri;
            DisplayPedana = Avvia(() => new DXDisplay(pbPedana), () => new GDIDisplay(pbPedana));
            if (singolo)
                DisplayBaricentri = Avvia(() => new DXDisplayBaricentroSingolo(pbBaricentri), () => new GDIDisplayBaricentroSingolo(pbBaricentri));
            else
                DisplayBaricentri = Avvia(() => new DXDisplayBaricentri(pbBaricentri), () => new GDIDisplayBaricentri(pbBaricentri));
            BaricentroSingolo = singolo;
            RimuoviDisplay(vecchioPedana, vecchioBaricentri);
            GP.DisplayMonitor.Add(DisplayPedana);
            GP.DisplayMonitor.Add(DisplayBaricentri);
        }

        void RimuoviDisplay(params IDisplay[] displays)
        {
            // A display no longer in the list was already closed by PlayerClose.
            foreach (IDisplay d in displays)
                if (d != null && GP.DisplayMonitor.Remove(d))
                    d.DisplayClose();
        }

        void PreparaDisplay(IEsame es)
        {
            bool singolo = ((Esame)es).MonoPodalico != MonoPodalicoEnum.Entrambi;
            if (singolo != BaricentroSingolo)
                CreaDisplay(singolo);
            GP.ThreadsClose();
            foreach (IDisplay d in new[] { DisplayPedana, DisplayBaricentri })
            {
                d.DisplayReset();
                d.SetupEsame(es);
            }
        }
        #endregion

        #region Esame
        void CaricaTipiEsame()
        {
            List<TipoEsame> tipi = new List<TipoEsame>();
            if (Istanze.IstanzaTipoEsami != null)
                tipi.AddRange(Istanze.IstanzaTipoEsami.Values.Where(t => t.Visibile && t.TipoHardware == 0).OrderBy(t => t.Ordine));
            if (Istanze.IstanzaTipoEsamiBio != null)
                tipi.AddRange(Istanze.IstanzaTipoEsamiBio.Values.Where(t => t.TipoHardware == 0).OrderBy(t => t.Ordine));
            cbTipoEsame.Items.AddRange(tipi.ToArray());
            if (cbTipoEsame.Items.Count > 0)
                cbTipoEsame.SelectedIndex = 0;
        }

        /// <summary>
        /// Nuovo esame del paziente dal suo tipo: codice, durata, frequenza e piede (bit del tipo).
        /// </summary>
        internal static Esame NuovoEsame(TipoEsame t)
        {
            int id = Istanze.IstanzaPaziente.IDPAZIENTE;
            Esame es;
            if (t is TipoEsameBio)
                es = Istanze._DMEsameBio.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, id, t.DurataPredefinita_ms, t.CODESAME);
            else
                es = Istanze._DMEsame.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, id, t.DurataPredefinita_ms);
            es.CODESAME = t.CODESAME;
            es.Hz = t.Hz;
            es.VersioneSoftware = Istanze.VersioneBuild;
            if (t.IsMonopodalicoSX)
                es.MonoPodalico = MonoPodalicoEnum.Sinistra;
            else if (t.IsMonopodalicoDX)
                es.MonoPodalico = MonoPodalicoEnum.Destra;
            return es;
        }

        internal void Esegui()
        {
            TipoEsame t = cbTipoEsame.SelectedItem as TipoEsame;
            if (t == null || Istanze.IstanzaPaziente == null)
                return;
            Esame es = NuovoEsame(t);
            EsameInPlay = null;
            PreparaDisplay(es);
            Istanze.SelezionaEsame(es);
            SS = new StatoStep();
            SS.StatoUpdate += StatoEsame;
            ContoAllaRovescia = 6;
            AbilitaComandi(true);
            lStato.Text = "Avvio esame...";
            GP.EseguiEsame(SS);
        }

        void Annulla()
        {
            GP.AnnullaEsecuzioneEsame();
            lStato.Text = "Esame annullato";
            AbilitaComandi(false);
        }

        void StatoEsame(StatoStep s, StatoStepEventArgs e)
        {
            switch (s.Step)
            {
                case 1:
                    if (s.Stato != StatoStepEnum.Terminato)
                    {
                        lStato.Text = "Pedana non pronta: connettere e tarare la pedana";
                        AbilitaComandi(false);
                    }
                    break;
                case 2:
                    if (s.Stato == StatoStepEnum.InCorso)
                    {
                        if (e.Codice == 1) ContoAllaRovescia--;
                        lStato.Text = e.Codice == 1 ? "Inizio fra " + ContoAllaRovescia : "Salire sulla pedana...";
                    }
                    break;
                case 3:
                    if (s.Stato == StatoStepEnum.InCorso)
                        lStato.Text = e.Codice == -1 ? "Registrazione fra 2 s" : "Registrazione: " + GP.GetDatiLetti() + " / " + GP.GetDatiDaLeggere();
                    else if (s.Stato == StatoStepEnum.Terminato)
                        lStato.Text = "Registrazione terminata";
                    else if (s.Stato == StatoStepEnum.ErroreNonBloccante)
                        lStato.Text = "Registrazione fermata";
                    else if (s.Stato == StatoStepEnum.Errore)
                        lStato.Text = "Errore di lettura " + e.Messaggio + " (" + e.Codice + ")";
                    break;
                case 4:
                    if (s.Stato == StatoStepEnum.InCorso)
                    {
                        // The bio score counts the recorded samples, which the save then empties.
                        EsameBio bio = Istanze.IstanzaEsame as EsameBio;
                        if (bio != null) bio.CalcolaPunteggioFinale();
                        s.CodReturn = 1;
                        lStato.Text = "Salvataggio...";
                    }
                    else if (s.Stato == StatoStepEnum.Terminato)
                        lStato.Text = "Esame salvato";
                    else
                    {
                        lStato.Text = "Errore nel salvataggio dell'esame";
                        AbilitaComandi(false);
                    }
                    break;
                case 5:
                    if (s.Stato == StatoStepEnum.Terminato)
                    {
                        CaricaEsami(Istanze.IstanzaEsame as Esame);
                        AbilitaComandi(false);
                    }
                    break;
            }
        }
        #endregion

        #region Elenco esami e player
        /// <summary>Voce dell'elenco esami.</summary>
        class VoceEsame
        {
            public Esame Esame;
            public override string ToString()
            {
                return Esame.DataStringShortConOrario + "   " + Esame.TipoEsameConStudio + "   " + Esame.DurataString;
            }
        }

        internal void CaricaEsami(Esame daSelezionare)
        {
            lbEsami.Items.Clear();
            Paziente paz = Istanze.IstanzaPaziente;
            if (paz == null)
                return;
            List<Esame> esami = new List<Esame>();
            esami.AddRange(Istanze._DMEsame.LeggiTutto(paz.IDPAZIENTE) ?? new List<Esame>());
            esami.AddRange(Istanze._DMEsameBio.LeggiTutto(paz.IDPAZIENTE) ?? new List<EsameBio>());
            foreach (Esame es in esami.OrderByDescending(x => x.Data))
            {
                int i = lbEsami.Items.Add(new VoceEsame { Esame = es });
                if (daSelezionare != null && es.IDESAME == daSelezionare.IDESAME && es.GetType() == daSelezionare.GetType())
                    lbEsami.SelectedIndex = i;
            }
        }

        internal Esame EsameSelezionato
        {
            get { VoceEsame v = lbEsami.SelectedItem as VoceEsame; return v == null ? null : v.Esame; }
        }

        internal void Play()
        {
            Esame es = EsameSelezionato;
            if (es == null)
                return;
            if (es != EsameInPlay || GP.FrameIndex >= GP.FrameCount)
            {
                PreparaDisplay(es);
                Istanze.SelezionaEsame(es);
                GP.PlayEsame(es);
                GP.PlayerSeek(0);
                GP.PlayerSetupHz(es.HzControllato, 1f);
                EsameInPlay = es;
            }
            GP.PlayerPlay();
        }

        void ChiudiPlayer()
        {
            // PlayerClose closes every display and empties the list: give the platform new ones.
            GP.PlayerClose();
            EsameInPlay = null;
            CreaDisplay(BaricentroSingolo);
        }

        void Grafici()
        {
            if (EsameSelezionato != null)
                new FormGrafici(Istanze.IstanzaPaziente, EsameSelezionato).Show(this);
        }
        #endregion

        void AbilitaComandi(bool esameInCorso)
        {
            bool selezionato = !esameInCorso && lbEsami.SelectedItem != null;
            bEsegui.Enabled = cbTipoEsame.Enabled = !esameInCorso;
            bFerma.Enabled = bAnnulla.Enabled = esameInCorso;
            bPlay.Enabled = bPausa.Enabled = bReset.Enabled = bChiudi.Enabled = bGrafici.Enabled = selezionato;
            lbEsami.Enabled = !esameInCorso;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (bAnnulla.Enabled)
                GP.AnnullaEsecuzioneEsame();
            GP.ThreadsClose();
            RimuoviDisplay(DisplayPedana, DisplayBaricentri);
            base.OnFormClosing(e);
        }
    }
}
