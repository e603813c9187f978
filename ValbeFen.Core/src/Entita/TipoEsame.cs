/*
 * Describes one exam type as a data-contract entity: its code, a title key, an optional
 * description prompt, DurataPredefinita_ms, Hz, display order, visibility, hardware type and a bit
 * field. The Localizzato properties turn stored keys into text through the Lingue resources for
 * the current thread culture, except for user entries, whose text is shown as stored.
 * IsMonopodalicoDX and IsMonopodalicoSX read and write bits of BitArr, so they and BitArr share
 * one state.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Threading;

namespace ValbeFen.Entita
{
    [DataContract]
    public class TipoEsame
    {
        string _CODESAME;
        string _CodTitolo;
        bool _RichiestaDescrizione;
        string _TitoloDescrizione;
        int _DurataPredefinita_ms;
        double _Hz;
        bool _EntitaUtente;

        int _Ordine;
        uint _BitArr;
        bool _Visibile;

        int _TipoHardware;


        bool _Dirty;

        public TipoEsame()
        {
            // New entries start visible; every other field starts at its type default.
            Visibile = true;
        }

        [DataMember]
        public string CODESAME
        {
            get { return _CODESAME; }
            set { _CODESAME = value; }
        }

        [DataMember]
        public string CodTitolo
        {
            get { return _CodTitolo; }
            set { _CodTitolo = value; }
        }
        /// <summary>
        /// Title for display: a user entry returns CodTitolo unchanged and a null key returns an
        /// empty string. Otherwise the key is looked up in the Lingue resources for the current
        /// thread culture, falling back to the key itself when no string exists.
        /// </summary>
        public string CodTitoloLocalizzato
        {
            get
            {
                if (_EntitaUtente)
                    return _CodTitolo;
                if (_CodTitolo == null)
                    return String.Empty;
                string s = Lingue.ResourceManager.GetString(_CodTitolo, Thread.CurrentThread.CurrentCulture);
                if (s == null)
                    return _CodTitolo;
                return s;
            }
        }

        [DataMember]
         public bool RichiestaDescrizione
        {
            get { return _RichiestaDescrizione; }
            set { _RichiestaDescrizione = value; }
        }

        [DataMember]
         public string TitoloDescrizione
        {
            get { return _TitoloDescrizione; }
            set { _TitoloDescrizione = value; }
        }
        /// <summary>
        /// Same lookup and fallbacks as CodTitoloLocalizzato, applied to TitoloDescrizione.
        /// </summary>
        public string TitoloDescrizioneLocalizzato
        {
            get
            {
                if (_EntitaUtente)
                    return _TitoloDescrizione;
                if (_TitoloDescrizione == null)
                    return String.Empty;
                string s = Lingue.ResourceManager.GetString(_TitoloDescrizione, Thread.CurrentThread.CurrentCulture);
                if (s == null)
                    return _TitoloDescrizione;
                return s;
            }
        }

        [DataMember]
         public int DurataPredefinita_ms
        {
            get { return _DurataPredefinita_ms; }
            set { _DurataPredefinita_ms = value; }
        }

        [DataMember]
         public double Hz
        {
            get { return _Hz; }
            set { _Hz = value; }
        }

        [DataMember]
         public bool EntitaUtente
        {
            get { return _EntitaUtente; }
            set { _EntitaUtente = value; }
        }

        [DataMember]
        public int Ordine
        {
            get { return _Ordine; }
            set { _Ordine = value; }
        }

        /// <summary>
        /// bit 0 = monopodalico dx
        /// bit 1 = monopodalico sx
        /// </summary>
        [DataMember]
        public uint BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        [DataMember]
        public bool Visibile
        {
            get { return _Visibile; }
            set { _Visibile = value; }
        }

        [DataMember]
        public int TipoHardware
        {
            get { return _TipoHardware; }
            set { _TipoHardware = value; }
        }



        /// <summary>
        /// Reads and writes bit 0 of BitArr through the BitArray helpers, so setting it changes
        /// BitArr; IsMonopodalicoSX below does the same with bit 1.
        /// </summary>
        [DataMember]
         public bool IsMonopodalicoDX
        {
            get { return BitArray.GetBit(_BitArr, BitArray.BitIndex0); }
            set
            {
                _BitArr = BitArray.SetBit(_BitArr, BitArray.BitIndex0, value);
            }
        }

        [DataMember]
         public bool IsMonopodalicoSX
        {
            get { return BitArray.GetBit(_BitArr, BitArray.BitIndex1); }
            set
            {
                _BitArr = BitArray.SetBit(_BitArr, BitArray.BitIndex1, value);
            }
        }

        [DataMember]
        public bool Dirty
        {
            get { return _Dirty; }
            set { _Dirty = value; }
        }

        /// <summary>
        /// Shows the localized title followed by the code in brackets, so a title T with code C
        /// gives "T [C]".
        /// </summary>
        public override string ToString()
        {
            return CodTitoloLocalizzato + " [" + _CODESAME + "]";
        }
    }
}
