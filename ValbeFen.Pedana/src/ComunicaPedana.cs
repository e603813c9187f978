using System;
using System.Collections.Generic;
using System.IO.Ports;
using ValbeFen.Entita;

namespace ValbeFen.Pedana
{
    #region Nuovo Modulo Comunicazione con la Pedana
    public static class ComunicaPedana
    {
        private static bool _DisegnaBaricentri = false;
        public static bool DisegnaBaricentri
        {
            get
            {
                return _DisegnaBaricentri;
            }
            set
            {
                _DisegnaBaricentri = value;
            }
        }

        // Dati Tara rilevati in inizializzazione pedana
        public static Pesata Tara = null;
        // Ultima pesata decodificata
        public static Pesata PesataDirect;

        // Contatori di dati letti/acquisiti
        public static int DatiTot = 0;
        public static int DatiLetti = 0;
        public static int DatiSaltati = 0;
        public static int DatiSaltatiFreq = 0;
        public static int DatiErrati = 0;
        public static int DatiErratiCom = 0;
        public static int DatiTerminatoriTrovati = 0;

        // Contenitore della pesata
        private static List<Pesata> ListaPesate = new List<Pesata>();

        // Connessione BT in uso
        private static ComunicaBT BT = null;

        // Flag di inizializzazione
        private static bool _InizializzazioneInCorso = false;
        // Flag true se la pedana e' stata identificata e tarata
        private static bool _IsPedanaInizializzata = false;

        // Dati elabarati per i parametri di lettura del dispositivo
        public static int LeggiDurata_Default = 51200;
        public static int LeggiDati_Numero = 0;
        private const byte _bstart_v0 = 2;
        private const byte _bend_v0 = 3;
        private const byte _bstart_v1 = 255;
        private const byte _bend_v1 = 254;
        private static int LeggiHertz_Pedana = 64;
        private static int LeggiHertz_Default = 60;
        private static int LeggiHertz = 60;
        private static int LeggiHertz_SaltaOgni = 0;
        private static int LeggiHertz_SaltaOgni_index = 0;
        private static int LeggiHertz_LeggiOgni = 1;
        private static int LeggiHertz_LeggiOgni_index = 0;
        // Flag di Lettura
        public static bool LetturaAvviata = false;
        public static bool LetturaTerminata = false;
        public static bool LetturaTerminataConErrori = false;
        private static bool LetturaInfinita = false;
        private static bool PedanaLetturaGrezza = false;
        private static bool PedanaInizializing = false;
        // L'esame e' stato eseguito e i dati deivono essere salvati in memoria
        // Ma solo dopo l'inizializzazione
        public static bool AcquisizioneDatiEsame = false;
        private static bool _BloccoAcquisizioneDati = false;
        private static DateTime AcquisizioneDatiEsame_Start = new DateTime();

        public static bool InizializzazioneInCorso
        {
            get
            {
                return _InizializzazioneInCorso;
            }
        }
        // Gestione del flag di pedana inizializzata
        public static bool IsPedanaInizializzata
        {
            get
            {
                return _IsPedanaInizializzata;
            }
            set
            {
                _IsPedanaInizializzata = value;
            }
        }

        /// <summary>
        /// Crea una connessione BT e la assegna a una variabile di stato
        /// </summary>
        /// <returns>Connessione Bluetooth</returns>
        public static ComunicaBT CreaConnessioneBT()
        {
            // The BT connection is kept in static state; InizializzaPedana dereferences it, so it
            // must be created first.
            BT = new ComunicaBT(100);
            return BT;
        }

        /// <summary>
        /// Blanca la connessione mediante una funzione che non restituisce risultati
        /// </summary>
        public static void InizializzaPedana()
        {
            // Blocca se in errore la connessione
            if (BT.Errore)
                return;
            // Blocca se in corso lettura
            if(BT.InCorso)
                return;

            // Reset Dati Tara
            Tara = null;

            // Flag Inizializzazione
            _InizializzazioneInCorso = true;
        }
        public static void FineInizializzaPedana()
        {
            _InizializzazioneInCorso = false;
        }

