#pragma warning disable 1591

namespace ValbeFen.WebServiceUtente {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Utente", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.SerializableAttribute()]
    public class Utente : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AliasExportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDUTENTEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UltimoAccessoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UltimoAccessoPrecedenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UsernameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AliasExport {
            get {
                return this.AliasExportField;
            }
            set {
                if ((object.ReferenceEquals(this.AliasExportField, value) != true)) {
                    this.AliasExportField = value;
                    this.RaisePropertyChanged("AliasExport");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDUTENTE {
            get {
                return this.IDUTENTEField;
            }
            set {
                if ((this.IDUTENTEField.Equals(value) != true)) {
                    this.IDUTENTEField = value;
                    this.RaisePropertyChanged("IDUTENTE");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UltimoAccesso {
            get {
                return this.UltimoAccessoField;
            }
            set {
                if ((this.UltimoAccessoField.Equals(value) != true)) {
                    this.UltimoAccessoField = value;
                    this.RaisePropertyChanged("UltimoAccesso");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UltimoAccessoPrecedente {
            get {
                return this.UltimoAccessoPrecedenteField;
            }
            set {
                if ((this.UltimoAccessoPrecedenteField.Equals(value) != true)) {
                    this.UltimoAccessoPrecedenteField = value;
                    this.RaisePropertyChanged("UltimoAccessoPrecedente");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.UsernameField, value) != true)) {
                    this.UsernameField = value;
                    this.RaisePropertyChanged("Username");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostServiziInfo", Namespace="http://schemas.datacontract.org/2004/07/LizardWorkstationServer.Servizi")]
    [System.SerializableAttribute()]
    public class HostServiziInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSTUDIOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<ValbeFen.WebServiceUtente.HostServiziClient> ListaClientField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ulong NumCallField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumClientsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumReceivedBroadcastField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumSentBroadcastField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VersioneBuildField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VersioneWSField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDSTUDIO {
            get {
                return this.IDSTUDIOField;
            }
            set {
                if ((this.IDSTUDIOField.Equals(value) != true)) {
                    this.IDSTUDIOField = value;
                    this.RaisePropertyChanged("IDSTUDIO");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ValbeFen.WebServiceUtente.HostServiziClient> ListaClient {
            get {
                return this.ListaClientField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaClientField, value) != true)) {
                    this.ListaClientField = value;
                    this.RaisePropertyChanged("ListaClient");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ulong NumCall {
            get {
                return this.NumCallField;
            }
            set {
                if ((this.NumCallField.Equals(value) != true)) {
                    this.NumCallField = value;
                    this.RaisePropertyChanged("NumCall");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumClients {
            get {
                return this.NumClientsField;
            }
            set {
                if ((this.NumClientsField.Equals(value) != true)) {
                    this.NumClientsField = value;
                    this.RaisePropertyChanged("NumClients");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumReceivedBroadcast {
            get {
                return this.NumReceivedBroadcastField;
            }
            set {
                if ((this.NumReceivedBroadcastField.Equals(value) != true)) {
                    this.NumReceivedBroadcastField = value;
                    this.RaisePropertyChanged("NumReceivedBroadcast");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumSentBroadcast {
            get {
                return this.NumSentBroadcastField;
            }
            set {
                if ((this.NumSentBroadcastField.Equals(value) != true)) {
                    this.NumSentBroadcastField = value;
                    this.RaisePropertyChanged("NumSentBroadcast");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Versione {
            get {
                return this.VersioneField;
            }
            set {
                if ((object.ReferenceEquals(this.VersioneField, value) != true)) {
                    this.VersioneField = value;
                    this.RaisePropertyChanged("Versione");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VersioneBuild {
            get {
                return this.VersioneBuildField;
            }
            set {
                if ((this.VersioneBuildField.Equals(value) != true)) {
                    this.VersioneBuildField = value;
                    this.RaisePropertyChanged("VersioneBuild");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VersioneWS {
            get {
                return this.VersioneWSField;
            }
            set {
                if ((this.VersioneWSField.Equals(value) != true)) {
                    this.VersioneWSField = value;
                    this.RaisePropertyChanged("VersioneWS");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostServiziClient", Namespace="http://schemas.datacontract.org/2004/07/LizardWorkstationServer.Servizi")]
    [System.SerializableAttribute()]
    public class HostServiziClient : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IpField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdateField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HostName {
            get {
                return this.HostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.HostNameField, value) != true)) {
                    this.HostNameField = value;
                    this.RaisePropertyChanged("HostName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ip {
            get {
                return this.IpField;
            }
            set {
                if ((object.ReferenceEquals(this.IpField, value) != true)) {
                    this.IpField = value;
                    this.RaisePropertyChanged("Ip");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdate {
            get {
                return this.LastUpdateField;
            }
            set {
                if ((this.LastUpdateField.Equals(value) != true)) {
                    this.LastUpdateField = value;
                    this.RaisePropertyChanged("LastUpdate");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceUtenteClient : System.ServiceModel.ClientBase<IServiceUtente>, IServiceUtente {
        
        /// <remarks/>
        public ServiceUtenteClient() {
        }
        
        /// <remarks/>
        public ServiceUtenteClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ServiceUtenteClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiceUtenteClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiceUtenteClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public string Test() {
            return base.Channel.Test();
        }
        
        /// <remarks/>
        public ValbeFen.WebServiceUtente.Utente Leggi1(int IDUTENTE) {
            return base.Channel.Leggi1(IDUTENTE);
        }
        
        /// <remarks/>
        public ValbeFen.WebServiceUtente.Utente LeggiUltimoUtente() {
            return base.Channel.LeggiUltimoUtente();
        }
        
        /// <remarks/>
        public ValbeFen.WebServiceUtente.Utente LeggiCercaUsername(string username) {
            return base.Channel.LeggiCercaUsername(username);
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<ValbeFen.WebServiceUtente.Utente> LeggiTutto() {
            return base.Channel.LeggiTutto();
        }
        
        /// <remarks/>
        public int LeggiTuttoCount() {
            return base.Channel.LeggiTuttoCount();
        }
        
        /// <remarks/>
        public bool UpdateUltimoAccesso(ValbeFen.WebServiceUtente.Utente o) {
            return base.Channel.UpdateUltimoAccesso(o);
        }
        
        /// <remarks/>
        public bool Update(ValbeFen.WebServiceUtente.Utente o) {
            return base.Channel.Update(o);
        }
        
        /// <remarks/>
        public bool Insert(ValbeFen.WebServiceUtente.Utente o) {
            return base.Channel.Insert(o);
        }
        
        /// <remarks/>
        public bool Delete(ValbeFen.WebServiceUtente.Utente o) {
            return base.Channel.Delete(o);
        }
        
        /// <remarks/>
        public bool EseguiBackupRemoto(int IDSTUDIO, string PK, string psw_zipfile_chiaro) {
            return base.Channel.EseguiBackupRemoto(IDSTUDIO, PK, psw_zipfile_chiaro);
        }
        
        /// <remarks/>
        public int RipristinaBackupRemoto(int IDSTUDIO, string PK, string psw_zipfile_chiaro) {
            return base.Channel.RipristinaBackupRemoto(IDSTUDIO, PK, psw_zipfile_chiaro);
        }
        
        /// <remarks/>
        public ValbeFen.WebServiceUtente.HostServiziInfo GetInfoServizio(bool GetDettagliClient) {
            return base.Channel.GetInfoServizio(GetDettagliClient);
        }
        
        /// <remarks/>
        public bool EseguiAggiornamento(string pw, string ludNomeFile, string luwsNomeFile, byte[] ludFile, byte[] luwsFile) {
            return base.Channel.EseguiAggiornamento(pw, ludNomeFile, luwsNomeFile, ludFile, luwsFile);
        }
    }
}

#pragma warning restore 1591
