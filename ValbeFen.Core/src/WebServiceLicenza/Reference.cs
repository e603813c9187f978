/*
 * Defines the Licenza data contract, which carries one record between this program and the remote
 * service, and ServiceLicenzaClient, which sends and receives those records through
 * IServiceLicenza. Each Licenza property keeps its value in a private field. Its setter stores a
 * new value and calls RaisePropertyChanged only when that value differs from the stored one, so
 * bound views refresh only on real changes. Records arrive through Leggi1 and LeggiTutto and go
 * back through Update, UpdateProductKey, Insert and Delete. The client only forwards each call to
 * the channel and returns the reply, so any validation or persistence happens on the service side.
 */
namespace ValbeFen.WebServiceLicenza {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Licenza", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [global::System.SerializableAttribute()]
    public partial class Licenza : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds any members that arrive from the service but are not declared here, so they are
        /// written back unchanged when the same object is sent again. NonSerialized keeps this
        /// field out of binary serialization, so a binary copy of the object loses those extra
        /// members.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets binary deserialization of a stream that lacks this field succeed. The
        /// field then keeps its default: null for strings and arrays, zero for numbers and
        /// DateTime.MinValue for dates.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ActivationCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ActivationCodeTelephoneField;
        
        /// <summary>
        /// BitArr is a uint, so it holds 0 to 4294967295. This class stores and transmits it
        /// without reading or setting any single bit.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        /// <summary>
        /// Each of the four DateTime fields is DateTime.MinValue on a newly constructed object and
        /// stays so if the service sends no value for it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataFineField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataInizioField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataUltimoUtilizzoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataUpdateField;
        
        /// <summary>
        /// The five byte-array fields hold references only. Nothing in this class copies the arrays
        /// or checks their length.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] HashField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] Hash2Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] Hash3Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] Hash4Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] Hash5Field;
        
        /// <summary>
        /// A new Licenza starts with 0 here. The client's Leggi1 takes an int parameter with the
        /// same name.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSTUDIOField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductKeyField;
        
        /// <summary>
        /// A freshly constructed object holds the zero value of LicenzaTipoEnum until Tipo is
        /// assigned.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValbeFen.WebServiceLicenza.LicenzaTipoEnum TipoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitolareField;
        
