namespace ValbeFen.WebServiceEsameBio {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Esame", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ValbeFen.WebServiceEsameBio.EsameBio))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ValbeFen.WebServiceEsameBio.EsameBio_Factory))]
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
        private System.Collections.Generic.List<ValbeFen.WebServiceEsameBio.Pesata> ListaPesateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValbeFen.WebServiceEsameBio.MonoPodalicoEnum MonoPodalicoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValbeFen.WebServiceEsameBio.EsameStatoEnum StatoField;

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
        public System.Collections.Generic.List<ValbeFen.WebServiceEsameBio.Pesata> ListaPesate {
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
        public ValbeFen.WebServiceEsameBio.MonoPodalicoEnum MonoPodalico {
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
        public ValbeFen.WebServiceEsameBio.EsameStatoEnum Stato {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="EsameBio", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ValbeFen.WebServiceEsameBio.EsameBio_Factory))]
    [System.Serializable()]
    public class EsameBio : ValbeFen.WebServiceEsameBio.Esame {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AudioPlayingCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Drawing.Color CommandColorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EsameTerminatoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDESAMEBIOField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAudioPlayingField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumeroBersagliCentratiField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumeroBersagliTotaliField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumeroFuoriTracciaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PunteggioEsameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RipetiEsameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RipetiEsameCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RipetiEsameIndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValbeFen.WebServiceEsameBio.EsameBioEnum TipoBioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UltimoBersaglioCoplitoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AudioPlayingCount {
            get {
                return this.AudioPlayingCountField;
            }
            set {
                if ((this.AudioPlayingCountField.Equals(value) != true)) {
                    this.AudioPlayingCountField = value;
                    this.RaisePropertyChanged("AudioPlayingCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]        
        public System.Drawing.Color CommandColor {
            get {
                return this.CommandColorField;
            }
            set {
                if ((this.CommandColorField.Equals(value) != true)) {
                    this.CommandColorField = value;
                    this.RaisePropertyChanged("CommandColor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EsameTerminato {
            get {
                return this.EsameTerminatoField;
            }
            set {
                if ((this.EsameTerminatoField.Equals(value) != true)) {
                    this.EsameTerminatoField = value;
                    this.RaisePropertyChanged("EsameTerminato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDESAMEBIO {
            get {
                return this.IDESAMEBIOField;
            }
            set {
                if ((this.IDESAMEBIOField.Equals(value) != true)) {
                    this.IDESAMEBIOField = value;
                    this.RaisePropertyChanged("IDESAMEBIO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAudioPlaying {
            get {
                return this.IsAudioPlayingField;
            }
            set {
                if ((this.IsAudioPlayingField.Equals(value) != true)) {
                    this.IsAudioPlayingField = value;
                    this.RaisePropertyChanged("IsAudioPlaying");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroBersagliCentrati {
            get {
                return this.NumeroBersagliCentratiField;
            }
            set {
                if ((this.NumeroBersagliCentratiField.Equals(value) != true)) {
                    this.NumeroBersagliCentratiField = value;
                    this.RaisePropertyChanged("NumeroBersagliCentrati");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroBersagliTotali {
            get {
                return this.NumeroBersagliTotaliField;
            }
            set {
                if ((this.NumeroBersagliTotaliField.Equals(value) != true)) {
                    this.NumeroBersagliTotaliField = value;
                    this.RaisePropertyChanged("NumeroBersagliTotali");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroFuoriTraccia {
            get {
                return this.NumeroFuoriTracciaField;
            }
            set {
                if ((this.NumeroFuoriTracciaField.Equals(value) != true)) {
                    this.NumeroFuoriTracciaField = value;
                    this.RaisePropertyChanged("NumeroFuoriTraccia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PunteggioEsame {
            get {
                return this.PunteggioEsameField;
            }
            set {
                if ((this.PunteggioEsameField.Equals(value) != true)) {
                    this.PunteggioEsameField = value;
                    this.RaisePropertyChanged("PunteggioEsame");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RipetiEsame {
            get {
                return this.RipetiEsameField;
            }
            set {
                if ((this.RipetiEsameField.Equals(value) != true)) {
                    this.RipetiEsameField = value;
                    this.RaisePropertyChanged("RipetiEsame");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RipetiEsameCount {
            get {
                return this.RipetiEsameCountField;
            }
            set {
                if ((this.RipetiEsameCountField.Equals(value) != true)) {
                    this.RipetiEsameCountField = value;
                    this.RaisePropertyChanged("RipetiEsameCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RipetiEsameIndex {
            get {
                return this.RipetiEsameIndexField;
            }
            set {
                if ((this.RipetiEsameIndexField.Equals(value) != true)) {
                    this.RipetiEsameIndexField = value;
                    this.RaisePropertyChanged("RipetiEsameIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ValbeFen.WebServiceEsameBio.EsameBioEnum TipoBio {
            get {
                return this.TipoBioField;
            }
            set {
                if ((this.TipoBioField.Equals(value) != true)) {
                    this.TipoBioField = value;
                    this.RaisePropertyChanged("TipoBio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UltimoBersaglioCoplito {
            get {
                return this.UltimoBersaglioCoplitoField;
            }
            set {
                if ((this.UltimoBersaglioCoplitoField.Equals(value) != true)) {
                    this.UltimoBersaglioCoplitoField = value;
                    this.RaisePropertyChanged("UltimoBersaglioCoplito");
                }
            }
        }
    }
}
