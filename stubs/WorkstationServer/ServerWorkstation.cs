// Stand-in for the LAN workstation server: opens one WCF service per DM* facade at
// <base>Service<X>/basic with BasicHttpBinding, as the facades' proxies expect.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace WorkstationServer
{
    /// <summary>
    /// SOAP namespaces of the service contracts: the proxies in ValbeFen.Core/src/WebService*/ use three different ones.
    /// </summary>
    static class Spazi
    {
        public const string ClinicRecords = "http://www.clinic-records.example/service";
        public const string PostureService = "http://www.posture-service.example/service";
        public const string ValbeFen = "http://www.valbeFen.com/service";
    }

    static class ServerWorkstation
    {
        /// <summary>
        /// Service name (as in the facades' endpoint path), implementation, contract.
        /// </summary>
        static readonly Tuple<string, Type, Type>[] Servizi =
        {
            Tuple.Create("Paziente", typeof(ServizioPaziente), typeof(IServizioPaziente)),
            Tuple.Create("Utente", typeof(ServizioUtente), typeof(IServizioUtente)),
            Tuple.Create("Esame", typeof(ServizioEsame), typeof(IServizioEsame)),
            Tuple.Create("EsameBio", typeof(ServizioEsameBio), typeof(IServizioEsameBio)),
            Tuple.Create("Anamnesi", typeof(ServizioAnamnesi), typeof(IServizioAnamnesi)),
            Tuple.Create("AnamnesiSezione", typeof(ServizioAnamnesiSezione), typeof(IServizioAnamnesiSezione)),
            Tuple.Create("AnamnesiTipologia", typeof(ServizioAnamnesiTipologia), typeof(IServizioAnamnesiTipologia)),
            Tuple.Create("TipoEsame", typeof(ServizioTipoEsame), typeof(IServizioTipoEsame)),
            Tuple.Create("TipoEsameBio", typeof(ServizioTipoEsameBio), typeof(IServizioTipoEsameBio)),
            Tuple.Create("TipoEsameProcedura", typeof(ServizioTipoEsameProcedura), typeof(IServizioTipoEsameProcedura)),
            Tuple.Create("Procedura", typeof(ServizioProcedura), typeof(IServizioProcedura)),
            Tuple.Create("Muscolo", typeof(ServizioMuscolo), typeof(IServizioMuscolo)),
            Tuple.Create("Licenza", typeof(ServizioLicenza), typeof(IServizioLicenza)),
            Tuple.Create("Versione", typeof(ServizioVersione), typeof(IServizioVersione)),
        };

        /// <summary>
        /// Opens every service under urlBase (which ends with '/'); they stay open until the process ends.
        /// </summary>
        public static void Avvia(string urlBase)
        {
            foreach (var s in Servizi)
            {
                var host = new ServiceHost(s.Item2, new Uri(urlBase + "Service" + s.Item1 + "/"));
                // Exact host: Mono then listens on the address of urlBase (loopback), not on every interface;
                // the help page, on a wildcard binding of its own, would claim the same port on all of them.
                host.Description.Behaviors.Find<ServiceDebugBehavior>().HttpHelpPageEnabled = false;
                var binding = new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact };
                // Same limits as the facades' proxies: photos and sample blobs exceed the defaults.
                ValbeFen.Uty.ImpostaParametriWebService(binding, host.AddServiceEndpoint(s.Item3, binding, "basic"));
                host.Open();
            }
        }

        /// <summary>
        /// Entity list to proxy list item by item; unlike the facades' list converters an empty list stays
        /// an empty list, as the local layer returns it.
        /// </summary>
        internal static List<W> Lista<E, W>(List<E> lista, Converter<E, W> converti)
        {
            return lista == null ? null : lista.ConvertAll(converti);
        }
    }
}