        /// <summary>
        /// Browsable(false) hides this from property grids. The data contract serializer reads and
        /// writes it through IExtensibleDataObject, not as a DataMember.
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
        public string ActivationCode {
            get {
                return this.ActivationCodeField;
            }
            set {
                // Strings are compared by reference, not by content. Assigning a separately built
                // string with the same text as the current one still raises PropertyChanged.
                // Assigning the very same instance again raises nothing.
                if ((object.ReferenceEquals(this.ActivationCodeField, value) != true)) {
                    this.ActivationCodeField = value;
                    this.RaisePropertyChanged("ActivationCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivationCodeTelephone {
            get {
                return this.ActivationCodeTelephoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ActivationCodeTelephoneField, value) != true)) {
                    this.ActivationCodeTelephoneField = value;
                    this.RaisePropertyChanged("ActivationCodeTelephone");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public uint BitArr {
            get {
                return this.BitArrField;
            }
            set {
                // Value types are compared with Equals. Setting BitArr to 5 while it holds 5
                // raises nothing. Setting it to 6 stores 6 and raises one PropertyChanged for
                // "BitArr".
                if ((this.BitArrField.Equals(value) != true)) {
                    this.BitArrField = value;
                    this.RaisePropertyChanged("BitArr");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataFine {
            get {
                return this.DataFineField;
            }
            set {
                // DateTime.Equals compares ticks only. A new value with the same ticks but a
                // different DateTimeKind therefore counts as no change: the stored Kind is kept
                // and no event is raised.
                if ((this.DataFineField.Equals(value) != true)) {
                    this.DataFineField = value;
                    this.RaisePropertyChanged("DataFine");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataInizio {
            get {
                return this.DataInizioField;
            }
            set {
                if ((this.DataInizioField.Equals(value) != true)) {
                    this.DataInizioField = value;
                    this.RaisePropertyChanged("DataInizio");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataUltimoUtilizzo {
            get {
                return this.DataUltimoUtilizzoField;
            }
            set {
                if ((this.DataUltimoUtilizzoField.Equals(value) != true)) {
                    this.DataUltimoUtilizzoField = value;
                    this.RaisePropertyChanged("DataUltimoUtilizzo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataUpdate {
            get {
                return this.DataUpdateField;
            }
            set {
                if ((this.DataUpdateField.Equals(value) != true)) {
                    this.DataUpdateField = value;
                    this.RaisePropertyChanged("DataUpdate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Hash {
            get {
                return this.HashField;
            }
            set {
                // Only the array reference is compared. Writing into the bytes of the array
                // already stored changes the data without any notification; to raise
                // PropertyChanged, assign a new array.
                if ((object.ReferenceEquals(this.HashField, value) != true)) {
                    this.HashField = value;
                    this.RaisePropertyChanged("Hash");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Hash2 {
            get {
                return this.Hash2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Hash2Field, value) != true)) {
                    this.Hash2Field = value;
                    this.RaisePropertyChanged("Hash2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Hash3 {
            get {
                return this.Hash3Field;
            }
            set {
                if ((object.ReferenceEquals(this.Hash3Field, value) != true)) {
                    this.Hash3Field = value;
                    this.RaisePropertyChanged("Hash3");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Hash4 {
            get {
                return this.Hash4Field;
            }
            set {
                if ((object.ReferenceEquals(this.Hash4Field, value) != true)) {
                    this.Hash4Field = value;
                    this.RaisePropertyChanged("Hash4");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Hash5 {
            get {
                return this.Hash5Field;
            }
            set {
                if ((object.ReferenceEquals(this.Hash5Field, value) != true)) {
                    this.Hash5Field = value;
                    this.RaisePropertyChanged("Hash5");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int IDSTUDIO {
            get {
                return this.IDSTUDIOField;
            }
            set {
                // Setting IDSTUDIO to its current value, for example 0 on a fresh object, raises
                // nothing.
                if ((this.IDSTUDIOField.Equals(value) != true)) {
                    this.IDSTUDIOField = value;
                    this.RaisePropertyChanged("IDSTUDIO");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductKey {
            get {
                return this.ProductKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductKeyField, value) != true)) {
                    this.ProductKeyField = value;
                    this.RaisePropertyChanged("ProductKey");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ValbeFen.WebServiceLicenza.LicenzaTipoEnum Tipo {
            get {
                return this.TipoField;
            }
            set {
                // Enum values are compared with Equals on their underlying value, so reassigning
                // the current member raises no event.
                if ((this.TipoField.Equals(value) != true)) {
                    this.TipoField = value;
                    this.RaisePropertyChanged("Tipo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Titolare {
            get {
                return this.TitolareField;
            }
            set {
                if ((object.ReferenceEquals(this.TitolareField, value) != true)) {
                    this.TitolareField = value;
                    this.RaisePropertyChanged("Titolare");
                }
            }
        }
        
        /// <summary>
        /// Fires after the backing field has been updated, so a handler that reads the property
        /// sees the new value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the handler to a local before the null check. A handler unsubscribing on another
        /// thread between the check and the call then cannot cause a null invocation. With no
        /// subscribers the call does nothing.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace ValbeFen.WebServiceLicenza {
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceLicenzaClient : System.ServiceModel.ClientBase<IServiceLicenza>, IServiceLicenza {
        
        /// <summary>
        /// Uses the endpoint configured for IServiceLicenza in the application configuration.
        /// ClientBase throws if it finds no such endpoint, or more than one.
        /// </summary>
        public ServiceLicenzaClient() {
        }
        
        public ServiceLicenzaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes the binding from the named configuration entry but replaces that entry's address
        /// with remoteAddress.
        /// </summary>
        public ServiceLicenzaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceLicenzaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the client from code alone, so no configuration entry is needed.
        /// </summary>
        public ServiceLicenzaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            // Every operation forwards straight to base.Channel, and the first call opens the
            // client. A call that faults the channel leaves this instance unusable, so a new
            // client must be created.
            return base.Channel.Test();
        }
        
        public ValbeFen.WebServiceLicenza.Licenza Leggi1(int IDSTUDIO) {
            // Returns whatever the service sends for this IDSTUDIO. What comes back when nothing
            // matches is decided by the service.
            return base.Channel.Leggi1(IDSTUDIO);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceLicenza.Licenza> LeggiTutto() {
            // The whole list comes back in one reply, so its size is capped by the binding's
            // receive-size limit.
            return base.Channel.LeggiTutto();
        }
        
        public bool Update(ValbeFen.WebServiceLicenza.Licenza o) {
            // Update, UpdateProductKey, Insert and Delete each send the whole Licenza, including
            // its ExtensionData. Each returns the service's boolean reply unchanged.
            return base.Channel.Update(o);
        }
        
        public bool UpdateProductKey(ValbeFen.WebServiceLicenza.Licenza o) {
            return base.Channel.UpdateProductKey(o);
        }
        
        public bool Insert(ValbeFen.WebServiceLicenza.Licenza o) {
            return base.Channel.Insert(o);
        }
        
        public bool Delete(ValbeFen.WebServiceLicenza.Licenza o) {
            return base.Channel.Delete(o);
        }
    }
}
