namespace ValbeFen.WebServiceTipoEsameBio {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoEsame", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ValbeFen.WebServiceTipoEsameBio.TipoEsameBio))]
    public partial class TipoEsame : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CODESAMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodTitoloField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DirtyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DurataPredefinita_msField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EntitaUtenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double HzField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsMonopodalicoDXField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsMonopodalicoSXField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrdineField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RichiestaDescrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitoloDescrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool VisibileField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TipoHardwareField;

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
        public string CodTitolo {
            get {
                return this.CodTitoloField;
            }
            set {
                if ((object.ReferenceEquals(this.CodTitoloField, value) != true)) {
                    this.CodTitoloField = value;
                    this.RaisePropertyChanged("CodTitolo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Dirty {
            get {
                return this.DirtyField;
            }
            set {
                if ((this.DirtyField.Equals(value) != true)) {
                    this.DirtyField = value;
                    this.RaisePropertyChanged("Dirty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DurataPredefinita_ms {
            get {
                return this.DurataPredefinita_msField;
            }
            set {
                if ((this.DurataPredefinita_msField.Equals(value) != true)) {
                    this.DurataPredefinita_msField = value;
                    this.RaisePropertyChanged("DurataPredefinita_ms");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EntitaUtente {
            get {
                return this.EntitaUtenteField;
            }
            set {
                if ((this.EntitaUtenteField.Equals(value) != true)) {
                    this.EntitaUtenteField = value;
                    this.RaisePropertyChanged("EntitaUtente");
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
        public bool IsMonopodalicoDX {
            get {
                return this.IsMonopodalicoDXField;
            }
            set {
                if ((this.IsMonopodalicoDXField.Equals(value) != true)) {
                    this.IsMonopodalicoDXField = value;
                    this.RaisePropertyChanged("IsMonopodalicoDX");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMonopodalicoSX {
            get {
                return this.IsMonopodalicoSXField;
            }
            set {
                if ((this.IsMonopodalicoSXField.Equals(value) != true)) {
                    this.IsMonopodalicoSXField = value;
                    this.RaisePropertyChanged("IsMonopodalicoSX");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Ordine {
            get {
                return this.OrdineField;
            }
            set {
                if ((this.OrdineField.Equals(value) != true)) {
                    this.OrdineField = value;
                    this.RaisePropertyChanged("Ordine");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RichiestaDescrizione {
            get {
                return this.RichiestaDescrizioneField;
            }
            set {
                if ((this.RichiestaDescrizioneField.Equals(value) != true)) {
                    this.RichiestaDescrizioneField = value;
                    this.RaisePropertyChanged("RichiestaDescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TitoloDescrizione {
            get {
                return this.TitoloDescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.TitoloDescrizioneField, value) != true)) {
                    this.TitoloDescrizioneField = value;
                    this.RaisePropertyChanged("TitoloDescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Visibile {
            get {
                return this.VisibileField;
            }
            set {
                if ((this.VisibileField.Equals(value) != true)) {
                    this.VisibileField = value;
                    this.RaisePropertyChanged("Visibile");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TipoHardware {
            get {
                return this.TipoHardwareField;
            }
            set {
                if ((this.TipoHardwareField.Equals(value) != true)) {
                    this.TipoHardwareField = value;
                    this.RaisePropertyChanged("TipoHardware");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoEsameBio", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public partial class TipoEsameBio : ValbeFen.WebServiceTipoEsameBio.TipoEsame {
    }
}


namespace ValbeFen.WebServiceTipoEsameBio {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceTipoEsameBioClient : System.ServiceModel.ClientBase<ValbeFen.WebServiceTipoEsameBio.IServiceTipoEsameBio>, ValbeFen.WebServiceTipoEsameBio.IServiceTipoEsameBio {
        
        public ServiceTipoEsameBioClient() {
        }
        
        public ServiceTipoEsameBioClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceTipoEsameBioClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceTipoEsameBioClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceTipoEsameBioClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            return base.Channel.Test();
        }
        
        public ValbeFen.WebServiceTipoEsameBio.TipoEsameBio Leggi1(string CODESAME) {
            return base.Channel.Leggi1(CODESAME);
        }
        
        public ValbeFen.WebServiceTipoEsameBio.TipoEsameBio LeggiUltimaEntita(int TipoHardware) {
            return base.Channel.LeggiUltimaEntita(TipoHardware);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceTipoEsameBio.TipoEsameBio> LeggiTutto(int TipoHardware) {
            return base.Channel.LeggiTutto(TipoHardware);
        }
        
        public int LeggiTuttoCount(int TipoHardware) {
            return base.Channel.LeggiTuttoCount(TipoHardware);
        }
        
        public System.Collections.Generic.Dictionary<string, ValbeFen.WebServiceTipoEsameBio.TipoEsameBio> CaricaTipoEsami(int TipoHardware) {
            return base.Channel.CaricaTipoEsami(TipoHardware);
        }
        
        public bool Update(ValbeFen.WebServiceTipoEsameBio.TipoEsameBio o) {
            return base.Channel.Update(o);
        }
        
        public bool Insert(ValbeFen.WebServiceTipoEsameBio.TipoEsameBio o) {
            return base.Channel.Insert(o);
        }
        
        public bool Delete(ValbeFen.WebServiceTipoEsameBio.TipoEsameBio o) {
            return base.Channel.Delete(o);
        }
    }
}
