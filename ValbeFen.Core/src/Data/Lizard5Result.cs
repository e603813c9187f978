/*
 * Result codes for a file operation and self-check states, where StatoPerAutodiagnosi adds alias
 * names mapped onto the same four values.
 */
namespace ValbeFen.Data
{
	public enum Lizard5Result
	{
		Eseguito = 0,
		ErroreEsecuzione = 1,
		FileNonEsistente = 2,
		FileLunghezzaErrata = 3,
		FileErrato = 4,
		FileCrcError = 5,
	}

	public enum StatoPerAutodiagnosi
	{
		InAttesa=0,
		Trovata=1,
		NonTrovata = 2,
		CallBack = 3,

		// Names used by the self-check (ValbeFen.Pedana).
		ND = InAttesa,
		OK = Trovata,
		KO = NonTrovata,
		PESSIMO = CallBack,
		eseguito_ok = Trovata,
	}
}
