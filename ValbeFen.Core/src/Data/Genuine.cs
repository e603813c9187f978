using Microsoft.Win32;

namespace ValbeFen.Data
{
    /// <summary>
    /// Genuine-copy data of this installation, kept in the per-user registry under
    /// HKEY_CURRENT_USER\Software\&lt;chiave&gt;: the product key (value "ProductKey" of "ValbeFen",
    /// also in the ini as "Product Key") and the verification code, the address of the platform
    /// this copy has connected to (value "addr" of "ValbeFen", written by the platform link).
    /// Nothing here makes up a key: with none stored both readers give an empty string.
    /// </summary>
    public static class Genuine
    {
        const string ChiaveProgramma = "ValbeFen";

        public static string GetProductKey()
        {
            string pk = LeggiChiaveRegistro(ChiaveProgramma, "ProductKey");
            if (string.IsNullOrEmpty(pk))
                pk = Log.LeggiValoresuIni("Product Key");
            return pk ?? string.Empty;
        }

        public static string PrelevaCodiceVerifica()
        {
            return LeggiChiaveRegistro(ChiaveProgramma, "addr") ?? string.Empty;
        }

        /// <summary>
        /// Writes the string value nome under HKEY_CURRENT_USER\Software\chiave, creating the key.
        /// </summary>
        public static void InserimentoChiaveRegistro(string chiave, string nome, string valore)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey("Software\\" + chiave))
            {
                k.SetValue(nome, valore ?? string.Empty, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Null when the key or the value is missing or the registry cannot be read.
        /// </summary>
        static string LeggiChiaveRegistro(string chiave, string nome)
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\" + chiave))
                {
                    if (k == null)
                        return null;
                    object v = k.GetValue(nome);
                    return v == null ? null : v.ToString();
                }
            }
            catch (System.Exception ex)
            {
                Log.writeLog("Genuine: lettura registro non riuscita: " + ex.Message);
                return null;
            }
        }
    }
}
