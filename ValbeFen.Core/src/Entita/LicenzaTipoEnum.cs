/*
 * License types; Reader is 10, apart from the consecutive values 0 to 2.
 */
namespace ValbeFen.Entita
{
    public enum LicenzaTipoEnum
    {
        Trial = 0,
        Full = 1,
        Client = 2,
        Reader = 10,
    }
}
