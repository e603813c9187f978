/*
 * Builds the exam window in code and uses the shared GestionePedana for three activities:
 * recording a new exam, a raw live reading, and replaying a saved exam. Each activity goes through
 * PreparaDisplay first, which rebuilds the two displays when the exam switches between bipodal and
 * single-foot and registers them in GP.DisplayMonitor. A recording is followed through the
 * StatoStep callbacks handled in StatoEsame, which updates the status label and, at the last step,
 * reloads the list with the new exam selected. AbilitaComandi keeps the buttons in line with
 * whether a recording is under way.
 */
namespace ValbeFen
{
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

    /// <summary>
    /// Finestra esame del paziente selezionato (Istanze.IstanzaPaziente): esegue un esame della pedana
    /// (o di biofeedback) mostrandolo dal vivo sul display, elenca gli esami salvati e ne riproduce uno.
    /// La GestionePedana (FormLizard.GP) deve essere gia' connessa e tarata.
    /// </summary>
    public class FormEsame : Form
    {
        /// <summary>
        /// Shared with the caller; this form adds its own displays to GP.DisplayMonitor and takes
        /// them out again when it closes.
        /// </summary>
        readonly GestionePedana GP;

        internal PictureBox pbPedana = new PictureBox();
        internal PictureBox pbBaricentri = new PictureBox();
        internal ComboBox cbTipoEsame = new ComboBox();
        internal ListBox lbEsami = new ListBox();
        internal Label lStato = new Label();
        internal Button bEsegui = new Button(), bFerma = new Button(), bAnnulla = new Button(), bLettura = new Button();
        internal Button bPlay = new Button(), bPausa = new Button(), bReset = new Button(), bChiudi = new Button(), bGrafici = new Button();

        /// <summary>Display della pedana (vista piedi o biofeedback) e display dei baricentri.</summary>
        internal IDisplay DisplayPedana, DisplayBaricentri;
        /// <summary>
        /// True when the current baricentri display is the single-plane one; PreparaDisplay
        /// compares against it to decide whether a rebuild is needed.
        /// </summary>
        bool BaricentroSingolo;

        /// <summary>
        /// A new tracker for each recording; its StatoUpdate events are handled by StatoEsame.
        /// </summary>
        StatoStep SS;
        /// <summary>
        /// Esegui sets it to 6 and step 2 decreases it on each event with Codice 1, so the first
        /// value shown is 5.
        /// </summary>
        int ContoAllaRovescia;
        /// <summary>
        /// Exam loaded in the player, or null when none is loaded; Play reloads only when the
        /// selection differs from it.
        /// </summary>
        Esame EsameInPlay;
        /// <summary>
        /// True while the raw reading runs and MostraPesata is subscribed to PesataLetta.
        /// </summary>
        bool LetturaGrezzaInCorso;