        /// <summary>
        /// Aggiunge la pesata all'elenco, stabilendone e l'indice e il timenow
        /// </summary>
        /// <param name="p">Pesata da aggiungere</param>
        public static void AggiungiPesata(Pesata p)
        {
            lock (oListaLock)
            {
                ListaPesate.Add(p);
                // NPesata is the 1-based position, assigned under the lock so that concurrent adds
                // get distinct numbers.
                p.NPesata = ListaPesate.Count;
            }
            // Listeners are notified outside the lock, so they can call GetListaPesate without
            // deadlocking.
            GestionePedana.OnPesataAggiunta(p);
        }

        /// <summary>
        /// Svuota l'insieme di pesate in memoria
        /// </summary>
        public static void SvuotaPesate()
        {
            lock (oListaLock)
            {
                ListaPesate = new List<Pesata>();
                PES_Indice = 0;
            }
        }

        /// <summary>
        /// Restituisce l'intero stream delle pesate
        /// </summary>
        /// <returns>Insieme delle pesate</returns>
        public static List<Pesata> GetListaPesate()
        {
            // Returns a copy so callers can enumerate while frames are being added.
            List<Pesata> L = new List<Pesata>();
            lock (oListaLock)
            {
                foreach (Pesata p in ListaPesate)
                {
                    L.Add(p);
                }
            }
            return L;
        }

        /// <summary>
        /// Numero di bytes letti dall'inizio del precedente stato. Azzerato alla 
        /// chiusura del precedente stato
        /// </summary>
        public static int byteLetti
        {
            get
            {
                if (BT == null)
                    return 0;
                return BT.byteLetti;
            }
        }

        /// <summary>
        /// Numero di bytes letti dalla connessione aperta
        /// </summary>
        public static long byteLettiTotali
        {
            get
            {
                if (BT == null)
                    return 0;
                return BT.byteLettiTotali;
            }
        }

        /// <summary>
        /// Effetua il setup del salta ogni analizzando l'hertz settato diversi da 64
        /// Del tipo: passi 64 e 50, 64-50=14, 64/14=4
        /// </summary>
        private static void SetupSaltaOgni()
        {
            // Skipping is needed only when the device rate exceeds the target. Example: 64 and 50
            // give 64/14=4. Equal rates would divide by zero, so they take the else branch.
            if (LeggiHertz_Pedana > LeggiHertz_Default)
            {
                LeggiHertz_SaltaOgni = LeggiHertz_Pedana / (LeggiHertz_Pedana - LeggiHertz_Default);
                LeggiHertz_SaltaOgni_index = 0;
            }
            else
            {
                LeggiHertz_SaltaOgni = 0;
                LeggiHertz_SaltaOgni_index = 0;
            }
        }

        /// <summary>
        /// Effettua il reset del blocco di lettura Pedana.
        /// Prepara lo strumento alla lettura di default     
        /// </summary>
        public static void ResetLettura()
        {
            // Reset del flag di lettura in corso
            LetturaAvviata = false;
            LetturaTerminata = false;
            LetturaTerminataConErrori = false;
            // Imposta i parametri di LeggiPedana
            LeggiHertz = 10;
            LeggiHertz_LeggiOgni = LeggiHertz_Default / 10;
            LeggiHertz_LeggiOgni_index = 0;
            SetupSaltaOgni();
            LeggiDati_Numero = 512;
            LetturaInfinita = false;
            // Reset dei contatori di dati Pedana
            DatiTot = 0;
            DatiLetti = 0;
            DatiSaltati = 0;
            DatiSaltatiFreq = 0;
            DatiErrati = 0;
            DatiErratiCom = 0;
            DatiTerminatoriTrovati = 0;
            PES_Indice = 0;
            // Replacing the list outside oListaLock means a reader holding the old list keeps
            // seeing the old frames.
            ListaPesate = new List<Pesata>();
        }

