/*
 * Serializable description of a single target: its integer position, its drawing type, its colour
 * and two boolean state flags. The four constructors differ only in how many of these values they
 * set. Anything they leave out keeps its default: false, 0, the enum's zero value or
 * default(Color). Every value is exposed as a DataMember property with a plain getter and setter.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class EsameBioBersaglio
    {
        /// <summary>
        /// Both state flags start false in every constructor, and only their property setters
        /// change them.
        /// </summary>
        private bool _IsEsploso;
        private bool _IsCentrato;
        private Int32 _X;
        private Int32 _Y;
        private EsameBioDisegnoEnum _TipoBersaglio;
        private Color _ColoreBersaglio;

        /// <summary>
        /// Leaves every field at its default, so the position is (0, 0).
        /// </summary>
        public EsameBioBersaglio()
        {

        }

        /// <summary>
        /// The type and colour keep their defaults, so the type is the enum's zero value.
        /// </summary>
        public EsameBioBersaglio(Int32 x, Int32 y)
        {
            _X = x;
            _Y = y;
        }

        public EsameBioBersaglio(Int32 x, Int32 y, EsameBioDisegnoEnum tipoBersaglio)
        {
            _X = x;
            _Y = y;
            _TipoBersaglio = tipoBersaglio;
        }
        
        /// <summary>
        /// This is the only constructor that sets the colour. With the other constructors
        /// ColoreBersaglio stays default(Color), which equals Color.Empty.
        /// </summary>
        public EsameBioBersaglio(Int32 x, Int32 y, EsameBioDisegnoEnum tipoBersaglio, Color coloreBersaglio)
        {
            _X = x;
            _Y = y;
            _TipoBersaglio = tipoBersaglio;
            _ColoreBersaglio = coloreBersaglio;
        }

        [DataMember]
        public bool IsEsploso
        {
            get { return _IsEsploso; }
            set { _IsEsploso = value; }
        }

        [DataMember]
        public bool IsCentrato
        {
            get { return _IsCentrato; }
            set { _IsCentrato = value; }
        }

        [DataMember]
        public Int32 X
        {
            get { return _X; }
            set { _X = value; }
        }

        [DataMember]
        public Int32 Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        [DataMember]
        public EsameBioDisegnoEnum TipoBersaglio
        {
            get { return _TipoBersaglio; }
            set { _TipoBersaglio = value; }
        }

        [DataMember]
        public Color ColoreBersaglio
        {
            get { return _ColoreBersaglio; }
            set { _ColoreBersaglio = value; }
        }

    }
}
