/*
 * Reads and writes anamnesis section records through either a WCF client over BasicHttpBinding or
 * DMAnamnesiSezioneLocal, choosing the target on every call. Each data method tests
 * Istanze.isLizardWorkgroup and Istanze.IsExternDB. When the first is true and the second false,
 * the call goes to WebService, and objects pass through the ConvertiDaWebService and
 * ConvertiInWebService pair. Otherwise the call goes straight to DML. WebService and DML are
 * static, so every new instance, including each read of DM, replaces them for all callers.
 */
using ValbeFen.WebServiceAnamnesiSezione;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace ValbeFen.Data
{
    public class DMAnamnesiSezione
    {
        /// <summary>
        /// Static, so it is shared by every instance and reassigned by each constructor run in
        /// service mode; it stays null until such a run happens.
        /// </summary>
        public static ServiceAnamnesiSezioneClient WebService;
        //Data layer Mode Locale
        private static DMAnamnesiSezioneLocal DML;

        /// <summary>
        /// Returns a fresh instance on every read, so each access reruns the constructor and
        /// rebuilds the shared DML and, in service mode, the shared client.
        /// </summary>
        public static DMAnamnesiSezione DM { get { return new DMAnamnesiSezione(); } }
        public DMAnamnesiSezione()
        {
            //Data Mode Local
            DML = new DMAnamnesiSezioneLocal();
            // Every method repeats this same test, so both flags must keep the values they had at
            // construction for WebService to be set when a method reaches the service branch.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding b = new BasicHttpBinding();
                // No separator is inserted: Url_Workstation followed directly by
                // "ServiceAnamnesiSezione/basic" is the whole endpoint address.
                EndpointAddress a = new EndpointAddress(Istanze.Url_Workstation + "ServiceAnamnesiSezione/basic");
                WebService = new ServiceAnamnesiSezioneClient(b, a);
                // Called after the client exists, so the binding and the client's own endpoint are
                // both available to Uty.ImpostaParametriWebService.
                Uty.ImpostaParametriWebService(b, WebService.Endpoint);
            }
        }
        /// <summary>
        /// The service reply is a proxy object and is mapped to an entity; a null reply stays null.
        /// </summary>
        public ValbeFen.Entita.AnamnesiSezione Leggi1(Int32 IDSEZIONE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.Leggi1(IDSEZIONE));
            }
            else
            {
                return DML.Leggi1(IDSEZIONE);
            }
        }
        public List<ValbeFen.Entita.AnamnesiSezione> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiTutto());
            }
            else
            {
                return DML.LeggiTutto();
            }
        }
        /// <summary>
        /// Update, Insert and Delete route the same way; in service mode the entity is mapped to
        /// the proxy type first, and the service's Boolean is returned unchanged.
        /// </summary>
        public Boolean Update(ValbeFen.Entita.AnamnesiSezione o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));
            }
            else
            {
                return DML.Update(o);
            }
        }
        public Boolean Insert(ValbeFen.Entita.AnamnesiSezione o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Insert(ConvertiInWebService(o));
            }
            else
            {
                return DML.Insert(o);
            }
        }
        public Boolean Delete(ValbeFen.Entita.AnamnesiSezione o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Delete(ConvertiInWebService(o));
            }
            else
            {
                return DML.Delete(o);
            }
        }


        /// <summary>
        /// Maps each item in order through the single-object overload, so the output keeps the same
        /// count and order; a null list gives null, and null items become null entries.
        /// </summary>
        public static List<ValbeFen.Entita.AnamnesiSezione> ConvertiDaWebService(List<ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.Entita.AnamnesiSezione> ContenitoreRitorno = new List<ValbeFen.Entita.AnamnesiSezione>();
            foreach (ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiDaWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Copies the five properties one to one into a new entity; a null input gives null.
        /// </summary>
        public static ValbeFen.Entita.AnamnesiSezione ConvertiDaWebService(ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione obj)
        {
            if (obj == null) return null;
            return new ValbeFen.Entita.AnamnesiSezione()
            {
                BitArr = obj.BitArr,
                CodiceCampoRichiesto = obj.CodiceCampoRichiesto,
                CodiceSezione = obj.CodiceSezione,
                EntitaUtente = obj.EntitaUtente,
                IDSEZIONE = obj.IDSEZIONE,
            };
        }

        /// <summary>
        /// Same order-keeping per-item mapping as the read side, but toward the service type.
        /// </summary>
        public static List<ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione> ConvertiInWebService(List<ValbeFen.Entita.AnamnesiSezione> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione> ContenitoreRitorno = new List<ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione>();
            foreach (ValbeFen.Entita.AnamnesiSezione o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiInWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Inverse of the read-side mapping, used before Update, Insert and Delete send an entity
        /// to the service.
        /// </summary>
        public static ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione ConvertiInWebService(ValbeFen.Entita.AnamnesiSezione obj)
        {
            if (obj == null) return null;
            return new ValbeFen.WebServiceAnamnesiSezione.AnamnesiSezione()
            {
                BitArr = obj.BitArr,
                CodiceCampoRichiesto = obj.CodiceCampoRichiesto,
                CodiceSezione = obj.CodiceSezione,
                EntitaUtente = obj.EntitaUtente,
                IDSEZIONE = obj.IDSEZIONE,
            };
        }
    }
}
