namespace ValbeFen.WebServiceEsame {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Esame", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.Serializable()]
    public class Esame : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CODESAMEField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CanaleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CheckedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodDottoreEsternoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodStudioEsternoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] DatiPesateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DurataEsame_msField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Drawing.Bitmap FotoFineEsameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double HzField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDESAMEField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDPAZIENTEField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSTUDIOField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<ValbeFen.WebServiceEsame.Pesata> ListaPesateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValbeFen.WebServiceEsame.MonoPodalicoEnum MonoPodalicoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValbeFen.WebServiceEsame.EsameStatoEnum StatoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VersioneSoftwareField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
        public string CODESAME {
            get {
                return this.CODESAMEField;
            }
            set {
                if ((object.ReferenceEquals(this.CODESAMEField, value) != true)) {
                    this.CODESAMEField = value;
                    this.RaisePropertyChanged("CODESAME");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Canale {
            get {
                return this.CanaleField;
            }
            set {
                if ((this.CanaleField.Equals(value) != true)) {
                    this.CanaleField = value;
                    this.RaisePropertyChanged("Canale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
        public bool Checked {
            get {
                return this.CheckedField;
            }
            set {
                if ((this.CheckedField.Equals(value) != true)) {
                    this.CheckedField = value;
                    this.RaisePropertyChanged("Checked");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
        public System.DateTime Data {
            get {
                return this.DataField;
            }
            set {
                if ((this.DataField.Equals(value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
        public byte[] DatiPesate {
            get {
                return this.DatiPesateField;
            }
            set {
                if ((object.ReferenceEquals(this.DatiPesateField, value) != true)) {
                    this.DatiPesateField = value;
                    this.RaisePropertyChanged("DatiPesate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descrizione {
            get {
                return this.DescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.DescrizioneField, value) != true)) {
                    this.DescrizioneField = value;
                    this.RaisePropertyChanged("Descrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DurataEsame_ms {
            get {
                return this.DurataEsame_msField;
            }
            set {
                if ((this.DurataEsame_msField.Equals(value) != true)) {
                    this.DurataEsame_msField = value;
                    this.RaisePropertyChanged("DurataEsame_ms");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
        public System.Drawing.Bitmap FotoFineEsame {
            get {
                return this.FotoFineEsameField;
            }
            set {
                if ((object.ReferenceEquals(this.FotoFineEsameField, value) != true)) {
                    this.FotoFineEsameField = value;
                    this.RaisePropertyChanged("FotoFineEsame");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Hz {
            get {
                return this.HzField;
            }
            set {
                if ((this.HzField.Equals(value) != true)) {
                    this.HzField = value;
                    this.RaisePropertyChanged("Hz");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDESAME {
            get {
                return this.IDESAMEField;
            }
            set {
                if ((this.IDESAMEField.Equals(value) != true)) {
                    this.IDESAMEField = value;
                    this.RaisePropertyChanged("IDESAME");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDPAZIENTE {
            get {
                return this.IDPAZIENTEField;
            }
            set {
                if ((this.IDPAZIENTEField.Equals(value) != true)) {
                    this.IDPAZIENTEField = value;
                    this.RaisePropertyChanged("IDPAZIENTE");
                }
            }
        }
        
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

        [System.Runtime.Serialization.DataMemberAttribute()]        
        public System.Collections.Generic.List<ValbeFen.WebServiceEsame.Pesata> ListaPesate {
            get {
                return this.ListaPesateField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaPesateField, value) != true)) {
                    this.ListaPesateField = value;
                    this.RaisePropertyChanged("ListaPesate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ValbeFen.WebServiceEsame.MonoPodalicoEnum MonoPodalico {
            get {
                return this.MonoPodalicoField;
            }
            set {
                if ((this.MonoPodalicoField.Equals(value) != true)) {
                    this.MonoPodalicoField = value;
                    this.RaisePropertyChanged("MonoPodalico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ValbeFen.WebServiceEsame.EsameStatoEnum Stato {
            get {
                return this.StatoField;
            }
            set {
                if ((this.StatoField.Equals(value) != true)) {
                    this.StatoField = value;
                    this.RaisePropertyChanged("Stato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VersioneSoftware {
            get {
                return this.VersioneSoftwareField;
            }
            set {
                if ((this.VersioneSoftwareField.Equals(value) != true)) {
                    this.VersioneSoftwareField = value;
                    this.RaisePropertyChanged("VersioneSoftware");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Pesata", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.Serializable()]
    public class Pesata : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double D1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double D2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double D3Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NPesataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double S1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double S2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double S3Field;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double D1 {
            get {
                return this.D1Field;
            }
            set {
                if ((this.D1Field.Equals(value) != true)) {
                    this.D1Field = value;
                    this.RaisePropertyChanged("D1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double D2 {
            get {
                return this.D2Field;
            }
            set {
                if ((this.D2Field.Equals(value) != true)) {
                    this.D2Field = value;
                    this.RaisePropertyChanged("D2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double D3 {
            get {
                return this.D3Field;
            }
            set {
                if ((this.D3Field.Equals(value) != true)) {
                    this.D3Field = value;
                    this.RaisePropertyChanged("D3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NPesata {
            get {
                return this.NPesataField;
            }
            set {
                if ((this.NPesataField.Equals(value) != true)) {
                    this.NPesataField = value;
                    this.RaisePropertyChanged("NPesata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double S1 {
            get {
                return this.S1Field;
            }
            set {
                if ((this.S1Field.Equals(value) != true)) {
                    this.S1Field = value;
                    this.RaisePropertyChanged("S1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double S2 {
            get {
                return this.S2Field;
            }
            set {
                if ((this.S2Field.Equals(value) != true)) {
                    this.S2Field = value;
                    this.RaisePropertyChanged("S2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double S3 {
            get {
                return this.S3Field;
            }
            set {
                if ((this.S3Field.Equals(value) != true)) {
                    this.S3Field = value;
                    this.RaisePropertyChanged("S3");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceEsameClient : System.ServiceModel.ClientBase<ValbeFen.WebServiceEsame.IServiceEsame>, ValbeFen.WebServiceEsame.IServiceEsame {
        
        public ServiceEsameClient() {
        }
        
        public ServiceEsameClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceEsameClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceEsameClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceEsameClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            return base.Channel.Test();
        }
        
        public ValbeFen.WebServiceEsame.Esame Leggi1(int IDPAZIENTE, int IDESAME) {
            return base.Channel.Leggi1(IDPAZIENTE, IDESAME);
        }
        
        public ValbeFen.WebServiceEsame.Esame LeggiPrimoEsame(int IDPAZIENTE) {
            return base.Channel.LeggiPrimoEsame(IDPAZIENTE);
        }
        
        public ValbeFen.WebServiceEsame.Esame LeggiUltimoEsamePaziente(int IDPAZIENTE) {
            return base.Channel.LeggiUltimoEsamePaziente(IDPAZIENTE);
        }
        
        public System.Collections.Generic.List<int> LeggiPazientiEsami(System.DateTime dtDa, System.DateTime dtA) {
            return base.Channel.LeggiPazientiEsami(dtDa, dtA);
        }
        
        public ValbeFen.WebServiceEsame.Esame LeggiPazienteEsameData(System.DateTime data, int IDPAZIENTE) {
            return base.Channel.LeggiPazienteEsameData(data, IDPAZIENTE);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiPazienteEsameData1(System.DateTime dtDa, System.DateTime dtA, int IDPAZIENTE) {
            return base.Channel.LeggiPazienteEsameData1(dtDa, dtA, IDPAZIENTE);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiTutto() {
            return base.Channel.LeggiTutto();
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiTutto1(int IDPAZIENTE) {
            return base.Channel.LeggiTutto1(IDPAZIENTE);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset) {
            return base.Channel.LeggiUltimiEsami(IDPAZIENTE, limit, offset);
        }
        
        public int LeggiTuttoCount() {
            return base.Channel.LeggiTuttoCount();
        }
        
        public int LeggiTuttoCount1(int IDPAZIENTE) {
            return base.Channel.LeggiTuttoCount1(IDPAZIENTE);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiEsamiUtente(int IDUTENTE) {
            return base.Channel.LeggiEsamiUtente(IDUTENTE);
        }
        
        public int LeggiEsamiUtenteCount(int IDUTENTE) {
            return base.Channel.LeggiEsamiUtenteCount(IDUTENTE);
        }
        
        public ValbeFen.WebServiceEsame.Esame CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default) {
            return base.Channel.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default);
        }
        
        public ValbeFen.WebServiceEsame.Esame CreaNuovoEsame(ValbeFen.WebServiceEsame.Esame es) {
            return base.Channel.CreaNuovoEsame(es);
        }
        
        public bool Update(ValbeFen.WebServiceEsame.Esame o) {
            return base.Channel.Update(o);
        }
        
        public bool Insert(ValbeFen.WebServiceEsame.Esame o) {
            return base.Channel.Insert(o);
        }
        
        public bool Delete(ValbeFen.WebServiceEsame.Esame o) {
            return base.Channel.Delete(o);
        }
        
        public bool DeleteEsamiPaziente(int IDPAZIENTE) {
            return base.Channel.DeleteEsamiPaziente(IDPAZIENTE);
        }
        
        public bool ExecuteVACUUM() {
            return base.Channel.ExecuteVACUUM();
        }
    }
}
