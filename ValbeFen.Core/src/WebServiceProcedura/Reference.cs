namespace ValbeFen.WebServiceProcedura {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Procedura", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public partial class Procedura : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EntitaUtenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDPROCEDURAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomeField;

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
        public int IDPROCEDURA {
            get {
                return this.IDPROCEDURAField;
            }
            set {
                if ((this.IDPROCEDURAField.Equals(value) != true)) {
                    this.IDPROCEDURAField = value;
                    this.RaisePropertyChanged("IDPROCEDURA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
}


namespace ValbeFen.WebServiceProcedura {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceProceduraClient : System.ServiceModel.ClientBase<ValbeFen.WebServiceProcedura.IServiceProcedura>, ValbeFen.WebServiceProcedura.IServiceProcedura {
        
        public ServiceProceduraClient() {
        }
        
        public ServiceProceduraClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceProceduraClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceProceduraClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceProceduraClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            return base.Channel.Test();
        }
        
        public ValbeFen.WebServiceProcedura.Procedura Leggi1(int IDPROCEDURA) {
            return base.Channel.Leggi1(IDPROCEDURA);
        }
        
        public ValbeFen.WebServiceProcedura.Procedura LeggiUltimaEntita(int TipoHardware) {
            return base.Channel.LeggiUltimaEntita(TipoHardware);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceProcedura.Procedura> LeggiTutto(int TipoHardware) {
            return base.Channel.LeggiTutto(TipoHardware);
        }
        
        public int LeggiTuttoCount(int TipoHardware) {
            return base.Channel.LeggiTuttoCount(TipoHardware);
        }
        
        public bool Update(ValbeFen.WebServiceProcedura.Procedura o) {
            return base.Channel.Update(o);
        }
        
        public bool Insert(ValbeFen.WebServiceProcedura.Procedura o) {
            return base.Channel.Insert(o);
        }
        
        public bool Delete(ValbeFen.WebServiceProcedura.Procedura o) {
            return base.Channel.Delete(o);
        }
        
        public bool DeleteProcedura(int IDPROCEDURA) {
            return base.Channel.DeleteProcedura(IDPROCEDURA);
        }
    }
}
