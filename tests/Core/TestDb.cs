using System;
using System.IO;
using ValbeFen.Data;
using Xunit;

namespace ValbeFen.Tests
{
    /// <summary>
    /// Every test that touches the static state of Istanze/DMA (data folder, connections) is in
    /// this collection, so they never run at the same time.
    /// </summary>
    [CollectionDefinition("Istanze", DisableParallelization = true)]
    public class IstanzeCollection
    {
    }

    /// <summary>
    /// A fresh data folder as the program starts with it: ini, Data/LizardDB.sdb from the shipped
    /// schema, Mono provider, CWD = PathDati, Istanze.Startup run.
    /// </summary>
    public static class TestDb
    {
        static string cwdOriginale;
        static string cartella;

        public static string Nuovo()
        {
            Chiudi();
            if (cwdOriginale == null)
                cwdOriginale = Environment.CurrentDirectory;
            string dir = Path.Combine(Path.GetTempPath(), "vf-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            cartella = dir;
            Istanze.isMono = true;
            Istanze.PathDati = dir;
            Environment.CurrentDirectory = dir;
            Log.RiscriviValoresuIniSuper("Lingua", "IT");
            Log.RiscriviValoresuIni("DispositivoBT", "Lizard");
            DBSchema.CreaSeMancante(dir);
            Istanze.Startup(0);
            return dir;
        }

        /// <summary>
        /// Closes the shared connections, leaves extern mode, forgets the selections, gives back the
        /// working directory and deletes the data folder, so the next test can open another file.
        /// </summary>
        public static void Chiudi()
        {
            DMA.Close();
            Istanze.IsExternDB = false;
            Istanze.ExternPathCache = string.Empty;
            Istanze.IstanzaUtente = null;
            Istanze.IstanzaPaziente = null;
            Istanze.IstanzaEsame = null;
            if (cwdOriginale != null)
                Environment.CurrentDirectory = cwdOriginale;
            if (cartella != null)
            {
                try { Directory.Delete(cartella, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                cartella = null;
            }
        }
    }
}
