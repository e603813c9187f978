/*
 * Single-method contract that receives a key, a name and a value, all strings.
 */
namespace ValbeFen.Entita
{
	public interface IGenuine
	{
        void InserimentoChiaveReg(string chiave, string nome, string valore);
    }
}
