/*
 * Exam record behind IEsame. It holds the values read from the database and the samples decoded
 * from the DatiPesate byte buffer. Note packs three texts (notes, afferenza, conclusioni) joined
 * by a separator. NoteArray caches their split, and setting Note clears that cache, so every
 * getter and setter re-splits lazily. BitArr packs a flag and a five-bit counter through the
 * BitArray helpers. ListaPesate is decoded from DatiPesate in fixed-size PesataOcchiale records on
 * first read, and GeneraDatiDaLista encodes it back; the two are not synchronised automatically.
 * The remaining read-only properties format the date, duration, codes and state for display.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValbeFen.Interfaces;
using ValbeFen.Data;

namespace ValbeFen.Entita
{
	[DataContract]
	public class EsameOcchiale : IEsame
	{
		/// <summary>
		/// Cached split of _Note into three parts; null means Note must be split again before use.
		/// </summary>
		private string[] NoteArray;
		//dati letti da database
		protected int _IDSTUDIO;
		protected int _IDESAME;
		protected int _IDPAZIENTE;
		protected string _CODESAME;
		protected DateTime _Data;
		protected Int32 _DurataEsame_ms;
		protected EsameStatoEnum _Stato;
		protected string _Note;
		protected string _Descrizione;
		protected byte[] _DatiPesate;
		protected double _Hz;
		protected Bitmap _FotoFineEsame;
		protected Int32 _Canale;
		protected Int32 _VersioneSoftware;
		protected string _CodStudioEsterno;
		protected string _CodDottoreEsterno;
		/// <summary>
		/// Bit 0 holds IsEsameContinuativo and bits 1 to 5 hold twice the repetition count.
		/// </summary>
		protected UInt32 _BitArr;

		//dati calcolati
		protected List<PesataOcchiale> _ListaPesate;


		// gestione note speciale:
		private string[] NOTE_SEPARATOR = new string[] {"§~§"};

		protected bool _Checked;

        /// <summary>
        /// Always produces exactly three parts. If Note is null or lacks the separator, all three
        /// stay empty, even when Note has text. Parts after the third are dropped. Example:
        /// "a§~§b§~§c" splits to "a", "b" and "c".
        /// </summary>
        private void SplitNote()
		{
			NoteArray = new string[] { string.Empty, string.Empty, string.Empty};
			if(_Note != null && _Note.Contains(NOTE_SEPARATOR[0])){
				string[] SpNote = _Note.Split(NOTE_SEPARATOR, StringSplitOptions.None);
				if(SpNote != null){
					if(SpNote.Length > 0){
						NoteArray[0] = SpNote[0];
					} 
					if(SpNote.Length > 1){
						NoteArray[1] = SpNote[1];
					} 
					if(SpNote.Length > 2){
						NoteArray[2] = SpNote[2];
					}
				}
			}
		}

		/// <summary>
		/// Writes the three parts back into Note, which drops NoteArray: the next getter or setter
		/// splits Note afresh.
		/// </summary>
		private void BuildNote()
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 3){
				return;
			}
			// A null part is appended as an empty string. Example: parts "x", "" and "y" give
			// "x§~§§~§y".
			Note = NoteArray[0] + NOTE_SEPARATOR[0] + NoteArray[1] + NOTE_SEPARATOR[0] + NoteArray[2] ;
		}

		public string GetNote()
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 1){
				return string.Empty;
			}
			return NoteArray[0];
		}

		public string GetAfferenza()
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 2){
				return string.Empty;
			}
			return NoteArray[1];
		}

		public string GetConclusioni()
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 3){
				return string.Empty;
			}
			return NoteArray[2];
		}

		/// <summary>
		/// Only the first part changes and the other two are kept. When the current Note has no
		/// separator, those two start empty, so the rebuilt Note is the new text followed by two
		/// separators.
		/// </summary>
		public void SetNote(string val)
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 1){
				return;
			}
			NoteArray[0] = FiltraNote(val);
			BuildNote();
		}

		public void SetAfferenza(string val)
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 2){
				return;
			}
			NoteArray[1] = FiltraNote(val);
			BuildNote();
		}

		public void SetConclusioni(string val)
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 3){
				return;
			}
			NoteArray[2] = FiltraNote(val);
			BuildNote();
		}

		/// <summary>
		/// Writes all three parts and rebuilds Note once, instead of once per part.
		/// </summary>
		public void SetNote(string note, string afferenza, string conclusioni)
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 3){
				return;
			}
			NoteArray[0] = FiltraNote(note);
			NoteArray[1] = FiltraNote(afferenza);
			NoteArray[2] = FiltraNote(conclusioni);
			BuildNote();
		}

		public void SetAfferenzaConclusioni(string afferenza, string conclusioni)
		{
			if(NoteArray == null){
				SplitNote();
			}
			if(NoteArray == null || NoteArray.Length < 3){
				return;
			}
			NoteArray[1] = FiltraNote(afferenza);
			NoteArray[2] = FiltraNote(conclusioni);
			BuildNote();
		}

		/// <summary>
		/// Replaces every separator with a space so that a part cannot create extra splits; for
		/// example "a§~§b" becomes "a b". Null and empty values are returned unchanged.
		/// </summary>
		private string FiltraNote(string val)
		{
			if(!string.IsNullOrEmpty(val)){
				return val.Replace(NOTE_SEPARATOR[0], " ");
			}
			return val;
		}

		//setter - getter
		[DataMember]
		public Int32 IDSTUDIO
		{
			get { return _IDSTUDIO; }
			set { _IDSTUDIO = value; }
		}

		[DataMember]
		public Int32 IDESAME
		{
			get { return _IDESAME; }
			set { _IDESAME = value; }
		}

		[DataMember]
		public Int32 IDPAZIENTE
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
		/// A year of 1 or less is what default(DateTime) has, so it is treated as unset and yields
		/// an empty string. Otherwise the current culture's short date format is used.
		/// </summary>
		public string DataString
		{
			get{ 
				if(_Data.Year <= 1){
					return string.Empty;
				}
				return Data.ToShortDateString();
			}
		}

		/// <summary>
		/// Shortens the year by replacing its four digits in the formatted date with the last two.
		/// If the culture's format does not show the full year, the replace finds nothing and the
		/// string is returned as formatted.
		/// </summary>
		public string DataStringShort
		{
			get{ 
				if(_Data.Year <= 1){
					return string.Empty;
				}
				string anno = _Data.Year.ToString();
				string annoShort = anno.Substring(2);
				return Data.ToShortDateString().Replace(anno, annoShort);
			}
		}

		public string DataStringShortConOrario
		{
			get{ 
				if(_Data.Year <= 1){
					return string.Empty;
				}
				return DataStringShort + " " + _Data.ToShortTimeString();
			}
		}

		[DataMember]
		public Int32 DurataEsame_ms
		{
			get { return _DurataEsame_ms; }
			set { _DurataEsame_ms = value; }
		}

		/// <summary>
		/// The remainder test only chooses the format. Example: 1500 ms gives 1.5 and prints "1.50
		/// s", while 2000 ms prints "2 s".
		/// </summary>
		public string DurataString
		{
			get{ 
				double v = _DurataEsame_ms / 1000f;
				if((_DurataEsame_ms % 1000f)!=0){
					return v.ToString("0.00")  + " s";
				} else {
					return v.ToString()  + " s";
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
		/// Returns _Hz unchanged.
		/// </summary>
		public double HzControllato
		{
			get {
				return _Hz;
			}
		}

		[DataMember]
		public System.Drawing.Bitmap FotoFineEsame
		{
			get { return _FotoFineEsame; }
			set { _FotoFineEsame = value; }
		}

		[DataMember]
		public Int32 Canale
		{
			get { return _Canale; }
			set { _Canale = value; }
		}

		[DataMember]
		public Int32 VersioneSoftware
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
		/// Returns "studio, dottore" when the doctor code is non-empty and differs from the studio
		/// code; when the studio code is null this gives ", dottore". It returns the studio code
		/// alone when the two codes are equal or only the studio code is set, and an empty string
		/// otherwise. It never returns null, which TipoEsameConStudio relies on when it reads
		/// Length.
		/// </summary>
		public string CodEsterno
		{
			get {
				if((_CodDottoreEsterno != null) && (_CodDottoreEsterno.Length > 0)){
					if(!_CodDottoreEsterno.Equals(_CodStudioEsterno)){		
						return _CodStudioEsterno + ", " + _CodDottoreEsterno;
					} else {
						return _CodStudioEsterno;
					}
				} else if ((_CodStudioEsterno != null) && (_CodStudioEsterno.Length > 0)){
					return _CodStudioEsterno;
				} else {
					return string.Empty;
				}
			}
		}

		[DataMember]
		public UInt32 BitArr
		{
			get { return _BitArr; }
			set { _BitArr = value; }
		}

		public bool IsEsameContinuativo
		{
			get { 
				return BitArray.GetBit(_BitArr, BitArray.BitIndex0);
			}
			set { 
				_BitArr = BitArray.SetBit(_BitArr, BitArray.BitIndex0, value);
			}
		}

		/// <summary>
		/// Reads bits 1 to 5 as a five-bit number, with bit 1 as the most significant, and halves
		/// it. The setter doubles the value before storing it, so counts 0 to 15 round-trip.
		/// Example: 5 is stored as 10 (binary 01010), which sets bits 2 and 4 and reads back as 10
		/// / 2 = 5.
		/// </summary>
		public int Num_RipetizioniEsameContinuativo
		{
			get { 
				return ConvertiValorePosizioneTallone(BitArray.GetBit(_BitArr, BitArray.BitIndex1), BitArray.GetBit(_BitArr, BitArray.BitIndex2)
					                                      , BitArray.GetBit(_BitArr, BitArray.BitIndex3), BitArray.GetBit(_BitArr, BitArray.BitIndex4), BitArray.GetBit(_BitArr, BitArray.BitIndex5));
			}
			set { 
				_BitArr = ConvertiDaPosizioneTallone(value, _BitArr, BitArray.BitIndex1, BitArray.BitIndex2, BitArray.BitIndex3, BitArray.BitIndex4, BitArray.BitIndex5);
			}
		}

		/// <summary>
		/// The weights run from 16 down to 1, and the integer division by 2 discards the weight-1
		/// bit. A half step stored by ConvertiDaPosizioneTallone therefore reads back rounded down;
		/// for example, a stored 5 returns 2.
		/// </summary>
		private static int ConvertiValorePosizioneTallone(bool a, bool b, bool c, bool d, bool e)
		{
			int val = 0;
			if(a)
				val += 16;
			if(b)
				val += 8;
			if(c)
				val += 4;
			if(d)
				val += 2;
			if(e)
				val++;
			val = val / 2;
			return val;	
		}

		/// <summary>
		/// Multiplies by two and truncates toward zero, then writes only the low five bits into the
		/// five given masks and leaves every other bit of bitArray untouched. Example: 2.5 becomes
		/// 5 (binary 00101), which sets the third and fifth masks. A value of 16 becomes 32, whose
		/// low five bits are all zero.
		/// </summary>
		public static UInt32 ConvertiDaPosizioneTallone(float valf, UInt32 bitArray, UInt32 BitIndex1, UInt32 BitIndex2, UInt32 BitIndex3, UInt32 BitIndex4, UInt32 BitIndex5)
		{
			bool a = false;
			bool b = false;
			bool c = false;
			bool d = false;
			bool e = false;

			int val = (int)(valf * 2);
			a = ((val & 16) == 16);
			b = ((val & 8) == 8);
			c = ((val & 4) == 4);
			d = ((val & 2) == 2);
			e = ((val & 1) == 1);  

			bitArray = BitArray.SetBit(bitArray, BitIndex1, a);
			bitArray = BitArray.SetBit(bitArray, BitIndex2, b);
			bitArray = BitArray.SetBit(bitArray, BitIndex3, c);
			bitArray = BitArray.SetBit(bitArray, BitIndex4, d);
			bitArray = BitArray.SetBit(bitArray, BitIndex5, e);
			return bitArray;
		}

		[DataMember]
		public Int32 MaxGradoDx { get; set; }
		[DataMember]
		public Int32 MaxGradoSx { get; set; }
		[DataMember]
		public Int32 MinPitch { get; set; }
		[DataMember]
		public Int32 MaxPitch { get; set; }
		[DataMember]
		public Int32 MinRoll { get; set; }
		[DataMember]
		public Int32 MaxRoll { get; set; }

		/// <summary>
		/// Decodes _DatiPesate on the first read and caches the result. Assigning DatiPesate later
		/// does not reset the cache; only setting ListaPesate to null makes the next read decode
		/// again.
		/// </summary>
		[DataMember]
		public List<PesataOcchiale> ListaPesate
		{
			get { 
				if(_ListaPesate == null){
					_ListaPesate = GeneraLista(_DatiPesate);
				}
				return _ListaPesate;
			}
			set { _ListaPesate = value; }
		}

		/// <summary>
		/// A null or empty buffer gives an empty list, never null. Records are read every
		/// DimensioneRecord bytes and numbered from 1. When GetBuffer returns null, that record is
		/// skipped but the number still advances, so each number keeps matching its position in the
		/// buffer.
		/// </summary>
		public static List<PesataOcchiale> GeneraLista(byte[] datiPesate)
		{
			List<PesataOcchiale> list = new List<PesataOcchiale>();
			if((datiPesate == null) || (datiPesate.Length == 0)){
				return list;
			}

			int Offset = 0;
			int I = 1;
			while(Offset < datiPesate.Length){
				PesataOcchiale p = PesataOcchiale.GetBuffer(I, datiPesate, Offset);
				if(p != null)
					list.Add(p);
				Offset += PesataOcchiale.DimensioneRecord;
				I++;
			}
			return list;
		}

		public static byte[] GeneraDati(List<PesataOcchiale> listaPesate)
		{
			if((listaPesate == null) || (listaPesate.Count == 0)){
				return new byte[0];
			}

			byte[] datiPesate = new byte[listaPesate.Count * PesataOcchiale.DimensioneRecord];
			int I = 0;
			while(I < listaPesate.Count){
				PesataOcchiale p = listaPesate[I];
				PesataOcchiale.SetBuffer(p, datiPesate, I * PesataOcchiale.DimensioneRecord);
				I++;
			}
			return datiPesate;
		}

		/// <summary>
		/// Reads through the ListaPesate property, so a list that has not been decoded yet is first
		/// decoded from the current buffer and then encoded back.
		/// </summary>
		public void GeneraDatiDaLista()
		{
			_DatiPesate = GeneraDati(ListaPesate);
		}

		public int GetPesateCount()
		{
			if(ListaPesate == null)
				return 0;
            return ListaPesate.Count; 
		}

		/// <summary>
		/// Returns the first decoded record, or null when there are none.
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
		/// Looks up the code in the shared exam-type table. When the code is found it returns the
		/// localized title; otherwise it returns the raw code.
		/// </summary>
		public virtual string TipoEsame
		{
			get
			{
				if(ValbeFen.Data.Istanze.IstanzaTipoEsami.ContainsKey(_CODESAME)){
					return ValbeFen.Data.Istanze.IstanzaTipoEsami[_CODESAME].CodTitoloLocalizzato;
				}
				return _CODESAME;
			}
		}

		/// <summary>
		/// Channel 2 adds an "M" marker, and a non-empty CodEsterno is added inside the same
		/// brackets after the marker and a comma. Without either of them the plain type name is
		/// returned.
		/// </summary>
		public virtual string TipoEsameConStudio
		{
			get
			{
				string tipoEsame = this.TipoEsame;
				string codEsterno=CodEsterno;
				if(codEsterno.Length>0)
				{
					if (this.Canale == 2)
					{
						return tipoEsame + " [M, " + codEsterno + "]";
					}
					else
					{
						return tipoEsame + " [" + codEsterno + "]";
					}
				}
				else
				{
					if (this.Canale == 2)
					{
						return tipoEsame + " [M]";
					}
					else
					{
						return tipoEsame;
					}
				}

			}
		}

		/// <summary>
		/// Only three states have fixed labels; any other state falls back to the enum member's
		/// name.
		/// </summary>
		public string StatoEsame{
			get{
				switch(this._Stato){
					case EsameStatoEnum.Completato:
						return "Completato";
					case EsameStatoEnum.InAttesa:
						return "In Attesa";
					case EsameStatoEnum.CompletatoConErrori:
						return "Completato con Errori";
					default:
						return this._Stato.ToString();
				}
			}
		}

		[DataMember]
		public bool Checked
		{
			get { return _Checked; }
			set { _Checked = value; }
		}

		/// <summary>
		/// Copies origine into destinazione. The reference fields (DatiPesate, ListaPesate,
		/// FotoFineEsame) end up shared between both exams, not duplicated.
		/// </summary>
		public static void CopiaEsameSemplice(EsameOcchiale origine, EsameOcchiale destinazione)
		{
			destinazione.BitArr = origine.BitArr;
			destinazione.Canale = origine.Canale;
			destinazione.Checked = origine.Checked;
			destinazione.CodDottoreEsterno = origine.CodDottoreEsterno;
			destinazione.CODESAME = origine.CODESAME;
			destinazione.CodStudioEsterno = origine.CodStudioEsterno;
			destinazione.Data = origine.Data;
			destinazione.DatiPesate = origine.DatiPesate;
			destinazione.Descrizione = origine.Descrizione;
			destinazione.DurataEsame_ms = origine.DurataEsame_ms;
			destinazione.FotoFineEsame = origine.FotoFineEsame;
			destinazione.Hz = origine.Hz;
			destinazione.IDESAME = origine.IDESAME;
			destinazione.IDPAZIENTE = origine.IDPAZIENTE;
			destinazione.IDSTUDIO = origine.IDSTUDIO;
			// Reading origine.ListaPesate decodes origine's buffer if it has not been decoded yet,
			// so both exams end up holding the same list.
			destinazione.ListaPesate = origine.ListaPesate;
			destinazione.MaxGradoDx = origine.MaxGradoDx;
			destinazione.MaxGradoSx = origine.MaxGradoSx;
			destinazione.MinPitch = origine.MinPitch;
			destinazione.MaxPitch = origine.MaxPitch;
			destinazione.MinRoll = origine.MinRoll;
			destinazione.MaxRoll = origine.MaxRoll;
			// Assigning through the Note property also clears the destination's cached split, so
			// its note getters re-split the copied text.
			destinazione.Note = origine.Note;
			destinazione.Stato = origine.Stato;
			destinazione.VersioneSoftware = origine.VersioneSoftware;
		}
	}
}
