using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ValbeFen.WebServiceAnamnesi {

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Anamnesi", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public class Anamnesi : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CODANAMNESIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDANAMNESIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDPAZIENTEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSEZIONEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValoreCampoSezioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValoreDescrizioneTipologiaField;
        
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
        public string CODANAMNESI {
            get {
                return this.CODANAMNESIField;
            }
            set {
                if ((object.ReferenceEquals(this.CODANAMNESIField, value) != true)) {
                    this.CODANAMNESIField = value;
                    this.RaisePropertyChanged("CODANAMNESI");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDANAMNESI {
            get {
                return this.IDANAMNESIField;
            }
            set {
                if ((this.IDANAMNESIField.Equals(value) != true)) {
                    this.IDANAMNESIField = value;
                    this.RaisePropertyChanged("IDANAMNESI");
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
        public int IDSEZIONE {
            get {
                return this.IDSEZIONEField;
            }
            set {
                if ((this.IDSEZIONEField.Equals(value) != true)) {
                    this.IDSEZIONEField = value;
                    this.RaisePropertyChanged("IDSEZIONE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValoreCampoSezione {
            get {
                return this.ValoreCampoSezioneField;
            }
            set {
                if ((object.ReferenceEquals(this.ValoreCampoSezioneField, value) != true)) {
                    this.ValoreCampoSezioneField = value;
                    this.RaisePropertyChanged("ValoreCampoSezione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValoreDescrizioneTipologia {
            get {
                return this.ValoreDescrizioneTipologiaField;
            }
            set {
                if ((object.ReferenceEquals(this.ValoreDescrizioneTipologiaField, value) != true)) {
                    this.ValoreDescrizioneTipologiaField = value;
                    this.RaisePropertyChanged("ValoreDescrizioneTipologia");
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
    public class ServiceAnamnesiClient : System.ServiceModel.ClientBase<IServiceAnamnesi>, IServiceAnamnesi {

        public ServiceAnamnesiClient() {
        }

        public ServiceAnamnesiClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public ServiceAnamnesiClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceAnamnesiClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceAnamnesiClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public string Test() {
            return base.Channel.Test();
        }

        public Anamnesi Leggi1(int IDANAMNESI) {
            return base.Channel.Leggi1(IDANAMNESI);
        }

        public System.Collections.Generic.List<Anamnesi> LeggiPaziente(int IDPAZIENTE) {
            return base.Channel.LeggiPaziente(IDPAZIENTE);
        }

        public System.Collections.Generic.List<Anamnesi> LeggiPazienteSezione(int IDPAZIENTE, int IDSEZIONE) {
            return base.Channel.LeggiPazienteSezione(IDPAZIENTE, IDSEZIONE);
        }

        public bool Update(Anamnesi o) {
            return base.Channel.Update(o);
        }

        public bool Insert(Anamnesi o) {
            return base.Channel.Insert(o);
        }

        public bool Delete(Anamnesi o) {
            return base.Channel.Delete(o);
        }

        public bool DeleteAnamnesiSezione(int IDSEZIONE) {
            return base.Channel.DeleteAnamnesiSezione(IDSEZIONE);
        }

        public bool DeleteAnamnesiPaziente(int IDPAZIENTE) {
            return base.Channel.DeleteAnamnesiPaziente(IDPAZIENTE);
        }
    }
}
