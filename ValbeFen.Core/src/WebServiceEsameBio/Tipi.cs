using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ValbeFen.WebServiceEsameBio {

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EsameBio_Factory", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public class EsameBio_Factory : EsameBio {
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Pesata", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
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
    public class ServiceEsameBioClient : System.ServiceModel.ClientBase<IServiceEsameBio>, IServiceEsameBio {

        public ServiceEsameBioClient() {
        }

        public ServiceEsameBioClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public ServiceEsameBioClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceEsameBioClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceEsameBioClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public string Test() {
            return base.Channel.Test();
        }

        public EsameBio_Factory Leggi1(int IDPAZIENTE, int IDESAMEBIO) {
            return base.Channel.Leggi1(IDPAZIENTE, IDESAMEBIO);
        }

        public EsameBio_Factory LeggiPrimoEsame(int IDPAZIENTE) {
            return base.Channel.LeggiPrimoEsame(IDPAZIENTE);
        }

        public EsameBio_Factory LeggiUltimoEsamePaziente(int IDPAZIENTE) {
            return base.Channel.LeggiUltimoEsamePaziente(IDPAZIENTE);
        }

        public System.Collections.Generic.List<int> LeggiPazientiEsami(System.DateTime dtDa, System.DateTime dtA) {
            return base.Channel.LeggiPazientiEsami(dtDa, dtA);
        }

        public EsameBio_Factory LeggiPazienteEsameData(System.DateTime data, int IDPAZIENTE) {
            return base.Channel.LeggiPazienteEsameData(data, IDPAZIENTE);
        }

        public System.Collections.Generic.List<EsameBio_Factory> LeggiPazienteEsameData1(System.DateTime dtDa, System.DateTime dtA, int IDPAZIENTE) {
            return base.Channel.LeggiPazienteEsameData1(dtDa, dtA, IDPAZIENTE);
        }

        public System.Collections.Generic.List<EsameBio_Factory> LeggiTutto() {
            return base.Channel.LeggiTutto();
        }

        public System.Collections.Generic.List<EsameBio_Factory> LeggiTutto1(int IDPAZIENTE) {
            return base.Channel.LeggiTutto1(IDPAZIENTE);
        }

        public System.Collections.Generic.List<EsameBio_Factory> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset) {
            return base.Channel.LeggiUltimiEsami(IDPAZIENTE, limit, offset);
        }

        public int LeggiTuttoCount() {
            return base.Channel.LeggiTuttoCount();
        }

        public int LeggiTuttoCount1(int IDPAZIENTE) {
            return base.Channel.LeggiTuttoCount1(IDPAZIENTE);
        }

        public System.Collections.Generic.List<EsameBio_Factory> LeggiEsamiUtente(int IDUTENTE) {
            return base.Channel.LeggiEsamiUtente(IDUTENTE);
        }

        public int LeggiEsamiUtenteCount(int IDUTENTE) {
            return base.Channel.LeggiEsamiUtenteCount(IDUTENTE);
        }

        public EsameBio_Factory CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default, EsameBioEnum TipoEsameBio) {
            return base.Channel.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default, TipoEsameBio);
        }

        public EsameBio_Factory CreaNuovoEsameIstanza1(int IDSTUDIO, int IDPAZIENTE, int Durata_default, string CODESAME) {
            return base.Channel.CreaNuovoEsameIstanza1(IDSTUDIO, IDPAZIENTE, Durata_default, CODESAME);
        }

        public EsameBio_Factory CreaNuovoEsame(EsameBio_Factory es) {
            return base.Channel.CreaNuovoEsame(es);
        }

        public bool Update(EsameBio_Factory o) {
            return base.Channel.Update(o);
        }

        public bool Insert(EsameBio_Factory o) {
            return base.Channel.Insert(o);
        }

        public bool Delete(EsameBio_Factory o) {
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
