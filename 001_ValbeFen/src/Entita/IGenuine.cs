namespace ValbeFen.Entita
{
	public interface IGenuine
	{
        void InserimentoChiaveRegistro(string chiave, string nome, string valore);
    }
}
