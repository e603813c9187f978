/*
 * Keeps the data of one Esame as a data-contract entity: identifiers, date, duration, state,
 * sampling rate, channel, external codes and the raw bytes of its weighings. One Note string holds
 * three parts (notes, referral, conclusions) joined by a separator. The getters split it into a
 * cache when first read, and each setter changes the cache and writes it back through Note, which
 * clears the cache again. A packed uint holds a continuous-exam flag and a five-bit repetition
 * count, read and written through BitArray. ListaPesate is built lazily from DatiPesate, and list
 * edits reach the bytes only after GeneraDatiDaLista.
 */
using ValbeFen.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    /// <summary>
    /// Only members marked DataMember take part in data contract serialization, so computed strings
    /// such as DataString, DurataString, CodEsterno and TipoEsame are not stored and are recomputed
    /// from the fields.
    /// </summary>
    [DataContract]
    public class Esame : IEsame
    {
        #region "Attributi"

        /// <summary>
        /// These three public fields have no DataMember mark, so data contract serialization skips
        /// them, and CopiaEsameSemplice copies only their references.
        /// </summary>
        public IDatiStatisticiEsame DatiEsame;
        public IDatiStatisticiEsame DatiEsameSx;
        public IDatiStatisticiEsame DatiEsameDx;
    
        /// <summary>
        /// Cache of the three note parts (notes, referral, conclusions), built on first access from
        /// _Note. Assigning Note clears it, so the next access splits the new Note.
        /// </summary>
        private string[] NoteArray;
        protected int _IDSTUDIO;
        protected int _IDESAME;
        protected int _IDPAZIENTE;

        protected string _CODESAME;
        protected DateTime _Data;
        
        /// <summary>
        /// Kept in milliseconds, and DurataString turns it into seconds for display.
        /// </summary>
        protected int _DurataEsame_ms;
        protected EsameStatoEnum _Stato;
        protected string _Note;
        protected string _Descrizione;
        protected byte[] _DatiPesate;
        protected double _Hz;
            
        protected Bitmap _FotoFineEsame;
        

        protected int _Canale;
        protected int _VersioneSoftware;

        protected string _CodStudioEsterno;
        protected string _CodDottoreEsterno;

        /// <summary>
        /// Packed flags: the BitIndex0 position holds the continuous-exam flag, and positions
        /// BitIndex1 to BitIndex5 hold the repetition count as five bits.
        /// </summary>
        protected uint _BitArr;
        protected MonoPodalicoEnum _MonoPodalico;
        /// <summary>
        /// Null means the list has not been built yet, and the ListaPesate getter then builds it
        /// from _DatiPesate.
        /// </summary>
        protected List<Pesata> _ListaPesate;
        protected bool _Checked;

        #endregion

        /// <summary>
        /// Held as an array because the string.Split overload used in SplitNote takes string[], and
        /// element 0 is the separator used for joining and filtering.
        /// </summary>
        private readonly string[] NOTE_SEPARATOR = { "§~§" };
        #region Costruttori

        public Esame()
        {
        }

        #endregion
        #region Gestione Separatore Note etc...

        /// <summary>
        /// Always leaves a three-entry cache. If Note is null or has no separator, all three parts
        /// are empty, so a plain Note like "abc" reads back as three empty parts. For example,
        /// "a§~§b" gives "a", "b", "", and any text after a third separator is dropped.
        /// </summary>
        private void SplitNote()
        {
            NoteArray = new string[] { string.Empty, string.Empty, string.Empty };

            if (_Note != null && _Note.Contains(NOTE_SEPARATOR[0]))
            {
                string[] SpNote = _Note.Split(NOTE_SEPARATOR, StringSplitOptions.None);
                if (SpNote != null)
                {
                    if (SpNote.Length >= 1)
                    {
                        NoteArray[0] = SpNote[0];
                    }
                    if (SpNote.Length >= 2)
                    {
                        NoteArray[1] = SpNote[1];
                    }
                    if (SpNote.Length >= 3)
                    {
                        NoteArray[2] = SpNote[2];
                    }
                }
            }
        }

        /// <summary>
        /// Writes the three parts back through the Note property, e.g. "a", "", "c" gives
        /// "a§~§§~§c". A null part concatenates as empty. The property drops the cache, and the next
        /// access splits the written Note again.
        /// </summary>
        private void BuildNote()
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 3)
            {
                return;
            }

            Note = NoteArray[0] + NOTE_SEPARATOR[0] + NoteArray[1] + NOTE_SEPARATOR[0] + NoteArray[2];
        }

        /// <summary>
        /// The three getters share one pattern: split on first use, then return one cached part.
        /// Because SplitNote always makes three entries, they return that part, never null.
        /// </summary>
        public string GetNote()
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 1)
            {
                return string.Empty;
            }

            return NoteArray[0];
        }

        public string GetAfferenza()
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 2)
            {
                return string.Empty;
            }

            return NoteArray[1];
        }

        public string GetConclusioni()
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 3)
            {
                return string.Empty;
            }

            return NoteArray[2];
        }
        /// <summary>
        /// Each setter filters its input, stores it in the cache and rebuilds Note. Parts it does
        /// not touch keep their split values, so with a plain Note "abc", SetAfferenza("x") makes
        /// Note "§~§x§~§" and the old text is lost.
        /// </summary>
        public void SetNote(string val)
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 1)
            {
                return;
            }

            NoteArray[0] = FiltraNote(val);

            BuildNote();
        }

        public void SetAfferenza(string val)
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 2)
            {
                return;
            }

            NoteArray[1] = FiltraNote(val);

            BuildNote();
        }

        public void SetConclusioni(string val)
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 3)
            {
                return;
            }

            NoteArray[2] = FiltraNote(val);

            BuildNote();
        }

        public void SetNote(string note, string afferenza, string conclusioni)
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 3)
            {
                return;
            }

            NoteArray[0] = FiltraNote(note);
            NoteArray[1] = FiltraNote(afferenza);
            NoteArray[2] = FiltraNote(conclusioni);

            BuildNote();
        }

        public void SetAfferenzaConclusioni(string afferenza, string conclusioni)
        {
            if (NoteArray == null)
            {
                SplitNote();
            }

            if (NoteArray == null || NoteArray.Length < 3)
            {
                return;
            }

            NoteArray[1] = FiltraNote(afferenza);
            NoteArray[2] = FiltraNote(conclusioni);

            BuildNote();
        }

        /// <summary>
        /// Replaces each separator in the input with a space, so one part cannot split into several
        /// when Note is rebuilt. For example, "a§~§b" becomes "a b". Null and empty input come back
        /// unchanged.
        /// </summary>
        private string FiltraNote(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return val;
            }

            return val.Replace(NOTE_SEPARATOR[0], " ");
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

        public int IDESAME
        {
            get { return _IDESAME; }
            set { _IDESAME = value; }
        }
        [DataMember]

        public int IDPAZIENTE
        {
            get { return _IDPAZIENTE; }
            set { _IDPAZIENTE = value; }
        }
        [DataMember]

        public string CODESAME
        {
            get { return _CODESAME; }
            set { _CODESAME = value; }
        }
        [DataMember]

        public DateTime Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// A year of 1 or less is taken as an unset date, such as default(DateTime), and gives an
        /// empty string. Otherwise the current culture's short date format is used.
        /// </summary>
        public string DataString
        {
            get
            {
                if (_Data.Year <= 1)
                {
                    return string.Empty;
                }
                else
                {
                    return _Data.ToShortDateString();
                }
            }
        }

        /// <summary>
        /// Swaps the four-digit year in the short date for its last two digits, by text replace on
        /// the formatted date. The same empty-string rule for unset dates applies.
        /// </summary>
        public string DataStringShort
        {
            get
            {
                if (_Data.Year <= 1)
                {
                    return string.Empty;
                }
                else
                {
                    string anno = _Data.Year.ToString();
                    string annoShort = anno.Substring(2);

                    return _Data.ToShortDateString().Replace(anno, annoShort);
                }
            }
        }

        /// <summary>
        /// Adds the current culture's short time after the two-digit-year date, and stays empty for
        /// an unset date.
        /// </summary>
        public string DataStringShortConOrario
        {
            get
            {
                if (_Data.Year <= 1)
                {
                    return string.Empty;
                }
                else
                {
                    return DataStringShort + " " + _Data.ToShortTimeString();
                }
            }
        }
        
        [DataMember]

        public int DurataEsame_ms
        {
            get { return _DurataEsame_ms; }
            set { _DurataEsame_ms = value; }
        }

        /// <summary>
        /// Divides by 1000 as float. A whole number of seconds prints with no decimals, for example
        /// 2000 gives "2 s". Any other value uses two decimals, so 1500 gives "1.50 s" and 1234
        /// gives "1.23 s", with the decimal mark set by the current culture.
        /// </summary>
        public string DurataString
        {
            get
            {
                double Durata = _DurataEsame_ms / 1000F;

                if (_DurataEsame_ms % 1000F != 0)
                {
                    return Durata.ToString("0.00") + " s";
                }
                else
                {
                    return Durata.ToString() + " s";
                }
            }
        }
        [DataMember]
        public EsameStatoEnum Stato
        {
            get { return _Stato; }
            set { _Stato = value; }
        }
        [DataMember]
        public string Note
        {
            get { return _Note; }
            // Clearing the cache here makes the next note getter or setter split the new value,
            // and BuildNote relies on this when it assigns Note.
            set { _Note = value; NoteArray = null; }
        }
        [DataMember]
        public string Descrizione
        {
            get { return _Descrizione; }
            set { _Descrizione = value; }
        }
        [DataMember]
        public byte[] DatiPesate
        {
            get { return _DatiPesate; }
            set { _DatiPesate = value; }
        }
        [DataMember]
        public double Hz
        {
            get { return _Hz; }
            set { _Hz = value; }
        }
        /// <summary>
        /// Rounds the rate for use: below 15 gives 10, and strictly between 45 and 70 gives 60. For
        /// example, 14 gives 10 and 50 gives 60, while 15, 45 and 70 come back unchanged.
        /// </summary>
        public double HzControllato
        {
            get
            {
                if (_Hz < 15)
                {
                    return 10;
                }

                if (_Hz > 45 && _Hz < 70)
                {
                    return 60;
                }

                return _Hz;
            }
        }
        [DataMember]
        public Bitmap FotoFineEsame
        {
            get { return _FotoFineEsame; }
            set { _FotoFineEsame = value; }
        }
        [DataMember]
        public int Canale
        {
            get { return _Canale; }
            set { _Canale = value; }
        }
        [DataMember]
        public int VersioneSoftware
        {
            get { return _VersioneSoftware; }
            set { _VersioneSoftware = value; }
        }
        [DataMember]
        public string CodStudioEsterno
        {
            get { return _CodStudioEsterno; }
            set { _CodStudioEsterno = value; }
        }
        [DataMember]
        public string CodDottoreEsterno
        {
            get { return _CodDottoreEsterno; }
            set { _CodDottoreEsterno = value; }
        }

        /// <summary>
        /// When the doctor code is set and differs from the studio code, it gives "studio, doctor".
        /// When the two are equal it gives just the studio code. When the doctor code is empty, it
        /// gives the studio code or an empty string. A null studio code concatenates as empty, so
        /// doctor "D" alone gives ", D".
        /// </summary>
        public string CodEsterno
        {
            get
            {

                if (_CodDottoreEsterno != null && _CodDottoreEsterno.Length > 0)
                {
                    if (!_CodDottoreEsterno.Equals(_CodStudioEsterno))
                    {
                        return _CodStudioEsterno + ", " + _CodDottoreEsterno;
                    }
                    else
                    {
                        return _CodStudioEsterno;
                    }
                }
                else
                {
                    if (_CodStudioEsterno != null && _CodStudioEsterno.Length > 0)
                    {
                        return _CodStudioEsterno;
                    }
                }
                return string.Empty;
            }
        }
        [DataMember]
        public uint BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        /// <summary>
        /// Reading and writing both go through BitArray on _BitArr, so the setter leaves the other
        /// packed positions as they are.
        /// </summary>
        public bool IsEsameContinuativo
        {
            get
            {
                return BitArray.GetBit(_BitArr, BitArray.BitIndex0);
            }
            set
            {
                _BitArr = BitArray.SetBit(_BitArr, BitArray.BitIndex0, value);
            }
        }

        /// <summary>
        /// Stored as five bits holding twice the value. For example, setting 9 stores 18 and
        /// reading gives 18 / 2 = 9, so whole numbers from 0 to 15 round-trip.
        /// </summary>
        public int Num_RipetizioniEsameContinuativo
        {
            get
            {
                return ConvertiValorePosizioneTallone(BitArray.GetBit(_BitArr, BitArray.BitIndex1), BitArray.GetBit(_BitArr, BitArray.BitIndex2), BitArray.GetBit(_BitArr, BitArray.BitIndex3), BitArray.GetBit(_BitArr, BitArray.BitIndex4), BitArray.GetBit(_BitArr, BitArray.BitIndex5));
            }
            set
            {
                _BitArr = ConvertiDaPosizioneTallone(value, _BitArr, BitArray.BitIndex1, BitArray.BitIndex2, BitArray.BitIndex3, BitArray.BitIndex4, BitArray.BitIndex5);
            }
        }

        /// <summary>
        /// Weights the bits 16, 8, 4, 2 and 1, then halves the sum with integer division. For
        /// example, a and d set give 18, which returns 9, and only e set gives 1, which returns 0.
        /// </summary>
        private static int ConvertiValorePosizioneTallone(bool a, bool b, bool c, bool d, bool e)
        {
            int Valore = 0;

            if (a)
            {
                Valore += 16;
            }

            if (b)
            {
                Valore += 8;
            }

            if (c)
            {
                Valore += 4;
            }

            if (d)
            {
                Valore += 2;
            }

            if (e)
            {
                Valore++;
            }

            Valore = Valore / 2;

            return Valore;
        }

        /// <summary>
        /// Doubles the value, truncates it to int and keeps its low five bits, writing each one to
        /// the given index. For example, 4.5 gives 9 (bits 8 and 1), which reads back as 4. A value
        /// of 16 gives 32, which has no low bits set, so it reads back as 0.
        /// </summary>
        public static uint ConvertiDaPosizioneTallone(float valf, uint bitArray, uint BitIndex1, uint BitIndex2, uint BitIndex3, uint BitIndex4, uint BitIndex5)
        {
            bool a = false;
            bool b = false;
            bool c = false;
            bool d = false;
            bool e = false;

            int val = (int)(valf * 2.0F);

            a = ((val & 0x10) == 0x10);
            b = ((val & 0x08) == 0x08);
            c = ((val & 0x04) == 0x04);
            d = ((val & 0x02) == 0x02);
            e = ((val & 0x01) == 0x01);
            
            bitArray = BitArray.SetBit(bitArray, BitIndex1, a);
            bitArray = BitArray.SetBit(bitArray, BitIndex2, b);
            bitArray = BitArray.SetBit(bitArray, BitIndex3, c);
            bitArray = BitArray.SetBit(bitArray, BitIndex4, d);
            bitArray = BitArray.SetBit(bitArray, BitIndex5, e);

            return bitArray;
        }
        
        [DataMember]
        public MonoPodalicoEnum MonoPodalico
        {
            get { return _MonoPodalico; }
            set { _MonoPodalico = value; }
        }
        [DataMember]
        public List<Pesata> ListaPesate
        {
            // The list is built only when the field is null. A later DatiPesate assignment does
            // not rebuild a list that already exists, and setting this property does not update
            // DatiPesate.
            get
            {
                if (_ListaPesate is null)
                {
                    _ListaPesate = GeneraLista(_DatiPesate);
                }
                return _ListaPesate;
            }
            set { _ListaPesate = value; }
        }

        /// <summary>
        /// Walks the bytes in steps of Pesata.PesataLength, passing a counter that starts at 1. A
        /// null result from GetBuffer is skipped, but the counter still advances, so numbering
        /// keeps its gaps. Null or empty input gives an empty list, never null.
        /// </summary>
        public static List<Pesata> GeneraLista(byte[] datiPesate)
        {
            var ListaPesate = new List<Pesata>();
            if (datiPesate == null || datiPesate.Length == 0)
            {
                return ListaPesate;
            }

            int i = 0, cont = 1;
            while (i < datiPesate.Length)
            {
                Pesata p = Pesata.GetBuffer(cont, datiPesate, i);

                if (p != null)
                {
                    ListaPesate.Add(p);
                }

                i += Pesata.PesataLength;
                cont++;
            }

            return ListaPesate;
        }

        /// <summary>
        /// Gives a zero-length array for a null or empty list. Otherwise it allocates Count *
        /// PesataLength bytes and writes item j at offset j * PesataLength.
        /// </summary>
        public static byte[] GeneraDati(List<Pesata> listaPesate)
        {
            if (listaPesate == null || listaPesate.Count == 0)
            {
                return new byte[0];
            }

            byte[] datiPesate = new byte[listaPesate.Count * Pesata.PesataLength];
            for (int j = 0; j < listaPesate.Count; j++)
            {
                Pesata.SetBuffer(listaPesate[j], datiPesate, j * Pesata.PesataLength);
            }

            return datiPesate;
        }

        /// <summary>
        /// Reading ListaPesate here may first build the list from the current bytes, and in that
        /// case the bytes are simply re-encoded.
        /// </summary>
        public void GeneraDatiDaLista()
        {
            this._DatiPesate = GeneraDati(ListaPesate);
        }

        /// <summary>
        /// Reading ListaPesate may build the list from DatiPesate, and the method returns null when
        /// that list has no items.
        /// </summary>
        public IPesata GetPrimaPesata()
        {
            if (ListaPesate != null && ListaPesate.Count > 0)
            {
                return ListaPesate[0];
            }

            return null;
        }
        /// <summary>
        /// Looks the code up in the shared Istanze.IstanzaTipoEsami table and returns its
        /// CodTitoloLocalizzato. When the code is not found, it returns the raw CODESAME.
        /// </summary>
        public virtual string TipoEsame
        {
            get
            {
                if (ValbeFen.Data.Istanze.IstanzaTipoEsami.ContainsKey(_CODESAME))
                {
                    return ValbeFen.Data.Istanze.IstanzaTipoEsami[_CODESAME].CodTitoloLocalizzato;
                }

                return _CODESAME;

            }
        }

        /// <summary>
        /// Appends the external code in brackets, and adds "M" when Canale is 2. For example, it
        /// gives "T [M, S]", "T [S]", "T [M]" or just "T".
        /// </summary>
        public virtual string TipoEsameConStudio
        {
            get
            {
                string nomeEsame = TipoEsame;
                string codEsterno = CodEsterno;
                if (codEsterno.Length > 0)
                {
                    if (Canale == 2)
                    {
                        return $"{nomeEsame} [M, {codEsterno}]";
                    }
                    return $"{nomeEsame} [{codEsterno}]";
                }
                else
                {
                    if (Canale == 2)
                    {
                        return $"{nomeEsame} [M]";
                    }
                    return nomeEsame;
                }

            }
        }

        /// <summary>
        /// Three states map to fixed labels, and any other value falls back to the enum member's
        /// name.
        /// </summary>
        public string StatoEsame
        {
            get
            {
                switch (_Stato)
                {
                    case EsameStatoEnum.Completato:
                        return "Completato";
                    case EsameStatoEnum.InAttesa:
                        return "In Attesa";
                    case EsameStatoEnum.CompletatoConErrori:
                        return "Completato con Errori";
                    default:
                        return _Stato.ToString();

                }
            }
        }
        [DataMember]
        public bool Checked
        {
            get { return _Checked; }
            set { _Checked = value; }
        }

        #endregion

        /// <summary>
        /// Copies from origine into destinazione. References such as DatiPesate, ListaPesate and
        /// FotoFineEsame end up shared, not duplicated. Reading origine.ListaPesate may build that
        /// list from its bytes. The note cache is not copied, so destinazione splits Note again when
        /// it is next read.
        /// </summary>
        public static void CopiaEsameSemplice(Esame origine, Esame destinazione)
        {
            destinazione.BitArr = origine.BitArr;
            destinazione.Canale = origine.Canale;
            destinazione.Checked = origine.Checked;
            destinazione.CodDottoreEsterno = origine.CodDottoreEsterno;
            destinazione.CODESAME = origine.CODESAME;
            destinazione.CodStudioEsterno = origine.CodStudioEsterno;
            destinazione.Data = origine.Data;
            destinazione.DatiEsame = origine.DatiEsame;
            destinazione.DatiEsameDx = origine.DatiEsameDx;
            destinazione.DatiEsameSx = origine.DatiEsameSx;
            destinazione.DatiPesate = origine.DatiPesate;
            destinazione.Descrizione = origine.Descrizione;
            destinazione.DurataEsame_ms = origine.DurataEsame_ms;
            destinazione.FotoFineEsame = origine.FotoFineEsame;
            destinazione.Hz = origine.Hz;
            destinazione.IDESAME = origine.IDESAME;
            destinazione.IDPAZIENTE = origine.IDPAZIENTE;
            destinazione.IDSTUDIO = origine.IDSTUDIO;
            destinazione.ListaPesate = origine.ListaPesate;
            destinazione.MonoPodalico = origine.MonoPodalico;
            destinazione.Note = origine.Note;
            destinazione.Stato = origine.Stato;
            destinazione.VersioneSoftware = origine.VersioneSoftware;
        }

        /// <summary>
        /// Reading ListaPesate builds it from DatiPesate when no list is held, so the count follows
        /// the bytes unless a list was assigned.
        /// </summary>
        public int GetPesateCount()
        {
            if (ListaPesate == null)
            {
                return 0;
            }
            return ListaPesate.Count;
        }
    }
}
