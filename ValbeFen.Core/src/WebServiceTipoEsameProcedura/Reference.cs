namespace ValbeFen.WebServiceTipoEsameProcedura {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoEsameProcedura", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public partial class TipoEsameProcedura : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CODESAMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DirtyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EntitaUtenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDESAMEPROCEDURAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDPROCEDURAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrdineField;
        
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
        public int IDESAMEPROCEDURA {
            get {
                return this.IDESAMEPROCEDURAField;
            }
            set {
                if ((this.IDESAMEPROCEDURAField.Equals(value) != true)) {
                    this.IDESAMEPROCEDURAField = value;
                    this.RaisePropertyChanged("IDESAMEPROCEDURA");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace ValbeFen.WebServiceTipoEsameProcedura {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceTipoEsameProceduraClient : System.ServiceModel.ClientBase<ValbeFen.WebServiceTipoEsameProcedura.IServiceTipoEsameProcedura>, ValbeFen.WebServiceTipoEsameProcedura.IServiceTipoEsameProcedura {
        
        public ServiceTipoEsameProceduraClient() {
        }
        
        public ServiceTipoEsameProceduraClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceTipoEsameProceduraClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceTipoEsameProceduraClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceTipoEsameProceduraClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            return base.Channel.Test();
        }
        
        public ValbeFen.WebServiceTipoEsameProcedura.TipoEsameProcedura Leggi1(int IDESAMEPROCEDURA) {
            return base.Channel.Leggi1(IDESAMEPROCEDURA);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceTipoEsameProcedura.TipoEsameProcedura> LeggiProcedura(int IDPROCEDURA) {
            return base.Channel.LeggiProcedura(IDPROCEDURA);
        }
        
        public int LeggiProceduraCount(int IDPROCEDURA) {
            return base.Channel.LeggiProceduraCount(IDPROCEDURA);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceTipoEsameProcedura.TipoEsameProcedura> LeggiTutto() {
            return base.Channel.LeggiTutto();
        }
        
        public int LeggiTuttoCount() {
            return base.Channel.LeggiTuttoCount();
        }
        
        public ValbeFen.WebServiceTipoEsameProcedura.TipoEsameProcedura LeggiUltimaEntita() {
            return base.Channel.LeggiUltimaEntita();
        }
        
        public bool Update(ValbeFen.WebServiceTipoEsameProcedura.TipoEsameProcedura o) {
            return base.Channel.Update(o);
        }
        
        public bool Insert(ValbeFen.WebServiceTipoEsameProcedura.TipoEsameProcedura o) {
            return base.Channel.Insert(o);
        }
        
        public bool Delete(ValbeFen.WebServiceTipoEsameProcedura.TipoEsameProcedura o) {
            return base.Channel.Delete(o);
        }
        
        public bool DeleteProcedura(int IDPROCEDURA) {
            return base.Channel.DeleteProcedura(IDPROCEDURA);
        }
    }
}