        /// <summary>
        /// Attiva la lettura della pedana per un numero specificato di Hertz e numero di letture
        /// </summary>
        /// <param name="Hz">Hertz</param>
        /// <param name="NumeroLetturePreviste">Numero letture previste</param>
        public static void StartLettura(int Hz, int NumeroLetturePreviste, bool letturaInfinita)
        {
            // Reset del flag di lettura in corso
            LetturaAvviata = false;
            LetturaTerminata = false;
            LetturaTerminataConErrori = false;
            // Imposta i parametri di LeggiPedana
            LeggiHertz = Hz;
            // Integer division: Hz above 60 gives 0 and Hz 0 throws; a LeggiOgni of 0 or 1 keeps
            // every frame. Example: 20 Hz gives 3.
            LeggiHertz_LeggiOgni = LeggiHertz_Default / LeggiHertz;
            LeggiHertz_LeggiOgni_index = 0;
            SetupSaltaOgni();
            LeggiDati_Numero = NumeroLetturePreviste;
            LetturaInfinita = letturaInfinita;
            // Reset dei contatori di dati Pedana
            DatiTot = 0;
            DatiLetti = 0;
            DatiSaltati = 0;
            DatiSaltatiFreq = 0;
            DatiErrati = 0;
            DatiErratiCom = 0;
            DatiTerminatoriTrovati = 0;
            PES_Indice = 0;
            ListaPesate = new List<Pesata>();
            LetturaAvviata = true;
        }
        public static void StartLettura()
        {
            // 51200 ms at 60 Hz gives 51200*60/1000 = 3072 readings.
            StartLettura(LeggiHertz_Default, (LeggiDurata_Default * LeggiHertz_Default / 1000), false);
        }
        public static void StartLettura(bool letturaInfinita)
        {
            StartLettura(LeggiHertz_Default, (LeggiDurata_Default * LeggiHertz_Default / 1000), letturaInfinita);
        }
        /// <summary>
        /// Attiva la lettura della pedana per le caratteristiche settate nell'esame
        /// </summary>
        /// <param name="es">Esame</param>
        public static void StartLettura(Esame es)
        {
            // Readings expected = duration in ms times Hz / 1000, truncated. Example: 30000 ms at
            // 50 Hz gives 1500.
            StartLettura(Convert.ToInt32(es.Hz), es.DurataEsame_ms * Convert.ToInt32(es.Hz) / 1000, false);
        }
        public static void StartLettura(Esame es, bool letturaInfinita)
        {
            StartLettura(Convert.ToInt32(es.Hz), es.DurataEsame_ms * Convert.ToInt32(es.Hz) / 1000, letturaInfinita);
        }


        public static void AvviaInizializzazione()
        {
            PedanaInizializing = true;
        }

        public static void FermaInizializzazione()
        {
            PedanaInizializing = false;
        }

        public static void AvviaLetturaGrezza()
        {
            PedanaLetturaGrezza = true;
        }
        public static void FermaLetturaGrezza()
        {
            PedanaLetturaGrezza = false;
        }

        /// <summary>
        /// Inizio Esame - Acquisizione dei dati
        /// </summary>
        public static void AcquisizioneDatiEsameStart()
        {
            AcquisizioneDatiEsame_Start = DateTime.Now;
            _BloccoAcquisizioneDati = false;
        }

        /// <summary>
        /// Blocca i dati e li continuare a salvare per backup tecnico
        /// </summary>
        public static bool BloccoAcquisizioneDati
        {
            get { return _BloccoAcquisizioneDati; }
            set { _BloccoAcquisizioneDati = value; }
        }

        // Indice di accesso alla pedana
        private static int PES_Indice = 0;

        /// <summary>
        /// Restituisce la prossima pesata in sequenza dell'insieme delle pesate
        /// </summary>
        /// <returns>Pesata o null</returns>
        public static Pesata GetNextPesata()
        {
            Pesata p = null;
            lock (oListaLock)
            {
                // PES_Indice is reset to 0 on every start, so sequential reading begins again with
                // each acquisition.
                if (PES_Indice < ListaPesate.Count)
                {
                    p = ListaPesate[PES_Indice];
                    PES_Indice++;
                }
            }
            return p;
        }

