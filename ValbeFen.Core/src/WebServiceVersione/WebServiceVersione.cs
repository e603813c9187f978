#pragma warning disable 1591

namespace ValbeFen.WebServiceVersione {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Versione", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.SerializableAttribute()]
    public class Versione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DBVERField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ExternDBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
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
        public int DBVER {
            get {
                return this.DBVERField;
            }
            set {
                if ((this.DBVERField.Equals(value) != true)) {
                    this.DBVERField = value;
                    this.RaisePropertyChanged("DBVER");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ExternDB {
            get {
                return this.ExternDBField;
            }
            set {
                if ((this.ExternDBField.Equals(value) != true)) {
                    this.ExternDBField = value;
                    this.RaisePropertyChanged("ExternDB");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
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
    public class ServiceVersioneClient : System.ServiceModel.ClientBase<IServiceVersione>, IServiceVersione {
        
        /// <remarks/>
        public ServiceVersioneClient() {
        }
        
        /// <remarks/>
        public ServiceVersioneClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ServiceVersioneClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiceVersioneClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiceVersioneClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public string Test() {
            return base.Channel.Test();
        }
        
        /// <remarks/>
        public ValbeFen.WebServiceVersione.Versione Leggi1(int ID) {
            return base.Channel.Leggi1(ID);
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<ValbeFen.WebServiceVersione.Versione> LeggiTutto() {
            return base.Channel.LeggiTutto();
        }
        
        /// <remarks/>
        public bool Update(ValbeFen.WebServiceVersione.Versione o) {
            return base.Channel.Update(o);
        }
        
        /// <remarks/>
        public bool Insert(ValbeFen.WebServiceVersione.Versione o) {
            return base.Channel.Insert(o);
        }
        
        /// <remarks/>
        public bool Delete(ValbeFen.WebServiceVersione.Versione o) {
            return base.Channel.Delete(o);
        }
    }
}

#pragma warning restore 1591
