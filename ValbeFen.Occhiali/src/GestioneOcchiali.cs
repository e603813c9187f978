/*
 * Connects a Bluetooth LE glasses device, collects its readings, runs a timed exam over them and
 * replays stored exams on displays. A 200 ms timer drives the search-and-connect sequence, and a
 * 100 ms timer drives a six-step exam sequence; both report progress through a StatoStep. Readings
 * arrive from the BLE client in groups of four and go into shared lists guarded by one static
 * lock. A 10 ms timer drains new readings to the displays and to the PesataVisualizzata event.
 * When recording stops, the recorded list is copied into the current EsameOcchiale and saved
 * through the data layer. The player section replays an exam's readings on a render thread paced
 * to a requested rate, alongside a refresh thread that redraws the displays.
 */
using ValbeFen.Pedana;
using ValbeFen.Data;
using ValbeFen.Display;
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ValbeFen.Occhiali
{
    public class GestioneOcchiali : IGestioneHardware, IDisposable
    {
        // pubblici
        public List<IDisplay> DisplayMonitor = null;

        // hardware
        private OcchialeBleClient bleClient = null;

        // Globali
        private static int LeggiDurata_Default = 51200;
        private static int LeggiHertz_Default = 100;
        private static int LeggiDurata = 51200;
        private static int LeggiHertz = 100;
        /// <summary>
        /// Recording threshold: after each group of four readings is stored, AcquisiciPesata sets
        /// LetturaTerminata once the exam list holds at least this many readings. Starting from an
        /// empty list, 5120 is reached exactly after the 1280th group.
        /// </summary>
        private static int LeggiDatiNumero = 5120;
        /// <summary>
        /// Read position of the live monitor in ListaPesateAcquisizione. GetNextPesata advances it
        /// by one, GetLastPesata moves it to the last reading, and ResetLettura sets it back to 0.
        /// </summary>
        private int CursoreAcquisizioneLetturaIndex = 0;
        /// <summary>
        /// Static, so it is shared by every instance. It guards both reading lists and the cursor
        /// between the PesataLetta handler and the timer callbacks.
        /// </summary>
        private static object oListaLock = new object();
        /// <summary>
        /// Holds every reading received since the last ResetLettura; the live monitor reads from
        /// it.
        /// </summary>
        private List<PesataOcchiale> ListaPesateAcquisizione = new List<PesataOcchiale>();
        /// <summary>
        /// Receives readings only while RecInCorso is true. Its snapshot is what gets stored in the
        /// exam.
        /// </summary>
        private List<PesataOcchiale> ListaPesateAcquisizioneEsameRec = new List<PesataOcchiale>();
        /// <summary>
        /// Gates only the display output in TimerTestDatiArrivo_Elapsed. Readings are still drained
        /// and the event is still raised while it is false.
        /// </summary>
        private bool VisualizzaPesateMonitor = true;
        /// <summary>
        /// When true, the next tick with the device streaming sends StampaPesata(null) to every
        /// display once before any reading.
        /// </summary>
        private bool resetmonitor = true;

        // Timer comunicazione con Occhiale
        private System.Windows.Forms.Timer TimerTestDatiArrivo;
        /// <summary>
        /// Counts consecutive 10 ms ticks without communication. Past 200 such ticks the data timer
        /// disables itself.
        /// </summary>
        private int TimerTestDatiArrivo_ExitStep = 0;

        // Init
        private StatoStep SSInizializzazione = null;
        private System.Windows.Forms.Timer TimerTestConnessione;
        /// <summary>
        /// Connection sequence state: 0 = start a scan, 1 = scan running, 2 = start connecting, 3 =
        /// connection attempted, 4 = finished.
        /// </summary>
        private int TimerTestConnessione_Step = 0;
        /// <summary>
        /// Number of ticks to skip before acting. At 20 ticks of 200 ms, the first action comes
        /// after nominally 4 seconds.
        /// </summary>
        private int TimerTestConnessione_Wait = 20;
        /// <summary>
        /// Extra scans allowed when a scan ends without finding the device. A value of 2 gives
        /// three scans in total.
        /// </summary>
        private int TimerTestConnessione_Retry = 2;

        // Esame
        private bool InterrompiRegistrazioneEsameOk = false;
        /// <summary>
        /// When true, step 3 of the exam stops the device and stores whatever was recorded.
        /// </summary>
        private bool InterrompiRegistrazioneEsame = false;
        private StatoStep SSEsame = null;
        private System.Windows.Forms.Timer TimerStepEsame;
        /// <summary>
        /// Current exam step, from 1 to 6. Steps 3 to 6 are tested with plain ifs, so one tick can
        /// finish a step and enter the next.
        /// </summary>
        private int TimerStepEsame_step = 1;
        /// <summary>
        /// Per-step tick countdown. A value of -1 means the step has not been set up yet; -2 in
        /// step 3 means recording is active.
        /// </summary>
        private int TimerStepEsame_Voce = 0;
        /// <summary>
        /// Extra progress ticks used only by step 2. A value of -1 means step 2 has not started
        /// yet.
        /// </summary>
        private int TimerStepEsame_wait = -1;



        /// <summary>
        /// Registers the given display, creates the timers without enabling them, then starts the
        /// BLE client.
        /// </summary>
        public GestioneOcchiali(IDisplay Monitor)
        {
            // setup
            DisplayMonitor = new List<IDisplay>();
            DisplayMonitor.Add(Monitor);

            // interfaccia timer
            SetupTimer();

            // BLE
            StartupBLE();
        }
        /// <summary>
        /// Same as the other constructor, but with no display; displays can only be reached through
        /// DisplayMonitor.
        /// </summary>
        public GestioneOcchiali()
        {
            // setup
            DisplayMonitor = new List<IDisplay>();

            // interfaccia timer
            SetupTimer();

            // BLE
            StartupBLE();
        }
        private void StartupBLE()
        {
            // The handler is attached before StartupBLE, so readings produced during startup are
            // not missed.
            bleClient = new OcchialeBleClient();
            bleClient.PesataLetta += BleClient_PesataLetta;
            bleClient.StartupBLE();
        }
        private void BleClient_PesataLetta(object sender, PesataOcchialeGruppoLettaEventArgs e)
        {
            // Each event carries one group of four readings, which are numbered and stored
            // together.
            AcquisiciPesata(e.P1, e.P2, e.P3, e.P4);
        }

        private void FermaLetturaDati()
        {
            if (bleClient.OcchialeConnesso == false)
                return;

            bleClient.SendCommandStop();
        }
        public void DisconnettiHardware()
        {
        }

        /// <summary>
        /// While true, incoming groups are also copied into the recording list and checked against
        /// LeggiDatiNumero.
        /// </summary>
        public bool RecInCorso { get; private set; } = false;   // modificabile

        /// <summary>
        /// Set under the lock by AcquisiciPesata when the recording threshold is reached. Starting
        /// a new recording clears it.
        /// </summary>
        public bool LetturaTerminata { get; private set; } = false;   // modificabile

        /// <summary>
        /// Cleared whenever recording starts. Step 3 treats it like an interruption request.
        /// </summary>
        public bool LetturaTerminataConErrori { get; private set; } = false;   // modificabile

        /// <summary>
        /// Numbers the reading with the list count before adding it, and adds it to both lists
        /// whatever RecInCorso is.
        /// </summary>
        private void AcquisiciPesata(PesataOcchiale p)
        {
            lock (oListaLock)
            {
                p.NPesata = ListaPesateAcquisizione.Count;
                ListaPesateAcquisizione.Add(p);

                ListaPesateAcquisizioneEsameRec.Add(p);
            }
        }
        private void AcquisiciPesata(PesataOcchiale p1, PesataOcchiale p2, PesataOcchiale p3, PesataOcchiale p4)
        {
            lock (oListaLock)
            {
                // Numbering continues from the current count: with 8 readings stored, the group
                // gets NPesata 9, 10, 11 and 12.
                int u = ListaPesateAcquisizione.Count;
                p1.NPesata = u + 1;
                p2.NPesata = u + 2;
                p3.NPesata = u + 3;
                p4.NPesata = u + 4;

                ListaPesateAcquisizione.Add(p1);
                ListaPesateAcquisizione.Add(p2);
                ListaPesateAcquisizione.Add(p3);
                ListaPesateAcquisizione.Add(p4);

                if (RecInCorso)
                {
                    ListaPesateAcquisizioneEsameRec.Add(p1);
                    ListaPesateAcquisizioneEsameRec.Add(p2);
                    ListaPesateAcquisizioneEsameRec.Add(p3);
                    ListaPesateAcquisizioneEsameRec.Add(p4);

                    // A >= test is used because the check runs only after every fourth reading, so
                    // the count can step past the threshold.
                    if (ListaPesateAcquisizioneEsameRec.Count >= LeggiDatiNumero)
                    {
                        LetturaTerminata = true;
                    }
                }
            }
        }
        /// <summary>
        /// Called at the start of initialisation and of each exam, and when the exam sequence
        /// restarts.
        /// </summary>
        public void ResetLettura()
        {
            lock (oListaLock)
            {
                // Replaces the lists instead of clearing them, so copies already handed out stay
                // intact. The live cursor starts again from the new list's first reading.
                ListaPesateAcquisizione = new List<PesataOcchiale>();
                ListaPesateAcquisizioneEsameRec = new List<PesataOcchiale>();
                CursoreAcquisizioneLetturaIndex = 0;
            }
        }
        public List<PesataOcchiale> GetListaPesateAcquisite()
        {
            // Returns a new list so callers can iterate it without holding the lock. The reading
            // objects themselves are shared, not copied.
            List<PesataOcchiale> tmp = new List<PesataOcchiale>();
            lock (oListaLock)
            {
                foreach (PesataOcchiale p in ListaPesateAcquisizione)
                {
                    tmp.Add(p);
                }
            }
            return tmp;
        }
        public List<PesataOcchiale> GetListaPesateAcquisiteRec()
        {
            // The snapshot becomes EsameOcchiale.ListaPesate. Because it is a separate list, the
            // following ResetLettura does not empty the stored exam.
            List<PesataOcchiale> tmp = new List<PesataOcchiale>();
            lock (oListaLock)
            {
                foreach (PesataOcchiale p in ListaPesateAcquisizioneEsameRec)
                {
                    tmp.Add(p);
                }
            }
            return tmp;
        }
        private void SetRecInCorso(bool recInCorso)
        {
            RecInCorso = recInCorso;
            // Starting a recording clears both end flags, so a result left over from the previous
            // recording cannot end the new one at once. Stopping a recording leaves the flags as
            // they are.
            if (recInCorso)
            {
                LetturaTerminata = false;
                LetturaTerminataConErrori = false;
            }
        }

        // legge i dati presenti nella lista, venendo incontro alle esigenze del monitor in tempo reale
        public PesataOcchiale GetNextPesata()
        {
            // Returns unread readings one at a time, in arrival order, and returns null once the
            // cursor has caught up; the drain loop in the data timer stops on that null.
            lock (oListaLock)
            {
                if (CursoreAcquisizioneLetturaIndex < ListaPesateAcquisizione.Count)
                {
                    PesataOcchiale pe = ListaPesateAcquisizione[CursoreAcquisizioneLetturaIndex];
                    CursoreAcquisizioneLetturaIndex++;
                    return pe;
                }
            }
            return null;
        }

        public PesataOcchiale GetLastPesata()
        {
            lock (oListaLock)
            {
                if (ListaPesateAcquisizione.Count == 0)
                    return null;

                // Moves the cursor onto the last reading, so a following GetNextPesata returns
                // only readings that arrive afterwards and the backlog is skipped.
                CursoreAcquisizioneLetturaIndex = ListaPesateAcquisizione.Count - 1;
                return ListaPesateAcquisizione[CursoreAcquisizioneLetturaIndex];
            }
        }

        /// <summary>
        /// Disconnects the device only if it is connected, then closes the displays, which empties
        /// DisplayMonitor, then aborts the player threads.
        /// </summary>
        public void Dispose()
        {
            // chiude hardware
            if (bleClient.OcchialeConnesso)
            {
                bleClient.DisconnettiHardware();
            }

            // chiude bidimensionale
            PlayerClose();

            // chiude tridimensionale
            ThreadsClose();
        }

        // Interfaccia Timer
        private void SetupTimer()
        {
            // These are WinForms timers, so every Tick handler runs on the UI thread, one after
            // another, never at the same time.
            TimerTestConnessione = new System.Windows.Forms.Timer();
            TimerTestConnessione.Interval = 200;
            TimerTestConnessione.Tick += TimerTestConnessione_Elapsed;

            TimerTestDatiArrivo = new System.Windows.Forms.Timer();
            TimerTestDatiArrivo.Interval = 10;
            TimerTestDatiArrivo.Tick += TimerTestDatiArrivo_Elapsed;

            TimerStepEsame = new System.Windows.Forms.Timer();
            TimerStepEsame.Interval = 100;
            TimerStepEsame.Tick += TimerStepEsame_Elapsed;
        }
        // Hardware
        public bool IsHardwareInizializzato()
        {
            // The hardware counts as initialised only after magnetometer calibration. Step 1 of
            // the exam refuses to start otherwise.
            return bleClient.IsMagnetometroCalibrato;
        }
        public void CheckErroriComunicazione()
        {
            // lascia vuoto
        }

        public bool IsHardwareInComunicazione()
        {
            // Both conditions must hold. Losing either one makes the data timer count toward
            // disabling itself.
            return bleClient.OcchialeConnesso && bleClient.IsInStreaming;
        }
        public bool IsHardwarePairing()
        {
            // Returns true exactly when the device is connected, the same result as
            // IsHardwareConnesso.
            if (bleClient.OcchialeConnesso)
                return true;

            return false;
        }
        public bool IsHardwareConnesso()
        {
            return bleClient.OcchialeConnesso;
        }

        public void StartHardwareCalibrazione()
        {
            // Only starts calibration; IsHardwareInizializzato later reports whether it has
            // completed.
            bleClient.StartCalibration();
        }
        private void TimerTestDatiArrivo_Elapsed(object sender, EventArgs e)
        {
            // On each tick with the device streaming, drains all new readings in one loop;
            // otherwise the tick counts toward the 200-tick limit.
            if (IsHardwareInComunicazione())
            {
                PesataOcchiale p;
                // resetmonitor is raised when an exam starts streaming, so the displays are
                // cleared once before its first reading.
                if (resetmonitor)
                {
                    resetmonitor = false;
                    foreach (IDisplay d in DisplayMonitor)
                        d.StampaPesata(null);
                }

                for (p = GetNextPesata(); p != null; p = GetNextPesata())
                {
                    if (VisualizzaPesateMonitor)
                    {
                        foreach (IDisplay d in DisplayMonitor)
                            d.StampaPesata(p);
                    }

                    // Checked here so the event arguments are built only when someone is
                    // subscribed.
                    if (PesataVisualizzata != null)
                    {
                        OnPesataVisualizzata(new PesataOcchialeLettaEventArgs(p));
                    }
                }
            }
            else
            {
                // Keeps the idle counter from starting below zero.
                if (TimerTestDatiArrivo_ExitStep < 0)
                    TimerTestDatiArrivo_ExitStep = 0;

                TimerTestDatiArrivo_ExitStep++;

                // The 201st consecutive tick without communication resets the counter and disables
                // this timer. Step 1 of the exam enables it again.
                if (TimerTestDatiArrivo_ExitStep > 200)
                {
                    TimerTestDatiArrivo_ExitStep = 0;
                    TimerTestDatiArrivo.Enabled = false;
                }
            }
        }

        public event PesataOcchialeLettaHandler PesataVisualizzata;

        public virtual void OnPesataVisualizzata(PesataOcchialeLettaEventArgs ea)
        {
            if (PesataVisualizzata != null)
            {
                // Subscribers always receive a null sender.
                PesataVisualizzata(null, ea);
            }
        }

        /// <summary>
        /// chiamare per prima
        /// </summary>
        public void InizializzaHardware(StatoStep SS)
        {
            SSInizializzazione = SS;
            TimerTestConnessione_Step = 0;
            TimerTestConnessione_Wait = 20;
            TimerTestConnessione_Retry = 2;
            // When the caller's StatoStep is already at step 3, the sequence starts at state 4
            // with no delay. The next tick still requires OcchialeTrovato: if it is true, step 3
            // is marked Terminato; if it is false, the result is Errore.
            if (SS.Step == 3)
            {
                TimerTestConnessione_Step = 4;
                TimerTestConnessione_Wait = 0;
            }

            // Stops any running stream before the lists are cleared and the sequence restarts.
            if (bleClient.OcchialeConnesso == true)
                bleClient.SendCommandStop();

            ResetLettura();

            TimerTestConnessione.Enabled = true;
        }

        private void InizializzazioneErrata()
        {
            bleClient.SendCommandStop();
        }

        private void InizializzazioneAvvenuta()
        {
        }

        /// <summary>
        /// Each 200 ms tick first uses up the wait count. States 0 and 1 search for the device,
        /// states 2 and 3 connect to it, and state 4 reports completion and stops the timer. Every
        /// error path disables the timer itself.
        /// </summary>
        private void TimerTestConnessione_Elapsed(object sender, EventArgs e)
        {
            // rallenta azioni
            if (TimerTestConnessione_Wait > 0)
            {
                TimerTestConnessione_Wait--;
                return;
            }

            if (TimerTestConnessione_Step <= 1)
            {
                // The device can be reported as found while the scan is still running; the scan is
                // stopped later, in the branch for states 2 and above.
                if (bleClient.OcchialeTrovato == true)
                {
                    SSInizializzazione.Set(1, StatoStepEnum.Terminato);
                    TimerTestConnessione_Step = 2;
                }
                else if (!bleClient.OcchialeRicercaInCorso)
                {
                    if (TimerTestConnessione_Step == 0)
                    {
                        SSInizializzazione.Set(1, StatoStepEnum.InCorso);
                        bleClient.StartBluetoothScanner();
                        TimerTestConnessione_Step = 1;
                    }
                    else if (bleClient.OcchialeTrovato == true)
                    {
                        SSInizializzazione.Set(1, StatoStepEnum.Terminato);
                        TimerTestConnessione_Step = 2;
                    }
                    else
                    {
                        // With Retry 2, a scan that ends without the device sends the state back
                        // to 0 twice, so three scans run in total.
                        if (TimerTestConnessione_Retry > 0)
                        {
                            TimerTestConnessione_Retry--;
                            TimerTestConnessione_Step = 0;
                        }
                        else
                        {
                            // Step 1 is marked Terminato even though nothing was found. On the
                            // next tick the OcchialeTrovato test below then reports Errore and
                            // stops the timer.
                            SSInizializzazione.Set(1, StatoStepEnum.Terminato);
                            TimerTestConnessione_Step = 2;
                        }
                    }
                }
            }
            else
            {
                if (bleClient.OcchialeRicercaInCorso)
                {
                    // The wait of 10 ticks gives the scanner nominally 2 seconds to stop before
                    // the state is checked again.
                    bleClient.StopBluetoothScanner();
                    TimerTestConnessione_Wait = 10;
                }
                else if (bleClient.OcchialeTrovato == false)
                {
                    InizializzazioneErrata();
                    SSInizializzazione.Set(1, StatoStepEnum.Errore); TimerTestConnessione.Enabled = false;
                }
                else if (TimerTestConnessione_Step >= 2 && TimerTestConnessione_Step <= 3)
                {
                    if (bleClient.OcchialeConnesso)
                    {
                        SSInizializzazione.Set(2, StatoStepEnum.Terminato);
                        TimerTestConnessione_Step = 4;
                    }
                    else if (!bleClient.OcchialeConnessioneInCorso)
                    {
                        if (TimerTestConnessione_Step == 2)
                        {
                            SSInizializzazione.Set(2, StatoStepEnum.InCorso);
                            // Waits for the connection attempt to finish, so this tick does not
                            // return until then. The results are checked straight afterwards.
                            Task.Run(async () => { await bleClient.ConnettitiAsync(bleClient.OcchialeDeviceID); }).Wait();
                            TimerTestConnessione_Step = 3;

                            if (bleClient.OcchialeConnesso)
                            {
                                SSInizializzazione.Set(2, StatoStepEnum.Terminato);
                                TimerTestConnessione_Step = 4;
                            }
                            // An error flag from the client ends the sequence with Errore even if
                            // the attempt has already moved to state 3.
                            if (bleClient.OcchialeError == true)
                            {
                                SSInizializzazione.Set(2, StatoStepEnum.Errore); TimerTestConnessione.Enabled = false;
                            }
                        }
                        else
                        {
                            // State 3 makes no second connection attempt: if no connection is in
                            // progress and none was made, the sequence ends with Errore.
                            if (bleClient.OcchialeConnesso)
                            {
                                SSInizializzazione.Set(2, StatoStepEnum.Terminato);
                                TimerTestConnessione_Step = 4;
                            }
                            else
                            {
                                InizializzazioneErrata();
                                SSInizializzazione.Set(2, StatoStepEnum.Errore); TimerTestConnessione.Enabled = false;
                            }
                        }
                    }
                }
                else if (TimerTestConnessione_Step >= 4)
                {
                    // Reports the final step as Terminato and stops this timer.
                    SSInizializzazione.Set(3, StatoStepEnum.Terminato); TimerTestConnessione.Enabled = false;
                    InizializzazioneAvvenuta();
                }
            }
        }

        public void EseguiEsame(StatoStep SS)
        {
            // Order matters here: the stream is stopped, the lists are cleared and the flags are
            // reset before the step timer starts, so no reading from before the exam is recorded.
            SSEsame = SS;

            if (bleClient.OcchialeConnesso == true)
                bleClient.SendCommandStop();

            ResetLettura();

            SetRecInCorso(false);
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = false;
            // The monitor stays hidden until step 3 starts recording.
            VisualizzaPesateMonitor = false;

            TimerStepEsame_step = 1;
            TimerStepEsame.Enabled = true;

            TimerStepEsame.Start();
        }

        public void InizializzaAngolo()
        {
            // Delegates to the static helper; nothing in this class is touched.
            OcchialeBleHelper.InizializzaAngolo();
        }

        /// <summary>
        /// Da Fallimento
        /// </summary>
        private void InterrompiEsame()
        {
            // Used for failures and at the end of step 5. Besides clearing the flags and stopping
            // the stream, it stops both timers, so the exam sequence ends where it is.
            SetRecInCorso(false);
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = true;
            VisualizzaPesateMonitor = false;

            // Interruzione
            if (bleClient.OcchialeConnesso == true)
                bleClient.SendCommandStop();

            // timer
            TimerTestDatiArrivo.Enabled = false;
            TimerTestDatiArrivo.Stop();

            TimerStepEsame.Enabled = false;
            TimerStepEsame.Stop();
        }

        /// <summary>
        /// Da usare su annullamento da user per fornire errore al TimerStepEsame_Elapsed
        /// </summary>
        public void FermaEsecuzioneEsame()
        {
            // Leaves the timers running, so step 3 sees the interruption, stores what was recorded
            // and reports ErroreNonBloccante. If this is called before recording starts, the flag
            // persists, and step 3 ends on the same tick that recording begins.
            SetRecInCorso(false);
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = true;
            VisualizzaPesateMonitor = false;

            // Interruzione
            if (bleClient.OcchialeConnesso == true)
                bleClient.SendCommandStop();
        }

        public void FermaEsecuzioneEsameOk()
        {
            SetRecInCorso(false);
            // Takes the same path as FermaEsecuzioneEsame, except that step 3 reports Terminato
            // and the recorded readings go on through saving in step 4.
            InterrompiRegistrazioneEsameOk = true;
            InterrompiRegistrazioneEsame = true;
            VisualizzaPesateMonitor = false;

            // Interruzione
            if (bleClient.OcchialeConnesso == true)
                bleClient.SendCommandStop();

            // mantiene il timer per arrivare al "Salvataggio" degli esami
        }

        /// <summary>
        /// Da usare su annullamento da user
        /// </summary>
        public void AnnullaEsecuzioneEsame()
        {
            // Stops both timers at once, so step 3 never runs its storing code and nothing from
            // this exam is written to the current exam or saved.
            SetRecInCorso(false);
            InterrompiRegistrazioneEsameOk = false;
            InterrompiRegistrazioneEsame = true;
            VisualizzaPesateMonitor = false;

            // Interruzione
            if (bleClient.OcchialeConnesso == true)
                bleClient.SendCommandStop();

            // timer
            TimerTestDatiArrivo.Enabled = false;
            TimerTestDatiArrivo.Stop();

            TimerStepEsame.Enabled = false;
            TimerStepEsame.Stop();
        }

        /// <summary>
        /// Runs the exam one 100 ms tick at a time. Step 1 checks the hardware and starts
        /// streaming; step 2 is a timed lead-in; step 3 records; step 4 saves; step 5 closes; step
        /// 6 resets. The current exam is read again on every tick.
        /// </summary>
        private void TimerStepEsame_Elapsed(object sender, EventArgs e)
        {
            EsameOcchiale esameCorrente = null;
            // Readings are stored and saved only when the current exam is an EsameOcchiale;
            // otherwise esameCorrente stays null and those steps skip it.
            if (Data.Istanze.IstanzaEsame != null && Data.Istanze.IstanzaEsame is EsameOcchiale)
            {
                esameCorrente = (EsameOcchiale)Data.Istanze.IstanzaEsame;
            }

            // Verifica Connessioni hardware
            if (TimerStepEsame_step == 1)
            {
                if (IsHardwareInizializzato() == true)
                {
                    SSEsame.CodReturn = 0;
                    SetRecInCorso(false);
                    VisualizzaPesateMonitor = false;

                    SSEsame.Set(1, StatoStepEnum.Terminato);
                    TimerStepEsame_step = 2;

                    // avvia occhiale
                    bleClient.SendCommandStart();
                    // Readings now start reaching ListaPesateAcquisizione and are drained by the
                    // data timer, but they are not shown on the displays and not recorded until
                    // step 3.
                    resetmonitor = true;
                    TimerTestDatiArrivo.Enabled = true;
                }
                else
                {
                    // CodReturn 0 on an uninitialised device reports a non-blocking request to
                    // initialise, and the exam stops. CodReturn 2 reports a blocking error. With
                    // CodReturn 1, nothing happens and step 1 keeps polling.
                    if (SSEsame.CodReturn == 0)
                    {
                        SSEsame.CodReturn = 1;
                        SSEsame.Set(1, StatoStepEnum.ErroreNonBloccante, 0, "Richiedi Inizializzazione");
                        InterrompiEsame(); // Errore richiesta di inizializzazione
                    }
                    else if (SSEsame.CodReturn == 2)
                    {
                        SSEsame.CodReturn = 0;
                        SSEsame.Set(1, StatoStepEnum.Errore);
                        InterrompiEsame(); // Errore Step 1
                    }
                }
            }

            // Step indicativo inizio esecuzione
            else if (TimerStepEsame_step == 2)
            {
                // Trace of step 2: the first tick sets wait to 5 and the countdown to 35. The
                // countdown uses 35 ticks, then wait uses 5 more, each of which reports progress.
                // On the 41st tick the step moves to 3, nominally about 4 seconds in.
                if (TimerStepEsame_wait == -1)
                {
                    SSEsame.Set(2, StatoStepEnum.InCorso, 0, string.Empty);
                    TimerStepEsame_wait = 5;
                    TimerStepEsame_Voce = -1;
                }

                // The countdown is reset here as well, because it may hold 0 or -1 when step 2
                // begins.
                if (TimerStepEsame_Voce == -1)
                    TimerStepEsame_Voce = 35;

                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                    return; // step voce, non faccio scendere lo step
                }

                if (TimerStepEsame_wait > 0)
                {
                    TimerStepEsame_wait--;
                    SSEsame.Set(2, StatoStepEnum.InCorso, 1, string.Empty);
                }
                else
                {
                    // Both counters return to -1, so step 3, which is tested with a plain if, sets
                    // itself up on this same tick.
                    TimerStepEsame_step = 3;
                    TimerStepEsame_wait = -1;
                    TimerStepEsame_Voce = -1;
                    SSEsame.Set(2, StatoStepEnum.Terminato);
                }
            }

            // Step indicativo registrazione
            if (TimerStepEsame_step == 3)
            {
                // Step 3 counts down 20 ticks, then starts recording and shows readings. From then
                // on it checks the end conditions on every tick.
                if (TimerStepEsame_Voce == -1)
                {
                    SSEsame.Set(3, StatoStepEnum.InCorso, -1, string.Empty);
                    TimerStepEsame_Voce = 20;
                }

                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                    return; // step voce, non faccio scendere lo step
                }
                else if (TimerStepEsame_Voce == 0)
                {
                    // The value -2 marks recording as active. The end checks below run on this
                    // same tick.
                    TimerStepEsame_Voce = -2;
                    SetRecInCorso(true);  // attivo la lettura
                    VisualizzaPesateMonitor = true;// attivo la lettura video
                }

                // Recording ends in one of three ways: an interruption or error flag, the
                // threshold reached during recording, or the threshold flag found with recording
                // already off.
                if (TimerStepEsame_Voce == -2)
                {
                    // Letture terminate da Fallimento
                    if (LetturaTerminataConErrori == true
                            || InterrompiRegistrazioneEsame == true)
                    {
                        // Only an interruption request stops the device here. The error flag alone
                        // leaves the stream running.
                        if (InterrompiRegistrazioneEsame == true)
                        {
                            // Interruzione
                            bleClient.SendCommandStop();
                            SetRecInCorso(false);
                        }

                        // Salvo dati in memoria
                        if (esameCorrente != null)
                            esameCorrente.ListaPesate = this.GetListaPesateAcquisiteRec();

                        TimerStepEsame_Voce = -1;
                        TimerStepEsame_step = 4;
                        // An interruption requested through FermaEsecuzioneEsameOk counts as a
                        // normal end. Any other interruption, or the error flag, is reported as
                        // non-blocking.
                        if (InterrompiRegistrazioneEsameOk == true)
                            SSEsame.Set(3, StatoStepEnum.Terminato);
                        else
                            SSEsame.Set(3, StatoStepEnum.ErroreNonBloccante);
                    }

                    // Raccolta dati
                    else if (RecInCorso == true)
                    {
                        // Reports progress on every tick while recording is running.
                        SSEsame.Set(3, StatoStepEnum.InCorso, 1, string.Empty);
                        // Letture terminate correttamente
                        if (LetturaTerminata == true)
                        {
                            SetRecInCorso(false);
                            // scrivo dati in memoria
                            if (esameCorrente != null)
                                esameCorrente.ListaPesate = this.GetListaPesateAcquisiteRec();

                            TimerStepEsame_Voce = -1;
                            TimerStepEsame_step = 4;
                            SSEsame.Set(3, StatoStepEnum.Terminato);
                        }
                    }
                    // gestione raccolta dati terminata ma non voluta
                    else if (LetturaTerminata == true)
                    {
                        // Stores the recording and moves to saving just like a normal end.
                        SetRecInCorso(false);
                        if (esameCorrente != null)
                            esameCorrente.ListaPesate = this.GetListaPesateAcquisiteRec();
                        TimerStepEsame_Voce = -1;
                        TimerStepEsame_step = 4;

                        SSEsame.Set(3, StatoStepEnum.Terminato);
                    }
                }
            }
            // Salvataggio dati su archivio
            if (TimerStepEsame_step == 4)
            {
                // Step 4 clears CodReturn, waits 5 ticks, then waits on every tick until CodReturn
                // is non-zero. A value of 2 stops the exam; any other value goes on to saving.
                if (TimerStepEsame_Voce == -1)
                {
                    SSEsame.CodReturn = 0;
                    TimerStepEsame_Voce = 5;
                    SSEsame.Set(4, StatoStepEnum.InCorso);
                }

                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                    return; // step voce, non faccio scendere lo step
                }

                // non pervenuti i dati di ritorno
                if (SSEsame.CodReturn == 0)
                    return;

                // Errore di salvataggio dati
                if (SSEsame.CodReturn == 2)
                {
                    InterrompiEsame();
                    return;
                }
                else
                {
                    // salvataggio dati
                    if (esameCorrente != null && esameCorrente.IDESAME == 0)
                    {
                        esameCorrente.Stato = EsameStatoEnum.Completato;
                        esameCorrente.FotoFineEsame = null;
                        esameCorrente.GeneraDatiDaLista();
                        // A null return means saving failed. On success, the returned exam
                        // replaces the current one, and the patient's last-exam date is then
                        // updated.
                        EsameOcchiale ret = ValbeFen.Data.Istanze._DMEsameOcchiale.CreaNuovoEsame(esameCorrente);
                        bool result = ret != null;
                        if (ret != null)
                        {
                            ValbeFen.Data.Istanze.IstanzaEsame = ret;
                        }

                        // il salvataggio è andato a buon fine
                        if (result == false)
                        {
                            SSEsame.Set(4, StatoStepEnum.Errore, 0, "ErroreSalvataggioDati");
                            InterrompiEsame();
                        }
                        else
                        {
                            Data.Istanze.IstanzaPaziente.UltimoEsame = DateTime.Now;
                            Data.Istanze._DMPaziente.UpdateUltimoEsame(Data.Istanze.IstanzaPaziente);
                            SSEsame.Set(4, StatoStepEnum.Terminato);
                        }
                    }
                }
                // Whatever the save outcome, this same tick continues into step 5.
                TimerStepEsame_step = 5;
            }
            // step 5, fine pilotata da fuori
            if (TimerStepEsame_step == 5)
            {
                // A value of -1 starts a 5-tick countdown before closing.
                if (TimerStepEsame_Voce == -1)
                {
                    SSEsame.Set(5, StatoStepEnum.InCorso);
                    TimerStepEsame_Voce = 5;

                }

                if (TimerStepEsame_Voce > 0)
                {
                    TimerStepEsame_Voce--;
                    return; // step voce, non faccio scendere lo step
                }

                // Stops the stream and both timers. Step 6 below then runs on this same tick.
                InterrompiEsame();
                TimerStepEsame_step = 6;
                SSEsame.Set(5, StatoStepEnum.Terminato);
            }
            // ricicla, premesso che comunque è stata allertata la fine dell'attività con codice terminato o con errore..... cosa ottima e abbondante
            if (TimerStepEsame_step == 6)
            {
                // Puts the counters back to their starting values and clears the lists. The exam
                // already holds its own copy of the recording, so clearing the lists does not
                // empty it.
                TimerStepEsame_step = 0;
                TimerStepEsame_step = 1;
                TimerStepEsame_wait = -1;
                TimerStepEsame_Voce = 0;
                ResetLettura();
            }
        }



        // Player Monitor 



        // Global

        protected int indexNextStampa = 0;
        /// <summary>
        /// These flags are read by the render thread without the lock. Setting isClosing makes the
        /// render thread return.
        /// </summary>
        protected bool isPlaying = false;
        protected bool isClosing = false;
        protected Thread TRender = null;
        protected Thread TRefresh = null;
        protected object oLock = new object(); // protegge il cambio indice tra seek e render
        /// <summary>
        /// TimingTempoVecchio is the base time in DateTime ticks (100 ns each), and TimingNum is
        /// the number of frames rendered since that base. Together they give each frame's due time.
        /// </summary>
        protected long TimingTempoNuovo;
        protected long TimingTempoVecchio;
        protected int TimingNum = 0;
        /// <summary>
        /// SleepTimeout is the frame period in milliseconds. SleepTimeoutPause is the redraw period
        /// used while paused and by the refresh thread.
        /// </summary>
        protected int SleepTimeout = 100;
        protected int SleepTimeoutPause = 100;
        private bool HoInizializzatoMonitor = false;

        /// <summary>
        /// TimingResolution is measured in 100 ns DateTime ticks, TimingResolution_ms in
        /// milliseconds. TimingSetup recomputes both from the frame period.
        /// </summary>
        protected int TimingResolution = 3000000;     // resolution è la timeticcità del timing e usleep
        protected int TimingResolution_ms = 100;      // tempo di sveglia sleep
        /// <summary>
        /// Set by the render thread when it catches an exception while not being aborted;
        /// LastException then holds that exception.
        /// </summary>
        public bool ThreadError = false;
        public Exception LastException = null;
        public bool ThreadAborting = false;

        /// <summary>
        /// The readings being replayed. PlayEsame and PlayerReset replace this list instead of
        /// changing it.
        /// </summary>
        public List<PesataOcchiale> ListaPesatePlaying = null;
        protected EsameOcchiale EsamePlaying = null;

        public bool IsPlaying
        {
            get { return isPlaying; }
        }

        public int FrameIndex
        {
            // This is the index of the next frame to be drawn, not of the last one drawn.
            get { return indexNextStampa; }
        }

        public int FrameCount
        {
            get
            {
                if (ListaPesatePlaying == null)
                    return 0;

                return ListaPesatePlaying.Count;
            }
        }

        /// <summary>
        /// Svuota la traccia, resetta i display e riavvia il thread di refresh
        /// </summary>
        public void PlayerReset()
        {
            // Setting isClosing makes any running render thread return. The refresh thread is then
            // aborted and a new one started, so exactly one refresh thread is left running.
            isPlaying = false;
            isClosing = true;
            ListaPesatePlaying = new List<PesataOcchiale>();
            indexNextStampa = 0;
            foreach (IDisplay d in DisplayMonitor)
            {
                d.DisplayReset();
                d.StampaPesata(null);
            }

            if (TRefresh != null)
            {
                try
                {
                    TRefresh.Abort();
                }
                catch
                {
                }
                TRefresh = null;
            }

            if (TRefresh == null)
            {
                TRefresh = new Thread(TRefresh_Thread);
                TRefresh.Start();
            }
        }
        /// <summary>
        /// Pulisce e blanka il player
        /// </summary>
        public void PlayerClose()
        {
            // The refresh thread keeps running, but it now iterates an empty display list.
            isPlaying = false;
            isClosing = true;
            foreach (IDisplay d in DisplayMonitor)
            {
                d.DisplayClose();
            }
            DisplayMonitor = null;
            DisplayMonitor = new List<IDisplay>();
        }
        public void ThreadsClose()
        {
            if (TRefresh != null)
            {
                try
                {
                    TRefresh.Abort();
                }
                catch
                {
                }
                TRefresh = null;
            }

            if (TRender != null)
            {
                try
                {
                    // Set before the abort, so the render thread's catch block does not log the
                    // abort as an error.
                    ThreadAborting = true;
                    TRender.Abort();
                }
                catch
                {
                }
                TRender = null;
            }
        }
        /// <summary>
        /// Richiede l'avvio del player, operazione necessaria se richiesta prima del caricamento
        /// </summary>
        public void PlayerPlay()
        {
            // Only sets the flag. The render thread, paused in its wait loop, picks it up and
            // rebases its timing.
            isPlaying = true;
        }
        /// <summary>
        /// Ferma il player
        /// </summary>
        public void PlayerPause()
        {
            isPlaying = false;
        }
        // Seek

        /// <summary>
        /// Salto relativo in avanti o indietro
        /// </summary>
        /// <param name="indexDelta">Numero di frame da saltare rispetto alla posizione attuale</param>
        public void PlayerSeekDelta(int indexDelta)
        {
            PlayerSeek(indexNextStampa + indexDelta);
        }
        /// <summary>
        /// Salto assoluto a un determinato frame, se inferiore a 0 va al primo frame, se maggiore del numero dei frame considera l'ultimo frame
        /// </summary>
        /// <param name="indexNext">Indice da 0 in poi</param>
        public void PlayerSeek(int indexNext)
        {
            // Clamps the target: with 100 frames, 150 becomes 99 and -3 becomes 0. An empty list
            // clamps to -1, which the render loop treats as out of range and pauses on.
            if (ListaPesatePlaying == null)
                return;
            if (indexNext < 0)
                indexNext = 0;
            if (indexNext >= ListaPesatePlaying.Count)
                indexNext = ListaPesatePlaying.Count - 1;

            lock (oLock)
            {
                indexNextStampa = indexNext;
            }
        }
        /// <summary>
        /// Setta la frequenza della nuova traccia
        /// </summary>
        public void PlayerSetupHz(double Hz, float delay)
        {
            // Frame period in milliseconds: Hz 100 with delay 1 gives 10 ms; Hz 50 with delay 0.5
            // gives 40 ms. If Hz times delay is 0, the division is infinite and Convert.ToInt32
            // throws OverflowException.
            SleepTimeout = Convert.ToInt32(1000f / (Hz * delay));
            TimingSetup();
        }
        public void PlayerSetupDisplay(int num)
        {
            foreach (IDisplay d in DisplayMonitor)
            {
                d.SetupDisplay(num);
            }
        }
        public void PlayerStampaPesata(IPesata p)
        {
            foreach (IDisplay d in DisplayMonitor)
            {
                d.StampaPesata(p);
            }
        }
        public void PlaySetupEsame(IEsame es)
        {
            foreach (IDisplay d in DisplayMonitor)
            {
                d.SetupEsame(es);
            }
        }
        public void PlayEsame(IEsame es)
        {
            if (es == null)
                return;

            // Only glasses exams can be played; any other exam type is ignored.
            if (es is EsameOcchiale == false)
                return;

            EsamePlaying = (EsameOcchiale)es;

            List<PesataOcchiale> lt = EsamePlaying.ListaPesate;

            // Any previous render and refresh threads are stopped first, so only one render thread
            // runs.
            ThreadsClose();

            /// 
            /// Richiamo dall'esterno questo inizializza
            /// perchè mi serve anche senza aver già la traccia attribuita al player
            /// 
            foreach (IDisplay d in DisplayMonitor)
            {
                // If a display fails to initialise, the method returns before the render thread
                // starts, and EsamePlaying has already been replaced.
                if (d.IsInizialized() == false)
                    if (!d.DisplayInizialize())
                        return;

                d.DisplayReset();
                d.SetupEsame(es);
            }

            // Deve caricare traccia?
            /// 
            /// se esiste richiamo il setup altrimenti crea nuova lista
            /// 

            // Carica traccia attribuita? No, perchè per ora me lo gestisco fuori, vale solo per i 3d dove bisogna gestire il loading
            if (lt == null)
                lt = new List<PesataOcchiale>();

            // A missing track becomes an empty list, so the render thread starts but pauses at
            // once because the index is out of range.
            ListaPesatePlaying = lt;

            // start
            isClosing = false;

            // isClosing is cleared first; otherwise the new thread would return on its first
            // check.
            TRender = new Thread(TRender_Thread);
            TRender.Start();
        }

        #region private
        private void TimingSetup()
        {
            // Example: a 10 ms period gives 13 ms sleeps and a threshold of 13 × 3 × 10000 =
            // 390000 ticks (39 ms). A 100 ms period gives 110 ms sleeps and 2200000 ticks (220
            // ms).
            if (SleepTimeout < 40)
            {
                TimingResolution_ms = Convert.ToInt32(SleepTimeout * 1.3f);
                TimingResolution = TimingResolution_ms * 3 * 10000;
            }
            else if (SleepTimeout < 80)
            {
                TimingResolution_ms = Convert.ToInt32(SleepTimeout * 1.2f);
                TimingResolution = TimingResolution_ms * 2 * 10000;
            }
            else
            {
                TimingResolution_ms = Convert.ToInt32(SleepTimeout * 1.1f);
                TimingResolution = TimingResolution_ms * 2 * 10000;
            }
            TimingReset();
        }
        private void TimingReset()
        {
            TimingNum = 0;
            // Rebasing restarts the schedule from now, so frames due during a pause are not
            // rendered in a burst to catch up.
            TimingTempoVecchio = DateTime.Now.Ticks;  // rebase timing
        }

        protected void TRefresh_Thread()
        {
            // Runs until aborted, redrawing every display every SleepTimeoutPause milliseconds.
            while (true)
            {
                // metodo standard stampando direttamente sul canvas indirizzato
                if (DisplayMonitor != null)
                {
                    foreach (IDisplay d in DisplayMonitor)
                    {
                        d.ScreenRefresh();
                    }
                }
                Thread.Sleep(SleepTimeoutPause);
            }
        }

        protected void TRender_Thread()
        {
            TimingReset();
            TimingTempoNuovo = TimingTempoVecchio;

            if (ListaPesatePlaying == null)
                return;

            // Inizializza da parametri interni del player
            if (EsamePlaying != null && EsamePlaying.IDESAME > 0)
            {
                // Saved exams are set up on the displays again from the thread itself.
                foreach (IDisplay d in DisplayMonitor)
                {
                    d.SetupEsame(EsamePlaying);
                }
            }

            int contaOsleep = 0;
            try
            {
                while (isClosing == false)
                {
                    if (isPlaying == false)
                    {
                        // While paused, the displays are redrawn every SleepTimeoutPause
                        // milliseconds. A close request during the pause clears isClosing and ends
                        // the thread.
                        while (isPlaying == false)
                        {
                            if (isClosing == true)
                            {
                                isClosing = false;
                                return;
                            }
                            foreach (IDisplay d in DisplayMonitor)
                            {
                                d.ScreenRefresh();
                            }
                            Thread.Sleep(SleepTimeoutPause);
                        }
                        TimingReset(); // TimingNum = 0, TimingTempoVecchio = DateTime.Now.Ticks
                    }
                    PesataOcchiale pesata;


                    // serve per mutex tra cambio indice da seek e acquisizione indice da variabili locali

                    lock (oLock)
                    {
                        // Reaching the end of the track, or an index set to -1 by seeking on an
                        // empty list, pauses playback. The continue releases the lock and returns
                        // to the pause loop.
                        if (indexNextStampa < 0 || indexNextStampa >= ListaPesatePlaying.Count)
                        {
                            isPlaying = false;
                            continue;
                        }
                        pesata = ListaPesatePlaying[indexNextStampa];
                    }

                    foreach (IDisplay d in DisplayMonitor)
                    {
                        d.StampaPesata(pesata);
                    }

                    // gestisce il timing dello sleep
                    int __timeTick = SleepTimeout * 10000;
                    TimingTempoNuovo = DateTime.Now.Ticks;
                    // Frame n is due n × SleepTimeout × 10000 ticks after the base. The thread
                    // sleeps only when it is ahead of that schedule by more than TimingResolution.
                    // With a 10 ms period, it renders freely until it is nominally 4 frames ahead,
                    // then sleeps 13 ms.
                    long _tempoTotale_ll = TimingTempoNuovo - TimingTempoVecchio;
                    long _tempoDovuto_ll = (long)__timeTick * TimingNum;
                    if (_tempoDovuto_ll - _tempoTotale_ll > TimingResolution)
                    {
                        Thread.Sleep(TimingResolution_ms);     // millisecondi fissi riferiti direttamente all'hertz di input
                        contaOsleep++;
                    }
                    // The index moves forward without a bounds check; the next pass through the
                    // loop stops playback at the end.
                    TimingNum++;
                    indexNextStampa++;
                }
            }
            catch (Exception ex)
            {
                // An exception caused by ThreadsClose's abort is not logged. The flags below are
                // reset in either case.
                if (ThreadAborting == false)
                {
                    Log.writeLog("ERRORE RENDER DISPLAY: " + ex.ToString());
                    LastException = ex;
                    ThreadError = true;
                }
            }
            ThreadAborting = false;
            isClosing = false;
        }

        #endregion private

        public void ApplicationIsClosing()
        {
            // Forwards to DisconnettiHardware.
            DisconnettiHardware();
        }
    }
}