        public FormEsame(GestionePedana gp)
        {
            this.GP = gp;
            Paziente paz = Istanze.IstanzaPaziente;
            this.Text = "Esame" + (paz != null ? " - " + paz.Cognome + " " + paz.Nome : string.Empty);
            this.ClientSize = new Size(956, 505);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;

            this.cbTipoEsame.SetBounds(10, 12, 200, 24);
            this.cbTipoEsame.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Pulsante(this.bEsegui, "Esegui", 215, 10, (s, e) => this.Esegui());
            this.Pulsante(this.bFerma, "Ferma", 305, 10, (s, e) => this.GP.FermaEsecuzioneEsame());
            this.Pulsante(this.bAnnulla, "Annulla", 395, 10, (s, e) => this.Annulla());
            // One button toggles: it passes the opposite of the current state, and LetturaGrezza
            // relabels it.
            this.Pulsante(this.bLettura, "Lettura grezza", 485, 10, (s, e) => this.LetturaGrezza(!this.LetturaGrezzaInCorso));
            this.bLettura.Width = 110;
            this.lStato.SetBounds(600, 14, 350, 24);
            this.pbPedana.SetBounds(10, 45, 438, 450);
            this.pbBaricentri.SetBounds(460, 45, 486, 266);
            this.lbEsami.SetBounds(460, 320, 486, 140);
            // Passing false assumes no recording is under way, which holds because the list is
            // disabled during one.
            this.lbEsami.SelectedIndexChanged += (s, e) => this.AbilitaComandi(false);
            this.Pulsante(this.bPlay, "Play", 460, 470, (s, e) => this.Play());
            this.Pulsante(this.bPausa, "Pausa", 555, 470, (s, e) => this.GP.PlayerPause());
            // Clearing EsameInPlay makes the next Play load the exam again and seek to the start.
            this.Pulsante(this.bReset, "Reset", 650, 470, (s, e) => { this.GP.PlayerReset(); this.EsameInPlay = null; });
            this.Pulsante(this.bChiudi, "Chiudi", 745, 470, (s, e) => this.ChiudiPlayer());
            this.Pulsante(this.bGrafici, "Grafici", 856, 470, (s, e) => this.Grafici());
            this.Controls.AddRange(new Control[] { this.cbTipoEsame, this.lStato, this.pbPedana, this.pbBaricentri, this.lbEsami });
            // In the manual-position game the operator places each target with a click on the platform view, while
            // the exam records (the game's mask exists only then); the click is the centre of the 30x30 target.
            this.pbPedana.MouseClick += (s, e) =>
            {
                // Worked example: a click at (100, 80) places the target's top-left corner at (85,
                // 65).
                if (this.GP.RecInCorso)
                    (Istanze.IstanzaEsame as EsameBioPosizioneManuale)?.AggiungiBersaglioPosizioneAssoluta(e.X - 15, e.Y - 15);
            };

            // The displays are created before the lists; CaricaEsami(null) selects nothing, so
            // AbilitaComandi leaves the player buttons disabled.
            this.CreaDisplay(false);
            this.CaricaTipiEsame();
            this.CaricaEsami(null);
            this.AbilitaComandi(false);
        }

        /// <summary>
        /// Every button is 85x26 at the given position; the raw-reading button is widened
        /// afterwards.
        /// </summary>
        void Pulsante(Button b, string testo, int x, int y, EventHandler click)
        {
            b.Text = testo;
            b.SetBounds(x, y, 85, 26);
            b.Click += click;
            this.Controls.Add(b);
        }

        #region Display
        /// <summary>
        /// DirectX quando abilitato e la sua inizializzazione riesce (Istanze.isDirectX), altrimenti GDI.
        /// </summary>
        static IDisplay Avvia(Func<IDisplay> dx, Func<IDisplay> gdi)
        {
            // Istanze.isDirectX is overwritten by each DirectX attempt, so it reflects the most
            // recent display created.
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
            this.GP.ThreadsClose();
            // The old displays are kept until both new ones exist, then taken out of the list and
            // closed before the new ones are added.
            IDisplay vecchioPedana = this.DisplayPedana, vecchioBaricentri = this.DisplayBaricentri;
            this.DisplayPedana = Avvia(() => new DXDisplay(this.pbPedana), () => new GDIDisplay(this.pbPedana));
            if (singolo)
                this.DisplayBaricentri = Avvia(() => new DXDisplayBaricentroSingolo(this.pbBaricentri), () => new GDIDisplayBaricentroSingolo(this.pbBaricentri));
            else
                this.DisplayBaricentri = Avvia(() => new DXDisplayBaricentri(this.pbBaricentri), () => new GDIDisplayBaricentri(this.pbBaricentri));
            this.BaricentroSingolo = singolo;
            this.RimuoviDisplay(vecchioPedana, vecchioBaricentri);
            this.GP.DisplayMonitor.Add(this.DisplayPedana);
            this.GP.DisplayMonitor.Add(this.DisplayBaricentri);
        }

        /// <summary>
        /// On the first creation both old displays are null and are skipped.
        /// </summary>
        void RimuoviDisplay(params IDisplay[] displays)
        {
            // A display no longer in the list was already closed by PlayerClose.
            foreach (IDisplay d in displays)
                if (d != null && this.GP.DisplayMonitor.Remove(d))
                    d.DisplayClose();
        }

