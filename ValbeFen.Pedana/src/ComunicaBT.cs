/*
 * Finds the Bluetooth device, opens a link to it and streams the bytes it sends into a two-list
 * byte pool, which ComunicaPedana.AnalizzaPesata is given after each stored chunk and which
 * Reader_NextByte and Reader_ByteAvailable drain. Searching, connecting, disconnecting and reading
 * each run on the one worker thread TJob, and callers learn the outcome by polling the
 * RicercaInCorso, ConnessioneInCorso, LetturaInCorso and Errore flags. The static serial port, the
 * static read position BUF_Index and the static settings are shared by every instance. Static
 * helpers scan the registry for COM ports bound to the device, and a RadioBT-based group
 * discovers, pairs and connects for self-diagnosis, reporting through Istanze fields. With
 * IsEmulatore set, all I/O is replaced by synthetic frames chosen by EmulatoreCmd.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using Microsoft.Win32;
using System.Text;
using ValbeFen.Data;
using ValbeFen.Entita;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;

namespace ValbeFen.Pedana
{
    /// <summary>
    /// Serve a iniziare la comunicazione bluetooth per la lettura su pedana e raccolta dati
    /// </summary>
    public class ComunicaBT
    {        
        
        public static IGenuine Genuine = null;
        /// <summary>
        /// Static, so every instance works on the same port object; the constructor and
        /// Connetti_Thread both set it to 9600 baud, 8 data bits, no parity and one stop bit.
        /// </summary>
        public static SerialPort portaComPedana = new SerialPort();

        /// <summary>
        /// When true, the search thread ends with no results, Connetti_Thread only marks the device
        /// connected, and the read loop generates frames instead of calling Read.
        /// </summary>
        public static bool IsEmulatore = false;
        /// <summary>
        /// Picks the emulated chunk: values below 10 build a 15-byte frame with six 2-byte weights
        /// (random ranges for 0, 1 and 2, zeros for 9); 11, 12 and 13 give fixed chunks; 14 throws;
        /// 15 asks the loop to stop.
        /// </summary>
        public static int EmulatoreCmd = 0;


        /// <summary>
        /// Maggiore di 0 se è presente un timeout di lettura dei dati (per le modalità non infinite)
        /// </summary>
        public static int ReadTimeout_ms = 30000;

        /// <summary>
        /// Maggiore di 0 se è presente un delay di chiusura della COM
        /// </summary>
        public static int CloseDelay_ms = 0;

        /// <summary>
        /// Maggiore di 0 se è presente un delay dopo apertura COM (prima di inviare il programma di lettura);
        /// </summary>
        public static int DelayAfterOpen_ms = 0;

        /// <summary>
        /// The open loop in Connetti_Thread runs while conta_retry &lt;= OpenComRetry, so with 3 it
        /// makes up to four attempts before the last exception is rethrown.
        /// </summary>
        public static int OpenComRetry = 3;

        public static bool isMetodoNuovo = true;

        /// <summary>
        /// Written by Disconnetti before the disconnect thread starts and reset by
        /// Disconnetti_Thread; under Istanze.AlwaysOpenCom it is the only way that thread actually
        /// closes the link.
        /// </summary>
        public static bool ForzaDisconnessione = false;

        /// <summary>
        /// Static read position inside BufferPool[BufferReadIndex]; the constructor, each read
        /// session and each buffer switch in Reader_NextByte set it back to 0.
        /// </summary>
        private static int BUF_Index = 0;

        /// <summary>
        /// Filled by the search thread, which replaces the list with a new instance on each run.
        /// </summary>
        public int NumDispositiviBTPaired = 0;
        public List<string> ListaDispositibiBTPaired = new List<string>();
        /// <summary>
        /// Set by the search thread when a paired device's name matches NomeDispositivo, together
        /// with DispositivoBT.
        /// </summary>
        public bool DispositivoTrovato = false;
        /// <summary>
        /// True after Connetti_Thread succeeds (or at once in emulator mode), false after
        /// Disconnetti_Thread gets past its AlwaysOpenCom gate.
        /// </summary>
        public bool DispositivoConnesso = false;

        public bool RicercaInCorso = false;
        public bool ConnessioneInCorso = false;
        public bool LetturaInCorso = false;
        /// <summary>
        /// True if any of the three phases failed; Disconnetti_Thread resets all three flags when
        /// it actually closes the link.
        /// </summary>
        public bool Errore { get { return ErroreRicerca || ErroreConnessione || ErroreLettura; } }
        public bool InCorso { get { return RicercaInCorso || ConnessioneInCorso || LetturaInCorso; } }

        public bool ErroreRicerca = false;
        public bool ErroreConnessione = false;
        public bool ErroreLettura = false;

        public Exception LastException = null;

        /// <summary>
        /// byteLetti restarts at 0 for each read session, while byteLettiTotali keeps adding across
        /// every session of this instance.
        /// </summary>
        public int byteLetti = 0;
        public long byteLettiTotali = 0;

        /// <summary>
        /// LeggiStart clears LetturaDatiTempoReale; while RichiediLetturaDatiTempoReale is true and
        /// it is false, chunks that fill the whole request are thrown away. The first shorter chunk
        /// sets it true, and from then on every byte is kept. Example with OffsetByteLettura 100:
        /// reads of 100, 100 and 37 bytes drop the first two, keep the 37, and keep all later
        /// reads.
        /// </summary>
        public bool LetturaDatiTempoReale = true;
        public bool RichiediLetturaDatiTempoReale = true;

        /// <summary>
        /// Scratch array of OffsetByteLettura bytes that each Read fills before the bytes are
        /// copied into the pool.
        /// </summary>
        byte[] BufferIstantaneo;
        /// <summary>
        /// Two byte lists: the read thread appends to BufferPool[BufferWriteIndex] and the reader
        /// methods consume BufferPool[BufferReadIndex].
        /// </summary>
        List<List<byte>> BufferPool;
        int BufferWriteIndex;
        int BufferReadIndex;
        /// <summary>
        /// Once the write list holds more than this and the reader is on the same list, the writer
        /// moves to a fresh list at the other index.
        /// </summary>
        int BufferMinSize = 15000;
        /// <summary>
        /// The read loop ends when the current write list grows past this many bytes.
        /// </summary>
        int BufferMaxSize = 7680000; //7.500 KB
        /// <summary>
        /// Size of every Read request and of BufferIstantaneo; the emulator frames need at least 15
        /// bytes, and 17 bytes for EmulatoreCmd 12.
        /// </summary>
        int OffsetByteLettura = 100;

        /// <summary>
        /// The single worker thread behind search, connect, disconnect and read; a new job either
        /// refuses to start while it is alive or aborts it.
        /// </summary>
        Thread TJob;

        BluetoothDevice DispositivoBT;
        NetworkStream StreamBT;

        string NomeDispositivo = "";
        /// <summary>
        /// Set by LeggiStop, cleared when a read session starts, and checked after each chunk to
        /// end the loop.
        /// </summary>
        bool InterrompiLettura = false;

        /// <summary>
        /// Set by Connetti_Thread: true when the SerialPort was opened, false when the Bluetooth
        /// NetworkStream was used; the read loop picks its source from it.
        /// </summary>
        bool isSerialPort = false;

        byte[] SequenzaStop;

        /// <summary>
        /// RadioBT wrapper used only by the discovery, pairing and connect methods in the radio
        /// region.
        /// </summary>
        RadioBT rbt = new RadioBT();
        /// <summary>
        /// Resets shared state: clears ComunicaPedana's weighing buffer and the static BUF_Index,
        /// allocates the scratch array and two empty pool lists, and reconfigures the static port,
        /// so creating an instance affects any other instance using them.
        /// </summary>
        public ComunicaBT(int offsetByteLettura)
        {
            OffsetByteLettura = offsetByteLettura;
            ComunicaPedana.SvuotaBufferPesata();
            BUF_Index = 0;
            
            BufferIstantaneo = new byte[OffsetByteLettura];
            BufferPool = new List<List<byte>>();
            BufferPool.Add(new List<byte>());
            BufferPool.Add(new List<byte>());

            portaComPedana.BaudRate = 9600;
            portaComPedana.DataBits = 8;
            portaComPedana.Parity = System.IO.Ports.Parity.None;
            portaComPedana.StopBits = System.IO.Ports.StopBits.One;
            portaComPedana.ReadTimeout = ReadTimeout_ms;
        }
       
        /// <summary>
        /// Effettua le operazioni di dispose di tutto quello che devi chiudere (nuova serie di test)
        /// </summary>
        public void Dispose()
        {
            // Asks a running read loop to stop; the worker is then aborted whatever job it runs,
            // and the port and stream are closed, each in its own try so a failure in one step
            // doesn't skip the rest.
            LeggiStop(true);

            if (TJob != null)
            {
                try
                {
                    TJob.Abort();
                }
                catch { }
                TJob = null;
            }

            try
            {                
                if (portaComPedana.IsOpen)
                {
                   
                    portaComPedana.Close();
                   
                }                                
            }
            catch { }

            try
            {
                portaComPedana.Dispose();
                // After each close, CloseDelay_ms gives the device time to release the link before
                // anything reopens it.
                if (CloseDelay_ms > 0)
                {
                    Thread.Sleep(CloseDelay_ms);
                }
            }
            catch { }

            try
            {
                if (StreamBT != null)
                {
                    StreamBT.Close();
                    StreamBT.Dispose();
                    StreamBT = null;
                    if (CloseDelay_ms > 0)
                    {
                        Thread.Sleep(CloseDelay_ms);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Effettua ricerca dispositivi attivi (se ritorna false c'è già una ricerca in corso)
        /// </summary>
        /// <returns></returns>
        public bool RicercaDispositivi(string nomeDispositivo)
        {            
            
            // TJob is shared by all jobs, so this also returns false while a connect, disconnect
            // or read is running.
            if(TJob!=null && TJob.IsAlive)
            {
                return false;
            }
            // Stored before the thread starts so the search thread matches against this name.
            NomeDispositivo = nomeDispositivo;

            TJob = new Thread(RicercaDispositivi_Thread);
            TJob.Start();
            return true;
        }

        /// <summary>
        /// The search runs in the background, so the count returned is the one left by an earlier
        /// search (0 if none); a busy worker also returns 0. This search matches against the name
        /// from the last RicercaDispositivi call.
        /// </summary>
        public int RicercaTuttiDispositivi()
        {
            if (TJob != null && TJob.IsAlive)
            {
                return 0;
            }

            TJob = new Thread(RicercaDispositivi_Thread);
            TJob.Start();
            return NumDispositiviBTPaired;
        }



        /// <summary>
        /// Avvia la connessione con il dispositivo se è stato trovato (standard lizard DEV B o altro sistema)
        /// </summary>
        /// <returns></returns>
        public bool Connetti()
        {
            // Returns false without queuing anything while another job is alive; the outcome is
            // read later from ConnessioneInCorso, DispositivoConnesso and ErroreConnessione.
            if (TJob != null && TJob.IsAlive)
            {                
                return false;
            }
            

            TJob = new Thread(Connetti_Thread);
            TJob.Start();
            return true;
        }

        /// <summary>
        /// Effettua la disconnessione dalla pedana
        /// </summary>
        public void Disconnetti(bool ForzaDisconnessioneCom = false)
        {
            // Any running job, including a read, is aborted rather than awaited, and the 500 ms
            // pause lets it unwind before the disconnect thread starts.
            if (TJob != null && TJob.IsAlive)
            {
                try
                {
                    TJob.Abort();
                }
                catch { }
                TJob = null;                
                Thread.Sleep(500);
            }
            // Must be set before the thread starts, because Disconnetti_Thread reads it and then
            // resets it.
            ForzaDisconnessione = ForzaDisconnessioneCom;
            TJob = new Thread(Disconnetti_Thread);
            TJob.Start();
        }

        /// <summary>
        /// Fa partire la lettura del dispositivo
        /// </summary>
        /// <param name="letturaInfinita">Indica se fare una lettura infinita (standard) oppure limitata</param>
        /// <returns></returns>
        public bool LeggiStart(bool letturaInfinita, bool BloccoAcquisizioneDati)
        {

            // Clears the real-time flag so full-size chunks are dropped until the first short
            // read, and sets ComunicaPedana up before any bytes arrive. If a read is already
            // running, that loop simply continues under the new settings; otherwise any other live
            // job is aborted and a new read thread starts. It returns true in every case.
            LetturaDatiTempoReale = false;
            ComunicaPedana.BloccoAcquisizioneDati = BloccoAcquisizioneDati;

            ComunicaPedana.StartLettura(letturaInfinita);
            
            if (!LetturaInCorso)
            {
                if (TJob != null && TJob.IsAlive)
                {
                    TJob.Abort();
                    TJob = null;
                }

                TJob = new Thread(LeggiStart_Thread);
                TJob.Start();
            }
            return true;
        }

        /// <summary>
        /// Same sequence as the other overload, but the Esame is passed on to
        /// ComunicaPedana.StartLettura.
        /// </summary>
        public bool LeggiStart(Esame es, bool letturaInfinita, bool BloccoAcquisizioneDati)
        {

            LetturaDatiTempoReale = false;
            ComunicaPedana.BloccoAcquisizioneDati = BloccoAcquisizioneDati;

            ComunicaPedana.StartLettura(es, letturaInfinita);

            if (!LetturaInCorso)
            {
                if (TJob != null && TJob.IsAlive)
                {
                    TJob.Abort();
                    TJob = null;
                }

                TJob = new Thread(LeggiStart_Thread);
                TJob.Start();
            }
            return true;
        }

        /// <summary>
        /// Ferma la lettura in corso dei dati
        /// </summary>
        public void LeggiStop(bool ForzaStop = false)
        {            
            // In C#, | binds tighter than &&, so the stop flag is set only while reading, and only
            // when either Istanze.ReadForever is off or ForzaStop is true.
            if (LetturaInCorso && !Istanze.ReadForever | ForzaStop)
            {
                InterrompiLettura = true;
            }            
        }

        /// <summary>
        /// Imposta la sequenza di stop comando extra da inviare dopo lo stop infinito
        /// </summary>
        /// <param name="sequenzaStop"></param>
        public void SetupSequenzaStop(params byte[] sequenzaStop)
        {
            // A running read keeps the sequence it started with; calls made meanwhile are ignored.
            if (LetturaInCorso)
            {
                return;
            }
            SequenzaStop = sequenzaStop;          
        }

        /// <summary>
        /// Set just before each blocking Read, with DTCheckHangup stamped at that moment, and
        /// cleared once Read returns or throws.
        /// </summary>
        protected bool IsWaitingForRead = false;
        protected DateTime DTCheckHangup = new DateTime();
        /// <summary>
        /// Created by CercaDevice, so VerificaIsDispositivook needs CercaDevice to have run on this
        /// instance first.
        /// </summary>
        protected Queue<string> MsgLetti;

        /// <summary>
        /// Controllo se per più di 10 secondi è bloccata lettura comunicazione per abortire job
        /// </summary>
        /// <returns></returns>
        public bool IsHangup()
        {
            // Reports a hang only while a Read is pending: a read started 11 s ago gives true, one
            // started 9 s ago gives false, and with ReadTimeout_ms at 30000 this fires well before
            // the read timeout.
            if (IsWaitingForRead)
            {
                if ( (DateTime.Now - DTCheckHangup).TotalSeconds > 10  )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Aborts whatever job TJob is running, not only a read, and pauses 100 ms to let it
        /// unwind.
        /// </summary>
        public void AbortReadJob()
        {
            if (TJob != null && TJob.IsAlive)
            {
                try
                {
                    TJob.Abort();
                }
                catch { }
                TJob = null;
                Thread.Sleep(100);
            }
        }

        #region Gestione thread
        /// <summary>
        /// Thread di ricerca dispositivi
        /// </summary>
        protected void RicercaDispositivi_Thread()
        {
            // Flags are set at the start of the thread, so RicercaInCorso turns true only once the
            // thread runs, not when RicercaDispositivi returns.
            ErroreRicerca = false;
            RicercaInCorso = true;

            try
            {
                if (IsEmulatore)
                {
                    RicercaInCorso = false;
                    return;
                }
                
                {
                    // The old device is dropped first, so if no name matches, DispositivoBT stays
                    // null, and Connetti_Thread then fails when the port is "AUTO".
                    if (DispositivoBT != null)
                    {
                        DispositivoBT = null;
                    }

                    // A new list replaces the old one, so a reference taken earlier keeps the
                    // previous contents.
                    NumDispositiviBTPaired = 0;
                    ListaDispositibiBTPaired = new List<string>();
                    
                    Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothRadio radio = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothRadio();                    
                

                    if (radio != null && radio.PairedDevices != null)
                    {
                        

                        // Every paired device is counted and listed; if several match the name,
                        // the last one wins.
                        foreach (BluetoothDevice dev in radio.PairedDevices)
                        {
                            NumDispositiviBTPaired++;
                            ListaDispositibiBTPaired.Add(dev.Name);

                            // The comparison ignores case using the current culture.
                            if (dev.Name.Equals(NomeDispositivo, StringComparison.CurrentCultureIgnoreCase))
                            {
                                DispositivoBT = dev;
                                DispositivoTrovato = true;
                            }
                        }

                    }

                }

                // The registry COM port scan also runs on each search and refreshes
                // PortaCOM.listaPorteCom; an exception there sets ErroreRicerca.
                TrovaPortaCOMPedana();
            }
            catch (Exception e)
            {
                ErroreRicerca = true;
                LastException = e;
                Log.writeLog("ERRORE RICERCA DISPOSITIVI: " + e.ToString());
            }

            // Reached on both the success and the error path, so callers polling InCorso always
            // see the search end.
            RicercaInCorso = false;
        }

        /// <summary>
        /// Thread di connessione pedana
        /// Se è stato trovato il dispositivo, lo connette, altrimenti usa COM
        /// </summary>
        protected void Connetti_Thread()
        {
            // With Istanze.AlwaysOpenCom and a link already open, it returns without touching any
            // flags, keeping the existing port or stream.
            if (Istanze.AlwaysOpenCom && DispositivoConnesso)
            {
                return;
            }            

            ErroreConnessione = false;
            ConnessioneInCorso = true;

            // Before opening, Disconnetti_Thread is called; under Istanze.AlwaysOpenCom it closes
            // nothing unless ForzaDisconnessione is set, and when it does run it also clears the
            // search and read error flags.
            try
            {
                if (IsEmulatore)
                {
                    DispositivoConnesso = true;
                    ConnessioneInCorso = false;
                    return;
                }
                               
                //per sicurezza, prima provo a disconnetter eventuali connessioni
                Disconnetti_Thread();

                // "AUTO" allows only the Bluetooth stream, so without a matched device there is
                // nothing to connect to.
                if ((PortaCOM.PortaCom == "AUTO") && (DispositivoBT == null))
                {
                    ConnessioneInCorso = false;
                    ErroreConnessione = true;
                    return;
                }

                // The port name is taken from PortaCOM.PortaCom only while it is blank-like or
                // "COM1" (the SerialPort default). After it is set to, say, "COM5", later changes
                // to PortaCOM.PortaCom are not picked up here. If PortaCom is "AUTO", the port
                // name becomes "AUTO" and the stream-only rules below apply.
                if (portaComPedana.PortName.Length < 3 || portaComPedana.PortName == "COM1")
                {
                    if (portaComPedana.PortName != "AUTO")
                    {
                        portaComPedana.PortName = PortaCOM.PortaCom;
                        portaComPedana.BaudRate = 9600;
                        portaComPedana.DataBits = 8;
                        portaComPedana.Parity = System.IO.Ports.Parity.None;
                        portaComPedana.StopBits = System.IO.Ports.StopBits.One;
                        portaComPedana.ReadTimeout = ReadTimeout_ms;
                    }
                }

                // conta_retry rises only in the catch, so each pass is a fresh try at opening.
                int conta_retry = 0;
                while (conta_retry <= OpenComRetry)
                {
                    try
                    {
                        bool connesso = false;
                        if (DispositivoBT != null)
                        {
                            // The stream is tried when Istanze.UseNetworkStreamBT is set or the
                            // port is "AUTO"; otherwise a matched device still connects through
                            // the serial port below.
                            if ((Istanze.UseNetworkStreamBT == true) || (portaComPedana.PortName == "AUTO"))
                            {
                                try
                                {
                                    // Opens an RFCOMM link to the device's serial port service and
                                    // returns it as a NetworkStream.
                                    StreamBT = DispositivoBT.Connect(StandardServices.SerialPortServiceGuid);
                                    StreamBT.ReadTimeout = ReadTimeout_ms;
                                    isSerialPort = false;
                                    connesso = true;
                                }
                                catch (Exception eCONNECT_1)
                                {
                                    Log.writeLog("ERRORE CONNECT [1]: " + eCONNECT_1.ToString());

                                    //se NetworkStreamBT non funziona, passo a SerialPort
                                    if (portaComPedana.PortName != "AUTO")
                                    {
                                        // Stream failure falls back to the serial port; under
                                        // "AUTO" the method gives up at once, without using the
                                        // remaining retries.
                                        portaComPedana.Open();
                                        isSerialPort = true;                                        
                                    }
                                    else
                                    {
                                        ConnessioneInCorso = false;
                                        ErroreConnessione = true;
                                        return;
                                    }

                                    // Marks the link as open so the serial block below doesn't
                                    // open the port a second time.
                                    connesso = true;
                                }
                            }
                        }

                        //Alternativa comunicazione bluetooth
                        if (!connesso)
                        {
                            // Reached when no device was matched, when the stream wasn't wanted,
                            // or after a fallback.
                            if (portaComPedana.PortName != "AUTO")
                            {
                                portaComPedana.Open();
                                isSerialPort = true;
                            }
                            else
                            {
                                ConnessioneInCorso = false;
                                ErroreConnessione = true;
                                return;
                            }
                        }

                        // Leaves the retry loop after the first attempt that opens something.
                        break;
                    }
                    catch (Exception eCONNECT_2)
                    {
                        // Example with OpenComRetry 3: failures at conta_retry 0, 1 and 2 each
                        // wait DelayAfterOpen_ms and retry; the fourth failure makes the count 4,
                        // which exceeds 3, so the exception is rethrown to the outer catch.
                        Log.writeLog("ERRORE CONNECT [2]: " + eCONNECT_2.ToString());
                        conta_retry += 1;
                        if (conta_retry > OpenComRetry)
                        {
                            throw eCONNECT_2;
                        }
                        else
                        {
                            if (DelayAfterOpen_ms > 0)
                            {
                                Thread.Sleep(DelayAfterOpen_ms);
                            }
                        }
                    }

                }

                // Gives the device time after the link opens, before any read starts.
                if (DelayAfterOpen_ms > 0)
                {
                    Thread.Sleep(DelayAfterOpen_ms);
                }


                // Set only after an open succeeded; exceptions skip it and land in the outer
                // catch.
                DispositivoConnesso = true;

                if (DispositivoBT != null)
                {
                    try
                    {
                        if (DispositivoBT.Address != null)
                        {
                            // Joins each element of the device address with ToString and colons;
                            // for a byte array {0, 17, 34} this gives "0:17:34".
                            string BTA = "";
                            for (int i = 0; i < DispositivoBT.Address.Length; i++)
                            {
                                if (i == 0)
                                {
                                    BTA = DispositivoBT.Address[0].ToString();
                                }
                                else
                                {
                                    BTA = BTA + ":" + DispositivoBT.Address[i].ToString();
                                }
                            }

                            // Failures writing the registry value are ignored, so the connection
                            // still counts as made.
                            ValbeFen.Data.Genuine.InserimentoChiaveRegistro("ValbeFen", "addr", BTA);
                        }
                    }
                    catch { }
                }
            }
            catch (Exception e)
            {
                // Any rethrown open failure ends here: the error flag is set and the exception
                // kept for callers.
                ErroreConnessione = true;
                LastException = e;
                Log.writeLog("ERRORE CONNESSIONE: " + e.ToString());                
            }

            // Cleared on this path and on every early return in the try, so ConnessioneInCorso
            // doesn't stay stuck.
            ConnessioneInCorso = false;
        }

        /// <summary>
        /// Thread di disconnessione
        /// </summary>
        protected void Disconnetti_Thread()
        {
            // Under Istanze.AlwaysOpenCom the link stays open unless ForzaDisconnessione was set;
            // that request is used up once and then reset.
            if (Istanze.AlwaysOpenCom)
            {                
                if (ForzaDisconnessione)
                {
                    ForzaDisconnessione = false;
                }
                else
                {
                    return;
                }
            }

            // Past the gate, all three error flags are reset before anything is closed.
            ErroreRicerca = false;
            ErroreConnessione = false;
            ErroreLettura = false;

            try
            {
                // The stream is closed before the port, each followed by CloseDelay_ms.
                if (StreamBT != null)
                {
                    StreamBT.Close();
                    StreamBT.Dispose();
                    StreamBT = null;
                    if (CloseDelay_ms > 0)
                    {
                        Thread.Sleep(CloseDelay_ms);
                    }
                }

                if (portaComPedana != null)
                {
                    if (portaComPedana.IsOpen)
                    {
                        portaComPedana.Close();
                    }

                    // A Dispose failure is logged but still lets the closing delay and the state
                    // reset run.
                    try
                    { portaComPedana.Dispose(); }
                    catch (Exception e)
                    {
                        Log.writeLog("ERRORE CLOSE: " + e.ToString());
                    }

                    if (CloseDelay_ms > 0)
                    {
                        Thread.Sleep(CloseDelay_ms);
                    }
                }


            }
            catch (Exception e)
            {
                LastException = e;
                Log.writeLog("ERRORE DISCONNESSIONE: " + e.ToString());
            }

            // Runs even if closing threw, so the instance always reads as not connected and not
            // reading after an effective disconnect.
            LetturaInCorso = false;
            DispositivoConnesso = false;

        }

        /// <summary>
        /// Writes each byte as a decimal number followed by a space; {3, 2, 255} becomes "3 2 255
        /// ".
        /// </summary>
        protected string ListaByteToString(List<byte> ListaByte)
        {
            StringBuilder stringa = new StringBuilder();
            foreach (byte x in ListaByte)
            {
                stringa.Append(x);
                stringa.Append(" ");
            }
            return stringa.ToString();
        }

        /// <summary>
        /// Thread di lettura 
        /// Avvia la lettura continua dei dati
        /// Scrive i dati in buffer.
        /// </summary>
        protected void LeggiStart_Thread()
        {

            // The session runs as follows: make sure the transport is open, reset the buffers,
            // then loop reading chunks into the pool and calling ComunicaPedana after each stored
            // one. It ends on a stop request, on buffer overflow or on an exception, and always
            // finishes by calling Disconnetti_Thread.
            try
            {
                ErroreLettura = false;

                // Reconnects when the chosen transport isn't open; if that fails, anyCommunication
                // below stays false and the loop is skipped.
                if (isSerialPort && !portaComPedana.IsOpen)
                {
                    Connetti_Thread();
                }

                if (!isSerialPort)
                {
                    if (StreamBT == null || !StreamBT.CanRead)
                    {
                        Connetti_Thread();
                    }
                }

                // Cleared here, so a LeggiStop issued before the thread reaches this line has no
                // effect on the session.
                InterrompiLettura = false;

                LetturaInCorso = true;
                byteLetti = 0;

                // Each session starts from empty structures, and the reader position returns to 0
                // to match the new empty lists.
                ComunicaPedana.SvuotaBufferPesata(); //svuoto strutture dati
                BUF_Index = 0;
                BufferIstantaneo = new byte[OffsetByteLettura];
                BufferPool = new List<List<byte>>();
                BufferPool.Add(new List<byte>());
                BufferPool.Add(new List<byte>());

                Random randomPedana = new Random();

                // Stays false when nothing is open, so the thread goes straight to the disconnect
                // and clears LetturaInCorso.
                bool anyCommunication = false;
                if (IsEmulatore)
                {
                    anyCommunication = true;
                }
                else if (isSerialPort)
                {
                    if (portaComPedana != null)
                    {
                        anyCommunication = portaComPedana.IsOpen;
                    }
                }
                else
                {
                    if (StreamBT != null)
                    {
                        anyCommunication = StreamBT.CanRead;
                    }
                }

                if (anyCommunication)
                {
                    bool FineLettura = false;
                    do
                    {
                        //leggi quantità
                        int letti = 0;
                        // The 10 ms pause per emulated chunk gives a chunk rate of roughly a
                        // hundred per second.
                        if (IsEmulatore)
                        {
                            Thread.Sleep(10);

                            // Builds bytes 0 and 1 as a fixed header, bytes 2 to 13 as six 2-byte
                            // weights from Pesata.SetPesoBytes, and byte 14 as a check byte.
                            // Next(900, 1100) / 1000.0 gives weights from 0.900 to 1.099; command
                            // 1 gives 14.000 to 15.099 and command 2 gives 8.000 to 9.999.
                            if (EmulatoreCmd < 10)
                            {
                                letti = 15;
                                BufferIstantaneo[0] = 3;
                                BufferIstantaneo[1] = 2;
                                byte x1 = 0, x2 = 0;
                                for (int i = 2; i <= 12; i = i + 2)
                                {

                                    if (EmulatoreCmd == 0)
                                    {
                                        Pesata.SetPesoBytes(randomPedana.Next(900, 1100) / 1000.0, out x1, out x2);
                                        BufferIstantaneo[i] = x1;
                                        BufferIstantaneo[i + 1] = x2;
                                    }
                                    else if (EmulatoreCmd == 1)
                                    {
                                        Pesata.SetPesoBytes(randomPedana.Next(14000, 15100) / 1000.0, out x1, out x2);
                                        BufferIstantaneo[i] = x1;
                                        BufferIstantaneo[i + 1] = x2;
                                    }
                                    else if (EmulatoreCmd == 2)
                                    {
                                        Pesata.SetPesoBytes(randomPedana.Next(8000, 10000) / 1000.0, out x1, out x2);
                                        BufferIstantaneo[i] = x1;
                                        BufferIstantaneo[i + 1] = x2;
                                    }
                                    else if (EmulatoreCmd == 9)
                                    {
                                        BufferIstantaneo[i] = 0;
                                        BufferIstantaneo[i + 1] = 0;
                                    }
                                }

                                // The check byte comes from Pesata.ComputeCRC over the twelve
                                // weight bytes, with 2 as its first argument.
                                BufferIstantaneo[14] = Pesata.ComputeCRC(2, BufferIstantaneo[2], BufferIstantaneo[3], BufferIstantaneo[4],
                                                                                            BufferIstantaneo[5], BufferIstantaneo[6], BufferIstantaneo[7],
                                                                                            BufferIstantaneo[8], BufferIstantaneo[9], BufferIstantaneo[10],
                                                                                            BufferIstantaneo[11], BufferIstantaneo[12], BufferIstantaneo[13]);                          
                            }


                            // A 2-byte chunk is shorter than the request, so it switches to
                            // real-time mode and is always stored.
                            if (EmulatoreCmd == 11)
                            {
                                letti = 2;
                                BufferIstantaneo[0] = 0;
                                BufferIstantaneo[1] = 0;                               
                            }

                            // 17 bytes: a header, thirteen zero bytes, then the header again at 15
                            // and 16.
                            if (EmulatoreCmd == 12)
                            {
                                letti = 17;
                                BufferIstantaneo[0] = 3;
                                BufferIstantaneo[1] = 2;

                                for (int i = 2; i <= 14; i++)
                                    BufferIstantaneo[i] = 0;

                                BufferIstantaneo[15] = 3;
                                BufferIstantaneo[16] = 2;
                            }


                            // A full 15-byte frame whose weights and check byte are all zero.
                            if (EmulatoreCmd == 13)
                            {
                                letti = 15;
                                BufferIstantaneo[0] = 3;
                                BufferIstantaneo[1] = 2;

                                for (int i = 2; i <= 14; i++)
                                    BufferIstantaneo[i] = 0;
                            }


                            // Drives the catch path: ErroreLettura is set and
                            // ComunicaPedana.LetturaInterrotta(true) is called.
                            if (EmulatoreCmd == 14)
                            {
                                throw new Exception("Eccezione Emulatore");
                            }

                            // letti stays 0, so nothing is stored, and the loop ends after this
                            // pass; EmulatoreCmd 10 likewise yields 0 bytes but keeps looping.
                            if (EmulatoreCmd == 15)
                            {
                                InterrompiLettura = true;
                            }
                        }
                        else if(isSerialPort)
                        {
                            // The stamp lets IsHangup measure how long this blocking Read has been
                            // waiting.
                            DTCheckHangup = DateTime.Now;
                            IsWaitingForRead = true;
                            // Returns between 1 and OffsetByteLettura bytes; a timeout after
                            // ReadTimeout_ms surfaces as an exception and ends the session through
                            // the catch.
                            letti = portaComPedana.Read(BufferIstantaneo, 0, OffsetByteLettura);
                        }
                        else
                        {
                            DTCheckHangup = DateTime.Now;
                            IsWaitingForRead = true;
                            letti = StreamBT.Read(BufferIstantaneo, 0, OffsetByteLettura);
                        }

                        // Cleared before processing so IsHangup doesn't count time spent outside
                        // Read.
                        IsWaitingForRead = false;
                        // Example: list 0 holds 15,100 bytes while both indices are 0, so the
                        // writer moves to a fresh list 1 and the reader finishes list 0 before
                        // Reader_NextByte follows. If the reader is still on the other list, no
                        // swap happens and the write list keeps growing toward BufferMaxSize.
                        List<byte> ListaBuffer = BufferPool[BufferWriteIndex];
                        if (ListaBuffer.Count > BufferMinSize && BufferWriteIndex == BufferReadIndex)
                        {
                            int swap_con = BufferWriteIndex;
                            if (swap_con == 0)
                            {
                                swap_con = 1;
                            }
                            else
                            {
                                swap_con = 0;
                            }

                            BufferPool[swap_con] = new List<byte>();
                            ListaBuffer = BufferPool[swap_con];
                            BufferWriteIndex = swap_con;
                        }

                        // Only a chunk that fills the whole request can be dropped; a shorter one
                        // always turns on real-time mode.
                        if (letti == OffsetByteLettura)                        
                        {
                            if (RichiediLetturaDatiTempoReale && !LetturaDatiTempoReale)
                            {
                                if (InterrompiLettura)
                                {
                                    FineLettura = true;
                                }
                                // continue in a do-while jumps to the while test, so a dropped
                                // chunk skips the byte counts, AnalizzaPesata and the checks
                                // below; that is why a stop request is handled here.
                                continue;
                            }
                            else
                            {
                                    for (int i = 0; i < letti; i++)
                                    {
                                        ListaBuffer.Add(BufferIstantaneo[i]);
                                    }
                            }                            
                        }
                        else
                        {
                        // From here on the session stays in real-time mode, so later full-size
                        // chunks are kept as well.
                        LetturaDatiTempoReale = true;
                            for (int i = 0; i < letti; i++)
                            {
                                ListaBuffer.Add(BufferIstantaneo[i]);
                            }
                    }

                        // Counts only stored bytes, including zero-length reads that reach this
                        // point.
                        byteLetti += letti;
                        byteLettiTotali += letti;

                    // Called with this instance after every chunk that wasn't dropped, including
                    // empty ones.
                    ComunicaPedana.AnalizzaPesata(this);

                        // A stop request and an overflow both report LetturaInterrotta(false);
                        // only the exception path passes true.
                        if (InterrompiLettura)
                    {
                            FineLettura = true;
                        ComunicaPedana.LetturaInterrotta(false);                       
                    }                

                    // Example: with BufferMaxSize 7,680,000, the chunk that takes the write list
                    // past that count ends the session after being analysed.
                    if (ListaBuffer.Count > BufferMaxSize)
                        {
                            FineLettura = true;
                        ComunicaPedana.LetturaInterrotta(false);
                    }

                    } while (!FineLettura);

                }
            }
            catch (Exception ex)
            {
                // Clearing the wait flag keeps IsHangup from reporting a hang after Read threw.
                IsWaitingForRead = false;
                ErroreLettura = true;
                LastException = ex;
                Log.writeLog(string.Concat("ERRORE LETTURA COM: ", ex.ToString()));
                ComunicaPedana.LetturaInterrotta(true);
            }
            // Runs after normal and failed ends alike; under AlwaysOpenCom the link stays open,
            // and LetturaInCorso is cleared only afterwards.
            Disconnetti_Thread();
            LetturaInCorso = false;
        }
       

        #endregion

        /// <summary>
        /// Returns the next byte from the reader's list. When that list is used up, the reader
        /// either stops with an exception (the writer is still on the same list) or moves to the
        /// writer's list and starts at index 0. Example: the reader is at the end of list 0 and the
        /// writer is on list 1 holding 40 bytes, so BUF_Index becomes 0, the read index becomes 1
        /// and byte 0 of list 1 is returned.
        /// </summary>
        public byte Reader_NextByte()
        {
            List<byte> ListaBuffer = BufferPool[BufferReadIndex];
            if (BUF_Index < ListaBuffer.Count)
            {
                return ListaBuffer[BUF_Index++];
            }
                       
            // No newer list exists, so there is nothing left to read; callers are expected to
            // check Reader_ByteAvailable first.
            if (BufferReadIndex == BufferWriteIndex)
            {
                throw new Exception("ATTENZIONE: BUFFER DI LETTURA NON DISPONIBILE");
            }

            // The old list is left behind; the writer rebuilds that slot with a new list the next
            // time it swaps.
            BUF_Index = 0;
            BufferReadIndex = BufferWriteIndex;

            ListaBuffer = BufferPool[BufferReadIndex];
            if (BUF_Index < ListaBuffer.Count)
            {
                
                return ListaBuffer[BUF_Index++];
            }

            throw new Exception("ATTENZIONE: BUFFER DI LETTURA VUOTO");
        }

        /// <summary>
        /// Mirrors Reader_NextByte without moving: true while the current list has unread bytes, or
        /// when the writer has moved to another list that is not empty.
        /// </summary>
        public bool Reader_ByteAvailable()
        {
            List<byte> ListaBuffer = BufferPool[BufferReadIndex];
            if (BUF_Index < ListaBuffer.Count)
            {
                return true;
            }

            if (BufferReadIndex == BufferWriteIndex)
            {
                return false;
            }

            ListaBuffer = BufferPool[BufferWriteIndex];

            return (ListaBuffer.Count > 0);
        }
        
        /// <summary>
        /// Stores the scan result in PortaCOM.listaPorteCom, where GetPortaCOMPedana has already
        /// placed it.
        /// </summary>
        public  static void TrovaPortaCOMPedana()
        {
            PortaCOM.listaPorteCom = GetPortaCOMPedana();
        }

        /// <summary>
        /// Builds descriptors for COM ports bound to the device from several registry locations.
        /// The first pass finds device keys whose name passes ControllaSeLizard and keeps the first
        /// service UUID whose name passes isDevOk. It then matches enumerated Bluetooth device keys
        /// by that key prefix and UUID suffix to read PortName. Per-user keys of other Bluetooth
        /// stacks are scanned afterwards. Errors inside any pass are swallowed, so the result may
        /// be partial or empty.
        /// </summary>
        public static List<PortaComDescriptor> GetPortaCOMPedana()
        {
            // Cleared first, so other code reading the list during the scan sees it empty.
            PortaCOM.listaPorteCom = new List<PortaComDescriptor>();
            List<PortaComDescriptor> res = new List<PortaComDescriptor>();
            bool trovata = false;
            RegistryKey oSubKey = null;


            try
            {

                List<string> lstDevMacSelected = new List<string>();
                List<string> lstServiceGuid2Selected = new List<string>();

                // BluetoothSerial la prima porta
                // FIND MAC
                RegistryKey oKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\BTHPORT\\Parameters\\Devices");
                // If the devices key is missing, oKey is null, and the exception skips the rest of
                // this first pass; the per-user scans below still run.
                string[] names = oKey.GetSubKeyNames();
                foreach (string ns in names)
                {
                    try
                    {
                        RegistryKey oSub = oKey.OpenSubKey(ns);

                        // The Name value is read as raw bytes and must pass the zero-terminated
                        // check in ControllaSeLizard.
                        if (ControllaSeLizard((byte[])oSub.GetValue("Name")))
                        {
                            //leggi le chiavi
                            string[] keyServices = oSub.GetSubKeyNames();
                            // Starts at index 1, so the first subkey of each device key is not
                            // examined.
                            for (int i = 1; i < keyServices.Length; i++)
                            {
                                try
                                {
                                    //apri la parte cache service
                                    RegistryKey cacheService = oSub. OpenSubKey(keyServices[i]);

                                    string[] cacheCache = cacheService.GetSubKeyNames();

                                    // Only the first subkey at this level, and the first UUID
                                    // below it, are looked at.
                                    cacheService = cacheService.OpenSubKey(cacheCache[0]);

                                    string[] uuid = cacheService.GetSubKeyNames();

                                    if (uuid.Length != 0)
                                    {
                                        cacheService = cacheService.OpenSubKey(uuid[0]);
                                        if (isDevOk((byte[])cacheService.GetValue("PriLangServiceName") ))
                                        {
                                            // Adds the device key name and its UUID as a pair at
                                            // the same index; the BTHENUM pass below relies on
                                            // both lists staying aligned.
                                            lstDevMacSelected. Add(cacheCache[0]);
                                            lstServiceGuid2Selected.Add(uuid[0]);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }



                // Used as a set of the last path segments of the modem enumeration entries, which
                // the BTHENUM pass requires a match against.
                Dictionary<string, string> cachebtenum = new Dictionary<string, string>();
                oKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\BTHMODEM\\Enum");
                if (oKey != null)
                {
                    names = oKey.GetSubKeyNames();            
                    // Entries are read from values named "0", "1", … up to Count; a missing Count
                    // throws, and the outer catch then skips the rest of this first pass.
                    for (int j = (int) oKey.GetValue("Count"), i = 0; i < j ; i++)
                    {
                        try
                        {
                            string stringakey = (string)oKey.GetValue(i.ToString());
                            // Keeps only the text after the last backslash, so a value like X\Y\Z
                            // contributes Z.
                            int pos = stringakey.LastIndexOf('\\');
                            stringakey = stringakey.Substring(pos+1);
                            if (!cachebtenum.ContainsKey(stringakey))
                                cachebtenum.Add (stringakey,stringakey);
                            }
                        catch (Exception)
                        {
                        }
                    }
                }
                Dictionary<string, string> cachePorta = new Dictionary<string, string>();
                for (int i = 0; i < lstDevMacSelected.Count; i++)
                {
                    try
                    {
                        string stringBT = lstDevMacSelected[i];
                        string stringBTProt = lstServiceGuid2Selected[i];
                        int lunghezzaMac = stringBT.Length;
                        oKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\BTHENUM");
                        
                        names = oKey.GetSubKeyNames();
                        for (int j = 0; j < names.Length; j++)
                        {
                            try
                            {
                                // A key shorter than the device key name makes Substring throw,
                                // and the inner catch skips it.
                                if (names[j].Substring(0, lunghezzaMac) == stringBT)
                                {
                                    //puntatore al blueetooth
                                    RegistryKey InKey = oKey.OpenSubKey(names[j]) ;
                                    string[] keyServices2 = InKey.GetSubKeyNames();
                                    for (int i2 = 0; i2 < keyServices2.Length; i2++)
                                    {
                                        try
                                        {
                                            RegistryKey InKey2 = InKey.OpenSubKey(keyServices2[i2]);
                                            // RegistryKey.ToString gives the full key path, whose
                                            // last segment must be one of the enumerated entries.
                                            string percorsoChiave = InKey2.ToString();
                                            int posc2 = percorsoChiave.LastIndexOf('\\');
                                            string nomeChiave2 = percorsoChiave.Substring(posc2+1);
                                            if (!cachebtenum.ContainsKey(nomeChiave2))
                                                continue;

                                            // The last stringBTProt.Length characters of the path
                                            // must equal the UUID; with a UUID of 8 characters and
                                            // a path of 60, characters 52 to 59 are compared.
                                            int inizioSuffisso = percorsoChiave.Length - stringBTProt.Length;

                                            if (percorsoChiave.Substring(inizioSuffisso, stringBTProt.Length) == stringBTProt.Substring(0, stringBTProt.Length))
                                            {
                                                InKey2 = InKey2.OpenSubKey("Device Parameters");
                                                string nomeporta = InKey2.GetValue("PortName").ToString();

                                                // cachePorta drops repeats, so each port name
                                                // appears only once in the result.
                                                if (!cachePorta.ContainsKey(nomeporta))
                                                {
                                                    trovata = true;
                                                    cachePorta.Add(nomeporta, nomeporta);
                                                    PortaComDescriptor pcd = new PortaComDescriptor();
                                                    pcd.Nome = nomeporta;
                                                    pcd.Sistema = "Windows";
                                                    pcd.Stato = true;
                                                    res.Add(pcd);
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Only the BTHENUM key last held in oKey is closed here.
                if (oKey != null)
                {
                    oKey.Close();
                }
            }
            catch (Exception)
            {
            }

            trovata = false;

            // Only the first subkey named one of the two accepted names is read, unless its port
            // number is 0 or less; in that case "COM0" or similar is still added and the next
            // match is read too.
            if (!trovata) 
            {
                // WidCOMM "lizard DEV B", 9
                try
                {
                    oSubKey = Registry.CurrentUser.OpenSubKey("Software\\WIDCOMM\\Connections");
                    if (oSubKey != null)
                    {
                        string[] strNames = oSubKey.GetSubKeyNames();
                        foreach (string strName in strNames)
                        {
                                if ((strName.ToLower() == "lizard spp slave") || (strName.ToLower() == "lizard dev b"))
                            {

                                if (!trovata)
                                {
                                    RegistryKey oSubKeyA = oSubKey.OpenSubKey(strName);
                                    string name = oSubKeyA.GetValue("Name").ToString();
                                    // ComPortNumber must be stored as a DWORD; any other type
                                    // makes the cast throw, which ends this scan.
                                    int comport = (int)oSubKeyA.GetValue("ComPortNumber");
                                    if (comport > 0)
                                    {
                                        trovata = true;
                                    }

                                    PortaComDescriptor pcd = new PortaComDescriptor();
                                    pcd.Nome = "COM" + comport;
                                    pcd.Sistema = "WidComm";
                                    pcd.Stato = true;
                                    res.Add(pcd);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

            }

            // Runs only if the previous key produced no positive port number, and adds every
            // matching entry rather than just the first.
            if (!trovata)
            {
                // WidCOMM "lizard", "DEV B" o "SPP Slave"
                try
                {
                    oSubKey = Registry.CurrentUser.OpenSubKey("Software\\Widcomm\\BTConfig\\AutoConnect");

                    if (oSubKey != null)
                    {
                        string[] strNames = oSubKey.GetSubKeyNames();
                        for (int i = 0; i < strNames.Length; i++)
                        {
                            RegistryKey oSubKeyA = oSubKey.OpenSubKey(strNames[i]);
                            // A missing BDName or ServiceName throws on ToString, and the catch
                            // ends this whole scan, not just this entry.
                            string strBDName = oSubKeyA.GetValue("BDName").ToString();
                            string strServiceName = oSubKeyA.GetValue("ServiceName").ToString();
                            if (strBDName.ToLower().Equals("lizard"))
                            {
                                if ((strServiceName.ToLower().Equals("dev b")) || (strServiceName.ToLower().Equals("spp slave")))
                                {

                                    trovata = true;

                                    PortaComDescriptor pcd = new PortaComDescriptor();
                                    // The subkey name is the port number: "7" and "07" both give
                                    // "COM7", and a non-numeric name throws and ends the scan.
                                    pcd.Nome = "COM" + Convert.ToInt32(strNames[i]);                                    
                                    pcd.Sistema = "WidComm";
                                    pcd.Stato = true;
                                    res.Add(pcd);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }                

            }


            //Toshiba Bluetooth Stack
            trovata = false;
            // This location is scanned whatever the earlier scans found; its names are stored as
            // byte arrays and turned into text with ConvertiHEX_String before the case-insensitive
            // comparisons.
            if (!trovata)
            {
                try
                {
                    oSubKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Toshiba\\BluetoothStack\\V1.0\\EZC\\DATA");

                    if (oSubKey != null)
                    {
                        string[] strNames = oSubKey.GetSubKeyNames();

                        for (int i = 0; i < strNames.Length; i++)
                        {
                            RegistryKey oSubKeyA = oSubKey.OpenSubKey(strNames[i]);
                            byte[] nomeDispositivoBytes = (byte[])oSubKeyA.GetValue("FRIENDLYNAME");
                            byte[] nomeServizioBytes = (byte[])oSubKeyA.GetValue("SERVICENAME");

                            if (ConvertiHEX_String(nomeDispositivoBytes).ToLower() == "lizard")
                            {
                                if ((ConvertiHEX_String(nomeServizioBytes).ToLower() == "dev b") || (ConvertiHEX_String(nomeServizioBytes).ToLower() == "spp slave"))
                                {

                                    string[] keyServices = oSubKeyA.GetSubKeyNames();
                                    // The port name is read from the first subkey of the matching
                                    // entry.
                                    oSubKeyA = oSubKeyA.OpenSubKey(keyServices[0]);

                                    byte[] nomePortaBytes = (byte[])oSubKeyA.GetValue("PORTNAME");

                                    trovata = true;

                                    PortaComDescriptor pcd = new PortaComDescriptor();
                                    pcd.Nome = ConvertiHEX_String(nomePortaBytes);
                                    pcd.Sistema = "Toshiba";
                                    pcd.Stato = true;
                                    res.Add(pcd);

                                }
                            }
                        }
                    }
                }

                catch (Exception)
                {
                }

            }


            // Only the per-user key opened last is closed.
            if (oSubKey != null)
            {
                oSubKey.Close();
            }

            // The same list is stored and returned, so changes the caller makes to it show up in
            // PortaCOM.listaPorteCom.
            PortaCOM.listaPorteCom = res;
            
            return res;
        }

        /// <summary>
        /// Returns the data of each value under the serial device map, which are the port names; a
        /// missing key or an error returns what was gathered so far, possibly an empty list.
        /// PortaCOM isn't touched.
        /// </summary>
        public static List<string> TrovaPortaCOMSeriale()
        {
            List<string> res = new List<string>();
            RegistryKey hkSmc = null;
            try
            {
                hkSmc = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
                string[] hkSmcValues = hkSmc.GetValueNames();
                for (int i = 0; i < hkSmcValues.Length; i++)
                {
                    res.Add(hkSmc.GetValue(hkSmcValues[i]).ToString());
                }
                return res;
            }
            catch (Exception)
            {
                return res;
            }

        }

        /// <summary>
        /// Returns true when the array has at least five bytes and they begin with one of two fixed
        /// byte sequences; null or shorter arrays give false.
        /// </summary>
        private static bool isDevOk(byte[] nserv)
        {
            if (nserv != null)
            {
                // Dev B
                if (nserv.Length > 4)
                {
                    if ((nserv[0] == 68) && (nserv[1] == 101) && (nserv[2] == 118 ) &&  (nserv[3] == 32)  &&  (nserv[4] == 66))
                        {
                            return true;
                        }
                }

                // SPP Slave
                if (nserv.Length > 4)
                {
                    if ((nserv[0] == 83) && (nserv[1] == 80) && (nserv[2] == 80) && (nserv[3] == 32) && (nserv[4] == 115))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// True only when bytes 0 to 5 match the letters l, i, z, a, r and d in any mix of case and
        /// byte 6 is zero, so at least 7 bytes are needed. Example: "LiZaRd" followed by a zero
        /// byte passes, while "lizards" fails at byte 6; bytes after the zero are ignored.
        /// </summary>
        private static bool ControllaSeLizard(byte[] arrnome)
        {
            if (arrnome == null)
            {
                return false;
            }

            if (arrnome.Length < 7)
            {
                return false;
            }

            if ((arrnome[0] == 'l') || (arrnome[0] == 'L'))
            {
                if ((arrnome[1] == 'i') || (arrnome[1] == 'I'))
                {
                    if ((arrnome[2] == 'z') || (arrnome[2] == 'Z'))
                    {
                        if ((arrnome[3] == 'a') || (arrnome[3] == 'A'))
                        {
                            if ((arrnome[4] == 'r') || (arrnome[4] == 'R'))
                            {
                                if ((arrnome[5] == 'd') || (arrnome[5] == 'D'))
                                {
                                    if (arrnome[6] == 0)
                                    { 
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;

        }



        /// <summary>
        /// Each byte becomes the character with that code (0 to 255), and zero bytes are skipped
        /// instead of ending the text: {65, 0, 66} gives "AB", and null gives an empty string.
        /// </summary>
        private static string ConvertiHEX_String(byte[] arrnome)
        {
            String testo = string.Empty;

            if (arrnome != null)
            {
                for (int j = 0; j < arrnome.Length; j++)
                {
                    int codice = Convert.ToInt32(arrnome[j].ToString());

                    String carattere = Char.ConvertFromUtf32(codice);
                    if (codice > 0)
                        testo = testo + carattere;
                }
            }

            return testo;
        }

        /// <summary>
        /// Restituisce il numero di COM abbinate fra quelle trovate all'installazione con quella attiva
        /// </summary>
        /// <returns></returns>
        public static int GetNumComAttive()
        {
            // Counts the entries whose Stato is true; the registry scan creates every entry with
            // Stato true.
            int ncom = 0;
            foreach(PortaComDescriptor pcd in PortaCOM.listaPorteCom)
            {
                if (pcd.Stato == true)
                    ncom++;
            }

            return ncom;
        }

        /// <summary>
        /// Sets Stato to false on every entry except the one at index, whose state is left as it
        /// was. With three entries and index 1, entries 0 and 2 are turned off; an index outside
        /// the list turns them all off.
        /// </summary>
        public static void ImpostaComAttiva(int index)
        {
            for (int i = 0; i < PortaCOM.listaPorteCom.Count; i++)
            {
                if (index != i)
                {
                    PortaCOM.listaPorteCom[i].Stato = false;
                }
            }
        }

        /// <summary>
        /// Writes to the ini file only when exactly one entry is active. Example: after
        /// ImpostaComAttiva(1) on three fresh entries, only entry 1 remains active, so its name is
        /// written and becomes PortaCOM.PortaCom.
        /// </summary>
        public static void ScriviComSuIni()
        {
            if (GetNumComAttive() != 1)
                return;
            foreach (PortaComDescriptor pcd in PortaCOM.listaPorteCom)
            {
                if (pcd.Stato == true)
                {
                    Log.RiscriviValoresuIni("COM", pcd.Nome);
                    PortaCOM.PortaCom = pcd.Nome;
                }
            }
        }
        

        public static void ScriviComSuIni(string COM)
        {
            // An empty string leaves both the ini file and PortaCOM.PortaCom as they were.
            if (COM.Length<1)
                return;

            Log.RiscriviValoresuIni("COM", COM);
                    PortaCOM.PortaCom = COM;
        }
        #region Nuovo Radio
        /// <summary>
        /// Static, so it is shared by every instance; set by CercaDevice or VerificaIsDispositivook
        /// and used by pairing, removal and ConnettiDispositivo.
        /// </summary>
        private static BluetoothDeviceInfo DeviceSelected = null;
        public static int StatoDispositivo = 0;// 0 = ND, 1 = pedana autenticata, 2 = pedana non autenticata
        /// <summary>
        /// Metodo richiamato dall'autodiagnosi in cima
        /// </summary>
        public void CercaDevice()
        {
            // A radio that is present is disconnected and the wrapper replaced, so each search
            // starts from a fresh RadioBT.
            if (rbt != null && rbt.IsRadioPresent())
            {
                rbt.Disconnect();
                rbt = new RadioBT();
            }
            bool DeviceTrovato = false;



            // Both statuses start at ND so the self-diagnosis never shows the result of an earlier
            // run.
            Istanze.isAutodiagnosiHardwareBTFound = StatoPerAutodiagnosi.ND;
            Istanze.isAutodiagnosiPedanaFound = StatoPerAutodiagnosi.ND;

            MsgLetti = new Queue<string>();
            if (rbt.IsRadioPresent())
            {
                Istanze.isAutodiagnosiHardwareBTFound = StatoPerAutodiagnosi.OK;
                Istanze.isAutodiagnosiPedanaFound = StatoPerAutodiagnosi.ND;

                // Up to three discovery rounds of DiscoverDevices(10); Istanze.DispositiviTrovati
                // keeps the count of the last round.
                for (int i = 3; i > 0; i--)
                {
                    BluetoothDeviceInfo[] bdic = rbt.DiscoverDevices(10);
                    Istanze.DispositiviTrovati = bdic.Length;
                    foreach (BluetoothDeviceInfo dev in bdic)
                    {
                        if (dev.DeviceName.ToUpper() == Istanze.NomeDispositivoBT.ToUpper())
                        {
                            MsgLetti.Enqueue("Pedana Trovata");
                            DeviceSelected = dev;
                            DeviceTrovato = true;
                            Istanze.isAutodiagnosiPedanaFound = StatoPerAutodiagnosi.OK;
                            // Setting i to 0 ends the outer loop once this round's foreach
                            // finishes; the remaining devices are still checked, and a later match
                            // replaces DeviceSelected.
                            i = 0;
                        }
                    }
                }
            }
            else
            {
                Istanze.isAutodiagnosiHardwareBTFound = StatoPerAutodiagnosi.KO;
            }

            // No match in any round, or no radio, reports the device as KO.
            if (!DeviceTrovato)
            {
                Istanze.isAutodiagnosiPedanaFound = StatoPerAutodiagnosi.KO;
            }
        }
        /// <summary>
        /// Metodo richiamato dall'autodiagnosi dopo il test precedente
        /// </summary>
        public void EffettuaPairing()
        {   
            // Without a device found by CercaDevice or VerificaIsDispositivook, pairing is
            // reported as KO at once.
            if (DeviceSelected == null)
            {
                Istanze.isAutodiagnosiPairingComplete = StatoPerAutodiagnosi.KO;
                return;
            }
            // An unauthenticated device is paired with one fixed PIN and then, if that fails, with
            // a second one; success with the second sets Istanze.isPedanaVecchia, success with the
            // first clears it.
            if (!DeviceSelected.Authenticated)
            {
                Istanze.isAutodiagnosiPairingComplete = StatoPerAutodiagnosi.ND;
                //Test autenticazione pedana           
                bool Paithato = BluetoothSecurity.PairRequest(DeviceSelected.DeviceAddress, "lizard");
                if (!Paithato)
                {
                    Paithato = BluetoothSecurity.PairRequest(DeviceSelected.DeviceAddress, "ZenviNor");
                    if (Paithato)
                    {
                        Istanze.isPedanaVecchia = true;
                    }
                }
                else
                {
                    Istanze.isPedanaVecchia = false;
                }
                if (Paithato)
                {
                    // After pairing, the device info is refreshed and its serial port service is
                    // enabled so a COM link can be made.
                    DeviceSelected.Refresh();
                    DeviceSelected.SetServiceState(InTheHand.Net.Bluetooth.BluetoothService.SerialPort, true);
                    MsgLetti.Enqueue("Pairing effettuato");
                    Istanze.isAutodiagnosiPairingComplete = StatoPerAutodiagnosi.OK;
                }
                else
                {
                    MsgLetti.Enqueue("Errore Pairing");
                    Istanze.isAutodiagnosiPairingComplete = StatoPerAutodiagnosi.KO;
                }

            }
            else
            {
                // A device that is already authenticated is removed from the paired list and
                // reported as PESSIMO.
                RimuoviDispositivo();
                Istanze.isAutodiagnosiPairingComplete = StatoPerAutodiagnosi.PESSIMO;
            }
        }
        /// <summary>
        /// Metodo richiamato dall'autodiagnosi al termine di tutti i test
        /// </summary>
        public void RimuoviDispositivo()
        {
            // Does nothing when no device was selected.
            if (DeviceSelected != null)
            {
                BluetoothSecurity.RemoveDevice(DeviceSelected.DeviceAddress);
            }

        }
        /// <summary>
        /// Verifica se la pedana è presente e autenticata
        /// </summary>
        public void VerificaIsDispositivook()
        {
            // Reset to 0 (not found) first; if discovery finds no match, a DeviceSelected kept
            // from an earlier call is still used for the check below.
            StatoDispositivo = 0;
            if (rbt.IsRadioPresent())
            {
                BluetoothDeviceInfo[] bdic = rbt.DiscoverDevices(10);
                foreach (BluetoothDeviceInfo dev in bdic)
                {
                    if (dev.DeviceName.ToUpper() == Istanze.NomeDispositivoBT.ToUpper())
                    {
                        MsgLetti.Enqueue("Pedana Trovata");
                        DeviceSelected=dev;
                    }
                }
            }
            if (DeviceSelected == null)
            {
                return;
            }
            // Pedana with authentication
            if (DeviceSelected.Authenticated)
            {
                StatoDispositivo = 1;

            }
            // Pedana trovata ma senza autenticazione
            else
            {
                StatoDispositivo = 2;
            }
        }
        /// <summary>
        /// Cerca la pedana, effettua il pairing e si connette
        /// </summary>
        public void ConnettiDispositivo()
        {
            // Runs discovery and then pairing; the link is attempted whenever DeviceSelected is
            // set, even if pairing reported KO.
            CercaDevice();
            EffettuaPairing();
            if (DeviceSelected == null)
            {
                return;
            }
            BluetoothClient client = new BluetoothClient();
            var endPoint = new BluetoothEndPoint(DeviceSelected.DeviceAddress, InTheHand.Net.Bluetooth.BluetoothService.SerialPort);
            // Connects to the device's serial port service; a failure throws to the caller, since
            // nothing here catches it.
            client.Connect(endPoint);
        }
        #endregion
    }
}
