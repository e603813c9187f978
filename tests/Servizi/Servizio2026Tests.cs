using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using Newtonsoft.Json;
using ValbeFen.Data;
using Xunit;

namespace ValbeFen.Tests
{
    /// <summary>The Servizio2026 cache refreshed from the stand-in service on loopback.</summary>
    [Collection("Istanze")]
    public class Servizio2026Tests : IDisposable
    {
        readonly string dir;
        /// <summary>
        /// Each test run gets a free loopback port for the service.
        /// </summary>
        readonly string url = "http://127.0.0.1:" + WorkgroupTests.PortaLibera() + "/Servizio2026.asmx";
        ServiceHost host;

        public Servizio2026Tests()
        {
            dir = TestDb.Nuovo();
            // 4321 matches the GetDatiStudio_4321 row written by AvviaServizio.
            Istanze.IDSTUDIO = 4321;
            // Starting from "0" makes a copied peso visible.
            Istanze.PesoStudio = "0";
            Log.RiscriviValoresuIni("UrlServizio2026", url);
        }

        public void Dispose()
        {
            if (host != null)
                host.Abort();
            Istanze.IDSTUDIO = 0;
            TestDb.Chiudi();
        }

        void AvviaServizio(string datiStudio)
        {
            var righe = new List<string>
            {
                "GetDatiAzienda_it=Ditta Srl;Via Roma 1", "GetDatiAzienda_en=Ditta Ltd;1 Rome St",
                "GetDatiSupporto_it=assistenza@ditta.example", "GetDatiSupporto_en=support@ditta.example",
                "GetUrlAITecnica=http://127.0.0.1/ai?x=1",
            };
            // With null there is no studio row, so the service does not know this studio.
            if (datiStudio != null)
                righe.Add("GetDatiStudio_4321=" + datiStudio);
            string file = Path.Combine(dir, "servizio2026.txt");
            File.WriteAllLines(file, righe);
            host = Servizio2026Server.Servizio2026.Avvia(url, file);
        }

        /// <summary>
        /// The peso is the studio data's first field: "7;Studio Rossi;Milano" gives "7", and data
        /// without ';' is taken whole.
        /// </summary>
        [Theory]
        [InlineData("7;Studio Rossi;Milano", "7")]
        [InlineData("12", "12")]
        [InlineData(null, "0")] // studio unknown to the service: the general data is still cached
        public void Aggiorna_DalServizio_CacheConOgniChiaveEPesoStudio(string datiStudio, string peso)
        {
            AvviaServizio(datiStudio);
            // The cache stores the studio data as GetDatiStudio, without the id, and the address
            // key as GetUrlAiTecnica rather than the service's GetUrlAITecnica.
            var attesi = new Dictionary<string, string>
            {
                ["GetDatiAzienda_it"] = "Ditta Srl;Via Roma 1", ["GetDatiAzienda_en"] = "Ditta Ltd;1 Rome St",
                ["GetDatiSupporto_it"] = "assistenza@ditta.example", ["GetDatiSupporto_en"] = "support@ditta.example",
                ["GetUrlAiTecnica"] = "http://127.0.0.1/ai?x=1",
            };
            if (datiStudio != null)
                attesi["GetDatiStudio"] = datiStudio;

            var m = new Servizio2026Manager();
            m.AggiornaTuttiIDati();

            Assert.Equal(attesi, JsonConvert.DeserializeObject<Dictionary<string, string>>(m.LeggiDatiDalFile()));
            foreach (var kv in attesi)
                Assert.Equal(kv.Value, m.LeggiValorePerChiave(kv.Key));
            Assert.Equal(peso, Istanze.PesoStudio);
        }

        [Fact]
        public void ServizioIrraggiungibile_TieneLaCacheVecchiaEScriveNelLog()
        {
            AvviaServizio("5;Studio");
            var m = new Servizio2026Manager();
            m.AggiornaTuttiIDati();
            string vecchia = m.LeggiDatiDalFile();
            // Closing the host makes the next refresh fail against a service that no longer
            // answers.
            host.Close();

            m.AggiornaTuttiIDati();

            Assert.Equal(vecchia, m.LeggiDatiDalFile());
            Assert.Equal("5;Studio", m.LeggiValorePerChiave("GetDatiStudio"));
            // The log is one file per year in the data folder.
            string log = File.ReadAllText(Path.Combine(dir, "ValbeFen-" + DateTime.Now.Year + ".log"));
            Assert.Contains("[Servizio2026Manager]", log);
        }
    }
}
