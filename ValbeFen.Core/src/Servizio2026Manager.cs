/*
 * Fetches company, support and AI-technical data from a SOAP service, plus the studio's data when
 * Data.Istanze.IDSTUDIO is positive. It caches the results as one JSON object of string keys and
 * values in DatiServizio2026.txt under PathDati. AggiornaTuttiIDati refreshes the cache, and
 * LeggiValorePerChiave reads one entry back through LeggiDatiDalFile, so reads work without the
 * service from the last successful refresh. The path sits in a static field that the constructor
 * fills, so an instance must be built before the readers can find the file.
 */
using ValbeFen.Service2026;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace ValbeFen
{
    public class Servizio2026Manager
    {
        /// <summary>
        /// Shared by all instances and reassigned by each constructor from the current PathDati.
        /// Before any construction it is null, and LeggiDatiDalFile then returns null.
        /// </summary>
        static string file;

        public Servizio2026Manager()
        {
            file = Data.Istanze.PathDati + System.IO.Path.DirectorySeparatorChar + "DatiServizio2026.txt";
        }

        /// <summary>
        /// The five general calls have no handler of their own, so a failure in any of them skips
        /// the write and the file keeps its previous content. The studio call has its own try, so
        /// its failure drops only that entry.
        /// </summary>
        public void AggiornaTuttiIDati()
        {
            try
            {
                // The ini key UrlServizio2026 replaces the default endpoint (e.g. a service on this machine).
                string url = Log.LeggiValoresuIni("UrlServizio2026");
                if (url.Length == 0) url = "https://www.service2026.example/Servizio2026.asmx";
                // An https: address uses transport security; any other scheme sends plain HTTP.
                System.ServiceModel.BasicHttpBinding basicHttpBinding = new System.ServiceModel.BasicHttpBinding(url.StartsWith("https:") ? System.ServiceModel.BasicHttpSecurityMode.Transport : System.ServiceModel.BasicHttpSecurityMode.None);
                basicHttpBinding.Security.Transport.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;

                System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(url);

                ValbeFen.Service2026.Servizio2026SoapClient servizio2026 = new ValbeFen.Service2026.Servizio2026SoapClient(basicHttpBinding, endpoint);

                servizio2026.ClientCredentials.Windows.ClientCredential = System.Net.CredentialCache.DefaultNetworkCredentials;

                var dictionary = new Dictionary<string, string>();

                dictionary["GetDatiAzienda_it"] = servizio2026.GetDatiAzienda("it");
                dictionary["GetDatiAzienda_en"] = servizio2026.GetDatiAzienda("en");
                dictionary["GetDatiSupporto_it"] = servizio2026.GetDatiSupporto("it");
                dictionary["GetDatiSupporto_en"] = servizio2026.GetDatiSupporto("en");
                dictionary["GetUrlAiTecnica"] = servizio2026.GetUrlAITecnica();

                if (Data.Istanze.IDSTUDIO > 0)
                {
                    try
                    {
                        var datiStudio = servizio2026.GetDatiStudio(Data.Istanze.IDSTUDIO.ToString());
                        dictionary["GetDatiStudio"] = datiStudio;
                        if (!string.IsNullOrEmpty(datiStudio))
                        {
                            // The studio weight is the first ';'-separated field, so "12;x;y"
                            // gives "12", and a reply with no ';' is used whole. An empty or null
                            // reply still stores the key but leaves PesoStudio as it was.
                            if (datiStudio.Contains(";"))
                            {
                                string[] st = datiStudio.Split(';');
                                if (st.Length > 0)
                                {
                                    Data.Istanze.PesoStudio = st[0];
                                }
                            }
                            else
                            {
                                Data.Istanze.PesoStudio = datiStudio;
                            }

                        }
                    }
                    catch (System.Exception exc)
                    {
                        Log.writeLog("Impossibile aggiornare i dati dello studio [Servizio2026Manager]: " + exc.Message);
                    }
                }

                var strJs = JsonConvert.SerializeObject(dictionary);

                // WriteAllText replaces the whole file, so a key from an earlier run that is not
                // fetched now, such as GetDatiStudio when IDSTUDIO is not positive, disappears.
                File.WriteAllText(file, strJs);
            }
            catch (System.Exception ex)
            {
                Log.writeLog("Impossibile aggiornare i dati dal servizio [Servizio2026Manager]: " + ex.Message);
            }
        }

        public string LeggiDatiDalFile()
        {
            if (!File.Exists(file))
            {
                return null;
            }
            return File.ReadAllText(file);
        }

        /// <summary>
        /// Returns the cached value for chiave, matched case-sensitively. It returns null when the
        /// file is missing or empty, the key is absent, or the JSON cannot be parsed; only that
        /// last case is logged.
        /// </summary>
        public string LeggiValorePerChiave(string chiave)
        {
            var str = LeggiDatiDalFile();
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            try
            {
                // Assuming the JSON structure is a dictionary with string keys and string values
                var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(str);
                if (data.ContainsKey(chiave))
                {
                    return data[chiave];
                }
            }
            catch (System.Exception ex)
            {
                Log.writeLog("Errore nella lettura dei dati [Servizio2026Manager]: " + ex.Message);
            }

            return null;
        }
    }
}
