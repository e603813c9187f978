/*
 * Module contract: a read-only key plus getting and adding string configuration values.
 */
namespace ValbeFen.Moduli
{
    public interface IModulo
    {
        string Key { get; }
         string GetConfigValue(string configkey);
        void   AddConfigValue(string configkey, string value);
    }
}
