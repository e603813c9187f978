/*
 * Licenza is a data-contract record whose properties are all plain get/set pass-throughs over
 * private fields, and all sixteen are marked DataMember. It stores a studio id, an owner name, a
 * type, start, end, update and last-use dates, a product key, two activation codes, five byte
 * arrays named Hash to Hash5, and a packed uint. It has no validation, computed values or checks
 * between fields.
 */
using System;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    /// <summary>
    /// Only a parameterless constructor exists, so every value comes from property setters or from
    /// the data contract serializer. Fields not set stay at their defaults: null for strings and
    /// arrays, and default(DateTime) for the dates.
    /// </summary>
    [DataContract]
    public class Licenza
    {
        #region "Attributi"

        private int _IDSTUDIO;
        private string _Titolare;
        private LicenzaTipoEnum _Tipo;
        private DateTime _DataInizio;
        private DateTime _DataFine;
        private DateTime _DataUpdate;
        private byte[] _Hash;
        private DateTime _DataUltimoUtilizzo;
        private byte[] _Hash2;
        private string _ProductKey;
        private byte[] _Hash3;
        private string _ActivationCode;
        private byte[] _Hash4;
        private string _ActivationCodeTelephone;
        private byte[] _Hash5;
        private uint _BitArr;
        #endregion

        #region Costruttori

        public Licenza()
        {
        }

        #endregion

        #region "Proprietà"

        [DataMember]

        public int IDSTUDIO
        {
            get { return _IDSTUDIO; }
            set { _IDSTUDIO = value; }
        }

        [DataMember]

        public string Titolare
        {
            get { return _Titolare; }
            set { _Titolare = value; }
        }

        [DataMember]

        public LicenzaTipoEnum Tipo
        {
            get { return _Tipo; }
            set { _Tipo = value; }
        }

        [DataMember]

        public DateTime DataInizio
        {
            get { return _DataInizio; }
            set { _DataInizio = value; }
        }

        [DataMember]

        public DateTime DataFine
        {
            get { return _DataFine; }
            set { _DataFine = value; }
        }
        [DataMember]

        public DateTime DataUpdate
        {
            get { return _DataUpdate; }
            set { _DataUpdate = value; }
        }

        /// <summary>
        /// The getter and setter pass the array reference straight through, so changing the
        /// returned array's contents changes the stored value, and this holds for all five Hash
        /// properties.
        /// </summary>
        [DataMember]

        public byte[] Hash
        {
            get { return _Hash; }
            set { _Hash = value; }
        }

        [DataMember]

        public DateTime DataUltimoUtilizzo
        {
            get { return _DataUltimoUtilizzo; }
            set { _DataUltimoUtilizzo = value; }
        }

        [DataMember]

        public byte[] Hash2
        {
            get { return _Hash2; }
            set { _Hash2 = value; }
        }

        [DataMember]

        public string ProductKey
        {
            get { return _ProductKey; }
            set { _ProductKey = value; }
        }

        [DataMember]

        public byte[] Hash3
        {
            get { return _Hash3; }
            set { _Hash3 = value; }
        }

        [DataMember]

        public string ActivationCode
        {
            get { return _ActivationCode; }
            set { _ActivationCode = value; }
        }

        [DataMember]

        public byte[] Hash4
        {
            get { return _Hash4; }
            set { _Hash4 = value; }
        }

        [DataMember]

        public string ActivationCodeTelephone
        {
            get { return _ActivationCodeTelephone; }
            set { _ActivationCodeTelephone = value; }
        }

        [DataMember]

        public byte[] Hash5
        {
            get { return _Hash5; }
            set { _Hash5 = value; }
        }


        /// <summary>
        /// Stored and returned as given, and nothing in this class reads or interprets its bits.
        /// </summary>
        [DataMember]
        public uint BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }
        #endregion
    }
}
