/*
 * Defines the Paziente data contract and ServicePazienteClient, which reads and writes Paziente
 * records on the remote service through IServicePaziente. Paziente keeps each value in a private
 * field. Its setters raise PropertyChanged only when the value actually changes, and unknown
 * incoming members are kept in ExtensionData so they survive a round trip. The client offers
 * several overloads that narrow reads by IDUTENTE, Canale, a surname range or a list of ids. It
 * also offers counts, specialised updates and bulk deletion. Every method is a synchronous call on
 * the channel: filtering, matching and storage all happen on the service.
 */
namespace ValbeFen.WebServicePaziente {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Paziente", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [global::System.SerializableAttribute()]
    public partial class Paziente : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Keeps undeclared members from the service so they are written back with the object. It
        /// is excluded from binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Altezza_cm is a plain int. A new Paziente has 0 here, and nothing in this class limits
        /// the range.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int Altezza_cmField;
        
        /// <summary>
        /// BitArr is a uint, 0 to 4294967295. This class passes it through without touching
        /// individual bits.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CAPField;
        
        /// <summary>
        /// Canale is also a parameter of LeggiCercaCognome2 and 3, Leggi12 and LeggiTutto2 and 3.
        /// This field is 0 until assigned.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CanaleField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CittaField;
        
        /// <summary>
        /// CodDottoreEsterno and CodStudioEsterno are free strings. Nothing here checks their
        /// format.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodDottoreEsternoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodStudioEsternoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CognomeField;
        
        /// <summary>
        /// DataNascita is DateTime.MinValue until set. LeggiCognomeNome takes a DateTime with the
        /// same name.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataNascitaField;
        
        /// <summary>
        /// Foto, FotoThumb and FotoThumbBig are three independent Bitmap references. Nothing in
        /// this class derives one from another or keeps them in step.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Drawing.Bitmap FotoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Drawing.Bitmap FotoThumbField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Drawing.Bitmap FotoThumbBigField;
        
        /// <summary>
        /// Fumatore and the other bool fields start as false.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FumatoreField;
        
        /// <summary>
        /// IDPAZIENTE is 0 on a new object. Leggi1, Leggi11 and Leggi12 take an int with the same
        /// name.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDPAZIENTEField;
        
        /// <summary>
        /// IDUTENTE appears as a parameter on most client reads and on DeletePazientiUtente.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDUTENTEField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ImportaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IndirizzoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MancinoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MantieniField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoteField;
        
        /// <summary>
        /// Peso_g is an int, so values above 2147483647 cannot be held.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int Peso_gField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProfessioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProvinciaField;
        
        /// <summary>
        /// Scarpe_num is an int with no range check here.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int Scarpe_numField;
        
        /// <summary>
        /// Sesso is a char, so a new object holds '\0' until set.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private char SessoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelefonoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitoloField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UltimoEsameField;
        
