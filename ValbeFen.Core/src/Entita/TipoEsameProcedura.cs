/*
 * Links an exam type code, CODESAME, to a procedure IDPROCEDURA at a position Ordine, as a
 * data-contract entity. The exam type itself is not stored: TipoEsame and TipoEsameIstanza look
 * the code up in the shared Data.Istanze.IstanzaTipoEsami collection on every call. They therefore
 * reflect whatever that collection holds at that moment.
 */
using System;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class TipoEsameProcedura
    {
        int _IDESAMEPROCEDURA;
        int _IDPROCEDURA;
        string _CODESAME;
        int _Ordine;
        bool _EntitaUtente;
        bool _Dirty;
        uint _BitArr;

        public TipoEsameProcedura()
        {
        }

        [DataMember]
        public int IDESAMEPROCEDURA
        {
            get { return _IDESAMEPROCEDURA; }
            set { _IDESAMEPROCEDURA = value; }
        }

        [DataMember]
        public int IDPROCEDURA
        {
            get { return _IDPROCEDURA; }
            set { _IDPROCEDURA = value; }
        }

        [DataMember]
        public string CODESAME
        {
            get { return _CODESAME; }
            set { _CODESAME = value; }
        }

        [DataMember]
        public int Ordine
        {
            get { return _Ordine; }
            set { _Ordine = value; }
        }

        [DataMember]
         public bool EntitaUtente
        {
            get { return _EntitaUtente; }
            set { _EntitaUtente = value; }
        }

        [DataMember]
        public bool Dirty
        {
            get { return _Dirty; }
            set { _Dirty = value; }
        }

        /// <summary>
        /// Localized title of the linked exam type, or an empty string when the code is not in the
        /// shared collection.
        /// </summary>
        public string TipoEsame
        {
            get 
            {
                if (Data.Istanze.IstanzaTipoEsami.ContainsKey(_CODESAME))
                    return Data.Istanze.IstanzaTipoEsami[_CODESAME].CodTitoloLocalizzato;
                return String.Empty;
            }
        }

        /// <summary>
        /// The linked exam type object, or null when the code is not in the shared collection.
        /// </summary>
        public TipoEsame TipoEsameIstanza
        {
            get
            {
                if (Data.Istanze.IstanzaTipoEsami.ContainsKey(_CODESAME))
                    return Data.Istanze.IstanzaTipoEsami[_CODESAME];
                return null;
            }
        }

        [DataMember]
        public uint BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        /// <summary>
        /// Formats as order, title and code, so Ordine 2 gives "2. title [code]"; an unknown code
        /// leaves the title empty.
        /// </summary>
        public override string ToString()
        {
            return _Ordine +". " + TipoEsame + " [" + _CODESAME + "]";
        }
    }
}
