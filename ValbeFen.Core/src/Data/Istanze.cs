using ValbeFen.Entita;
using ValbeFen.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ValbeFen.Data
{
    /// <summary>
    /// Gestore delle istanza del singolo utente
    /// </summary>
    public static class Istanze
    {
        #region Versione

            /// <summary>
            /// Attenzione se la VersioneBuild viene Modificata , deve essere modificata anche nel file ../IncludeB2/Parametri.php
            /// </summary>
            public const int VersioneBuild = 37; 
            public const string Versione = "4.1.1";

            public static DateTime DataRilascioDT = new DateTime(2026, 11, 4);
            public static string DataRilascio
            {
                get { return DataRilascioDT.ToShortDateString(); }
            }

            /// <summary>
            /// Indica che è disponibile un aggiornamento
            /// </summary>
            public static bool isUpdateDisponibile = false;
        #endregion

        #region BackupRemoto

            /// <summary>
            /// Indica se è attivo il backup remoto
            /// </summary>
            public static bool BackupRemoto_ON = false;
            /// <summary>
            /// Indica il numero di file da salvare
            /// </summary>
            public static int BackupRemoto_nfile = 0;
            /// <summary>
            /// Indica la password da utilizzare
            /// </summary>
            public static string BackupRemoto_psw = "";
            /// <summary>
            /// Indica la data dell'ultimo backup remoto
            /// </summary>
            public static DateTime BackupRemoto_dataUltimo;
        #endregion

        /// <summary>
        /// Indica che l'UAC sulla PD è disabilitato
        /// </summary>
        public static bool UAC_Disabilitato = false;

        /// <summary>
        /// Indica l'uso del client worksatation
        /// </summary>
        public static bool isLizardWorkgroup = false;
        
        /// <summary>
        /// Indica l'indirizzo della workstation
        /// </summary>
        public static string Url_Workstation = "http://192.168.1.1:8089/";

        #region DBMap
        public static DMPaziente _DMPaziente;
        public static DMUtente _DMUtente;
        public static DMEsame _DMEsame;
        public static DMEsameBio _DMEsameBio;
        public static DMEsameOcchiale _DMEsameOcchiale;
        public static DMLicenza _DMLicenza;
        public static DMAnamnesiSezione _DMAnamnesiSezione;
        public static DMAnamnesiTipologia _DMAnamnesiTipologia;
        public static DMAnamnesi _DMAnamnesi;
        public static DMTipoEsame _DMTipoEsame;
        public static DMTipoEsameBio _DMTipoEsameBio;
        public static DMMuscolo _DMMuscolo;
        public static DMTipoEsameProcedura _DMTipoEsameProcedura;
        public static DMProcedura _DMProcedura;
        public static DMVersione _DMVersione;
        public static DMVersioneExt _DMVersioneExt;
        #endregion

        /// <summary>
        /// Indica l'identificativo univoco dello studio utilizzato dell'Esame operante
        /// 1000001 - data 03/03/2017
        /// 1000000 - data 28/09/2016
        /// 99990 - data 26/07/2016 
        /// 99980 - data 04/07/2016
        /// 99965 - data 01/07/2016
        /// 99930 - data 24/06/2016
        /// 99184 - data 09/12/2015
        /// 88888 - data 20/05/2014
        /// </summary>
        public static int IDSTUDIO = 0;
        /// <summary>
        /// Indica il numero di didservizi con quel argomento all'apertura dell'esame.
        /// ""=    Sist monopos
        /// 1R24C= Sist Multipos
        /// 2R24C= Sist Multipost Serv
        /// </summary>
        public static string PesoStudio = "0"; // (NdLizard,NdLoadfHandle,NdSiscocDid).
        /// <summary>
        /// Indica il nome dello studio
        /// </summary>
        public static string NomeStudio = string.Empty;
        /// <summary>
        /// Indica il nome della pedana BT
        /// </summary>
        public static string NomePedanaBT = "Lizard" + '\0';
        /// <summary>
        /// Indica il punteggio di benckmark del PC
        /// </summary>
        public static int ValBenckMark = 0;
        /// <summary>
        /// Visualizza tutti gli aggiornamenti
        /// </summary>
        public static string AutoUpdate = "";
        /// <summary>
        /// Indica il codice del telefono
        /// </summary>
        public static string CodiceTelefono = "";
        /// <summary>
        /// Indica se la piattaforma è MONO
        /// </summary>
        public static bool isMono = false;
        /// <summary>
        /// Determina se è stato possibile l'avvio di Direct X
        /// </summary>
        public static bool isDirectX = false;
        /// <summary>
        /// Determina se l'utente vuol utilizzare Direct X
        /// </summary>
        public static bool AbilitaDirectX = false;
        /// <summary>
        /// Indica il sistema operativo in uso
        /// </summary>
        public static string SO = "";
        /// <summary>
        /// Indica se il sistema operativo è compatibile
        /// </summary>
        public static bool SOisOK = false;
        /// <summary>
        /// Indica il numero di giorni di utilizzo della versione Demo
        /// </summary>
        public static int GiorniDemo = 15;
        /// <summary>
        /// Indica se è stata utilizzata una chiave corretta
        /// </summary>
        public static bool isGenuine = false;
        /// <summary>
        /// Determina se sarà bloccata la demo dopo i giorni demo
        /// </summary>
        public static bool BloccaVersione = false;

        /// <summary>
        /// Indica se la Teston sarà collegata con il cavo seriale
        /// </summary>
        public static bool UtilizzaCavoSeriale = false;
        /// <summary>
        /// Determina se saranno stampati dei grafici grayScale
        /// </summary>
        public static bool IsGrayscaleGraphs = false;
        /// <summary>
        /// Indica se sarà nascosto il nome dello studio 
        /// </summary>
        public static bool NascondiStudioStampa = false;
        /// <summary>
        /// Indica se saranno stampati i valori medi dell'esame al termine del Player
        /// </summary>
        public static bool StampaValoriMediFinePlayer = false;
        /// <summary>
        /// Determina se c'è stato Errori con il DB
        /// </summary>
        public static bool IsDBError = false;
        public static bool IsDBErrorAvvisato = false;
        /// <summary>
        /// Determina l'ultima eccezione lanciata
        /// </summary>
        public static Exception LastDBException = null;

        /// <summary>
        /// Conserva l'immagine dello Spot
        /// </summary>
        public static Image ImmagineSpot;

        /// <summary>
        /// Indica l'url italiano di lizard
        /// </summary>
        public static string LizardURL = "www.prodotto-esempio.example";

        /// <summary>
        /// Indica il percorso dei dati del programma
        /// </summary>
        public static string PathDati = string.Empty;
        /// <summary>
        /// Indica se si sta utilizzando una copia pirata
        /// </summary>
        public static int isCopiaPirata = 0;
        /// <summary>
        /// Indica la lingua in uso
        /// </summary>
        public static string Lingua = "IT";
        /// <summary>
        /// Indica l'ultimo identificativo della richiesta assistenza
        /// </summary>
        public static int IDRichiestaAssistenza = 0;
        /// <summary>
        /// Indica l'identificativo dell'operatore
        /// tipo di operatore :
        /// 1) Admin
        /// 2) Tecnico
        /// 3) ...
        /// </summary>
        public static int IDOperatore = 0;
        /// <summary>
        /// Indica se internet è raggiungibile
        /// </summary>
        public static bool isInternetOn = false;
        /// <summary>
        /// Indica se è necessario un aggiornament
        /// </summary>
        public static bool NecessarioAggiornamento = false;
        /// <summary>
        /// Indica se è abilitata l'autodiagnosi
        /// </summary>
        public static bool isAutodiagnosiON = true;
        /// <summary>
        /// Indica se è una pedana vecchia
        /// </summary>
        public static bool isPedanaVecchia = false;

        /// <summary>
        /// Specifica se aprire la porta pedana prima di un esame e richiuderla solo a fine giornata
        /// </summary>
        public static bool AlwaysOpenCom = true;

        /// <summary>
        /// Specifica se la porta seriale deve essere letta "sempre"
        /// </summary>
        public static bool ReadForever = true;

        /// <summary>
        /// Specifica se utilizzare la classe NetworkStream per le comunicazioni al posto del BTStram e QuestData
        /// </summary>
        public static bool UseNetworkStreamBT = false;

        #region Dati di Sessione
        /// <summary>
        /// Indica la licenza del software attuale
        /// </summary>
        public static Licenza IstanzaLicenza = null;

        /// <summary>
        /// Indica l'utente corrente loggato
        /// </summary>
        public static Utente IstanzaUtente =null;
        /// <summary>
        /// Indica il paziente corrente loggato
        /// </summary>
        public static Paziente IstanzaPaziente = null;
        /// <summary>
        /// Indica l'esame corrente loggato
        /// </summary>
        public static IEsame IstanzaEsame = null;
        /// <summary>
        /// Indica la prodedura dell'esame corrente
        /// </summary>
        public static Procedura IstanzaProceduraEsami = null;
        /// <summary>
        /// Indica lista di esami associati con la procedura dell'esame corrente
        /// </summary>
        public static List<TipoEsameProcedura> IstanzaProceduraEsamiLista = null;
        /// <summary>
        /// Indica l'indice della procedura corrente
        /// </summary>
        public static int IndexProceduraEsami = 0;

        /// <summary>
        /// Indica la lista degli ultimi esami
        /// </summary>
        public static List<IEsame> IstanzaListaEsami = null;
        /// <summary>
        /// Indica la lista di sezioni delle anamnesi
        /// </summary>
        public static List<AnamnesiSezione> IstanzaAnamnesiSezione = null;
        /// <summary>
        /// Indica la lista di tipologie delle anamnesi
        /// </summary>
        public static Dictionary<int, List<AnamnesiTipologia>> IstanzaAnamnesiTipologie = null;
        public static Dictionary<string, AnamnesiTipologia> IstanzaAnamnesiTipologieCod=null;
        /// <summary>
        /// Indica la lista di sezioni dei tipi di esami
        /// </summary>
        public static Dictionary<string, TipoEsame> IstanzaTipoEsami = null;
        public static Dictionary<string, TipoEsameBio> IstanzaTipoEsamiBio = null;
        public static int IDUTENTE_OLD = 0;

        // Variabili per BT
        /// <summary>
        /// Indica il nome del dispositivo BT
        /// </summary>
        public static string NomeDispositivoBT = "LIZARD";
        

        /// <summary>
        /// Indica se l'Autodiagnosi è Partita già
        /// </summary>
        public static bool isAutodiagnosiStart = false;
        /// <summary>
        /// Indica se il dispositivo è in fase di Inizializzazione
        /// </summary>
        public static bool isPedanaInizializing = false;
        /// <summary>
        /// Indica la descrizione dell'autodiagnosi come messaggio
        /// </summary>
        public static string AutodiagnosiDesc = "";
        /// <summary>
        /// Indica come percentale (cifra intera max 100)
        /// </summary>
        public static int AutodiagnosiPerc = 0;
        /// <summary>
        /// Indica quanti dispotivi BT ha trovato
        /// </summary>
        public static int DispositiviTrovati = 0;

        /// <summary>
        /// Indica la stato autodiagnosi hardware
        /// </summary>
        public static StatoPerAutodiagnosi isAutodiagnosiHardwareBTFound;
        /// <summary>
        /// Indica il risultato autodiagnosi pedana
        /// </summary>
        public static StatoPerAutodiagnosi isAutodiagnosiPedanaFound;
        /// <summary>
        /// Indica il risultato autodiagnosi accoppiamento
        /// </summary>
        public static StatoPerAutodiagnosi isAutodiagnosiPairingComplete;
        /// <summary>
        /// Indica la password per database esterni
        /// </summary>
        public static string ActualExternPasswordDB = string.Empty;
        /// <summary>
        /// Database Esterno
        /// </summary>
        public static bool IsExternDB = false;
        public static string ExternPathCache=string.Empty;

        #endregion


        static string ModuliAttivazione = null;
        static SHA1Managed sha1 = new SHA1Managed();

        // ################ EVENTI ############ //

        public static void Startup(int TipoHardware)
        {
            IstanzaLicenza = null;
            StartDB();
            StartupAnamnesi();
            StartupTipoEsami(TipoHardware);
            StartupTipoEsamiBio(TipoHardware);
            StartupIstanze();
        }
        public static void StartupAnamnesi()
        {
            IstanzaAnamnesiSezione = _DMAnamnesiSezione.LeggiTutto();
            IstanzaAnamnesiTipologie = _DMAnamnesiTipologia.CaricaTipologieAnamnesi(IstanzaAnamnesiSezione);
            IstanzaAnamnesiTipologieCod = _DMAnamnesiTipologia.CaricaTipologieAnamnesiCod(IstanzaAnamnesiTipologie);
        }
        public static void StartupTipoEsami(int TipoHardware)
        {
            IstanzaTipoEsami = _DMTipoEsame.CaricaTipoEsami(TipoHardware);
        }
        public static void StartupTipoEsamiBio(int TipoHardware)
        {
            IstanzaTipoEsamiBio = _DMTipoEsameBio.CaricaTipoEsami(TipoHardware);
        }
        public static void StartupIstanze()
        {
            IstanzaUtente = null;
            StartupIstanzeVariabili();
            StartupIstanzePaziente();
        }
        public static void StartupIstanzePaziente()
        {
            IstanzaPaziente = null;
            StartupIstanzeEsame();
        }
        public static void StartupIstanzeEsame()
        {
            IstanzaEsame = null;
            IstanzaListaEsami = null;
        }
        public static void SetupLingua()
        {
            Lingua = Log.LeggiValoresuIni("Lingua");
            if (Lingua == "EN")
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en");
                Audio.lingua_set = "en";
            }
            else if (Lingua == "FR")
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("fr");
                Audio.lingua_set = "fr";
            }
            else if (Lingua == "TE")
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("de");
                Audio.lingua_set = "de";
            }
            else if (Lingua == "SP")
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("es");
                Audio.lingua_set = "es";
            }
            else if (Lingua == "PT")
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("pt");
                Audio.lingua_set = "pt";
            }
            else if (Lingua == "CN")
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("zh-CN");
                Audio.lingua_set = "cn";
            }
            else
            {
                Audio.lingua_set = "";
            }

            Lingue.Culture = Thread.CurrentThread.CurrentCulture;
            ValbeFen.Errori.Culture = Thread.CurrentThread.CurrentCulture;
            RisorseAudio.Culture = Thread.CurrentThread.CurrentCulture;
        }
        public static void StartupIstanzeVariabili()
        {
            DMLicenza.Titolare_ini = Log.LeggiValoresuIni("Titolare Licenza");
            IstanzaLicenza = new Licenza();
            IstanzaLicenza.ProductKey = Genuine.GetProductKey();
            IstanzaLicenza.IDSTUDIO = IDSTUDIO;
            IstanzaLicenza.Titolare = DMLicenza.Titolare_ini;

            // Variabili System
            NomeStudio = Log.LeggiValoresuIni("AliasStudio");
            NomePedanaBT = Log.LeggiValoresuIni("DispositivoBT") + '\0';
            AutoUpdate = Log.LeggiValoresuIni("AutoUpdate");
            //Indici Opzioni
            ValBenckMark = Uty.ParseNumericID(Log.LeggiValoresuIni("PrestazioniPC"));
            CodiceTelefono = Genuine.PrelevaCodiceVerifica();

            // Opzioni
            if (Log.LeggiValoresuIni("UtilizzaCavoSeriale") == "True")
                UtilizzaCavoSeriale = true;
            if (Log.LeggiValoresuIni("StampaMonocromatica") == "True")
                IsGrayscaleGraphs = true;
            if (Log.LeggiValoresuIni("DirectX") == "False")
                AbilitaDirectX = false;
            if (Log.LeggiValoresuIni("AudioMute") == "True")
                Audio.mute = true;
            if (Log.LeggiValoresuIni("NascondiStudioStampa") == "True")
                NascondiStudioStampa = true;
            if (Log.LeggiValoresuIni("StampaValoriMediFinePlayer") == "True")
                StampaValoriMediFinePlayer = true;
            if (Log.LeggiValoresuIni("VoceGuida") == "G")
                Audio.voc = "G";
            else Audio.voc = "P";

            SetupLingua();
        }
        public static void SetupExternDB(bool isExternDB,string ExternPath)
        {
            IsExternDB = isExternDB;
            if (isExternDB)
                Istanze.ExternPathCache = ExternPath;
            else
                Istanze.ExternPathCache = string.Empty;

            DMA.SetConnectionStringExtern(ExternPath);
        }
        public static void StartDB()
        {
            IsDBError = false;
            IsDBErrorAvvisato = false;
            _DMPaziente = new DMPaziente(IsExternDB);
            _DMUtente = new DMUtente();
            _DMEsame = new DMEsame(IsExternDB);
            _DMEsameBio = new DMEsameBio(IsExternDB);
            _DMEsameOcchiale = new DMEsameOcchiale(IsExternDB);
            _DMLicenza = new DMLicenza();
            _DMAnamnesiSezione = new DMAnamnesiSezione();
            _DMAnamnesiTipologia = new DMAnamnesiTipologia();
            _DMAnamnesi = new DMAnamnesi(IsExternDB);
            _DMTipoEsame = new DMTipoEsame();
            _DMTipoEsameBio = new DMTipoEsameBio();
            _DMMuscolo = new DMMuscolo();
            _DMTipoEsameProcedura = new DMTipoEsameProcedura();
            _DMProcedura = new DMProcedura();
            _DMVersione = new DMVersione();
            _DMVersioneExt = new DMVersioneExt(IsExternDB);
            
            if (IsExternDB)
            {
                Entita.Versione vext = _DMVersioneExt.Leggi1(1);
                if (vext == null || vext.ExternDB == 0)
                {
                    IsDBError = true;
                    return;
                }
            }

            if (DBUpdate.CheckDB(IsExternDB))
                DBUpdate.UpdateDB(IsExternDB);
        }
        public static void StopDB(bool EseguiLogout, bool EseguiLogoutPaziente)
        {
            DMA.Close();
            if (EseguiLogout)
                Logout();
            if (EseguiLogoutPaziente)
                SelezionaPaziente(null);
        }
        public static bool CompattaDB()
        {
            bool result = false;
            result = _DMTipoEsame.ExecuteVACUUM();

            if (IsExternDB)
            {
                result = result && _DMEsame.ExecuteVACUUM();
                result = result && _DMEsameOcchiale.ExecuteVACUUM();
            }
            return result;
        }

        #region MODULI
        /// <summary>
        /// Verifica se l'i-esimo modulo dei caratteri in posizione 
        /// </summary>
        /// <param name="i"></param>
        /// <param name="AttivoChar"></param>
        /// <returns></returns>
        static bool IsModuloAttivo(int i, string AttivoChar)
        {
            string moduliAttivazione = Istanze.ModuliAttivazione;
            if (string.IsNullOrEmpty(moduliAttivazione))
                return false;
            if (i < moduliAttivazione.Length)
            {
                string mod = moduliAttivazione.Substring(i, 1);
                if (!string.IsNullOrEmpty(mod))
                {
                    if (mod.Equals(AttivoChar))
                        return true;
                    else
                        return false;
                }
            }
            return false; // Non ritorno true di default perch nel tempo magari potremmo  avere pi moduli non attivi
        }
        public static bool IsModuloRefertazioneAttivo()
        {
            return IsModuloAttivo(1, "R");
        }
        public static bool IsLicenzaPirata()
        {
            return IsModuloAttivo(0, "P");
        }
        public static bool SetModuliAttivazione(string moduliAttivazione)
        {
            if (string.IsNullOrEmpty(moduliAttivazione))
                return false;
            if (moduliAttivazione.StartsWith("E"))
                return false;
            if (!moduliAttivazione.Contains("-"))
                return false;
            string[] parametri = moduliAttivazione.Split('-');
            if (parametri.Length < 3)
                return false;
            if (string.IsNullOrEmpty(parametri[0]))
                return false;
            if (Uty.ParseNumericID(parametri[1]) != Istanze.IDSTUDIO)
                return false;
            string hash = parametri[2];
            if (string.IsNullOrEmpty(hash))
                return false;
            StringBuilder sb = new StringBuilder();
            sb.Append(parametri[0]);
            sb.Append("-");
            sb.Append(parametri[1]);
            sb.Append("-");
            string hash_new = GetHashLicenze(sb.ToString());
            if (!hash.Equals(hash_new))
                return false;
            Istanze.ModuliAttivazione = moduliAttivazione;
            return true;
        }
        public static string GetHashLicenze(string head_licenza)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(head_licenza);
            sb.Append("<LICENSE_HASH_SALT>");
            byte[] sbByte = Encoding.UTF8.GetBytes(sb.ToString());
            return Convert.ToBase64String(sha1.ComputeHash(sbByte));
        }
        #endregion MODULI

        /// <summary>
        /// Operazioni da compiere dopo il login utente
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public static bool Login(string Username, string Password)
        {
            if (Username == null || Username.Length == 0)
                return false;
            Utente user = _DMUtente.LeggiCercaUsername(Username);
            if (user == null)
                return false;
            if (!user.Password.Equals(Password))
                return false;
            IstanzaUtente = user;
            IDUTENTE_OLD = IstanzaUtente.IDUTENTE;
            if (IsExternDB)
                IstanzaUtente.IDUTENTE = 1; // Database estero monoutente
            IstanzaUtente.UltimoAccessoPrecedente = IstanzaUtente.UltimoAccesso;
            IstanzaUtente.UltimoAccesso = DateTime.Now;
            _DMUtente.UpdateUltimoAccesso(IstanzaUtente);
            return true;
        }
        /// <summary>
        /// Operazioni da compiere dopo il logout utente
        /// </summary>
        public static bool Logout()
        {
            StartupIstanze();
            return true;
        }
        /// <summary>
        /// Operazioni da compiere dopo la selezione del paziente
        /// </summary>
        public static void SelezionaPaziente(ValbeFen.Entita.Paziente Paz)
        {
            if (IstanzaPaziente != null)
            {
                if (Paz != null)
                {
                    if (IstanzaPaziente.IDPAZIENTE != Paz.IDPAZIENTE)
                    {
                        StartupIstanzePaziente();
                    }
                }
                else
                    StartupIstanzePaziente();
            }
            else
            {
                if (Paz == null)
                    StartupIstanzePaziente();
            }
            IstanzaPaziente = Paz;
        }
        /// <summary>
        /// Operazioni da compiere dopo la selezione dell'esame 
        /// </summary>
        /// <param name="es"></param>
        public static void SelezionaEsame(IEsame es)
        {
            if (IstanzaEsame != null)
            {
                if (es != null)
                {
                    if (IstanzaEsame.IDSTUDIO != es.IDSTUDIO && IstanzaEsame.IDESAME != es.IDESAME)
                    {
                        StartupIstanzeEsame();
                    }
                }
                else
                    StartupIstanzeEsame();
            }
            else
                StartupIstanzeEsame();
            IstanzaEsame = es;
        }
    }// END CLASS
}// END NAMESPACE