        /// <summary>
        /// Hidden from property grids. The serializer reaches it through IExtensibleDataObject.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Altezza_cm {
            get {
                return this.Altezza_cmField;
            }
            set {
                // Setting Altezza_cm to 170 on a new object raises one PropertyChanged. Setting
                // 170 again raises nothing.
                if ((this.Altezza_cmField.Equals(value) != true)) {
                    this.Altezza_cmField = value;
                    this.RaisePropertyChanged("Altezza_cm");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public uint BitArr {
            get {
                return this.BitArrField;
            }
            set {
                if ((this.BitArrField.Equals(value) != true)) {
                    this.BitArrField = value;
                    this.RaisePropertyChanged("BitArr");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CAP {
            get {
                return this.CAPField;
            }
            set {
                // The comparison is by reference, so a distinct string with the same text still
                // raises PropertyChanged.
                if ((object.ReferenceEquals(this.CAPField, value) != true)) {
                    this.CAPField = value;
                    this.RaisePropertyChanged("CAP");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Canale {
            get {
                return this.CanaleField;
            }
            set {
                // Setting Canale to the value it already holds raises no event.
                if ((this.CanaleField.Equals(value) != true)) {
                    this.CanaleField = value;
                    this.RaisePropertyChanged("Canale");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Citta {
            get {
                return this.CittaField;
            }
            set {
                if ((object.ReferenceEquals(this.CittaField, value) != true)) {
                    this.CittaField = value;
                    this.RaisePropertyChanged("Citta");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodDottoreEsterno {
            get {
                return this.CodDottoreEsternoField;
            }
            set {
                if ((object.ReferenceEquals(this.CodDottoreEsternoField, value) != true)) {
                    this.CodDottoreEsternoField = value;
                    this.RaisePropertyChanged("CodDottoreEsterno");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodStudioEsterno {
            get {
                return this.CodStudioEsternoField;
            }
            set {
                if ((object.ReferenceEquals(this.CodStudioEsternoField, value) != true)) {
                    this.CodStudioEsternoField = value;
                    this.RaisePropertyChanged("CodStudioEsterno");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Cognome {
            get {
                return this.CognomeField;
            }
            set {
                if ((object.ReferenceEquals(this.CognomeField, value) != true)) {
                    this.CognomeField = value;
                    this.RaisePropertyChanged("Cognome");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataNascita {
            get {
                return this.DataNascitaField;
            }
            set {
                // DateTime.Equals compares ticks only. A value with the same ticks but a different
                // Kind is treated as unchanged and not stored.
                if ((this.DataNascitaField.Equals(value) != true)) {
                    this.DataNascitaField = value;
                    this.RaisePropertyChanged("DataNascita");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Drawing.Bitmap Foto {
            get {
                return this.FotoField;
            }
            set {
                // Drawing into the stored Bitmap changes the photo without notification, because
                // only the reference is compared.
                if ((object.ReferenceEquals(this.FotoField, value) != true)) {
                    this.FotoField = value;
                    this.RaisePropertyChanged("Foto");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Drawing.Bitmap FotoThumb {
            get {
                return this.FotoThumbField;
            }
            set {
                // FotoThumb is compared by reference like Foto. Replacing Foto does not clear or
                // refresh this field.
                if ((object.ReferenceEquals(this.FotoThumbField, value) != true)) {
                    this.FotoThumbField = value;
                    this.RaisePropertyChanged("FotoThumb");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Drawing.Bitmap FotoThumbBig {
            get {
                return this.FotoThumbBigField;
            }
            set {
                // FotoThumbBig follows the same reference rule and is just as independent of Foto.
                if ((object.ReferenceEquals(this.FotoThumbBigField, value) != true)) {
                    this.FotoThumbBigField = value;
                    this.RaisePropertyChanged("FotoThumbBig");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Fumatore {
            get {
                return this.FumatoreField;
            }
            set {
                // Assigning false on a fresh object raises nothing, because the field already
                // holds false.
                if ((this.FumatoreField.Equals(value) != true)) {
                    this.FumatoreField = value;
                    this.RaisePropertyChanged("Fumatore");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int IDPAZIENTE {
            get {
                return this.IDPAZIENTEField;
            }
            set {
                if ((this.IDPAZIENTEField.Equals(value) != true)) {
                    // Changing IDPAZIENTE here only changes this local object. The service sees it
                    // only when the object is sent.
                    this.IDPAZIENTEField = value;
                    this.RaisePropertyChanged("IDPAZIENTE");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int IDUTENTE {
            get {
                return this.IDUTENTEField;
            }
            set {
                if ((this.IDUTENTEField.Equals(value) != true)) {
                    // Same rule as the other value types: an unchanged value raises no event.
                    this.IDUTENTEField = value;
                    this.RaisePropertyChanged("IDUTENTE");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Importa {
            get {
                return this.ImportaField;
            }
            set {
                if ((this.ImportaField.Equals(value) != true)) {
                    this.ImportaField = value;
                    this.RaisePropertyChanged("Importa");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Indirizzo {
            get {
                return this.IndirizzoField;
            }
            set {
                if ((object.ReferenceEquals(this.IndirizzoField, value) != true)) {
                    this.IndirizzoField = value;
                    this.RaisePropertyChanged("Indirizzo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Mancino {
            get {
                return this.MancinoField;
            }
            set {
                if ((this.MancinoField.Equals(value) != true)) {
                    this.MancinoField = value;
                    this.RaisePropertyChanged("Mancino");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Mantieni {
            get {
                return this.MantieniField;
            }
            set {
                if ((this.MantieniField.Equals(value) != true)) {
                    this.MantieniField = value;
                    this.RaisePropertyChanged("Mantieni");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Nome {
            get {
                return this.NomeField;
            }
            set {
                if ((object.ReferenceEquals(this.NomeField, value) != true)) {
                    this.NomeField = value;
                    this.RaisePropertyChanged("Nome");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Note {
            get {
                return this.NoteField;
            }
            set {
                if ((object.ReferenceEquals(this.NoteField, value) != true)) {
                    this.NoteField = value;
                    this.RaisePropertyChanged("Note");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Peso_g {
            get {
                return this.Peso_gField;
            }
            set {
                if ((this.Peso_gField.Equals(value) != true)) {
                    this.Peso_gField = value;
                    this.RaisePropertyChanged("Peso_g");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Professione {
            get {
                return this.ProfessioneField;
            }
            set {
                if ((object.ReferenceEquals(this.ProfessioneField, value) != true)) {
                    this.ProfessioneField = value;
                    this.RaisePropertyChanged("Professione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Provincia {
            get {
                return this.ProvinciaField;
            }
            set {
                if ((object.ReferenceEquals(this.ProvinciaField, value) != true)) {
                    this.ProvinciaField = value;
                    this.RaisePropertyChanged("Provincia");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Scarpe_num {
            get {
                return this.Scarpe_numField;
            }
            set {
                // Setting Scarpe_num to 42 twice raises PropertyChanged once.
                if ((this.Scarpe_numField.Equals(value) != true)) {
                    this.Scarpe_numField = value;
                    this.RaisePropertyChanged("Scarpe_num");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public char Sesso {
            get {
                return this.SessoField;
            }
            set {
                // char.Equals is exact, so changing 'M' to 'm' counts as a change and raises
                // PropertyChanged for "Sesso".
                if ((this.SessoField.Equals(value) != true)) {
                    this.SessoField = value;
                    this.RaisePropertyChanged("Sesso");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Stato {
            get {
                return this.StatoField;
            }
            set {
                if ((object.ReferenceEquals(this.StatoField, value) != true)) {
                    this.StatoField = value;
                    this.RaisePropertyChanged("Stato");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Telefono {
            get {
                return this.TelefonoField;
            }
            set {
                if ((object.ReferenceEquals(this.TelefonoField, value) != true)) {
                    this.TelefonoField = value;
                    this.RaisePropertyChanged("Telefono");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Titolo {
            get {
                return this.TitoloField;
            }
            set {
                if ((object.ReferenceEquals(this.TitoloField, value) != true)) {
                    this.TitoloField = value;
                    this.RaisePropertyChanged("Titolo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UltimoEsame {
            get {
                return this.UltimoEsameField;
            }
            set {
                // Only a tick difference counts as a change, so setting the same instant again
                // raises nothing.
                if ((this.UltimoEsameField.Equals(value) != true)) {
                    this.UltimoEsameField = value;
                    this.RaisePropertyChanged("UltimoEsame");
                }
            }
        }
        
        /// <summary>
        /// Raised after the field is updated, so handlers read the new value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is copied to a local so that an unsubscribe between the null check and the
        /// call cannot lead to invoking null. With no subscribers the call does nothing.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace ValbeFen.WebServicePaziente {
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServicePazienteClient : System.ServiceModel.ClientBase<IServicePaziente>, IServicePaziente {
        
        /// <summary>
        /// Uses the single configured endpoint for IServicePaziente; ClientBase throws if none or
        /// several exist.
        /// </summary>
        public ServicePazienteClient() {
        }
        
        public ServicePazienteClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Uses the named entry's binding but replaces its address with remoteAddress.
        /// </summary>
        public ServicePazienteClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServicePazienteClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the client from code, without any configuration entry.
        /// </summary>
        public ServicePazienteClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            // Forwards directly to base.Channel, and the first call opens the client. After a call
            // faults the channel, this instance cannot be reused.
            return base.Channel.Test();
        }
        
        public ValbeFen.WebServicePaziente.Paziente LeggiUltimoPaziente() {
            // Takes no arguments. Which record counts as the result is decided by the service.
            return base.Channel.LeggiUltimoPaziente();
        }
        
        public ValbeFen.WebServicePaziente.Paziente LeggiUltimoPaziente1(int IDUTENTE) {
            // Same request narrowed by IDUTENTE; the client adds no rule of its own.
            return base.Channel.LeggiUltimoPaziente1(IDUTENTE);
        }
        
        public ValbeFen.WebServicePaziente.Paziente LeggiCognomeNome(int IDUTENTE, string cognome, string nome, System.DateTime DataNascita) {
            // Passes the four arguments in order. Matching of cognome and nome, including case and
            // null handling, is done by the service.
            return base.Channel.LeggiCognomeNome(IDUTENTE, cognome, nome, DataNascita);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiCercaCognome(string cognome) {
            // Each overload adds arguments to the same surname search: IDUTENTE in 1, Canale in 2,
            // and a list of ids in 3.
            return base.Channel.LeggiCercaCognome(cognome);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiCercaCognome1(int IDUTENTE, string cognome) {
            return base.Channel.LeggiCercaCognome1(IDUTENTE, cognome);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiCercaCognome2(int IDUTENTE, string cognome, int Canale) {
            return base.Channel.LeggiCercaCognome2(IDUTENTE, cognome, Canale);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiCercaCognome3(int IDUTENTE, string cognome, int Canale, System.Collections.Generic.List<int> ListaPazientiIN) {
            // ListaPazientiIN is serialized into the request as a whole, so a long list makes the
            // message larger and can hit the binding's size limits.
            return base.Channel.LeggiCercaCognome3(IDUTENTE, cognome, Canale, ListaPazientiIN);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiCercaCognome4(int IDUTENTE, string cognomeDa, string cognomeA) {
            // cognomeDa and cognomeA are sent as given. Whether the range includes its ends is up
            // to the service.
            return base.Channel.LeggiCercaCognome4(IDUTENTE, cognomeDa, cognomeA);
        }
        
        public ValbeFen.WebServicePaziente.Paziente Leggi1(int IDPAZIENTE) {
            // Leggi11 and Leggi12 add IDUTENTE and then Canale to the same lookup by IDPAZIENTE.
            return base.Channel.Leggi1(IDPAZIENTE);
        }
        
        public ValbeFen.WebServicePaziente.Paziente Leggi11(int IDUTENTE, int IDPAZIENTE) {
            return base.Channel.Leggi11(IDUTENTE, IDPAZIENTE);
        }
        
        public ValbeFen.WebServicePaziente.Paziente Leggi12(int IDUTENTE, int IDPAZIENTE, int Canale) {
            return base.Channel.Leggi12(IDUTENTE, IDPAZIENTE, Canale);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiTutto() {
            // A full list returns in one reply. The overloads narrow it by IDUTENTE, Canale and
            // ListaPazientiIN.
            return base.Channel.LeggiTutto();
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiTutto1(int IDUTENTE) {
            return base.Channel.LeggiTutto1(IDUTENTE);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiTutto2(int IDUTENTE, int Canale) {
            return base.Channel.LeggiTutto2(IDUTENTE, Canale);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServicePaziente.Paziente> LeggiTutto3(int IDUTENTE, int Canale, System.Collections.Generic.List<int> ListaPazientiIN) {
            return base.Channel.LeggiTutto3(IDUTENTE, Canale, ListaPazientiIN);
        }
        
        public int LeggiTuttoCount() {
            // The count is taken on the service and may not match a later list if records change
            // in between.
            return base.Channel.LeggiTuttoCount();
        }
        
        public int LeggiTuttoCount1(int IDUTENTE) {
            // Counts only what the service associates with the given IDUTENTE.
            return base.Channel.LeggiTuttoCount1(IDUTENTE);
        }
        
        public bool UpdateAnamnesi(ValbeFen.WebServicePaziente.Paziente o) {
            // UpdateAnamnesi and UpdateUltimoEsame send the whole Paziente. Which fields get
            // written is decided by the service.
            return base.Channel.UpdateAnamnesi(o);
        }
        
        public bool UpdateUltimoEsame(ValbeFen.WebServicePaziente.Paziente o) {
            return base.Channel.UpdateUltimoEsame(o);
        }
        
        public bool Update(ValbeFen.WebServicePaziente.Paziente o) {
            // Update, Insert and Delete send the full object, photos and ExtensionData included,
            // and return the service's boolean reply.
            return base.Channel.Update(o);
        }
        
        public bool Insert(ValbeFen.WebServicePaziente.Paziente o) {
            return base.Channel.Insert(o);
        }
        
        public bool Delete(ValbeFen.WebServicePaziente.Paziente o) {
            return base.Channel.Delete(o);
        }
        
        public bool DeletePazientiUtente(int IDUTENTE) {
            // Sends only IDUTENTE, not a Paziente, and returns the service's boolean reply.
            return base.Channel.DeletePazientiUtente(IDUTENTE);
        }
        
        public bool ExecuteVACUUM() {
            // Takes no arguments and returns the service's boolean reply unchanged.
            return base.Channel.ExecuteVACUUM();
        }
    }
}