        void PreparaDisplay(IEsame es)
        {
            // MonoPodalico Sinistra or Destra selects the single-plane display; Entrambi, or a
            // null exam as in the raw reading, selects the three-plane one.
            bool singolo = es != null && ((Esame)es).MonoPodalico != MonoPodalicoEnum.Entrambi;
            if (singolo != this.BaricentroSingolo)
                this.CreaDisplay(singolo);
            // Stops the player threads also when no rebuild happened, before the displays are
            // reset and given the exam.
            this.GP.ThreadsClose();
            foreach (IDisplay d in new[] { this.DisplayPedana, this.DisplayBaricentri })
            {
                d.DisplayReset();
                d.SetupEsame(es);
            }
        }
        #endregion

        #region Esame
        /// <summary>
        /// Lettura grezza della pedana (GestionePedana "verifica pedana"): le letture dal vivo, non tarate, sui
        /// display senza registrare. Rifiutata durante un esame.
        /// </summary>
        internal void LetturaGrezza(bool avvia)
        {
            // Returns at once when already in the requested state, so Esegui, Play and closing can
            // call LetturaGrezza(false) unconditionally.
            if (avvia == this.LetturaGrezzaInCorso)
                return;
            if (avvia)
            {
                // The reading belongs to no exam: the current exam is cleared and the displays are
                // prepared with null.
                Istanze.IstanzaEsame = null;
                this.PreparaDisplay(null);
                // When the start fails the state stays off and no handler is attached.
                if (!this.GP.StartLetturaGrezza())
                {
                    this.lStato.Text = "Lettura grezza non disponibile";
                    return;
                }
                this.GP.PesataLetta += this.MostraPesata;
            }
            else
            {
                // The handler is detached before the reading stops.
                this.GP.PesataLetta -= this.MostraPesata;
                this.GP.StopLetturaGrezza();
            }
            this.LetturaGrezzaInCorso = avvia;
            this.bLettura.Text = avvia ? "Ferma lettura" : "Lettura grezza";
            this.lStato.Text = avvia ? "Lettura grezza (non registrata)" : string.Empty;
        }

        /// <summary>
        /// Each raw sample goes to both displays unchanged.
        /// </summary>
        void MostraPesata(object sender, PesataLettaEventArgs e)
        {
            this.DisplayPedana.StampaPesata(e.PesataLetta);
            this.DisplayBaricentri.StampaPesata(e.PesataLetta);
        }

        void CaricaTipiEsame()
        {
            List<TipoEsame> tipi = new List<TipoEsame>();
            // Only hardware type 0 is offered; platform types are also filtered on Visibile, bio
            // types are not, and platform types come first, each group sorted by Ordine.
            if (Istanze.IstanzaTipoEsami != null)
                tipi.AddRange(Istanze.IstanzaTipoEsami.Values.Where(t => t.Visibile && t.TipoHardware == 0).OrderBy(t => t.Ordine));
            if (Istanze.IstanzaTipoEsamiBio != null)
                tipi.AddRange(Istanze.IstanzaTipoEsamiBio.Values.Where(t => t.TipoHardware == 0).OrderBy(t => t.Ordine));
            this.cbTipoEsame.Items.AddRange(tipi.ToArray());
            if (this.cbTipoEsame.Items.Count > 0)
                this.cbTipoEsame.SelectedIndex = 0;
        }

