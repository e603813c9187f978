// Texts of the user interface, neutral culture Italian.
// Accessor of Lingue.resx (neutral culture), written in the form the resource generator gives.
// Manifest name: ValbeFen.Lingue.resources (LogicalName in ValbeFen.Core.csproj).
namespace ValbeFen {
    using System;
    using System.Globalization;
    using System.Resources;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Lingue {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Lingue() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager(ValbeFen.Properties.NomiRisorse.Lingue, typeof(Lingue).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Stringa simile a Note sugli interventi
        /// </summary>
        public static string AnamnesiCampo_Interventi {
            get {
                return ResourceManager.GetString("AnamnesiCampo_Interventi", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Note sulle patologie
        /// </summary>
        public static string AnamnesiCampo_Patologie {
            get {
                return ResourceManager.GetString("AnamnesiCampo_Patologie", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Note sui plantari
        /// </summary>
        public static string AnamnesiCampo_Plantari {
            get {
                return ResourceManager.GetString("AnamnesiCampo_Plantari", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Note sui traumi
        /// </summary>
        public static string AnamnesiCampo_Traumi {
            get {
                return ResourceManager.GetString("AnamnesiCampo_Traumi", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Tipo e data dell'intervento
        /// </summary>
        public static string AnamnesiDescr_INT_ORT {
            get {
                return ResourceManager.GetString("AnamnesiDescr_INT_ORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Dettagli sulla cervicalgia
        /// </summary>
        public static string AnamnesiDescr_PAT_CERV {
            get {
                return ResourceManager.GetString("AnamnesiDescr_PAT_CERV", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Dettagli sulla lombalgia
        /// </summary>
        public static string AnamnesiDescr_PAT_LOMB {
            get {
                return ResourceManager.GetString("AnamnesiDescr_PAT_LOMB", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Da quanto tempo e con che frequenza
        /// </summary>
        public static string AnamnesiDescr_PAT_VERT {
            get {
                return ResourceManager.GetString("AnamnesiDescr_PAT_VERT", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Nessuna nota
        /// </summary>
        public static string AnamnesiDescr_PLA_NO {
            get {
                return ResourceManager.GetString("AnamnesiDescr_PLA_NO", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Tipo di plantare e da quando
        /// </summary>
        public static string AnamnesiDescr_PLA_SI {
            get {
                return ResourceManager.GetString("AnamnesiDescr_PLA_SI", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Lato e data del trauma
        /// </summary>
        public static string AnamnesiDescr_TRA_CAV {
            get {
                return ResourceManager.GetString("AnamnesiDescr_TRA_CAV", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Lato e data del trauma
        /// </summary>
        public static string AnamnesiDescr_TRA_GIN {
            get {
                return ResourceManager.GetString("AnamnesiDescr_TRA_GIN", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Interventi chirurgici
        /// </summary>
        public static string AnamnesiSezione_Interventi {
            get {
                return ResourceManager.GetString("AnamnesiSezione_Interventi", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Patologie
        /// </summary>
        public static string AnamnesiSezione_Patologie {
            get {
                return ResourceManager.GetString("AnamnesiSezione_Patologie", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Plantari
        /// </summary>
        public static string AnamnesiSezione_Plantari {
            get {
                return ResourceManager.GetString("AnamnesiSezione_Plantari", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Traumi
        /// </summary>
        public static string AnamnesiSezione_Traumi {
            get {
                return ResourceManager.GetString("AnamnesiSezione_Traumi", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Intervento ortopedico
        /// </summary>
        public static string AnamnesiTipo_INT_ORT {
            get {
                return ResourceManager.GetString("AnamnesiTipo_INT_ORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Cervicalgia
        /// </summary>
        public static string AnamnesiTipo_PAT_CERV {
            get {
                return ResourceManager.GetString("AnamnesiTipo_PAT_CERV", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Lombalgia
        /// </summary>
        public static string AnamnesiTipo_PAT_LOMB {
            get {
                return ResourceManager.GetString("AnamnesiTipo_PAT_LOMB", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Vertigini
        /// </summary>
        public static string AnamnesiTipo_PAT_VERT {
            get {
                return ResourceManager.GetString("AnamnesiTipo_PAT_VERT", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Non usa plantari
        /// </summary>
        public static string AnamnesiTipo_PLA_NO {
            get {
                return ResourceManager.GetString("AnamnesiTipo_PLA_NO", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Usa plantari
        /// </summary>
        public static string AnamnesiTipo_PLA_SI {
            get {
                return ResourceManager.GetString("AnamnesiTipo_PLA_SI", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Trauma alla caviglia
        /// </summary>
        public static string AnamnesiTipo_TRA_CAV {
            get {
                return ResourceManager.GetString("AnamnesiTipo_TRA_CAV", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Trauma al ginocchio
        /// </summary>
        public static string AnamnesiTipo_TRA_GIN {
            get {
                return ResourceManager.GetString("AnamnesiTipo_TRA_GIN", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Andamento delle coordinate del baricentro
        /// </summary>
        public static string AndamentoCoordinateBaricentro {
            get {
                return ResourceManager.GetString("AndamentoCoordinateBaricentro", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Angolo adiacente all'ascissa
        /// </summary>
        public static string AngoloadiacenteAscissa {
            get {
                return ResourceManager.GetString("AngoloadiacenteAscissa", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Angolo destro
        /// </summary>
        public static string AngoloDx {
            get {
                return ResourceManager.GetString("AngoloDx", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Angolo opposto all'ascissa
        /// </summary>
        public static string AngolooppostoAscissa {
            get {
                return ResourceManager.GetString("AngolooppostoAscissa", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Angolo sinistro
        /// </summary>
        public static string AngoloSx {
            get {
                return ResourceManager.GetString("AngoloSx", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Annulla
        /// </summary>
        public static string Annulla {
            get {
                return ResourceManager.GetString("Annulla", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Anteriore
        /// </summary>
        public static string Anteriore {
            get {
                return ResourceManager.GetString("Anteriore", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Asse X
        /// </summary>
        public static string AsseX {
            get {
                return ResourceManager.GetString("AsseX", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Asse Y
        /// </summary>
        public static string AsseY {
            get {
                return ResourceManager.GetString("AsseY", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Baricentro
        /// </summary>
        public static string Baricentro {
            get {
                return ResourceManager.GetString("Baricentro", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Bersagli colpiti
        /// </summary>
        public static string BersagliColpiti {
            get {
                return ResourceManager.GetString("BersagliColpiti", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Sottopeso
        /// </summary>
        public static string BMI_1 {
            get {
                return ResourceManager.GetString("BMI_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Normopeso
        /// </summary>
        public static string BMI_2 {
            get {
                return ResourceManager.GetString("BMI_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Sovrappeso
        /// </summary>
        public static string BMI_3 {
            get {
                return ResourceManager.GetString("BMI_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Obesità
        /// </summary>
        public static string BMI_4 {
            get {
                return ResourceManager.GetString("BMI_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Obesità grave
        /// </summary>
        public static string BMI_5 {
            get {
                return ResourceManager.GetString("BMI_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Obesità molto grave
        /// </summary>
        public static string BMI_6 {
            get {
                return ResourceManager.GetString("BMI_6", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a valore non calcolabile
        /// </summary>
        public static string BMI_ERR {
            get {
                return ResourceManager.GetString("BMI_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Andamento del baricentro
        /// </summary>
        public static string BUT_GR_10_ANDBAR {
            get {
                return ResourceManager.GetString("BUT_GR_10_ANDBAR", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Angolazione dell'appoggio
        /// </summary>
        public static string BUT_GR_11_ANDTEOAP {
            get {
                return ResourceManager.GetString("BUT_GR_11_ANDTEOAP", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Baricentro generale
        /// </summary>
        public static string BUT_GR_12_BARGEN {
            get {
                return ResourceManager.GetString("BUT_GR_12_BARGEN", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Baricentri destro e sinistro
        /// </summary>
        public static string BUT_GR_13_BARSD {
            get {
                return ResourceManager.GetString("BUT_GR_13_BARSD", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Continuo
        /// </summary>
        public static string BUT_GR_14_CONTIN {
            get {
                return ResourceManager.GetString("BUT_GR_14_CONTIN", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Pronazione e supinazione
        /// </summary>
        public static string BUT_GR_15_PRONOSUP {
            get {
                return ResourceManager.GetString("BUT_GR_15_PRONOSUP", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Indice di massa corporea
        /// </summary>
        public static string BUT_GR_16_BMI {
            get {
                return ResourceManager.GetString("BUT_GR_16_BMI", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Riepilogo carichi
        /// </summary>
        public static string BUT_GR_1_RIEPCAR {
            get {
                return ResourceManager.GetString("BUT_GR_1_RIEPCAR", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Analisi in frequenza (FFT)
        /// </summary>
        public static string BUT_GR_2_FFT {
            get {
                return ResourceManager.GetString("BUT_GR_2_FFT", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Andamento dei carichi
        /// </summary>
        public static string BUT_GR_3_ANDCAR {
            get {
                return ResourceManager.GetString("BUT_GR_3_ANDCAR", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Dati della prova
        /// </summary>
        public static string BUT_GR_4_DATIBAT {
            get {
                return ResourceManager.GetString("BUT_GR_4_DATIBAT", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Punti di pressione simmetrici
        /// </summary>
        public static string BUT_GR_5_PUNTPRSIM {
            get {
                return ResourceManager.GetString("BUT_GR_5_PUNTPRSIM", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Istogramma delle oscillazioni
        /// </summary>
        public static string BUT_GR_6_ISTOSC {
            get {
                return ResourceManager.GetString("BUT_GR_6_ISTOSC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Carichi destro e sinistro
        /// </summary>
        public static string BUT_GR_7_CARDS {
            get {
                return ResourceManager.GetString("BUT_GR_7_CARDS", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Statistiche del centro di pressione
        /// </summary>
        public static string BUT_GR_8_STATCDP {
            get {
                return ResourceManager.GetString("BUT_GR_8_STATCDP", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Vettori di appoggio destro e sinistro
        /// </summary>
        public static string BUT_GR_9_VETAPPSD {
            get {
                return ResourceManager.GetString("BUT_GR_9_VETAPPSD", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Pedana
        /// </summary>
        public static string BUT_GR_X_PEDANA {
            get {
                return ResourceManager.GetString("BUT_GR_X_PEDANA", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Conferma
        /// </summary>
        public static string Conferma {
            get {
                return ResourceManager.GetString("Conferma", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Conferma la scelta
        /// </summary>
        public static string Confermalaselezione {
            get {
                return ResourceManager.GetString("Confermalaselezione", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Collegamento Bluetooth
        /// </summary>
        public static string ConnessioneBluetooth {
            get {
                return ResourceManager.GetString("ConnessioneBluetooth", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Collegamento con cavo seriale
        /// </summary>
        public static string ConnessioneSeriale {
            get {
                return ResourceManager.GetString("ConnessioneSeriale", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Destro
        /// </summary>
        public static string Destro {
            get {
                return ResourceManager.GetString("Destro", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Fine
        /// </summary>
        public static string Fine {
            get {
                return ResourceManager.GetString("Fine", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Francese
        /// </summary>
        public static string Francese {
            get {
                return ResourceManager.GetString("Francese", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Ho ricevuto un nuovo Product Key
        /// </summary>
        public static string HoOttenutoUnNuovoPK {
            get {
                return ResourceManager.GetString("HoOttenutoUnNuovoPK", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Ignora
        /// </summary>
        public static string Ignora {
            get {
                return ResourceManager.GetString("Ignora", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Imposta a mano
        /// </summary>
        public static string ImpostaManualmente {
            get {
                return ResourceManager.GetString("ImpostaManualmente", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Impostazione a mano
        /// </summary>
        public static string ImpostazioneManuale {
            get {
                return ResourceManager.GetString("ImpostazioneManuale", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Inglese
        /// </summary>
        public static string Inglese {
            get {
                return ResourceManager.GetString("Inglese", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Istogramma delle oscillazioni sull'asse X
        /// </summary>
        public static string IstogrammaOscillazioniAsseX {
            get {
                return ResourceManager.GetString("IstogrammaOscillazioniAsseX", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Istogramma delle oscillazioni sull'asse Y
        /// </summary>
        public static string IstogrammaOscillazioniAsseY {
            get {
                return ResourceManager.GetString("IstogrammaOscillazioniAsseY", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Italiano
        /// </summary>
        public static string Italiano {
            get {
                return ResourceManager.GetString("Italiano", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Laterale
        /// </summary>
        public static string Laterale {
            get {
                return ResourceManager.GetString("Laterale", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Oscillazione massima
        /// </summary>
        public static string MaxOscillazione {
            get {
                return ResourceManager.GetString("MaxOscillazione", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Media
        /// </summary>
        public static string Media {
            get {
                return ResourceManager.GetString("Media", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a No
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Nome
        /// </summary>
        public static string Nome {
            get {
                return ResourceManager.GetString("Nome", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Non impostare adesso
        /// </summary>
        public static string Nonimpostare {
            get {
                return ResourceManager.GetString("Nonimpostare", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Note
        /// </summary>
        public static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Password
        /// </summary>
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Controllo della licenza
        /// </summary>
        public static string Pirata1 {
            get {
                return ResourceManager.GetString("Pirata1", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Questa copia non risulta regolare
        /// </summary>
        public static string Pirata2 {
            get {
                return ResourceManager.GetString("Pirata2", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Il controllo della licenza non ha riconosciuto questa cop...
        /// </summary>
        public static string Pirata3 {
            get {
                return ResourceManager.GetString("Pirata3", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scegliere se acquistare una licenza oppure segnalare che ...
        /// </summary>
        public static string Pirata4 {
            get {
                return ResourceManager.GetString("Pirata4", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Si possono inviare all'assistenza i dati della licenza, c...
        /// </summary>
        public static string Pirata5 {
            get {
                return ResourceManager.GetString("Pirata5", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Questi sono i dati inviati all'assistenza. Sarete riconta...
        /// </summary>
        public static string Pirata6 {
            get {
                return ResourceManager.GetString("Pirata6", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Operazione conclusa. Riavviare il programma perché la lic...
        /// </summary>
        public static string Pirata7 {
            get {
                return ResourceManager.GetString("Pirata7", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Se avete ricevuto un nuovo Product Key, inseritelo qui pe...
        /// </summary>
        public static string Pirata8 {
            get {
                return ResourceManager.GetString("Pirata8", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Voglio acquistare una licenza
        /// </summary>
        public static string Pirata_DesideroAcquistare {
            get {
                return ResourceManager.GetString("Pirata_DesideroAcquistare", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Invia i dati all'assistenza
        /// </summary>
        public static string Pirata_InviaInformazioni {
            get {
                return ResourceManager.GetString("Pirata_InviaInformazioni", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a La mia copia è regolare
        /// </summary>
        public static string Pirata_LamiaCopiaEGenuina {
            get {
                return ResourceManager.GetString("Pirata_LamiaCopiaEGenuina", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Portoghese
        /// </summary>
        public static string Portoghese {
            get {
                return ResourceManager.GetString("Portoghese", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Posteriore
        /// </summary>
        public static string Posteriore {
            get {
                return ResourceManager.GetString("Posteriore", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Spostamento
        /// </summary>
        public static string PronoSupLabel1 {
            get {
                return ResourceManager.GetString("PronoSupLabel1", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Angolo
        /// </summary>
        public static string PronoSupLabel2 {
            get {
                return ResourceManager.GetString("PronoSupLabel2", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Prosegui
        /// </summary>
        public static string Prosegui {
            get {
                return ResourceManager.GetString("Prosegui", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Punteggio
        /// </summary>
        public static string Punteggio {
            get {
                return ResourceManager.GetString("Punteggio", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Ripeti la password
        /// </summary>
        public static string RipetiPassword {
            get {
                return ResourceManager.GetString("RipetiPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Salva
        /// </summary>
        public static string Salva {
            get {
                return ResourceManager.GetString("Salva", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scostamento dalla media sull'asse X
        /// </summary>
        public static string ScostamentodallamediaAsseX {
            get {
                return ResourceManager.GetString("ScostamentodallamediaAsseX", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scostamento dalla media sull'asse Y
        /// </summary>
        public static string ScostamentodallamediaAsseY {
            get {
                return ResourceManager.GetString("ScostamentodallamediaAsseY", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Sì
        /// </summary>
        public static string Si {
            get {
                return ResourceManager.GetString("Si", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Sinistro
        /// </summary>
        public static string Sinistro {
            get {
                return ResourceManager.GetString("Sinistro", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Spagnolo
        /// </summary>
        public static string Spagnolo {
            get {
                return ResourceManager.GetString("Spagnolo", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scarto quadratico medio
        /// </summary>
        public static string SQM {
            get {
                return ResourceManager.GetString("SQM", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Tedesco
        /// </summary>
        public static string Tedesco {
            get {
                return ResourceManager.GetString("Tedesco", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Esame libero
        /// </summary>
        public static string TipoEsame_LIBERO {
            get {
                return ResourceManager.GetString("TipoEsame_LIBERO", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Descrivere la prova eseguita
        /// </summary>
        public static string TipoEsame_LIBERO_DESC {
            get {
                return ResourceManager.GetString("TipoEsame_LIBERO_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Appoggio sul piede destro
        /// </summary>
        public static string TipoEsame_MONO_DX {
            get {
                return ResourceManager.GetString("TipoEsame_MONO_DX", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Il paziente resta in equilibrio sul solo piede destro.
        /// </summary>
        public static string TipoEsame_MONO_DX_DESC {
            get {
                return ResourceManager.GetString("TipoEsame_MONO_DX_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Appoggio sul piede sinistro
        /// </summary>
        public static string TipoEsame_MONO_SX {
            get {
                return ResourceManager.GetString("TipoEsame_MONO_SX", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Il paziente resta in equilibrio sul solo piede sinistro.
        /// </summary>
        public static string TipoEsame_MONO_SX_DESC {
            get {
                return ResourceManager.GetString("TipoEsame_MONO_SX_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Esame con occhiali
        /// </summary>
        public static string TipoEsame_OCC {
            get {
                return ResourceManager.GetString("TipoEsame_OCC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Movimenti del capo rilevati dagli occhiali
        /// </summary>
        public static string TipoEsame_OCC_DESC {
            get {
                return ResourceManager.GetString("TipoEsame_OCC_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Stabilometria a occhi aperti
        /// </summary>
        public static string TipoEsame_STAB_OA {
            get {
                return ResourceManager.GetString("TipoEsame_STAB_OA", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Il paziente resta fermo in piedi sulla pedana guardando d...
        /// </summary>
        public static string TipoEsame_STAB_OA_DESC {
            get {
                return ResourceManager.GetString("TipoEsame_STAB_OA_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Stabilometria a occhi chiusi
        /// </summary>
        public static string TipoEsame_STAB_OC {
            get {
                return ResourceManager.GetString("TipoEsame_STAB_OC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Il paziente resta fermo in piedi sulla pedana con gli occ...
        /// </summary>
        public static string TipoEsame_STAB_OC_DESC {
            get {
                return ResourceManager.GetString("TipoEsame_STAB_OC_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Labirinto dal centro
        /// </summary>
        public static string TipoEsameBio_BIOLABA {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOLABA", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Percorrere il labirinto dal centro fino all'uscita senza ...
        /// </summary>
        public static string TipoEsameBio_BIOLABA_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOLABA_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Labirinto dall'esterno
        /// </summary>
        public static string TipoEsameBio_BIOLABO {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOLABO", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Percorrere il labirinto dall'ingresso fino al centro senz...
        /// </summary>
        public static string TipoEsameBio_BIOLABO_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOLABO_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Allenamento con ovale
        /// </summary>
        public static string TipoEsameBio_BIOOV {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOOV", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Tenere il baricentro dentro l'ovale al centro.
        /// </summary>
        public static string TipoEsameBio_BIOOV_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOOV_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Allenamento posturale
        /// </summary>
        public static string TipoEsameBio_BIOPOS {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOPOS", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Portare il baricentro sul bersaglio al centro e tenerlo lì.
        /// </summary>
        public static string TipoEsameBio_BIOPOS_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOPOS_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Posizioni automatiche
        /// </summary>
        public static string TipoEsameBio_BIOPOSA {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOPOSA", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Raggiungere i bersagli che compaiono uno dopo l'altro.
        /// </summary>
        public static string TipoEsameBio_BIOPOSA_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOPOSA_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Posizioni manuali
        /// </summary>
        public static string TipoEsameBio_BIOPOSM {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOPOSM", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Raggiungere i bersagli posti dall'operatore.
        /// </summary>
        public static string TipoEsameBio_BIOPOSM_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOPOSM_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Spirale antioraria
        /// </summary>
        public static string TipoEsameBio_BIOSPA {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOSPA", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Seguire la spirale in senso antiorario toccando i bersagl...
        /// </summary>
        public static string TipoEsameBio_BIOSPA_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOSPA_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Spirale oraria
        /// </summary>
        public static string TipoEsameBio_BIOSPO {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOSPO", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Seguire la spirale in senso orario toccando i bersagli in...
        /// </summary>
        public static string TipoEsameBio_BIOSPO_DESC {
            get {
                return ResourceManager.GetString("TipoEsameBio_BIOSPO_DESC", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Usa
        /// </summary>
        public static string Utilizza {
            get {
                return ResourceManager.GetString("Utilizza", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Usa il dispositivo trovato
        /// </summary>
        public static string UtilizzaDispositivotrovato {
            get {
                return ResourceManager.GetString("UtilizzaDispositivotrovato", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Usa le impostazioni scelte
        /// </summary>
        public static string UtilizzaImpostazionisettate {
            get {
                return ResourceManager.GetString("UtilizzaImpostazionisettate", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Varianza
        /// </summary>
        public static string Varianza {
            get {
                return ResourceManager.GetString("Varianza", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Vettore destro
        /// </summary>
        public static string VettDx {
            get {
                return ResourceManager.GetString("VettDx", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Vettore sinistro
        /// </summary>
        public static string VettSx {
            get {
                return ResourceManager.GetString("VettSx", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Benvenuti
        /// </summary>
        public static string WBenvenuto {
            get {
                return ResourceManager.GetString("WBenvenuto", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Prima configurazione del programma
        /// </summary>
        public static string WBenvenuto_2 {
            get {
                return ResourceManager.GetString("WBenvenuto_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Questa procedura guida le prime impostazioni. Si desidera...
        /// </summary>
        public static string WBenvenuto_3 {
            get {
                return ResourceManager.GetString("WBenvenuto_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scegliere la lingua del programma.
        /// </summary>
        public static string WBenvenuto_4 {
            get {
                return ResourceManager.GetString("WBenvenuto_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Creare l'utente che userà il programma: nome e password.
        /// </summary>
        public static string WBenvenuto_5 {
            get {
                return ResourceManager.GetString("WBenvenuto_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Le due password non coincidono. Scriverle di nuovo.
        /// </summary>
        public static string WBenvenuto_6 {
            get {
                return ResourceManager.GetString("WBenvenuto_6", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scegliere come è collegata la pedana al computer.
        /// </summary>
        public static string WBenvenuto_7 {
            get {
                return ResourceManager.GetString("WBenvenuto_7", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Configurazione conclusa. Premere Prosegui per iniziare a ...
        /// </summary>
        public static string WBenvenuto_8 {
            get {
                return ResourceManager.GetString("WBenvenuto_8", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Collegamento Bluetooth della pedana
        /// </summary>
        public static string WBT_1 {
            get {
                return ResourceManager.GetString("WBT_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Il collegamento alla pedana è pronto. Premere Fine per ch...
        /// </summary>
        public static string WBT_10 {
            get {
                return ResourceManager.GetString("WBT_10", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Pedana non trovata
        /// </summary>
        public static string WBT_11 {
            get {
                return ResourceManager.GetString("WBT_11", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Nessuna pedana è stata trovata. Controllare che sia acces...
        /// </summary>
        public static string WBT_12 {
            get {
                return ResourceManager.GetString("WBT_12", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Apri le impostazioni Bluetooth del sistema
        /// </summary>
        public static string WBT_13 {
            get {
                return ResourceManager.GetString("WBT_13", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Indica la porta a mano
        /// </summary>
        public static string WBT_14 {
            get {
                return ResourceManager.GetString("WBT_14", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scrivere il numero della porta COM a cui è collegata la p...
        /// </summary>
        public static string WBT_15 {
            get {
                return ResourceManager.GetString("WBT_15", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Numero porta COM
        /// </summary>
        public static string WBT_16 {
            get {
                return ResourceManager.GetString("WBT_16", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Più pedane trovate
        /// </summary>
        public static string WBT_17 {
            get {
                return ResourceManager.GetString("WBT_17", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Sono state trovate più porte. Scegliere quella della pedana.
        /// </summary>
        public static string WBT_18 {
            get {
                return ResourceManager.GetString("WBT_18", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Porta impostata
        /// </summary>
        public static string WBT_19 {
            get {
                return ResourceManager.GetString("WBT_19", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Ricerca della pedana
        /// </summary>
        public static string WBT_2 {
            get {
                return ResourceManager.GetString("WBT_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a La porta scelta è stata salvata. Si può tenerla o tornare...
        /// </summary>
        public static string WBT_20 {
            get {
                return ResourceManager.GetString("WBT_20", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Cerca la porta in automatico
        /// </summary>
        public static string WBT_21 {
            get {
                return ResourceManager.GetString("WBT_21", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Accendere la pedana e tenerla vicina al computer, poi pre...
        /// </summary>
        public static string WBT_3 {
            get {
                return ResourceManager.GetString("WBT_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Verifica della pedana
        /// </summary>
        public static string WBT_30 {
            get {
                return ResourceManager.GetString("WBT_30", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Si controlla ora che la pedana funzioni. Premere Prosegui...
        /// </summary>
        public static string WBT_31 {
            get {
                return ResourceManager.GetString("WBT_31", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Verifica conclusa. Premere Prosegui per continuare.
        /// </summary>
        public static string WBT_32 {
            get {
                return ResourceManager.GetString("WBT_32", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Pedana trovata
        /// </summary>
        public static string WBT_4 {
            get {
                return ResourceManager.GetString("WBT_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a La pedana risponde sulla porta {0} (gestore Bluetooth: {1}).
        /// </summary>
        public static string WBT_5 {
            get {
                return ResourceManager.GetString("WBT_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Cerca la porta in automatico a ogni avvio
        /// </summary>
        public static string WBT_6 {
            get {
                return ResourceManager.GetString("WBT_6", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scegli un'altra impostazione
        /// </summary>
        public static string WBT_7 {
            get {
                return ResourceManager.GetString("WBT_7", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scelta della porta
        /// </summary>
        public static string WBT_8 {
            get {
                return ResourceManager.GetString("WBT_8", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Impostazione completata
        /// </summary>
        public static string WBT_9 {
            get {
                return ResourceManager.GetString("WBT_9", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a nella norma
        /// </summary>
        public static string WHR_0 {
            get {
                return ResourceManager.GetString("WHR_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a a rischio
        /// </summary>
        public static string WHR_3 {
            get {
                return ResourceManager.GetString("WHR_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Rapporto vita/fianchi:
        /// </summary>
        public static string WHR_R {
            get {
                return ResourceManager.GetString("WHR_R", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a sotto la norma
        /// </summary>
        public static string WHtR_0 {
            get {
                return ResourceManager.GetString("WHtR_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a nella norma
        /// </summary>
        public static string WHtR_1 {
            get {
                return ResourceManager.GetString("WHtR_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a sopra la norma
        /// </summary>
        public static string WHtR_2 {
            get {
                return ResourceManager.GetString("WHtR_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a a rischio elevato
        /// </summary>
        public static string WHtR_3 {
            get {
                return ResourceManager.GetString("WHtR_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Collegamento seriale della pedana
        /// </summary>
        public static string WSerial_1 {
            get {
                return ResourceManager.GetString("WSerial_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Nessuna porta seriale trovata. Controllare il cavo o indi...
        /// </summary>
        public static string WSerial_12 {
            get {
                return ResourceManager.GetString("WSerial_12", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Scrivere il numero della porta COM del cavo seriale.
        /// </summary>
        public static string WSerial_15 {
            get {
                return ResourceManager.GetString("WSerial_15", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Sono state trovate più porte seriali. Scegliere quella de...
        /// </summary>
        public static string WSerial_18 {
            get {
                return ResourceManager.GetString("WSerial_18", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Ricerca della porta seriale
        /// </summary>
        public static string WSerial_2 {
            get {
                return ResourceManager.GetString("WSerial_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Collegare il cavo della pedana al computer e premere Pros...
        /// </summary>
        public static string WSerial_3 {
            get {
                return ResourceManager.GetString("WSerial_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Porta seriale trovata
        /// </summary>
        public static string WSerial_4 {
            get {
                return ResourceManager.GetString("WSerial_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a La pedana è collegata alla porta {0}.
        /// </summary>
        public static string WSerial_5 {
            get {
                return ResourceManager.GetString("WSerial_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a X destro
        /// </summary>
        public static string XDx {
            get {
                return ResourceManager.GetString("XDx", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a X sinistro
        /// </summary>
        public static string XSx {
            get {
                return ResourceManager.GetString("XSx", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Y destro
        /// </summary>
        public static string YDx {
            get {
                return ResourceManager.GetString("YDx", resourceCulture);
            }
        }

        /// <summary>
        ///   Stringa simile a Y sinistro
        /// </summary>
        public static string YSx {
            get {
                return ResourceManager.GetString("YSx", resourceCulture);
            }
        }
    }
}
