/*
 * Holds three serializable records for patient history: entries, sections and typologies. Anamnesi
 * gets its display texts by looking up its CODANAMNESI in the shared
 * Istanze.IstanzaAnamnesiTipologieCod table and reading the matching typology's localized strings.
 * AnamnesiSezione and AnamnesiTipologia localize through Lingue.ResourceManager with the calling
 * thread's current culture, unless EntitaUtente is set, in which case they show their stored text.
 * None of the derived texts are cached: each read repeats the lookup, so a culture or table change
 * shows up on the next read.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using ValbeFen.Data;
using ValbeFen.Entita;

namespace ValbeFen.Entita
{
    /// <summary>
    /// Patient history entry. Its display labels come from the typology table in Istanze, looked up
    /// by CODANAMNESI.
    /// </summary>
    [DataContract]
    public class Anamnesi
    {
        private int _IDANAMNESI;
        private int _IDPAZIENTE;
        private string _CODANAMNESI;
        private int _IDSEZIONE;
        private string _ValoreCampoSezione;
        private string _ValoreDescrizioneTipologia;
        /// <summary>
        /// Carried through serialization like the other fields, but no member of this class reads
        /// or sets any of its bits.
        /// </summary>
        private UInt32 _BitArr;
        
        public Anamnesi()
        {

        }

        [DataMember]
        public int IDANAMNESI
        {
            get { return _IDANAMNESI; }
            set { _IDANAMNESI = value; }
        }
        
        [DataMember]
        public int IDPAZIENTE
        {
            get { return _IDPAZIENTE; }
            set { _IDPAZIENTE = value; }
        }

        [DataMember]
        public string CODANAMNESI
        {
            get { return _CODANAMNESI; }
            set { _CODANAMNESI = value; }
        }

        [DataMember]
        public int IDSEZIONE
        {
            get { return _IDSEZIONE; }
            set { _IDSEZIONE = value; }
        }
        
        [DataMember]
        public string ValoreCampoSezione
        {
            get { return _ValoreCampoSezione; }
            set { _ValoreCampoSezione = value; }
        }
        
        [DataMember]
        public string ValoreDescrizioneTipologia
        {
            get { return _ValoreDescrizioneTipologia; }
            set { _ValoreDescrizioneTipologia = value; }
        }
        
        [DataMember]
        public UInt32 BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        /// <summary>
        /// Not a DataMember, so it is recomputed from the table on every read and never serialized.
        /// For example, a typology that requires a description, with the localized label "Side" and
        /// the value "left", gives "Side: left".
        /// </summary>
        public string ValoreDescrizioneTipologiaConNome
        {
            get
            {
                // An unknown code falls back to the raw description with no label.
                if (!Istanze.IstanzaAnamnesiTipologieCod.ContainsKey(_CODANAMNESI))
                {
                    return ValoreDescrizioneTipologia;
                }

                // The entry is read only after the ContainsKey check above, so this indexer cannot
                // miss the key.
                AnamnesiTipologia tipo = Istanze.IstanzaAnamnesiTipologieCod[_CODANAMNESI];
                // Only typologies that require a description get their localized label in front,
                // as "label: value".
                if (tipo.RichiedeDescrizione)
                {
                    // The label comes from the typology's own rule, so a user typology puts its
                    // stored text in front rather than a translation.
                    return tipo.CodiceDescrizioneRichiestaLocalizzato + ": " + ValoreDescrizioneTipologia;
                }
                else
                {
                    return ValoreDescrizioneTipologia;
                }
            }
        }

        /// <summary>
        /// Shows the typology's name in the current culture, or its literal CodiceNome when the
        /// typology is a user entity.
        /// </summary>
        public string NomeAnamnesiTipologia
        {
            get
            {
                if (!Istanze.IstanzaAnamnesiTipologieCod.ContainsKey(_CODANAMNESI))
                {
                    // An unknown code shows the code itself instead of a name.
                    return _CODANAMNESI;
                }
                return Istanze.IstanzaAnamnesiTipologieCod[_CODANAMNESI].CodiceNomeLocalizzato;
            }
        }

        /// <summary>
        /// Always gives the raw code, even when the code is in the table, unlike
        /// NomeAnamnesiTipologia.
        /// </summary>
        public string NomeAnamnesiCodice
        {
            get { return CODANAMNESI; }
        }

    }

    /// <summary>
    /// History section. User-defined sections keep their text as entered. Built-in ones are
    /// resource keys that get translated.
    /// </summary>
    [DataContract]
    public class AnamnesiSezione
    {
        private int _IDSEZIONE;
        private string _CodiceSezione;
        private string _CodiceCampoRichiesto;
        private bool _EntitaUtente;
        private UInt32 _BitArr;

        public AnamnesiSezione()
        {

        }

        [DataMember]
        public int IDSEZIONE
        {
            get { return _IDSEZIONE; }
            set { _IDSEZIONE = value; }
        }

        [DataMember]
        public string CodiceSezione
        {
            get { return _CodiceSezione; }
            set { _CodiceSezione = value; }
        }
        
        /// <summary>
        /// Derived on each read and not a DataMember, so only CodiceSezione and EntitaUtente travel
        /// with the object.
        /// </summary>
        public string CodiceSezioneLocalizzato
        {
            get
            {
                // User sections skip the resource lookup entirely, even when their text happens to
                // match a resource key. Built-in sections need a non-null code, because
                // ResourceManager.GetString throws ArgumentNullException for a null name.
                if (_EntitaUtente) { return _CodiceSezione; }
                // A key missing from the resources gives null, which falls back to the key itself.
                string codLocalizzato = Lingue.ResourceManager.GetString(_CodiceSezione, Thread.CurrentThread.CurrentCulture);
                return codLocalizzato == null ? _CodiceSezione : codLocalizzato;
            }
        }
        
        [DataMember]
        public string CodiceCampoRichiesto
        {
            get { return _CodiceCampoRichiesto; }
            set { _CodiceCampoRichiesto = value; }
        }
        
        /// <summary>
        /// Applies the same user-or-resource rule to the required-field code.
        /// </summary>
        public string CodiceCampoRichiestoLocalizzato
        {
            get 
            {
                if (_EntitaUtente) { return _CodiceCampoRichiesto; }
                string codLocalizzato = Lingue.ResourceManager.GetString(_CodiceCampoRichiesto, Thread.CurrentThread.CurrentCulture);
                return codLocalizzato == null ? _CodiceCampoRichiesto : codLocalizzato;
            }
        }
        
        [DataMember]
        public bool EntitaUtente
        {
            get { return _EntitaUtente; }
            set { _EntitaUtente = value; }
        }

        [DataMember]
        public UInt32 BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        /// <summary>
        /// String conversion shows the localized section name, not the raw code, so it changes with
        /// the thread culture.
        /// </summary>
        public override string ToString()
        {
            return CodiceSezioneLocalizzato;
        }
    }

    /// <summary>
    /// History typology. It follows the same rule as the sections: user entities are shown
    /// literally, while built-in codes are resource keys.
    /// </summary>
    [DataContract]
    public class AnamnesiTipologia
    {
        private string _CODANAMNESI;
        private int _IDSEZIONE;
        private string _CodiceNome;
        private string _CodiceDescrizioneRichiesta;
        /// <summary>
        /// Anamnesi.ValoreDescrizioneTipologiaConNome reads this flag to decide whether the
        /// description label goes in front of the value.
        /// </summary>
        private bool _RichiedeDescrizione;
        private bool _EntitaUtente;
        private UInt32 _BitArr;

        public AnamnesiTipologia()
        {

        }
   
        [DataMember]
        public string CODANAMNESI
        {
            get { return _CODANAMNESI; }
            set { _CODANAMNESI = value; }
        }

        [DataMember]
        public int IDSEZIONE
        {
            get { return _IDSEZIONE; }
            set { _IDSEZIONE = value; }
        }
        
        [DataMember]
        public string CodiceNome
        {
            get { return _CodiceNome; }
            set { _CodiceNome = value; }
        }

        /// <summary>
        /// Anamnesi.NomeAnamnesiTipologia returns this value for a known code.
        /// </summary>
        public string CodiceNomeLocalizzato
        {
            get
            {
                if (_EntitaUtente) { return _CodiceNome; }
                // Same fallback as the sections: when no translation exists, the code is shown as
                // it is.
                string codLocalizzato = Lingue.ResourceManager.GetString(_CodiceNome, Thread.CurrentThread.CurrentCulture);
                return codLocalizzato == null ? _CodiceNome : codLocalizzato;
            }
        }

        [DataMember]
        public string CodiceDescrizioneRichiesta
        {
            get { return _CodiceDescrizioneRichiesta; }
            set { _CodiceDescrizioneRichiesta = value; }
        }

        /// <summary>
        /// Used by Anamnesi as the prefix before ": " when RichiedeDescrizione is true.
        /// </summary>
        public string CodiceDescrizioneRichiestaLocalizzato
        {
            get 
            {
                if (_EntitaUtente) { return _CodiceDescrizioneRichiesta; }
                // A null description code on a built-in typology makes GetString throw, so such
                // typologies need this code set whenever they are displayed.
                string codLocalizzato = Lingue.ResourceManager.GetString(_CodiceDescrizioneRichiesta, Thread.CurrentThread.CurrentCulture);
                return codLocalizzato == null ? _CodiceDescrizioneRichiesta : codLocalizzato;
            }
        }

        [DataMember]
        public bool RichiedeDescrizione
        {
            get { return _RichiedeDescrizione; }
            set { _RichiedeDescrizione = value; }
        }

        [DataMember]
        public bool EntitaUtente
        {
            get { return _EntitaUtente; }
            set { _EntitaUtente = value; }
        }

        [DataMember]
        public UInt32 BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        /// <summary>
        /// Mirrors AnamnesiSezione.ToString: the localized name, falling back to the code.
        /// </summary>
        public override string ToString()
        {
            return CodiceNomeLocalizzato;
        }
    }
}