        /// <summary>
        /// Nuovo esame del paziente dal suo tipo: codice, durata, frequenza e piede (bit del tipo).
        /// </summary>
        internal static Esame NuovoEsame(TipoEsame t)
        {
            // Needs a selected patient; Esegui checks for one before calling.
            int id = Istanze.IstanzaPaziente.IDPAZIENTE;
            Esame es;
            // Bio types go to the bio data manager, which also receives the exam code.
            if (t is TipoEsameBio)
                es = Istanze._DMEsameBio.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, id, t.DurataPredefinita_ms, t.CODESAME);
            else
                es = Istanze._DMEsame.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, id, t.DurataPredefinita_ms);
            es.CODESAME = t.CODESAME;
            es.Hz = t.Hz;
            es.VersioneSoftware = Istanze.VersioneBuild;
            // When both foot bits are set, Sinistra is used; with neither, MonoPodalico stays as
            // the data manager created it.
            if (t.IsMonopodalicoSX)
                es.MonoPodalico = MonoPodalicoEnum.Sinistra;
            else if (t.IsMonopodalicoDX)
                es.MonoPodalico = MonoPodalicoEnum.Destra;
            return es;
        }

        internal void Esegui()
        {
            TipoEsame t = this.cbTipoEsame.SelectedItem as TipoEsame;
            if (t == null || Istanze.IstanzaPaziente == null)
                return;
            // A running raw reading is stopped first; the call does nothing otherwise.
            this.LetturaGrezza(false);
            Esame es = NuovoEsame(t);
            // Clearing it makes a later Play reload the saved exam instead of resuming.
            this.EsameInPlay = null;
            this.PreparaDisplay(es);
            Istanze.SelezionaEsame(es);
            this.SS = new StatoStep();
            // The handler is attached before EseguiEsame, so the events of step 1 reach
            // StatoEsame.
            this.SS.StatoUpdate += this.StatoEsame;
            this.ContoAllaRovescia = 6;
            // From here only Ferma and Annulla stay enabled until a step re-enables the commands.
            this.AbilitaComandi(true);
            this.lStato.Text = "Avvio esame...";
            this.GP.EseguiEsame(this.SS);
        }

        void Annulla()
        {
            this.GP.AnnullaEsecuzioneEsame();
            this.lStato.Text = "Esame annullato";
            // Annulla re-enables the commands without waiting for further step events.
            this.AbilitaComandi(false);
        }

        void StatoEsame(StatoStep s, StatoStepEventArgs e)
        {
            switch (s.Step)
            {
                case 1:
                    // Step 1 ending in any state other than Terminato means the platform is not
                    // ready.
                    if (s.Stato != StatoStepEnum.Terminato)
                    {
                        this.lStato.Text = "Pedana non pronta: connettere e tarare la pedana";
                        this.AbilitaComandi(false);
                    }
                    break;
                case 2:
                    if (s.Stato == StatoStepEnum.InCorso)
                    {
                        // Only events with Codice 1 count down; any other code shows the prompt to
                        // step on.
                        if (e.Codice == 1) this.ContoAllaRovescia--;
                        this.lStato.Text = e.Codice == 1 ? "Inizio fra " + this.ContoAllaRovescia : "Salire sulla pedana...";
                    }
                    break;
                case 3:
                    if (s.Stato == StatoStepEnum.InCorso)
                        this.lStato.Text = e.Codice == -1 ? "Registrazione fra 2 s" : "Registrazione: " + this.GP.GetDatiLetti() + " / " + this.GP.GetDatiDaLeggere();
                    else if (s.Stato == StatoStepEnum.Terminato)
                        this.lStato.Text = "Registrazione terminata";
                    else if (s.Stato == StatoStepEnum.ErroreNonBloccante)
                    {
                        // Stopped with Ferma: a platform exam lasts as long as its samples (the bio scores use the planned time).
                        Esame es = Istanze.IstanzaEsame as Esame;
                        // Worked example: 1500 samples at 50 Hz give 1500 * 1000 / 50 = 30000 ms.
                        if (es != null && !(es is EsameBio))
                            es.DurataEsame_ms = (int)(es.ListaPesate.Count * 1000 / es.Hz);
                        this.lStato.Text = "Registrazione fermata";
                    }
                    else if (s.Stato == StatoStepEnum.Errore)
                        this.lStato.Text = "Errore di lettura " + e.Messaggio + " (" + e.Codice + ")";
                    break;
                case 4:
                    if (s.Stato == StatoStepEnum.InCorso)
                    {
                        // The bio score counts the recorded samples, which the save then empties.
                        EsameBio bio = Istanze.IstanzaEsame as EsameBio;
                        if (bio != null) bio.CalcolaPunteggioFinale();
                        s.CodReturn = 1;
                        this.lStato.Text = "Salvataggio...";
                    }
                    else if (s.Stato == StatoStepEnum.Terminato)
                        this.lStato.Text = "Esame salvato";
                    else
                    {
                        // Any state of step 4 other than InCorso or Terminato is treated as a save
                        // failure.
                        this.lStato.Text = "Errore nel salvataggio dell'esame";
                        this.AbilitaComandi(false);
                    }
                    break;
                case 5:
                    if (s.Stato == StatoStepEnum.Terminato)
                    {
                        // The list is reloaded with the exam just saved selected.
                        this.CaricaEsami(Istanze.IstanzaEsame as Esame);
                        this.AbilitaComandi(false);
                    }
                    break;
            }
        }
        #endregion

        #region Elenco esami e player
        /// <summary>Voce dell'elenco esami.</summary>
        class VoceEsame
        {
            /// <summary>
            /// The list keeps the exam itself and shows the ToString text.
            /// </summary>
            public Esame Esame;
            public override string ToString()
            {
                return this.Esame.DataStringShortConOrario + "   " + this.Esame.TipoEsameConStudio + "   " + this.Esame.DurataString;
            }
        }

        internal void CaricaEsami(Esame daSelezionare)
        {
            this.lbEsami.Items.Clear();
            Paziente paz = Istanze.IstanzaPaziente;
            if (paz == null)
                return;
            List<Esame> esami = new List<Esame>();
            // A null result counts as no exams; the two lists are merged and ordered newest first.
            esami.AddRange(Istanze._DMEsame.LeggiTutto(paz.IDPAZIENTE) ?? new List<Esame>());
            esami.AddRange(Istanze._DMEsameBio.LeggiTutto(paz.IDPAZIENTE) ?? new List<EsameBio>());
            foreach (Esame es in esami.OrderByDescending(x => x.Data))
            {
                int i = this.lbEsami.Items.Add(new VoceEsame { Esame = es });
                // Id and runtime type must both match, so a platform exam and a bio exam with the
                // same IDESAME are not confused.
                if (daSelezionare != null && es.IDESAME == daSelezionare.IDESAME && es.GetType() == daSelezionare.GetType())
                    this.lbEsami.SelectedIndex = i;
            }
        }

        internal Esame EsameSelezionato
        {
            get { VoceEsame v = this.lbEsami.SelectedItem as VoceEsame; return v == null ? null : v.Esame; }
        }

        internal void Play()
        {
            Esame es = this.EsameSelezionato;
            if (es == null)
                return;
            this.LetturaGrezza(false);
            // Reloads when another exam is selected or playback reached the end; otherwise
            // PlayerPlay continues on the loaded exam without seeking.
            if (es != this.EsameInPlay || this.GP.FrameIndex >= this.GP.FrameCount)
            {
                this.PreparaDisplay(es);
                Istanze.SelezionaEsame(es);
                this.GP.PlayEsame(es);
                this.GP.PlayerSeek(0);
                this.GP.PlayerSetupHz(es.HzControllato, 1f);
                this.EsameInPlay = es;
            }
            this.GP.PlayerPlay();
        }

        void ChiudiPlayer()
        {
            // PlayerClose closes every display and empties the list: give the platform new ones.
            this.GP.PlayerClose();
            this.EsameInPlay = null;
            // The old displays are no longer in the list, so CreaDisplay does not close them a
            // second time.
            this.CreaDisplay(this.BaricentroSingolo);
        }

        void Grafici()
        {
            // The charts window is modeless and owned by this form.
            if (this.EsameSelezionato != null)
                new FormGrafici(Istanze.IstanzaPaziente, this.EsameSelezionato).Show(this);
        }
        #endregion

        /// <summary>
        /// Recording: only Ferma and Annulla are enabled. Idle: Esegui, the type list and raw
        /// reading are enabled, and the player buttons only with a selected exam.
        /// </summary>
        void AbilitaComandi(bool esameInCorso)
        {
            bool selezionato = !esameInCorso && this.lbEsami.SelectedItem != null;
            this.bEsegui.Enabled = this.cbTipoEsame.Enabled = this.bLettura.Enabled = !esameInCorso;
            this.bFerma.Enabled = this.bAnnulla.Enabled = esameInCorso;
            this.bPlay.Enabled = this.bPausa.Enabled = this.bReset.Enabled = this.bChiudi.Enabled = this.bGrafici.Enabled = selezionato;
            this.lbEsami.Enabled = !esameInCorso;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Annulla is enabled only while a recording runs, so it serves as the recording flag
            // here.
            if (this.bAnnulla.Enabled)
                this.GP.AnnullaEsecuzioneEsame();
            this.LetturaGrezza(false);
            this.GP.ThreadsClose();
            // Takes this form's displays out of the shared list, so the GestionePedana keeps none
            // of them after the form closes.
            this.RimuoviDisplay(this.DisplayPedana, this.DisplayBaricentri);
            base.OnFormClosing(e);
        }
    }
}