        /// <summary>
        /// Restituisce l'ultima elemento aggiunto come pesata
        /// </summary>
        /// <returns>Istanza p.c. di Pesata</returns>
        public static Pesata GetLastPesata()
        {
            lock (oListaLock)
            {
                if (ListaPesate.Count == 0)
                    return null;
                // Moves the sequential cursor to the last frame, so the next GetNextPesata call
                // returns nothing until a new frame arrives.
                PES_Indice = ListaPesate.Count - 1;
                return ListaPesate[PES_Indice];
            }
        }

        // Gestione Automa Lettura Pedana
        private static object oListaLock = new object();
        private static List<byte> BufferPesata = null;
        private static int StatoAutoma = 99;

        internal static void SvuotaBufferPesata()
        {
            // Returns the automaton to searching and forces format detection again on the next
            // frame.
            StatoAutoma = 99;
            BufferPesata = new List<byte>();
            IsPedanaFound = false;
        }

        private static bool IsPedanaFound = false;
        /// <summary>
        /// Se la pedana è stata trovata in corso di lettura
        /// </summary>
        public static bool isPedanaFound
        {
            get { return IsPedanaFound; }
        }
        private static bool IsPedanaV1 = true;
        /// <summary>
        /// Se la lettura prevede lettura pedana V1 true
        /// </summary>
        public static bool isPedanaV1
        {
            get { return IsPedanaV1; }
        }
        private static byte bstart = _bstart_v1;
        private static byte bend = _bend_v1;
        /// <summary>
        /// Switches between the v0 start/end pair and the v1 pair 255/254. Both formats run at 64
        /// Hz, so the skip setup is recomputed either way.
        /// </summary>
        private static void ChangePedanaV()
        {
            if (IsPedanaV1)
            {
                IsPedanaV1 = false;
                bstart = _bstart_v0;
                bend = _bend_v0;
                LeggiHertz_Pedana = 64;
                SetupSaltaOgni();
            }
            else
            {
                IsPedanaV1 = true;
                bstart = _bstart_v1;
                bend = _bend_v1;
                LeggiHertz_Pedana = 64;
                SetupSaltaOgni();
            }
        }
        /// <summary>
        /// Funzione di chiamata per un nuovo byte in entrata
        /// </summary>
        /// <param name="BT">Connessione Bluetooth da cui leggere i byte</param>
        internal static void AnalizzaPesata(ComunicaBT BT)
        {
            if (BT.LetturaInCorso == false)
                return;
            // Legge i dati disponibili
            while (BT.Reader_ByteAvailable())
            {
                byte b;
                b = BT.Reader_NextByte();
                // Arresta la lettura se superato il minimo previsto
                if ((LetturaInfinita == false) && ((DatiLetti + DatiErrati) >= LeggiDati_Numero))
                {
                    BT.LeggiStop(false);
                    LetturaTerminata = true;
                    return;
                }
                // Stato 99 cerca l'inizio 2
                // Stato 0 cerca il 2 successivo (inizio pedana)
                if (StatoAutoma == 99)
                {
                    BufferPesata = new List<byte>();
                    BufferPesata.Add(b);
                    StatoAutoma = 0;
                }
                // Legge 13 byte puri
                else if (StatoAutoma >= 0 && StatoAutoma <= 12)
                {
                    BufferPesata.Add(b);
                    StatoAutoma++;
                }
                // Int o End o Trascina
                else if ((StatoAutoma == 13))
                {
                    BufferPesata.Add(b);
                    // beg e ending
                    if (BufferPesata.Count >= 15)
                    {
                        int id_e = BufferPesata.Count - 2 - 13;
                        bool validated = false;
                        // sulla originale
                        if (IsPedanaFound)
                        {
                            // invio su pedana a visualizzazione singola
                            if (b == bend && BufferPesata[id_e] == bstart)
                                validated = true;
                            else
                            {
                                validated = false;
                                IsPedanaFound = false;
                            }
                        }
                        // alla ricerca della pedana
                        if (!IsPedanaFound)
                        {
                            if (b == bend && BufferPesata[id_e] == bstart)
                                validated = true;
                            else
                                validated = false;
                            if (validated == false)
                            {
                                // When the current format fails, the other start/end pair is tried
                                // on the same buffer. A pedana whose format keeps failing
                                // therefore switches between v0 and v1 every byte until one
                                // validates.
                                ChangePedanaV();
                                if (b == bend && BufferPesata[id_e] == bstart)
                                    validated = true;
                                else
                                    validated = false;
                            }
                        } // fine alla ricerca della pedana
                        // Hai trovato la lettura valida sei su pedana
                        // oppure la pedana non esiste e hai BufferPesata uguale 30 in conteggio
                        if (validated == false)
                        {
                            // Butta dietro e ricerca
                            if (BufferPesata.Count >= 30)
                            {
                                DatiErratiCom++;
                                byte[] B = new byte[15];
                                for (int i = 0; i < 15; i++)
                                    B[i] = BufferPesata[i];
                                List<byte> U = new List<byte>();
                                for (int i = 15; i < BufferPesata.Count; i++)
                                    U.Add(BufferPesata[i]);
                                BufferPesata = U;
                                if (BufferPesataLetto != null)
                                    OnBufferPesataLetto(new BufferPesataLettoEventArgs(B, 0));
                            }
                        }
                        // Hai trovato la lettura valida sei su pedana
                        else
                        {
                            // Analizza e applica
                            byte[] B = new byte[14];
                            // Copies from just after the start byte to the end byte inclusive: 13
                            // data bytes plus the terminator, which fill the 14-byte array
                            // exactly.
                            int k = id_e + 1;
                            int j = 0;
                            while (k < BufferPesata.Count)
                            {
                                B[j] = BufferPesata[k];
                                k++;
                                j++;
                            }

                            // Nessuna pesata eseguita fino ad ora
                            bool validPesata = false;
                            // Nuova richiesta
                            if ((AcquisizioneDatiEsame == false) || (_BloccoAcquisizioneDati == true))
                            {
                                AcquisizioneDatiEsame = true;
                                if (_BloccoAcquisizioneDati == true)
                                {
                                    DatiTerminatoriTrovati++;
                                    if (BufferPesataLetto != null)
                                        OnBufferPesataLetto(new BufferPesataLettoEventArgs(B, B.Length));
                                    StatoAutoma = 99;
                                    BufferPesata = new List<byte>();
                                    continue;

                                }
                            }
                            // Escludi dati grezzi
                            DatiTot++;
                            ////////////////////////////////////////////////////////
                            /// Salto delle pesate fino alla pedana di 64
                            /// 50*64/14=228 ogni 64/14=4
                            if (LeggiHertz_SaltaOgni > 0)
                            {
                                // lettura pedana a 50 Hz
                                LeggiHertz_SaltaOgni_index++;
                                if (LeggiHertz_SaltaOgni_index >= LeggiHertz_SaltaOgni)
                                {
                                    LeggiHertz_SaltaOgni_index = 0;
                                    DatiSaltatiFreq++;
                                    DatiTerminatoriTrovati++;
                                    if (BufferPesataLetto != null)
                                        OnBufferPesataLetto(new BufferPesataLettoEventArgs(B, B.Length));
                                    StatoAutoma = 99;
                                    BufferPesata = new List<byte>();
                                    continue;
                                }
                            }
                            ////////////////////////////////////////////////////////
                            /// Salto delle pesate per la frequenza di lettura richiesta
                            LeggiHertz_LeggiOgni_index++;
                            if (LeggiHertz_LeggiOgni_index >= LeggiHertz_LeggiOgni)
                                LeggiHertz_LeggiOgni_index = 0;
                            if (LeggiHertz_LeggiOgni_index > 0)
                            {
                                DatiSaltati++;
                                DatiTerminatoriTrovati++;
                                if (BufferPesataLetto != null)
                                    OnBufferPesataLetto(new BufferPesataLettoEventArgs(B, B.Length));
                                StatoAutoma = 99;
                                BufferPesata = new List<byte>();
                            }
                            ////////////////////////////////////////////////////////
                            /// Lettura valida
                            else
                            {
                                Pesata p = null;
                                // Trattamento dati Nei byte con Pedana Tarata e non tarata
                                if (PedanaInizializing || PedanaLetturaGrezza)
                                {
                                    // Pedana non tarata
                                    p = Pesata.ParseTara(B[0], B[1], B[2], B[3], B[4], B[5], B[6], B[7], B[8], B[9], B[10], B[11], B[12], bstart);
                                    if (p != null)
                                    {
                                        validPesata = true;
                                        PesataDirect = p;
                                        if (PedanaInizializing)
                                        {
                                            // La Pedana viene calibrata
                                            if ((p.D1 > 0) && (p.D2 > 0) && (p.D3 > 0) && (p.S1 > 0) && (p.S2 > 0) && (p.S3 > 0))
                                            {
                                                Tara = p;
                                                _IsPedanaInizializzata = true;
                                            }
                                        }
                                        else if (PedanaLetturaGrezza)
                                            AggiungiPesata(p);
                                        DatiLetti++;
                                    }
                                    else
                                    {
                                        validPesata = false;
                                        DatiErrati++;
                                    }
                                }
                                else
                                {
                                    // Pedana tarata
                                    p = Pesata.Parse(B[0], B[1], B[2], B[3], B[4], B[5], B[6], B[7], B[8], B[9], B[10], B[11], B[12], bstart, Tara);
                                    if (p != null)
                                    {
                                        validPesata = true;
                                        PesataDirect = p;
                                        AggiungiPesata(p);
                                        DatiLetti++;
                                    }
                                    else
                                    {
                                        validPesata = false;
                                        DatiErrati++;
                                    }
                                }
                                // Gestsicce l'esito valido o non valido
                                if (validPesata == true)
                                {
                                    DatiTerminatoriTrovati++;
                                    if (BufferPesataLetto != null)
                                        OnBufferPesataLetto(new BufferPesataLettoEventArgs(B, B.Length));
                                    StatoAutoma = 99;
                                    BufferPesata = new List<byte>();
                                    IsPedanaFound = true;
                                }
                            } // fine else Lettura valida
                        } // fine se Pedana Trovata
                    } // fine beg e end
                } // Fine Int o End o Trascina
            } // end while
        } // end AnalizzaPesata

