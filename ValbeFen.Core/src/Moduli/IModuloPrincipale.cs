/*
 * Main-module contract that adds an integer hardware-type query to IModulo.
 */
namespace ValbeFen.Moduli
{
    public interface IModuloPrincipale : IModulo
    {
        int GetTipoHardware();
    }
}
