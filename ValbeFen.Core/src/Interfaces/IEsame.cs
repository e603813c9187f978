/*
 * Contract for one exam record. It holds study, exam and patient identifiers, a date with three
 * formatted read-only views, state, notes and raw weighing bytes. It also carries channel,
 * software version, an end-of-exam bitmap, a sampling rate with a get-only checked variant,
 * duration in milliseconds, and continuous-mode settings. Its methods give access to weighings and
 * to note, afferenza and conclusioni texts.
 */
namespace ValbeFen.Interfaces
{
    using ValbeFen.Entita;
    using System;
    using System.Drawing;

    public interface IEsame
	{
		int IDSTUDIO { get; set; }
		int IDESAME { get; set; }
		int IDPAZIENTE { get; set; }
		string CODESAME { get; set; }
		DateTime Data { get; set; }
		string DataString { get; }
		string DataStringShort { get; }
		string DataStringShortConOrario {get;}
		EsameStatoEnum Stato { get; set; }
		string Note { get; set; }
		string Descrizione { get; set; }
		byte[] DatiPesate { get; set; }
		int Canale { get; set; }
		int VersioneSoftware { get; set; }
		Bitmap FotoFineEsame { get; set; }
		double Hz { get; set; }
		double HzControllato { get;  }
		int DurataEsame_ms { get; set; }
		bool IsEsameContinuativo { get; set; }

		string TipoEsame { get; }
		
		int Num_RipetizioniEsameContinuativo { get; set; }

		void       GeneraDatiDaLista ();
		IPesata    GetPrimaPesata    ();
		int        GetPesateCount    ();
		string     GetNote           ();
		string     GetAfferenza      ();
		string     GetConclusioni    ();
		void       SetNote           (string val);
		void       SetAfferenza      (string val);
		void       SetConclusioni    (string val);
		void       SetAfferenzaConclusioni(string  afferenza, string conclusioni);
		/// <summary>
		/// Overload of SetNote that sets all three texts in one call, next to the single-value
		/// setters above.
		/// </summary>
		void       SetNote           (string note,string afferenza, string conclusioni);
	}
}
