/*
 * Drives a platform device through a connection object obtained from ComunicaPedana, using three
 * WinForms timers that run step-by-step state machines on the UI thread. A 200 ms timer searches
 * for, connects and initialises the device. A 100 ms timer runs an exam from the initialisation
 * check through recording to saving. A 10 ms timer drains readings from ComunicaPedana and passes
 * them to the current exam, the registered IDisplay monitors and the PesataLetta event. Each
 * sequence reports progress through a caller-supplied StatoStep, whose CodReturn the exam sequence
 * also reads back to decide how to go on. A separate player replays an exam's stored readings on a
 * background render thread paced by SleepTimeout, while a refresh thread keeps redrawing the
 * monitors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ValbeFen.Entita;
using ValbeFen.Data;
using ValbeFen.Interfaces;
using ValbeFen.Display;

namespace ValbeFen.Pedana
{
    /// <summary>
    /// Hardware manager for the platform. It owns the connection object, the three timers and the
    /// two player threads, and it shares ComunicaPedana's static state with the rest of the
    /// program.
    /// </summary>
    public class GestionePedana : ValbeFen.Interfaces.IGestioneHardware, IDisposable
    {
        /// <summary>
        /// Connection object. It stays null until the connection timer's search step or one of the
        /// verification methods creates it through ComunicaPedana.CreaConnessioneBT, and most
        /// queries return a default value while it is null.
        /// </summary>
        ComunicaBT BT;
        /// <summary>
        /// Monitors that receive every reading and player frame. PlayerClose replaces the list with
        /// a new empty one, so monitors have to be added again after closing.
        /// </summary>
        public List<IDisplay> DisplayMonitor;

        /// <summary>
        /// Registers a single monitor and creates the timers. None of the timers is enabled until
        /// InizializzaPedana, EseguiEsame or AvviaLetturaDati turns one on.
        /// </summary>
        public GestionePedana(IDisplay Monitor)
        {
            DisplayMonitor = new List<IDisplay>();
            DisplayMonitor.Add(Monitor);
            SetupTimer();
        }
        /// <summary>
        /// Starts with no monitors. Display calls reach nothing until callers add entries to
        /// DisplayMonitor.
        /// </summary>
        public GestionePedana()
        {
            DisplayMonitor = new List<IDisplay>();
            SetupTimer();
        }
        #region IGestioneHardware
        /// <summary>
        /// Does nothing when no connection object has been created yet. Otherwise it asks the
        /// connection to disconnect, passing true.
        /// </summary>
        public void DisconnettiHardware()
        {
            if (BT == null) return;
            BT.Disconnetti(true);
        }
        #endregion
        #region IDispose
        /// <summary>
        /// Releases resources in this order: the connection first, then the monitors through
        /// PlayerClose, then the refresh and render threads through ThreadsClose.
        /// </summary>
        public void Dispose()
        {
            if (BT != null) BT.Dispose();
            PlayerClose();
            ThreadsClose();
        }
        #endregion

        #region inizializzazione pedana
        /// <summary>
        /// Creates all three timers disabled. The connection timer runs every 200 ms, the
        /// data-drain timer every 10 ms and the exam timer every 100 ms. WinForms timers raise Tick
        /// on the thread that runs the message loop, so every handler below runs on that thread and
        /// the handlers never overlap.
        /// </summary>
        void SetupTimer()
        {
            TimerTestConnessione = new System.Windows.Forms.Timer();
            TimerTestConnessione.Interval = 200;
            TimerTestConnessione.Tick += new EventHandler(TimerTestConnessione_Elapsed);

            TimerTestDatiArrivo = new System.Windows.Forms.Timer();
            TimerTestDatiArrivo.Interval = 10;
            TimerTestDatiArrivo.Tick += new EventHandler(TimerTestDatiArrivo_Elapsed);

            TimerStepEsame = new System.Windows.Forms.Timer();
            TimerStepEsame.Interval = 100;
            TimerStepEsame.Tick += new EventHandler(TimerStepEsame_Elapsed);
        }

        /// <summary>
        /// Reports ComunicaPedana's static initialisation flag, whether or not a connection object
        /// exists.
        /// </summary>
        public bool IsHardwareInizializzato()
        {
            if (ComunicaPedana.IsPedanaInizializzata) return true;
            return false;
        }
        /// <summary>
        /// Meant to be polled. After a read error it stops any read still running, clears
        /// ComunicaPedana's read state, stops the raw read and disconnects, which leaves the device
        /// to be connected again by a new initialisation.
        /// </summary>
        public void CheckErroriComunicazione()
        {
            if (BT == null) return;

            if (BT.ErroreLettura)
            {
                if (BT.LetturaInCorso)
                {
                    BT.LeggiStop(true);
                }
                ComunicaPedana.ResetLettura();
                ComunicaPedana.FermaLetturaGrezza();
                BT.Disconnetti(true);
            }
        }
        /// <summary>
        /// True only while the connection reports a read in progress. It is false when no
        /// connection object exists.
        /// </summary>
        public bool IsHardwareInComunicazione()
        {
            if (BT == null) return false;
            if (BT.LetturaInCorso) return true;
            return false;
        }
        /// <summary>
        /// Returns true when no connection object exists yet, and also when the device has been
        /// found.
        /// </summary>
        public bool IsHardwarePairingOld()
        {
            if (BT == null) return true;
            if (BT.DispositivoTrovato) return true;
            return false;
        }
        /// <summary>
        /// True when the device is connected, or when the autodiagnosis pairing step has finished
        /// with eseguito_ok even if the device is not connected now. False when no connection
        /// object exists.
        /// </summary>
        public bool IsHardwarePairing()
        {
            if (BT == null) return false;
            if (BT.DispositivoConnesso)
            {
                return true;
            }
            else if (Istanze.isAutodiagnosiPairingComplete == StatoPerAutodiagnosi.eseguito_ok)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool IsHardwareConnesso()
        {
            if (BT == null) return false;
            if (BT.DispositivoConnesso) return true;
            return false;
        }

        /// <summary>
        /// Returns the tare held by ComunicaPedana, or null when no connection object exists.
        /// </summary>
        public Pesata GetValoriTara()
        {
            if (BT == null) return null;
            return ComunicaPedana.Tara;
        }
        /// <summary>
        /// Clears the initialisation flag, so IsHardwareInizializzato returns false and the exam
        /// sequence stops at its first step until InizializzaPedana runs again. Does nothing
        /// without a connection object.
        /// </summary>
        public void StaraPedana()
        {
            if (BT == null) return;
            ComunicaPedana.IsPedanaInizializzata = false;
        }

        /// <summary>
        /// Starts a read on the connection and switches on the data-drain timer. The overload is
        /// chosen by whether an exam is given. Callers use (null, infinite, no display) for
        /// initialisation, (exam, finite, display, blocking) for an exam, and (current exam,
        /// infinite, no display) for the raw read.
        /// </summary>
        private bool AvviaLetturaDati(Esame IstanzaEsame, bool letturaInfinita, bool visualizzaPesateMonitor
            , bool BloccoAcquisizioneDati)
        {
            if (BT == null) return false;
            // VisualizzaPesateMonitor is static, so this choice applies to every instance of the
            // class until the next call.
            VisualizzaPesateMonitor = visualizzaPesateMonitor;
            BT.SetupSequenzaStop(new byte[5]);
            if (IstanzaEsame == null)
            {
                if (BT.LeggiStart(letturaInfinita, BloccoAcquisizioneDati))
                {
                    // Makes the next drain tick send a null reading to each monitor, clearing it
                    // before the new read's readings arrive.
                    resetmonitor = true;
                    TimerTestDatiArrivo.Enabled = true;
                    return true;
                }
            }
            else
            {
                if (BT.LeggiStart(IstanzaEsame, letturaInfinita, BloccoAcquisizioneDati))
                {
                    resetmonitor = true;
                    TimerTestDatiArrivo.Enabled = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stops the read, passing false. The error path in CheckErroriComunicazione passes true
        /// instead.
        /// </summary>
        private void FermaLetturaDati()
        {
            if (BT == null) return;
            BT.LeggiStop(false);
        }
        /// <summary>
        /// Despite the name, this does not touch a timer: it tells ComunicaPedana to start
        /// acquiring exam data. The exam sequence calls it when the step 3 countdown runs out.
        /// </summary>
        private void TimerDatiArrivoStart()
        {
            ComunicaPedana.AcquisizioneDatiEsameStart();
        }

        System.Windows.Forms.Timer TimerTestDatiArrivo;
        /// <summary>
        /// Counts drain ticks that found no read started. The timer switches itself off after 201
        /// such ticks, about 2 s at 10 ms. The count is not cleared while reading is active, so
        /// idle ticks from earlier pauses also count toward the limit.
        /// </summary>
        int TimerTestDatiArrivo_ExitStep = 0;
        /// <summary>
        /// Set by AvviaLetturaDati and cleared by the first drain tick that sees a read started.
        /// </summary>
        bool resetmonitor = true;
        /// <summary>
        /// Each tick takes every queued reading, not just one. While a recording is in progress and
        /// the current exam is an EsameBio, each reading goes to that exam. The exam is ended
        /// successfully as soon as it reports itself finished. Each reading is then shown on the
        /// monitors if enabled and raised as PesataLetta.
        /// </summary>
        private void TimerTestDatiArrivo_Elapsed(object sender, EventArgs e)
        {
            if (ComunicaPedana.LetturaAvviata)
            {
                if (resetmonitor)
                {
                    resetmonitor = false;
                    foreach (IDisplay monitor in DisplayMonitor)
                    {
                        monitor.StampaPesata(null);
                    }
                }
                StringBuilder StampaPesata = new StringBuilder();
                for (Pesata p = ComunicaPedana.GetNextPesata(); p != null; p = ComunicaPedana.GetNextPesata())
                {
                    // The current exam is read again for each reading. After
                    // FermaEsecuzioneEsameOk clears _RecInCorso, the rest of the same batch is no
                    // longer passed to the exam but is still displayed and raised.
                    Esame istanza = (Esame)ValbeFen.Data.Istanze.IstanzaEsame;
                    if (_RecInCorso && istanza != null && istanza is EsameBio)
                    {
                        EsameBio esbio = (EsameBio)istanza;
                        esbio.GestisciPesata(p);
                        if (esbio.EsameTerminato)
                        {
                            FermaEsecuzioneEsameOk();
                        }
                    }

                    if (VisualizzaPesateMonitor)
                    {
                        foreach (IDisplay monitor in DisplayMonitor) monitor.StampaPesata(p);
                    }

                    // The event is raised only when there are subscribers, and OnPesataLetta
                    // passes null as the sender.
                    if (PesataLetta != null) OnPesataLetta(new PesataLettaEventArgs(p));
                }
            }
            else
            {
                // Guard that keeps the idle counter from starting below zero before it is
                // incremented.
                if (TimerTestDatiArrivo_ExitStep < 0) TimerTestDatiArrivo_ExitStep = 0;
                TimerTestDatiArrivo_ExitStep++;
                if (TimerTestDatiArrivo_ExitStep > 200)
                {
                    TimerTestDatiArrivo_ExitStep = 0;
                    TimerTestDatiArrivo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Raised once for each reading drained by the 10 ms timer, on the UI thread.
        /// </summary>
        public event PesataLettaHandler PesataLetta;
        /// <summary>
        /// Virtual, so a subclass can change how the event is raised. It checks for subscribers
        /// itself as well.
        /// </summary>
        public virtual void OnPesataLetta(PesataLettaEventArgs ea)
        {
            if (PesataLetta != null)
                PesataLetta(null, ea);
        }

        /// <summary>
        /// Connection-sequence state. SSInizializzazione receives progress for step 1 (search),
        /// step 2 (connect) and step 3 (initialise).
        /// </summary>
        System.Windows.Forms.Timer TimerTestConnessione;
        StatoStep SSInizializzazione;
        /// <summary>
        /// Internal phase: 0 and 1 search, 2 and 3 connect, 4 and 5 initialise, 6 finish.
        /// </summary>
        int TimerTestConnessione_Step = 0;
        /// <summary>
        /// Ticks skipped before the first phase runs: 20 × 200 ms, about 4 s.
        /// </summary>
        private int TimerTestConnessione_Wait = 20;
        /// <summary>
        /// Number of extra searches allowed after a failed one, so with 2 the device is searched
        /// for up to three times.
        /// </summary>
        private int TimerTestConnessione_Retry = 2;
        /// <summary>
        /// Resets the sequence and enables the connection timer. When the caller's StatoStep is
        /// already at step 3, search and connection are skipped and initialisation starts on the
        /// first tick with no wait. This needs the connection object to exist already, because
        /// phase 4 fails without it.
        /// </summary>
        public void InizializzaPedana(StatoStep SS)
        {
            SSInizializzazione = SS;
            TimerTestConnessione_Step = 0;
            TimerTestConnessione_Wait = 20;
            TimerTestConnessione_Retry = 2;
            if (SS.Step == 3)
            {
                TimerTestConnessione_Step = 4;
                TimerTestConnessione_Wait = 0;
            }

            // Clears any earlier read and raw read before ComunicaPedana is told that
            // initialisation is starting, so stale data does not count toward the initialisation
            // checks.
            ComunicaPedana.ResetLettura();
            ComunicaPedana.FermaLetturaGrezza();
            ComunicaPedana.AvviaInizializzazione();
            TimerTestConnessione.Enabled = true;
        }
        /// <summary>
        /// Both outcomes only stop initialisation in ComunicaPedana. Disabling the timer and
        /// reporting the result are left to the callers.
        /// </summary>
        void InizializzazioneErrata()
        {
            ComunicaPedana.FermaInizializzazione();
        }
        void InizializzazioneAvvenuta()
        {
            ComunicaPedana.FermaInizializzazione();
        }
        /// <summary>
        /// Each tick runs one branch of the phase chain, chosen by TimerTestConnessione_Step. Every
        /// error path disables the timer, and a successful phase moves to the next on a later tick,
        /// never in the same tick.
        /// </summary>
        private void TimerTestConnessione_Elapsed(object sender, EventArgs e)
        {
            if (TimerTestConnessione_Wait > 0)
            {
                TimerTestConnessione_Wait--;
                return;
            }

            #region Step0_CercaDispositivo
            // Search phase. The connection object is created here on first use. While a search is
            // running nothing happens in this tick. Once a search has ended without finding the
            // device, the retry counter sends the sequence back to phase 0 to search again.
            if (TimerTestConnessione_Step <= 1)
            {
                if (BT == null)
                {
                    BT = ComunicaPedana.CreaConnessioneBT();
                }
                if (BT.DispositivoTrovato)
                {
                    SSInizializzazione.Set(1, StatoStepEnum.Terminato);
                    TimerTestConnessione_Step = 2;
                    return;
                }
                else
                {
                    if (!BT.RicercaInCorso)
                    {
                        // Phase 0 starts a search for the configured device name, and phase 1 then
                        // waits for it to end.
                        if (TimerTestConnessione_Step == 0)
                        {
                            SSInizializzazione.Set(1, StatoStepEnum.InCorso);
                            BT.RicercaDispositivi(ValbeFen.Data.Istanze.NomePedanaBT);
                            TimerTestConnessione_Step = 1;
                        }
                        else
                        {
                            {
                                if (BT.DispositivoTrovato)
                                {
                                    SSInizializzazione.Set(1, StatoStepEnum.Terminato);
                                    TimerTestConnessione_Step = 2;
                                    return;
                                }
                                else if (TimerTestConnessione_Retry > 0)
                                {
                                    TimerTestConnessione_Retry--;
                                    TimerTestConnessione_Step = 0;
                                }
                                else
                                {
                                    // With retries used up, the sequence still goes on to connect,
                                    // with a non-blocking error, when a serial cable is
                                    // configured, the COM setting in the ini file is not "AUTO",
                                    // or the Bluetooth stack is WidComm. Otherwise
                                    // ComunicaBT.isMetodoNuovo decides between going on as if
                                    // found and stopping with an error.
                                    if (Istanze.UtilizzaCavoSeriale || Log.LeggiValoresuIni("COM") != "AUTO" || PortaCOM.SistemaBT == "WidComm")
                                    {
                                        SSInizializzazione.Set(1, StatoStepEnum.ErroreNonBloccante);
                                        TimerTestConnessione_Step = 2;
                                    }
                                    else
                                    {
                                        if (ValbeFen.Pedana.ComunicaBT.isMetodoNuovo)
                                        {
                                            SSInizializzazione.Set(1, StatoStepEnum.Terminato);
                                            TimerTestConnessione_Step = 2;
                                        }
                                        else
                                        {
                                            InizializzazioneErrata();
                                            SSInizializzazione.Set(1, StatoStepEnum.Errore);
                                            TimerTestConnessione.Enabled = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            else
            {
                // Reached when InizializzaPedana jumped to phase 4 before any connection object
                // was created. The failure is reported on step 1.
                if (BT == null)
                {
                    InizializzazioneErrata();
                    SSInizializzazione.Set(1, StatoStepEnum.Errore);
                    TimerTestConnessione.Enabled = false;
                    return;
                }
                #region Step1_Connessione
                // Connection phase. Connetti is called once, at phase 2, and phase 3 waits until
                // the attempt is no longer in progress. There is no retry: if the device is still
                // not connected at that point, step 2 fails and the timer stops.
                if (TimerTestConnessione_Step >= 2 && TimerTestConnessione_Step <= 3)
                {
                    if (BT.DispositivoConnesso)
                    {
                        SSInizializzazione.Set(2, StatoStepEnum.Terminato);
                        TimerTestConnessione_Step = 4;
                        return;
                    }
                    else
                    {
                        if (!BT.ConnessioneInCorso)
                        {
                            if (TimerTestConnessione_Step == 2)
                            {
                                SSInizializzazione.Set(2, StatoStepEnum.InCorso);
                                BT.Connetti();
                                TimerTestConnessione_Step = 3;
                            }
                            else
                            {
                                {
                                    if (BT.DispositivoConnesso)
                                    {
                                        SSInizializzazione.Set(2, StatoStepEnum.Terminato);
                                        TimerTestConnessione_Step = 4;
                                        return;
                                    }
                                    else
                                    {
                                        InizializzazioneErrata();
                                        SSInizializzazione.Set(2, StatoStepEnum.Errore);
                                        TimerTestConnessione.Enabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                else
                {
                    #region Step1_Inizializzazione
                    // Initialisation phase. The checks run in priority order: initialised
                    // succeeds, a read ended with errors fails with "C", and a read ended
                    // otherwise fails with "D". While initialisation is in progress, error and
                    // volume limits are checked. Otherwise phase 4 starts the initialisation read
                    // and phase 5 decides the outcome.
                    if (TimerTestConnessione_Step >= 4 && TimerTestConnessione_Step <= 5)
                    {
                        if (ComunicaPedana.IsPedanaInizializzata)
                        {
                            // On success the read is stopped before FineInizializzaPedana, and
                            // phase 6 turns the timer off on the next tick.
                            FermaLetturaDati();
                            ComunicaPedana.FineInizializzaPedana();
                            SSInizializzazione.Set(3, StatoStepEnum.Terminato);
                            TimerTestConnessione_Step = 6;

                        }
                        else if (ComunicaPedana.LetturaTerminataConErrori)
                        {
                            InizializzazioneErrata();
                            FermaLetturaDati();
                            ComunicaPedana.FineInizializzaPedana();
                            TimerTestConnessione.Enabled = false;
                            SSInizializzazione.Set(3, StatoStepEnum.Errore, ComunicaPedana.DatiErratiCom, "C");
                        }
                        else if (ComunicaPedana.LetturaTerminata)
                        {
                            InizializzazioneErrata();
                            FermaLetturaDati();
                            ComunicaPedana.FineInizializzaPedana();
                            TimerTestConnessione.Enabled = false;
                            SSInizializzazione.Set(3, StatoStepEnum.Errore, ComunicaPedana.DatiErratiCom, "D");
                        }
                        else
                        {
                            // The limits are checked on every tick: more than 600 communication
                            // errors ("A"), more than 600 bad readings ("B"), more than 720 × 15 =
                            // 10800 readings ("E"), or more than 15 × 3 × 6 × 1000 = 270000 bytes.
                            // Any one of them stops the read and fails step 3 with the offending
                            // count.
                            if (ComunicaPedana.InizializzazioneInCorso)
                            {
                                if (ComunicaPedana.DatiErratiCom > 600)
                                {
                                    InizializzazioneErrata();
                                    FermaLetturaDati();
                                    ComunicaPedana.FineInizializzaPedana();
                                    TimerTestConnessione.Enabled = false;
                                    SSInizializzazione.Set(3, StatoStepEnum.Errore, ComunicaPedana.DatiErratiCom, "A");
                                }
                                else if (ComunicaPedana.DatiErrati > 600)
                                {
                                    InizializzazioneErrata();
                                    FermaLetturaDati();
                                    ComunicaPedana.FineInizializzaPedana();
                                    TimerTestConnessione.Enabled = false;
                                    SSInizializzazione.Set(3, StatoStepEnum.Errore, ComunicaPedana.DatiErrati, "B");
                                }
                                else if (ComunicaPedana.DatiLetti > (720 * 15))
                                {
                                    InizializzazioneErrata();
                                    FermaLetturaDati();
                                    ComunicaPedana.FineInizializzaPedana();
                                    TimerTestConnessione.Enabled = false;
                                    SSInizializzazione.Set(3, StatoStepEnum.Errore, ComunicaPedana.DatiLetti, "E");
                                }
                                else if (ComunicaPedana.byteLetti > (15 * 3 * 6 * 1000))
                                {
                                    InizializzazioneErrata();
                                    FermaLetturaDati();
                                    ComunicaPedana.FineInizializzaPedana();
                                    TimerTestConnessione.Enabled = false;
                                    SSInizializzazione.Set(3, StatoStepEnum.Errore, ComunicaPedana.byteLetti, "A");
                                }
                            }
                            else
                            {
                                // Phase 4 starts a continuous read with no monitor output and no
                                // exam. In phase 5, if initialisation is neither in progress nor
                                // done, step 3 fails.
                                if (TimerTestConnessione_Step == 4)
                                {
                                    SSInizializzazione.Set(3, StatoStepEnum.InCorso);
                                    ComunicaPedana.InizializzaPedana();
                                    AvviaLetturaDati(null, true, false, false);
                                    TimerTestConnessione_Step = 5;
                                }
                                else
                                {
                                    if (ComunicaPedana.IsPedanaInizializzata)
                                    {
                                        FermaLetturaDati();
                                        ComunicaPedana.FineInizializzaPedana();
                                        SSInizializzazione.Set(3, StatoStepEnum.Terminato);
                                        TimerTestConnessione_Step = 6;
                                    }
                                    else
                                    {
                                        InizializzazioneErrata();
                                        SSInizializzazione.Set(3, StatoStepEnum.Errore);
                                        FermaLetturaDati();
                                        ComunicaPedana.FineInizializzaPedana();
                                        TimerTestConnessione.Enabled = false;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    else
                    {
                        // Phase 6 is handled on the tick after the one that set it, because the
                        // phase 4 and 5 branch does not fall through.
                        if (TimerTestConnessione_Step >= 6)
                        {
                            TimerTestConnessione.Enabled = false;
                            InizializzazioneAvvenuta();
                        }
                    }
                }
            }
        }
        #endregion
        #region esecuzione esame

        /// <summary>
        /// Prepares a fresh exam run and enables the exam timer at step 1. Wait and countdown start
        /// at -1, which means "not started". The run needs ComunicaPedana to be initialised
        /// already, otherwise step 1 reports "Richiedi Inizializzazione" and stops.
        /// </summary>
        public void EseguiEsame(StatoStep SS)
        {
            SSEsame = SS;
            ComunicaPedana.ResetLettura();
            ComunicaPedana.FermaInizializzazione();
            ComunicaPedana.FermaLetturaGrezza();
            ComunicaPedana.DisegnaBaricentri = true;
            _RecInCorso = false;
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = false;
            TimerStepEsame_step = 1;
            TimerStepEsame_wait = -1;
            TimerStepEsame_Voce = -1;
            TimerStepEsame.Enabled = true;
            TimerStepEsame.Start();
        }

        /// <summary>
        /// True while readings are being recorded into the exam. Step 3 sets it, and the stop
        /// methods and the end of recording clear it. The data-drain timer checks it before passing
        /// readings to an EsameBio.
        /// </summary>
        private bool _RecInCorso = false;
        public bool RecInCorso { get { return _RecInCorso; } set { _RecInCorso = value; } }
        /// <summary>
        /// InterrompiRegistrazioneEsame asks step 3 to end the recording on its next tick.
        /// InterrompiRegistrazioneEsameOk chooses whether step 3 then reports Terminato or
        /// ErroreNonBloccante.
        /// </summary>
        bool InterrompiRegistrazioneEsameOk = false;
        bool InterrompiRegistrazioneEsame = false;
        /// <summary>
        /// Stops the exam completely: it ends the read and disables both the drain timer and the
        /// exam timer. It is called on a step 1 failure, when CodReturn is 2 at step 4, on a save
        /// failure and at the end of step 5.
        /// </summary>
        private void InterrompiEsame()
        {
            _RecInCorso = false;
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = true;
            if (BT != null) BT.LeggiStop(false);
            TimerTestDatiArrivo.Enabled = false;
            TimerTestDatiArrivo.Stop();
            TimerStepEsame.Enabled = false;
            TimerStepEsame.Stop();
        }
        /// <summary>
        /// Requests a stop but leaves the timers running. Step 3 sees the request on its next tick,
        /// stores the readings collected so far and reports a non-blocking error.
        /// </summary>
        public void FermaEsecuzioneEsame()
        {
            _RecInCorso = false;
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = true;
            if (BT != null) BT.LeggiStop(false);
        }
        /// <summary>
        /// Same as FermaEsecuzioneEsame, except that step 3 then reports Terminato. The drain timer
        /// calls it when an EsameBio reports itself finished.
        /// </summary>
        public void FermaEsecuzioneEsameOk()
        {
            _RecInCorso = false;
            InterrompiRegistrazioneEsameOk = true;
            InterrompiRegistrazioneEsame = true;
            if (BT != null) BT.LeggiStop(false);
        }

        /// <summary>
        /// Has the same effect as InterrompiEsame. Because both timers stop at once, step 3 never
        /// stores the readings and the exam is not saved.
        /// </summary>
        public void AnnullaEsecuzioneEsame()
        {
            _RecInCorso = false;
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = true;
            if (BT != null) BT.LeggiStop(false);
            TimerTestDatiArrivo.Enabled = false;
            TimerTestDatiArrivo.Stop();
            TimerStepEsame.Enabled = false;
            TimerStepEsame.Stop();
        }
        /// <summary>
        /// Forwards to ComunicaPedana without checking the connection.
        /// </summary>
        public void ResetLettura()
        {
            ComunicaPedana.ResetLettura();
        }
        /// <summary>
        /// Number of readings ComunicaPedana expects to read. GetDatiLetti returns how many have
        /// arrived, so together they give the progress.
        /// </summary>
        public int GetDatiDaLeggere()
        {
            return ComunicaPedana.LeggiDati_Numero;
        }
        public int GetDatiLetti()
        {
            return ComunicaPedana.DatiLetti;
        }
        
        /// <summary>
        /// For a single-foot exam, changes the given reading in place, keeping the examined foot: a
        /// Destro exam clears S1–S3 and a Sinistro exam clears D1–D3. Does nothing with no current exam or a null reading.
        /// </summary>
        internal static void OnPesataAggiunta(Pesata p)
        {
            Esame istanza = (Esame)ValbeFen.Data.Istanze.IstanzaEsame;
            if (istanza == null)
                return;
            if (p == null)
                return;

            if (istanza.MonoPodalico == MonoPodalicoEnum.Sinistra)
            {
                p.D1 = 0;
                p.D2 = 0;
                p.D3 = 0;
            }
            else if (istanza.MonoPodalico == MonoPodalicoEnum.Destra)
            {
                p.S1 = 0;
                p.S2 = 0;
                p.S3 = 0;
            }
        }


        /// <summary>
        /// Static, so every instance shares it. It also controls whether the drain timer prints
        /// readings to the monitors.
        /// </summary>
        private static bool VisualizzaPesateMonitor = true;
        private StatoStep SSEsame;
        System.Windows.Forms.Timer TimerStepEsame;
        /// <summary>
        /// Exam step, 1 to 6. TimerStepEsame_wait is the step 2 countdown. TimerStepEsame_Voce is a
        /// per-step countdown in which -1 means "step not started yet" and -2, in step 3, means
        /// "recording".
        /// </summary>
        int TimerStepEsame_step = 1;
        int TimerStepEsame_wait = -1;
        int TimerStepEsame_Voce = -1;
        /// <summary>
        /// The step blocks are separate ifs, not an else chain, so a step that finishes on this
        /// tick hands over to the next block within the same tick. Only step 1 always returns.
        /// </summary>
        private void TimerStepEsame_Elapsed(object sender, EventArgs e)
        {
            Esame istanza = (Esame)ValbeFen.Data.Istanze.IstanzaEsame;

            #region Step1
            // When initialised, step 1 clears CodReturn and the acquisition flag, then starts a
            // finite read that feeds the monitors and blocks data acquisition. It returns right
            // away either way, so step 2 starts on the next tick.
            if (TimerStepEsame_step == 1)
            {
                if (ComunicaPedana.IsPedanaInizializzata)
                {
                    SSEsame.CodReturn = 0;
                    ComunicaPedana.AcquisizioneDatiEsame = false;
                    SSEsame.Set(1, StatoStepEnum.Terminato);
                    TimerStepEsame_step = 2;
                    AvviaLetturaDati(istanza, false, true, true);
                }
                else
                {
                    // When not initialised and CodReturn is 0, CodReturn is set to 1 and the exam
                    // stops with a non-blocking "Richiedi Inizializzazione". CodReturn 2 on entry
                    // reports a blocking error instead.
                    if (SSEsame.CodReturn == 0)
                    {
                        SSEsame.CodReturn = 1;
                        SSEsame.Set(1, StatoStepEnum.ErroreNonBloccante, 0, "Richiedi Inizializzazione");
                        InterrompiEsame();
                    }
                    if (SSEsame.CodReturn == 2)
                    {
                        SSEsame.CodReturn = 0;
                        SSEsame.Set(1, StatoStepEnum.Errore);
                        InterrompiEsame();
                    }
                }
                return;
            }
            #endregion region Step1
            #region Step2

            // Trace from wait = -1: the first tick sets wait to 5 and the countdown to 35, then
            // lowers the countdown to 34. It reaches 0 on tick 35. Ticks 36 to 40 lower wait from
            // 5 to 0 and report progress value 1. Tick 41 moves on to step 3, about 4.1 s at 100
            // ms per tick.
            if (TimerStepEsame_step == 2)
            {
                if (TimerStepEsame_wait == -1)
                {
                    SSEsame.Set(2, StatoStepEnum.InCorso, 0, string.Empty);
                    TimerStepEsame_wait = 5;
                    TimerStepEsame_Voce = -1;
                }
                if (TimerStepEsame_Voce == -1)
                {
                    TimerStepEsame_Voce = 35;
                }
                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                }
                else
                {
                    if (TimerStepEsame_wait > 0)
                    {
                        TimerStepEsame_wait--;
                        SSEsame.Set(2, StatoStepEnum.InCorso, 1, string.Empty);
                    }
                    else
                    {
                        TimerStepEsame_step = 3;
                        TimerStepEsame_wait = -1;
                        TimerStepEsame_Voce = -1;
                        SSEsame.Set(2, StatoStepEnum.Terminato);
                    }
                }
            }
            #endregion
            #region Step3
            // The first tick reports step 3 in progress with value -1 and starts a 20-count,
            // lowered to 19 at once. The tick that finds it at 0 sets -2, marks recording and
            // starts acquisition, then goes straight into the recording checks in the same tick.
            if (TimerStepEsame_step == 3)
            {
                
                if (TimerStepEsame_Voce == -1)
                {
                    SSEsame.Set(3, StatoStepEnum.InCorso, -1, string.Empty);
                    TimerStepEsame_Voce = 20;
                }
                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                }
                else
                {
                    if (TimerStepEsame_Voce == 0)
                    {
                        TimerStepEsame_Voce = -2;
                        _RecInCorso = true;
                        TimerDatiArrivoStart();
                    }
                    if (TimerStepEsame_Voce == -2)
                    {
                        // The first check, with the highest priority: a read ended with errors or
                        // a stop request. On a stop request the read is stopped here again. The
                        // readings gathered so far are stored into the exam either way, and the
                        // step reports Terminato only when the stop came through
                        // FermaEsecuzioneEsameOk.
                        if (ComunicaPedana.LetturaTerminataConErrori || InterrompiRegistrazioneEsame)
                        {
                            if (InterrompiRegistrazioneEsame)
                            {
                                if (BT != null) BT.LeggiStop(false);
                                _RecInCorso = false;
                            }
                            if (istanza != null) istanza.ListaPesate = ComunicaPedana.GetListaPesate();

                            TimerStepEsame_Voce = -1;
                            TimerStepEsame_step = 4;
                            if (InterrompiRegistrazioneEsameOk)
                            {
                                SSEsame.Set(3, StatoStepEnum.Terminato);
                            }
                            else
                            {
                                SSEsame.Set(3, StatoStepEnum.ErroreNonBloccante);
                            }
                        }
                        else if (BT.LetturaDatiTempoReale && ComunicaPedana.AcquisizioneDatiEsame)
                        {
                            SSEsame.Set(3, StatoStepEnum.InCorso, 1, string.Empty);
                            if (ComunicaPedana.LetturaTerminata)
                            {
                                _RecInCorso = false;
                                if (istanza != null)
                                    istanza.ListaPesate = ComunicaPedana.GetListaPesate();
                                TimerStepEsame_Voce = -1;
                                TimerStepEsame_step = 4;
                                SSEsame.Set(3, StatoStepEnum.Terminato);
                            }
                        }
                        else if (ComunicaPedana.LetturaTerminata)
                        {
                            _RecInCorso = false;
                            if (istanza != null)
                                istanza.ListaPesate = ComunicaPedana.GetListaPesate();
                            TimerStepEsame_Voce = -1;
                            TimerStepEsame_step = 4;
                            SSEsame.Set(3, StatoStepEnum.Terminato);
                        }

                        // If recording is still going on, more than 600 communication errors ("A")
                        // or more than 600 bad readings ("B") stop the read. The readings so far
                        // are stored and step 3 reports an error with the count.
                        if (TimerStepEsame_step != 4)
                        {
                            bool err = false;
                            int n = 0;
                            string codiceErrore = string.Empty;
                            if (ComunicaPedana.DatiErratiCom > 600)
                            {
                                err = true;
                                n = ComunicaPedana.DatiErratiCom;
                                codiceErrore = "A";
                            }
                            else if (ComunicaPedana.DatiErrati > 600)
                            {
                                err = true;
                                n = ComunicaPedana.DatiErrati;
                                codiceErrore = "B";
                            }
                            if (err)
                            {
                                if (BT != null) BT.LeggiStop(false);
                                _RecInCorso = false;
                                if (istanza != null)
                                    istanza.ListaPesate = ComunicaPedana.GetListaPesate();
                                TimerStepEsame_Voce = -1;
                                TimerStepEsame_step = 4;
                                SSEsame.Set(3, StatoStepEnum.Errore, n, codiceErrore);
                            }
                        }
                    }
                }
            }
            #endregion
            #region Step4
            // The first tick clears CodReturn and starts a 5-count, lowered to 4 at once, so four
            // more ticks pass before the decision. After that the step waits, tick after tick,
            // until the caller sets CodReturn on SSEsame: 2 cancels the exam, and any other
            // non-zero value continues.
            if (TimerStepEsame_step == 4)
            {
                if (TimerStepEsame_Voce == -1)
                {
                    SSEsame.CodReturn = 0;
                    TimerStepEsame_Voce = 5;
                    SSEsame.Set(4, StatoStepEnum.InCorso);
                }
                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                }
                else
                {
                    if (SSEsame.CodReturn == 0)
                    {
                        return;
                    }
                    else if (SSEsame.CodReturn == 2)
                    {
                        InterrompiEsame();
                        return;
                    }
                    else
                    {
                        // Only an exam that has not been stored yet, with IDESAME 0, is marked
                        // Completato and saved. Otherwise saving is skipped and the sequence moves
                        // on to step 5.
                        if (istanza != null && istanza.IDESAME == 0)
                        {
                            DateTime start = DateTime.Now;
                            istanza.Stato = EsameStatoEnum.Completato;

                            istanza.FotoFineEsame = null;
                            bool saved = false;


                            // For an EsameBio the readings list is replaced with an empty one
                            // before CreaNuovoEsame. The returned exam is kept only in the local
                            // variable, and a null result counts as a failed save.
                            if (istanza is EsameBio)
                            {
                                EsameBio esBio = (EsameBio)istanza;
                                esBio.ListaPesate = new List<Pesata>();
                                EsameBio esameBioGenerato = Istanze._DMEsameBio.CreaNuovoEsame(esBio);
                                saved = (esameBioGenerato != null);
                                if (saved)
                                    esBio = esameBioGenerato;

                            }
                            else
                            {
                                // For other exams, the exam's data is built from its readings
                                // before saving. On success the saved object replaces
                                // Istanze.IstanzaEsame.
                                istanza.GeneraDatiDaLista();
                                Esame esameGenerato = Istanze._DMEsame.CreaNuovoEsame(istanza);
                                saved = (esameGenerato != null);
                                if (saved)
                                    Istanze.IstanzaEsame = esameGenerato;
                            }
                            double durata = (DateTime.Now - start).TotalSeconds;
                            if (!saved)
                            {
                                SSEsame.Set(4, StatoStepEnum.Errore, 0, "ErroreSalvataggioDati");
                                InterrompiEsame();
                            }
                            else
                            {
                                // After a successful save, the patient's last-exam time is set to
                                // now and saved.
                                Istanze.IstanzaPaziente.UltimoEsame = DateTime.Now;
                                Istanze._DMPaziente.UpdateUltimoEsame(Istanze.IstanzaPaziente);
                                SSEsame.Set(4, StatoStepEnum.Terminato);
                            }
                        }
                    }
                    // The countdown is 0 when step 4 ends here, not -1, so the step 5 block below
                    // skips its own countdown and finishes within this same tick.
                    TimerStepEsame_step = 5;
                }
            }
            #endregion
            #region Step5
            // Starting from -1, step 5 would wait five ticks. It then stops the exam, which
            // disables both timers, reports Terminato and moves to step 6.
            if (TimerStepEsame_step == 5)
            {
                if (TimerStepEsame_Voce == -1)
                {
                    SSEsame.Set(5, StatoStepEnum.InCorso);
                    TimerStepEsame_Voce = 5;
                }
                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                }
                else
                {
                    InterrompiEsame();
                    TimerStepEsame_step = 6;
                    SSEsame.Set(5, StatoStepEnum.Terminato);
                }
            }
            #endregion
            #region Reset
            // Resets the state for the next run and clears ComunicaPedana's counters and buffered
            // readings. The exam timer is already disabled at this point, so step 1 runs again
            // only after EseguiEsame, which sets the countdown back to -1.
            if (TimerStepEsame_step == 6)
            {
                TimerStepEsame_step = 0;

                TimerStepEsame_step = 1;
                TimerStepEsame_wait = -1;
                TimerStepEsame_Voce = 0;

                ComunicaPedana.DatiTerminatoriTrovati = 0;
                ComunicaPedana.DatiErratiCom = 0;
                ComunicaPedana.DatiErrati = 0;
                ComunicaPedana.DatiLetti = 0;
                ComunicaPedana.DatiSaltati = 0;
                ComunicaPedana.DatiTot = 0;

                ComunicaPedana.SvuotaPesate();
            }
            #endregion
        }
        #endregion
        #region player
        /// <summary>
        /// Player state. indexNextStampa is the next reading to show. isClosing tells the render
        /// thread to exit, and the thread clears it again on the way out.
        /// </summary>
        protected int indexNextStampa = 0;
        protected bool isPlaying = false;
        protected bool isClosing = false;
        protected List<Pesata> ListaPesate;
        protected Esame EsamePlaying;

        public bool IsPlaying { get { return isPlaying; } }
        public int FrameIndex { get { return indexNextStampa; } }
        /// <summary>
        /// Zero until a list is loaded by PlayEsame or PlayerReset.
        /// </summary>
        public int FrameCount { get { if (ListaPesate == null) return 0; return ListaPesate.Count; } }

        /// <summary>
        /// Stops playback, asks the render thread to exit, empties the frame list and resets each
        /// monitor to a blank reading. It then replaces any refresh thread with a new one.
        /// </summary>
        public void PlayerReset()
        {
            
            isPlaying = false;
            isClosing = true;
            ListaPesate = new List<Pesata>();
            indexNextStampa = 0;
            foreach (IDisplay monitor in DisplayMonitor)
            {
                monitor.DisplayReset();
                monitor.StampaPesata(null);
            }
            if (TRefresh != null)
            {
                try { TRefresh.Abort(); }
                catch { }
                TRefresh = null;
            }
            if (TRefresh == null)
            {
                TRefresh = new System.Threading.Thread(TRefresh_Thread);
                TRefresh.Start();
            }
        }
        /// <summary>
        /// Closes every monitor and replaces the monitor list with an empty one. It does not abort
        /// threads; the render thread exits on its own because isClosing is set.
        /// </summary>
        public void PlayerClose()
        {
            isPlaying = false;
            isClosing = true;
            foreach (IDisplay monitor in DisplayMonitor) monitor.DisplayClose();
            DisplayMonitor = null;
            DisplayMonitor = new List<IDisplay>();
        }
        /// <summary>
        /// Aborts the refresh and render threads. ThreadAborting is set before the render thread is
        /// aborted, so the ThreadAbortException raised inside that thread is not logged as a render
        /// error.
        /// </summary>
        public void ThreadsClose()
        {
            if (TRefresh != null)
            {
                try { TRefresh.Abort(); }
                catch { }
                TRefresh = null;
            }
            if (TRender != null)
            {
                try
                {
                    ThreadAborting = true;
                    TRender.Abort();
                }
                catch { }
                TRender = null;
            }
        }
        public void PlayerPlay()
        {
            isPlaying = true;
        }
        public void PlayerPause()
        {
            isPlaying = false;
        }
        /// <summary>
        /// Relative seek, clamped the same way as PlayerSeek.
        /// </summary>
        public void PlayerSeekDelta(int indexDelta)
        {
            PlayerSeek(indexNextStampa + indexDelta);
        }
        /// <summary>
        /// Clamps the index into 0 to Count-1. With an empty list this gives -1, which the render
        /// thread treats as the end of the list and stops playing. The index is written under oLock
        /// because the render thread reads it.
        /// </summary>
        public void PlayerSeek(int indexNext)
        {
            if (ListaPesate == null) return;
            if (indexNext < 0) indexNext = 0;
            if (indexNext >= ListaPesate.Count) indexNext = ListaPesate.Count - 1;
            lock (oLock)
            {
                indexNextStampa = indexNext;
            }
        }

        /// <summary>
        /// SleepTimeout is the intended time between frames in ms. SleepTimeoutPause is the redraw
        /// interval, in ms, of the refresh thread and of the paused render thread.
        /// </summary>
        protected int SleepTimeout = 100;
        protected int SleepTimeoutPause = 100;

        /// <summary>
        /// TimingResolution is in 100 ns ticks; 3,000,000 ticks = 300 ms. It is how far the render
        /// thread may run ahead of schedule before it sleeps TimingResolution_ms.
        /// </summary>
        protected int TimingResolution = 3000000;
        protected int TimingResolution_ms = 100;

        /// <summary>
        /// Frame period is 1000 / (Hz × delay) ms. For example, Hz 50 and delay 1 give 20 ms. A
        /// zero product gives infinity, on which Convert.ToInt32 throws OverflowException, so Hz ×
        /// delay must be positive.
        /// </summary>
        public void PlayerSetupHz(double Hz, float delay)
        {
            SleepTimeout = Convert.ToInt32((1000 / (Hz * delay)));
            TimingSetup();
        }
        /// <summary>
        /// Passes the same setting to every registered monitor.
        /// </summary>
        public void PlayerSetupDisplay(int num)
        {
            foreach (IDisplay monitor in DisplayMonitor)
            {
                monitor.SetupDisplay(num);
            }
        }
        public void PlayerStampaPesata(IPesata p)
        {
            foreach (IDisplay monitor in DisplayMonitor) monitor.StampaPesata(p);
        }
        public void PlaySetupEsame(IEsame es)
        {
            foreach (IDisplay monitor in DisplayMonitor) monitor.SetupEsame(es);
        }
        /// <summary>
        /// Ignores anything that is not an Esame. It aborts any earlier player threads, then
        /// initialises, resets and sets up each monitor. If one monitor fails to initialise, it
        /// returns before the render thread starts. A missing readings list becomes an empty one.
        /// </summary>
        public void PlayEsame(IEsame es)
        {
            if (es == null || !(es is Esame)) return;
            EsamePlaying = (Esame)es;
            List<Pesata> ListaPesateFromEsame = EsamePlaying.ListaPesate;
            ThreadsClose();
            foreach (IDisplay monitor in DisplayMonitor)
            {
                if (!monitor.IsInizialized()) if (!monitor.DisplayInizialize()) return;
                monitor.DisplayReset();
                monitor.SetupEsame(es);
            }
            if (ListaPesateFromEsame == null) ListaPesateFromEsame = new List<Pesata>();
            ListaPesate = ListaPesateFromEsame;
            isClosing = false;
            TRender = new System.Threading.Thread(TRender_Thread);
            TRender.Start();
        }

        /// <summary>
        /// Scales the sleep step with the frame period. Examples: SleepTimeout 20 gives a 26 ms
        /// step and 26 × 3 × 10000 = 780,000 ticks (78 ms). 50 gives 60 ms and 1,200,000 ticks (120
        /// ms). 100 gives 110 ms and 2,200,000 ticks (220 ms).
        /// </summary>
        private void TimingSetup()
        {
            if (SleepTimeout < 40)
            {
                TimingResolution_ms = Convert.ToInt32(SleepTimeout * 1.3f); TimingResolution = TimingResolution_ms * 3 * 10000;
            }
            else if (SleepTimeout < 80)
            {
                TimingResolution_ms = Convert.ToInt32(SleepTimeout * 1.2f); TimingResolution = TimingResolution_ms * 2 * 10000;
            }
            else
            {
                TimingResolution_ms = Convert.ToInt32(SleepTimeout * 1.1f); TimingResolution = TimingResolution_ms * 2 * 10000;
            }
            TimingReset();
        }
        protected long TimingTempoNuovo;      //1 tick = 100 ns, ovvero 10000 tick = 1 ms
        protected long TimingTempoVecchio;    //1 tick = 100 ns, ovvero 10000 tick = 1 ms
        /// <summary>
        /// Frames shown since the last TimingReset. Frame k is due k × SleepTimeout ms after that
        /// reset.
        /// </summary>
        protected int TimingNum = 0;

        /// <summary>
        /// Restarts the schedule from now. It is called at setup, when the render thread starts and
        /// after each pause, so time spent paused is not counted as delay.
        /// </summary>
        private void TimingReset()
        {
            TimingNum = 0;
            TimingTempoVecchio = DateTime.Now.Ticks;
        }

        protected System.Threading.Thread TRender;
        protected System.Threading.Thread TRefresh;
        /// <summary>
        /// Guards indexNextStampa between PlayerSeek on the caller's thread and the render thread.
        /// </summary>
        protected object oLock = new object(); //Share lock
        /// <summary>
        /// Runs until it is aborted. DisplayMonitor is read again on every pass, so after
        /// PlayerClose it iterates the new, empty list.
        /// </summary>
        protected void TRefresh_Thread()
        {
            while (true)
            {
                if (DisplayMonitor != null)
                    foreach (IDisplay monitor in DisplayMonitor)
                    {
                        monitor.ScreenRefresh();
                    }
                System.Threading.Thread.Sleep(SleepTimeoutPause);
            }
        }
        /// <summary>
        /// Set when the render thread ends with an unexpected exception, together with
        /// LastException. They are not cleared here.
        /// </summary>
        public bool ThreadError = false;
        public Exception LastException = null;
        public bool ThreadAborting = false;
        /// <summary>
        /// Shows the readings in order. After each frame it compares the due time, TimingNum ×
        /// SleepTimeout, with the elapsed time, and sleeps one step only when ahead by more than
        /// TimingResolution. With SleepTimeout 100 (220 ms, 110 ms step), frames 0 to 2 go out at
        /// once, and at frame 3, due at 300 ms, the thread sleeps 110 ms.
        /// </summary>
        protected void TRender_Thread()
        {
            TimingReset();
            TimingTempoNuovo = TimingTempoVecchio;
            if (ListaPesate == null)
                return;

            // For an exam that is already stored, statistics are computed and the monitors are set
            // up again before the first frame.
            if (EsamePlaying != null && EsamePlaying.IDESAME > 0)
            {
                DatiStatisticiEsame.CalcolaDatiStatisticiEsame(EsamePlaying);
                foreach (IDisplay monitor in DisplayMonitor) monitor.SetupEsame(EsamePlaying);
            }
            long tempoTrascorso, tempoDovuto;
            int n = 0;
            try
            {
                while (!isClosing)
                {
                    // While paused, the thread redraws the monitors every SleepTimeoutPause ms,
                    // and it exits if closing is requested. It resets the schedule on resume so
                    // that it does not rush to catch up.
                    if (!isPlaying)
                    {
                        while (!isPlaying)
                        {
                            if (isClosing) { isClosing = false; return; }
                            foreach (IDisplay monitor in DisplayMonitor) monitor.ScreenRefresh();
                            System.Threading.Thread.Sleep(SleepTimeoutPause);
                        }
                        TimingReset();
                    }
                    Pesata p;
                    lock (oLock)
                    {
                        // Past either end of the list, playback stops. Past the end, and when the
                        // setting is on, the monitors show the mean of all the exam's readings.
                        // The loop then continues into the pause wait.
                        if (indexNextStampa < 0 || indexNextStampa >= ListaPesate.Count)
                        {
                            isPlaying = false;
                            tempoTrascorso = TimingTempoNuovo - TimingTempoVecchio;
                            tempoDovuto = (long)SleepTimeout * 10000 * TimingNum;
                            TimeSpan c = new TimeSpan((tempoDovuto - tempoTrascorso));
                            if (ValbeFen.Data.Istanze.StampaValoriMediFinePlayer)
                            {
                                if (indexNextStampa >= ListaPesate.Count)
                                {
                                    Pesata pesata = CalcoliMatematici.CalcolaMedieDeiPesi(EsamePlaying.ListaPesate);
                                    foreach (IDisplay monitor in DisplayMonitor) monitor.StampaPesata(pesata);
                                    
                                }
                            }
                            
                            continue;
                        }
                        // Only the index check and the fetch happen under the lock. Drawing
                        // happens outside it, so a seek does not wait for the monitors.
                        p = ListaPesate[indexNextStampa];
                    }
                    
                    foreach (IDisplay monitor in DisplayMonitor) monitor.StampaPesata(p);
                    // Converts ms to 100 ns ticks: 100 ms gives 1,000,000 ticks.
                    int TimerSleepTime = SleepTimeout * 10000;//converto ms in tick di 100ns
                    TimingTempoNuovo = DateTime.Now.Ticks;
                    tempoTrascorso = TimingTempoNuovo - TimingTempoVecchio;
                    tempoDovuto = (long)TimerSleepTime * TimingNum;
                    long errore = (tempoDovuto - tempoTrascorso);
                    if (errore > TimingResolution)
                    {
                        System.Threading.Thread.Sleep(TimingResolution_ms);
                        n++;
                    }
                    TimingNum++;
                    indexNextStampa++;

                }
            }
            catch (Exception e)
            {
                // An abort requested through ThreadsClose is not recorded. Any other exception is
                // logged and stored for the caller to inspect.
                if (!ThreadAborting)
                {
                    Log.writeLog("ERRORE RENDER DISPLAY: " + e.ToString());
                    LastException = e;
                    ThreadError = true;
                }
            }
            // Clears both flags when the thread exits, so the next render thread starts with a
            // clean state.
            ThreadAborting = false;
            isClosing = false;
        }
        #endregion
        #region verifica pedana
        /// <summary>
        /// Blocks the calling thread: up to 40 × 100 ms = 4 s for the search and up to 100 × 100 ms
        /// = 10 s for the connection. It refuses, returning false, when a read is running (unless
        /// ReadForever), a recording is in progress, or the exam or connection timer is enabled. On
        /// success it starts an endless read with no monitor output.
        /// </summary>
        public bool StartLetturaGrezza()
        {
            if (BT == null) BT = ComunicaPedana.CreaConnessioneBT();
            if ((!Istanze.ReadForever && BT.LetturaInCorso) || RecInCorso || TimerStepEsame.Enabled || TimerTestConnessione.Enabled) return false;
            if (!BT.DispositivoTrovato)
            {
                BT.RicercaDispositivi(ValbeFen.Data.Istanze.NomePedanaBT);
                for (int i = 0; !BT.DispositivoTrovato && i < 40; i++) System.Threading.Thread.Sleep(100);
            }
            if (!BT.DispositivoConnesso)
            {
                BT.Connetti();
                for (int i = 0; !BT.DispositivoConnesso && i < 100; i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            if (!BT.DispositivoConnesso) return false;
            IsLetturaGrezza = true;
            ComunicaPedana.AvviaLetturaGrezza();
            AvviaLetturaDati((Esame)Istanze.IstanzaEsame, true, false, false);
            return true;
        }
        /// <summary>
        /// Set by a successful StartLetturaGrezza. StopLetturaGrezza does nothing unless it is
        /// true.
        /// </summary>
        bool IsLetturaGrezza = false;
        /// <summary>
        /// Stops the read on the connection and the raw read in ComunicaPedana.
        /// </summary>
        public void StopLetturaGrezza()
        {
            if (!IsLetturaGrezza) return;
            if (BT != null) BT.LeggiStop(false);
            ComunicaPedana.FermaLetturaGrezza();
        }
        /// <summary>
        /// This method and the three after it create the connection object on first use and then
        /// pass the request to it.
        /// </summary>
        public void RicercaAutomaticaDevice()
        {
            if (BT == null) BT = ComunicaPedana.CreaConnessioneBT();
            BT.CercaDevice();
        }
        public void CheckPedanaIsOk()
        {
            if (BT == null) BT = ComunicaPedana.CreaConnessioneBT();
            BT.VerificaIsDispositivook();
        }
        public void RicercaAutomaticaPairing()
        {
            if (BT == null) BT = ComunicaPedana.CreaConnessioneBT();
            BT.EffettuaPairing();
        }
        public void RimuoviPedana()
        {
            if (BT == null) BT = ComunicaPedana.CreaConnessioneBT();
            BT.RimuoviDispositivo();
        }



        /// <summary>
        /// Changes static ComunicaBT settings, which every connection object shares. It sets the
        /// emulator flag and forced disconnection, and sets the delays, open retries and read
        /// timeout to zero. These values are not restored here.
        /// </summary>
        public void ApplicationIsClosing()
        {
            ComunicaBT.IsEmulatore = true;
            ComunicaBT.CloseDelay_ms = 0;
            ComunicaBT.DelayAfterOpen_ms = 0;
            ComunicaBT.ForzaDisconnessione = true;
            ComunicaBT.OpenComRetry = 0;
            ComunicaBT.ReadTimeout_ms = 0;
        }
        #endregion

    }


}
