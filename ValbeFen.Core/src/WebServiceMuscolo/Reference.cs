/*
 * Defines the Muscolo data contract and ServiceMuscoloClient, which moves Muscolo records to and
 * from the remote service through IServiceMuscolo. Muscolo keeps each value in a private field.
 * Its setters raise PropertyChanged only on a change, and unknown incoming members are kept in
 * ExtensionData for the return trip. The client reads one record by Codice, a list, a count and
 * two dictionaries, and writes back through Update, Insert and Delete. Each of these is a
 * synchronous call on the channel with no local logic.
 */
namespace ValbeFen.WebServiceMuscolo {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Muscolo", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [global::System.SerializableAttribute()]
    public partial class Muscolo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Keeps members received from the service that this contract does not declare, so they are
        /// sent back when the object is returned. It is excluded from binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// BitArr is a uint, 0 to 4294967295, passed through untouched by this class.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint BitArrField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CatenaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizioneFunzionaleField;
        
        /// <summary>
        /// EntitaUtente starts as false and stays false if the service omits it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EntitaUtenteField;
        
        /// <summary>
        /// Immagine is a Bitmap serialized as part of the contract. The getter hands out the stored
        /// instance itself, so disposing it through one reference affects every holder of this
        /// Muscolo.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Drawing.Bitmap ImmagineField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SegmentoCorporeoField;
        
        /// <summary>
        /// Hidden from property grids. The serializer reaches it through IExtensibleDataObject.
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
        public uint BitArr {
            get {
                return this.BitArrField;
            }
            set {
                // Setting BitArr to 3 while it holds 3 raises nothing. Setting it to 4 stores 4
                // and raises one PropertyChanged for "BitArr".
                if ((this.BitArrField.Equals(value) != true)) {
                    this.BitArrField = value;
                    this.RaisePropertyChanged("BitArr");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Catena {
            get {
                return this.CatenaField;
            }
            set {
                // The comparison is by reference, so a distinct string with the same text still
                // counts as a change and raises PropertyChanged.
                if ((object.ReferenceEquals(this.CatenaField, value) != true)) {
                    this.CatenaField = value;
                    this.RaisePropertyChanged("Catena");
                }
            }
        }
        
        /// <summary>
        /// Leggi1 on the client takes a string parameter with the same name.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Codice {
            get {
                return this.CodiceField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceField, value) != true)) {
                    this.CodiceField = value;
                    this.RaisePropertyChanged("Codice");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DescrizioneFunzionale {
            get {
                return this.DescrizioneFunzionaleField;
            }
            set {
                if ((object.ReferenceEquals(this.DescrizioneFunzionaleField, value) != true)) {
                    this.DescrizioneFunzionaleField = value;
                    this.RaisePropertyChanged("DescrizioneFunzionale");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool EntitaUtente {
            get {
                return this.EntitaUtenteField;
            }
            set {
                // Assigning true while the field already holds true raises no event.
                if ((this.EntitaUtenteField.Equals(value) != true)) {
                    this.EntitaUtenteField = value;
                    this.RaisePropertyChanged("EntitaUtente");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Drawing.Bitmap Immagine {
            get {
                return this.ImmagineField;
            }
            set {
                // Drawing onto the Bitmap already stored changes the image without notification,
                // because only the reference is compared. Assign a new Bitmap to raise
                // PropertyChanged.
                if ((object.ReferenceEquals(this.ImmagineField, value) != true)) {
                    this.ImmagineField = value;
                    this.RaisePropertyChanged("Immagine");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SegmentoCorporeo {
            get {
                return this.SegmentoCorporeoField;
            }
            set {
                if ((object.ReferenceEquals(this.SegmentoCorporeoField, value) != true)) {
                    this.SegmentoCorporeoField = value;
                    this.RaisePropertyChanged("SegmentoCorporeo");
                }
            }
        }
        
        /// <summary>
        /// Raised after the field is updated, so handlers see the new value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The local copy guards against the last handler being removed between the null check and
        /// the call. With no subscribers nothing happens.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace ValbeFen.WebServiceMuscolo {
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceMuscoloClient : System.ServiceModel.ClientBase<IServiceMuscolo>, IServiceMuscolo {
        
        /// <summary>
        /// Relies on exactly one configured endpoint for IServiceMuscolo; ClientBase throws on none
        /// or several.
        /// </summary>
        public ServiceMuscoloClient() {
        }
        
        public ServiceMuscoloClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceMuscoloClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceMuscoloClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration: both binding and address come from the arguments.
        /// </summary>
        public ServiceMuscoloClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            // Like every operation here, this forwards directly to base.Channel. The first call
            // opens the client, and a faulted channel makes this instance unusable.
            return base.Channel.Test();
        }
        
        public ValbeFen.WebServiceMuscolo.Muscolo Leggi1(string Codice) {
            // Passes Codice to the service as given. The client does not check for null or empty
            // text.
            return base.Channel.Leggi1(Codice);
        }
        
        public System.Collections.Generic.List<ValbeFen.WebServiceMuscolo.Muscolo> LeggiTutto() {
            return base.Channel.LeggiTutto();
        }
        
        public int LeggiTuttoCount() {
            // The count is computed by the service. It can differ from a later LeggiTutto result
            // if records change between the two calls.
            return base.Channel.LeggiTuttoCount();
        }
        
        public System.Collections.Generic.Dictionary<string, ValbeFen.WebServiceMuscolo.Muscolo> CaricaMuscoli() {
            // The service chooses the string keys. A Dictionary cannot hold duplicate keys, so
            // each key maps to one Muscolo.
            return base.Channel.CaricaMuscoli();
        }
        
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ValbeFen.WebServiceMuscolo.Muscolo>> CaricaCateneMuscoli() {
            // Each string key maps to a List of Muscolo. The grouping rule lives on the service.
            return base.Channel.CaricaCateneMuscoli();
        }
        
        public bool Update(ValbeFen.WebServiceMuscolo.Muscolo o) {
            // Update, Insert and Delete each send the whole Muscolo, image and ExtensionData
            // included, and return the service's boolean reply.
            return base.Channel.Update(o);
        }
        
        public bool Insert(ValbeFen.WebServiceMuscolo.Muscolo o) {
            return base.Channel.Insert(o);
        }
        
        public bool Delete(ValbeFen.WebServiceMuscolo.Muscolo o) {
            return base.Channel.Delete(o);
        }
    }
}
