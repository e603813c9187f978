/*
 * Gives the data code one place for the column names it spells in queries and when reading rows.
 * C# copies each const value into its callers at build time, so a changed value takes effect only
 * in assemblies rebuilt against it.
 */
namespace ValbeFen.Data
{
    /// <summary>
    /// Column names used by the local data managers; they equal the SQLite column names.
    /// </summary>
    public static class AnaField
    {
        public const string IDPAZIENTE = "IDPAZIENTE";
        public const string IDESAME = "IDESAME";
        public const string IDSTUDIO = "IDSTUDIO";
        public const string CODESAME = "CODESAME";
        /// <summary>
        /// From here on the values are mixed case while the constant names are upper case; SQLite
        /// matches column names without regard to case, so the casing counts only where a name is
        /// compared as a plain string.
        /// </summary>
        public const string DATA = "Data";
        public const string DURATAESAME_MS = "DurataEsame_ms";
        public const string STATO = "Stato";
        public const string NOTE = "Note";
        public const string DESCRIZIONE = "Descrizione";
        public const string DATIPESATE = "DatiPesate";
        public const string HZ = "Hz";
        public const string CANALE = "Canale";
        public const string VERSIONESOFTWARE = "VersioneSoftware";
        public const string COD_STUDIO_ESTERNO = "CodStudioEsterno";
        public const string COD_DOTTORE_ESTERNO = "CodDottoreEsterno";
        public const string BITARRAY = "BitArray";
        public const string MONOPODALICO = "MonoPodalico";
        public const string PRODUCTKEY = "ProductKey";
        public const string HASH3 = "Hash3";
        public const string CODICE = "Codice";
        public const string CATENA = "Catena";
        public const string DESCRIZIONEFUNZ = "DescrizioneFunzionale";
        public const string SEGMENTOCORP = "SegmentoCorporeo";
        public const string IMMAGINE = "Immagine";
        public const string ENTITAUTENTE = "EntitaUtente";
    }
}
