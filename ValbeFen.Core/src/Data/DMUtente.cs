/*
 * Reads and writes user records either through a WCF basic-HTTP service or through the local
 * DMUtenteLocal store. Every operation repeats the same test: when Istanze.isLizardWorkgroup is
 * set and Istanze.IsExternDB is not, the call goes to the service, with entities mapped by the
 * ConvertiDaWebService and ConvertiInWebService pairs; otherwise it goes straight to the local
 * store. Istanze.Login uses LeggiCercaUsername to find the account and then UpdateUltimoAccesso to
 * save the new access times.
 */
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using System.Collections.Generic;
using System.ServiceModel;

namespace ValbeFen.Data
{
    public class DMUtente
    {
        /// <summary>
        /// Each access builds a new DMUtente, which reruns the constructor: a fresh local store
        /// and, in workgroup mode, a fresh service client.
        /// </summary>
        public static DMUtente DM
        {
            get{ return new DMUtente();}
        }
        #region Esistenti

        public WebServiceUtente.ServiceUtenteClient WebService;
        /// <summary>
        /// Static, so every constructor call replaces the store used by all DMUtente instances.
        /// </summary>
        private static DMUtenteLocal DML;
        public DMUtente()
        {
            DML = new DMUtenteLocal();

            // WebService is created only under the same condition that each operation tests before
            // using it.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                // The suffix is appended directly, so Istanze.Url_Workstation must end with a
                // slash.
                EndpointAddress EndPoint = new EndpointAddress(Istanze.Url_Workstation + "ServiceUtente/basic");
                WebService = new WebServiceUtente.ServiceUtenteClient(binding, EndPoint);

                Uty.ImpostaParametriWebService(binding, WebService.Endpoint);
            }
        }
             
        public Utente Leggi1(int IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.Leggi1(IDUTENTE));
            else
                return DML.Leggi1(IDUTENTE);
        }
        public Utente LeggiUltimoUtente()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiUltimoUtente());
            else
                return DML.LeggiUltimoUtente();
        }
        public Utente LeggiCercaUsername(string username)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiCercaUsername(username));
            else
                return DML.LeggiCercaUsername(username);
        }
        public List<Utente> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiTutto());
            else
                return DML.LeggiTutto();
        }
        public int LeggiTuttoCount()
        {
            // The remote count comes back as a plain int and needs no conversion.
            if (Istanze.isLizardWorkgroup&&!Istanze.IsExternDB)
                return WebService.LeggiTuttoCount();
            else
                return DML.LeggiTuttoCount();
        }
        #endregion

        public bool UpdateUltimoAccesso(Utente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.UpdateUltimoAccesso(ConvertiInWebService(o));
            else
                return DML.UpdateUltimoAccesso(o);
        }
        public bool Update(Utente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.Update(ConvertiInWebService(o));
            else
                return DML.Update(o);
        }
        public bool Insert(Utente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.Insert(ConvertiInWebService(o));
            else
                return DML.Insert(o);
        }
        public bool Delete(Utente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.Delete(ConvertiInWebService(o));
            else
                return DML.Delete(o);
        }
        #region Webservice

        /// <summary>
        /// Null input gives null, not an empty list; elements are converted in order, and a null
        /// element stays null in the result.
        /// </summary>
        public static List<Utente> ConvertiDaWebService(List<WebServiceUtente.Utente> Lobj)
        {
            if (Lobj == null)
                return null;
            List<Utente> rtn = new List<Utente>();
            foreach (WebServiceUtente.Utente item in Lobj)
            {
                rtn.Add(ConvertiDaWebService(item));
            }
            return rtn;
        }
        /// <summary>
        /// Copies the seven user fields one by one, including Password and BitArr; a field added to
        /// either Utente type must be added here and in ConvertiInWebService too.
        /// </summary>
        public static Utente ConvertiDaWebService(WebServiceUtente.Utente obj)
        {
            if (obj == null)
                return null;
            return new Utente()
            {
                AliasExport = obj.AliasExport,
                BitArr = obj.BitArr,
                IDUTENTE = obj.IDUTENTE,
                Password = obj.Password,
                UltimoAccesso = obj.UltimoAccesso,
                UltimoAccessoPrecedente = obj.UltimoAccessoPrecedente,
                Username = obj.Username,

            };
        }
        public static List<WebServiceUtente.Utente> ConvertiInWebService(List<Utente> Lobj)
        {
            if (Lobj == null)
                return null;
            List<WebServiceUtente.Utente> rtn = new List<WebServiceUtente.Utente>();
            foreach (Utente item in Lobj)
            {
                rtn.Add(ConvertiInWebService(item));
            }
            return rtn;
        }
        /// <summary>
        /// Mirrors the mapping above; used before Update, Insert, Delete and UpdateUltimoAccesso
        /// send an entity to the service.
        /// </summary>
        public static WebServiceUtente.Utente ConvertiInWebService(Utente obj)
        {
            if (obj == null)
                return null;
            return new WebServiceUtente.Utente()
            {
                AliasExport = obj.AliasExport,
                BitArr = obj.BitArr,
                IDUTENTE = obj.IDUTENTE,
                Password = obj.Password,
                UltimoAccesso = obj.UltimoAccesso,
                UltimoAccessoPrecedente = obj.UltimoAccessoPrecedente,
                Username = obj.Username,

            };
        }
        #endregion
    }// END CLASS
}
