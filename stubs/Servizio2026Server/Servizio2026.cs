// Stand-in for the Internet Servizio2026 SOAP service (ValbeFen.Core/src/Service2026/Service2026.cs is its client side).
// Answers GetDatiAzienda, GetDatiSupporto, GetUrlAITecnica and GetDatiStudio over BasicHttpBinding with the
// message contracts of Service2026.cs, from the lines "key=value" of a data file:
//   GetDatiAzienda_<lingua>=...   GetDatiSupporto_<lingua>=...   (lingua: the request's Software, "it"/"en")
//   GetUrlAITecnica=...           GetDatiStudio_<IDSTUDIO>=...     (IDSTUDIO: the request's ProgressivoStudio)
// A key the file lacks is answered with a SOAP fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using ValbeFen.Service2026;

namespace Servizio2026Server
{
    [ServiceContract(Name = "Servizio2026Soap", Namespace = "http://localhost/")]
    public interface IServizio2026
    {
        [OperationContract(Action = "http://localhost/GetDatiAzienda")] GetDatiAziendaResponse GetDatiAzienda(GetDatiAziendaRequest request);
        [OperationContract(Action = "http://localhost/GetDatiSupporto")] GetDatiSupportoResponse GetDatiSupporto(GetDatiSupportoRequest request);
        [OperationContract(Action = "http://localhost/GetUrlAITecnica")] GetUrlAITecnicaResponse GetUrlAITecnica(GetUrlAITecnicaRequest request);
        [OperationContract(Action = "http://localhost/GetDatiStudio")] GetDatiStudioResponse GetDatiStudio(GetDatiStudioRequest request);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class Servizio2026 : IServizio2026
    {
        readonly Dictionary<string, string> Dati = new Dictionary<string, string>();

        /// <summary>
        /// Reads the data file once; the value is everything after the first '='.
        /// </summary>
        public Servizio2026(string fileDati)
        {
            foreach (string riga in File.ReadAllLines(fileDati))
            {
                int i = riga.IndexOf('=');
                if (i > 0)
                    Dati[riga.Substring(0, i)] = riga.Substring(i + 1);
            }
        }

        string Valore(string chiave)
        {
            string v;
            if (!Dati.TryGetValue(chiave, out v))
                throw new FaultException("Dato non disponibile: " + chiave);
            return v;
        }

        public GetDatiAziendaResponse GetDatiAzienda(GetDatiAziendaRequest request)
        {
            return new GetDatiAziendaResponse(new GetDatiAziendaResponseBody(Valore("GetDatiAzienda_" + request.Body.Software)));
        }

        public GetDatiSupportoResponse GetDatiSupporto(GetDatiSupportoRequest request)
        {
            return new GetDatiSupportoResponse(new GetDatiSupportoResponseBody(Valore("GetDatiSupporto_" + request.Body.Software)));
        }

        public GetUrlAITecnicaResponse GetUrlAITecnica(GetUrlAITecnicaRequest request)
        {
            return new GetUrlAITecnicaResponse(new GetUrlAITecnicaResponseBody(Valore("GetUrlAITecnica")));
        }

        public GetDatiStudioResponse GetDatiStudio(GetDatiStudioRequest request)
        {
            return new GetDatiStudioResponse(new GetDatiStudioResponseBody(Valore("GetDatiStudio_" + request.Body.ProgressivoStudio)));
        }

        /// <summary>
        /// Opens the service at url (the full endpoint address the client is given); the caller closes it.
        /// </summary>
        public static ServiceHost Avvia(string url, string fileDati)
        {
            var host = new ServiceHost(new Servizio2026(fileDati), new Uri(url));
            // Exact host: Mono listens on the url's address (loopback) only; the help page would take every interface.
            host.Description.Behaviors.Find<System.ServiceModel.Description.ServiceDebugBehavior>().HttpHelpPageEnabled = false;
            host.AddServiceEndpoint(typeof(IServizio2026), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
            // Mono's ServiceHost.Open leaves an ambient TransactionScope on the opening thread (completed at
            // Close, never disposed), which breaks later SQLite connections on that thread: open it elsewhere.
            Exception errore = null;
            var t = new Thread(() => { try { host.Open(); } catch (Exception e) { errore = e; } });
            t.Start();
            t.Join();
            if (errore != null)
                throw errore;
            return host;
        }
    }
}