        /// <summary>
        /// Gestisce le operazioni da eseguire in caso di stop lettura
        /// </summary>
        /// <param name="ConErrori">Errori in corso di comunicazione</param>
        internal static void LetturaInterrotta(bool ConErrori)
        {
            // An error ending sets only LetturaTerminataConErrori; LetturaTerminata stays false.
            if (ConErrori)
            {
                LetturaTerminataConErrori = true;
                return;
            }
            LetturaTerminata = true;
        }

        public static event BufferPesataLettoHandler BufferPesataLetto;
        /// <summary>
        /// Solleva l'evento passando l'oggeglo
        /// </summary>
        /// <param name="ea">Pesata</param>
        public static void OnBufferPesataLetto(BufferPesataLettoEventArgs ea)
        {
            // Raised with a null sender because the class is static.
            if (BufferPesataLetto != null)
                BufferPesataLetto(null, ea);
        }

    } // end class ComunicaPedana
    #endregion

    /// <summary>
    /// Permette di ricevere l'oggetto pesata
    /// </summary>
    public class PesataLettaEventArgs : EventArgs
    {

        private Pesata _PesataLetta;
        public PesataLettaEventArgs(Pesata p)
        {
            _PesataLetta = p;
        }
        public Pesata PesataLetta
        {
            get { return _PesataLetta; }
            set { _PesataLetta = value; }
        }
    } // end PesataLettaEventArgs
} // end namespace
