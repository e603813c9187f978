/*
 * Muscolo is a data-contract record whose properties are plain get/set pass-throughs, each marked
 * DataMember: code, description, chain, functional description, body segment, an image, a
 * user-entity flag and a packed uint. Its only behaviour is ToString, which returns Descrizione,
 * so any control or format that shows the object as text shows that field.
 */
using System.Drawing;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class Muscolo
    {
        #region "Attributi"

        private string _Codice;
        private string _Descrizione;
        private string _Catena;
        private string _DescrizioneFunzionale;
        private string _SegmentoCorporeo;
        /// <summary>
        /// The Bitmap is held by reference, so a copy of the reference shares one image object.
        /// </summary>
        private Bitmap _Immagine;
        private bool _EntitaUtente;
        private uint _BitArr;
        #endregion

        #region Costruttori

        public Muscolo()
        {
        }

        #endregion

        #region "Proprietà"

        [DataMember]

        public string Codice
        {
            get { return _Codice; }
            set { _Codice = value; }
        }

        [DataMember]

        public string Descrizione
        {
            get { return _Descrizione; }
            set { _Descrizione = value; }
        }

        [DataMember]

        public string Catena
        {
            get { return _Catena; }
            set { _Catena = value; }
        }

        [DataMember]

        public string DescrizioneFunzionale
        {
            get { return _DescrizioneFunzionale; }
            set { _DescrizioneFunzionale = value; }
        }

        [DataMember]

        public string SegmentoCorporeo
        {
            get { return _SegmentoCorporeo; }
            set { _SegmentoCorporeo = value; }
        }

        [DataMember]

        public Bitmap Immagine
        {
            get { return _Immagine; }
            set { _Immagine = value; }
        }
        [DataMember]

        public bool EntitaUtente
        {
            get { return _EntitaUtente; }
            set { _EntitaUtente = value; }
        }
        [DataMember]
        public uint BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        #endregion

        /// <summary>
        /// Returns Descrizione as it is, so an object with no description gives null as its text.
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }

    }
}
