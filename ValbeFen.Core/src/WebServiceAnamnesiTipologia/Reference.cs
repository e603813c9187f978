using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ValbeFen.WebServiceAnamnesiTipologia {

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AnamnesiTipologia", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public class AnamnesiTipologia : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CODANAMNESIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceDescrizioneRichiestaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceNomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EntitaUtenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSEZIONEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RichiedeDescrizioneField;
        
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
        public string CodiceDescrizioneRichiesta {
            get {
                return this.CodiceDescrizioneRichiestaField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceDescrizioneRichiestaField, value) != true)) {
                    this.CodiceDescrizioneRichiestaField = value;
                    this.RaisePropertyChanged("CodiceDescrizioneRichiesta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceNome {
            get {
                return this.CodiceNomeField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceNomeField, value) != true)) {
                    this.CodiceNomeField = value;
                    this.RaisePropertyChanged("CodiceNome");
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
        public bool RichiedeDescrizione {
            get {
                return this.RichiedeDescrizioneField;
            }
            set {
                if ((this.RichiedeDescrizioneField.Equals(value) != true)) {
                    this.RichiedeDescrizioneField = value;
                    this.RaisePropertyChanged("RichiedeDescrizione");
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AnamnesiSezione", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public class AnamnesiSezione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceCampoRichiestoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceSezioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EntitaUtenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSEZIONEField;
        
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
        public string CodiceCampoRichiesto {
            get {
                return this.CodiceCampoRichiestoField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceCampoRichiestoField, value) != true)) {
                    this.CodiceCampoRichiestoField = value;
                    this.RaisePropertyChanged("CodiceCampoRichiesto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceSezione {
            get {
                return this.CodiceSezioneField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceSezioneField, value) != true)) {
                    this.CodiceSezioneField = value;
                    this.RaisePropertyChanged("CodiceSezione");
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
    public class ServiceAnamnesiTipologiaClient : System.ServiceModel.ClientBase<IServiceAnamnesiTipologia>, IServiceAnamnesiTipologia {

        public ServiceAnamnesiTipologiaClient() {
        }

        public ServiceAnamnesiTipologiaClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public ServiceAnamnesiTipologiaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceAnamnesiTipologiaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceAnamnesiTipologiaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public string Test() {
            return base.Channel.Test();
        }

        public AnamnesiTipologia Leggi1(string CODANAMNESI) {
            return base.Channel.Leggi1(CODANAMNESI);
        }

        public System.Collections.Generic.List<AnamnesiTipologia> LeggiTutto() {
            return base.Channel.LeggiTutto();
        }

        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AnamnesiTipologia>> CaricaTipologieAnamnesi(System.Collections.Generic.List<AnamnesiSezione> TutteSezioni) {
            return base.Channel.CaricaTipologieAnamnesi(TutteSezioni);
        }

        public System.Collections.Generic.Dictionary<string, AnamnesiTipologia> CaricaTipologieAnamnesiCod(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AnamnesiTipologia>> Dic) {
            return base.Channel.CaricaTipologieAnamnesiCod(Dic);
        }

        public bool Update(AnamnesiTipologia o) {
            return base.Channel.Update(o);
        }

        public bool Insert(AnamnesiTipologia o) {
            return base.Channel.Insert(o);
        }

        public bool Delete(AnamnesiTipologia o) {
            return base.Channel.Delete(o);
        }

        public bool DeleteAnamnesiSezione(int IDSEZIONE) {
            return base.Channel.DeleteAnamnesiSezione(IDSEZIONE);
        }
    }
}
