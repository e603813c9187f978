/*
 * Gives callers one set of read, write and delete methods for Procedura entities and chooses, on
 * every call, where the data comes from. When Istanze.isLizardWorkgroup is set and
 * Istanze.IsExternDB is not, calls go to a WCF service client over a basic HTTP binding, and the
 * Converti methods copy the service's Procedura type to or from the entity type. Otherwise calls
 * go to the local DMProceduraLocal. The constructor creates the client only under that same
 * condition, which each method checks again at call time.
 */
using ValbeFen.Entita;
using ValbeFen.WebServiceProcedura;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Procedura = ValbeFen.Entita.Procedura;

namespace ValbeFen.Data
{
    #region DataManager

    public class DMProcedura
    {
        public ServiceProceduraClient WebService = null;
        /// <summary>
        /// Static, so all instances share it, and each run of the constructor replaces it.
        /// </summary>
        private static DMProceduraLocal DML;

        #region SINGLETON

        public static DMProcedura DM
        {
            get
            {
                // Each read of DM builds a new instance and runs the constructor again; no object
                // is cached.
                return new DMProcedura();
            }
        }
        #endregion SINGLETON

        #region Costruttori
        public DMProcedura()
        {
            DML = new DMProceduraLocal();
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                // The endpoint is Istanze.Url_Workstation followed directly by
                // ServiceProcedura/basic, so the workstation URL must end with a slash for the
                // path to join correctly.
                EndpointAddress endpoint = new EndpointAddress(Istanze.Url_Workstation + "ServiceProcedura/basic");
                WebService = new ServiceProceduraClient(binding, endpoint);
                // The binding and endpoint are handed to Uty.ImpostaParametriWebService after the
                // client is built and before any service call is made.
                Uty.ImpostaParametriWebService(binding, WebService.Endpoint);
            }
        }
        #endregion Costruttori

        public Procedura Leggi1(Int32 IDPROCEDURA)
        {
            // Remote results pass through ConvertiDaWebService, so a null from the service stays
            // null rather than becoming an empty entity.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return ConvertiDaWebService(WebService.Leggi1(IDPROCEDURA)); else return DML.Leggi1(IDPROCEDURA);
        }
        public Procedura LeggiUltimaEntita(int TipoHardware)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return ConvertiDaWebService(WebService.LeggiUltimaEntita(TipoHardware)); else return DML.LeggiUltimaEntita(TipoHardware);
        }
        public List<Procedura> LeggiTutto(int TipoHardware)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return ConvertiDaWebService(WebService.LeggiTutto(TipoHardware)); else return DML.LeggiTutto(TipoHardware);
        }
        public int LeggiTuttoCount(int TipoHardware)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return (WebService.LeggiTuttoCount(TipoHardware)); else return DML.LeggiTuttoCount(TipoHardware);
        }

        #region Database
        public Procedura LeggiUltimaEntitaDatabase()
        {
            // These whole-database reads have no remote counterpart. In remote mode they return
            // null, or 0 for the count, without contacting the service.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return null; 
            else return DML.LeggiUltimaEntitaDatabase();
        }
        public List<Procedura> LeggiTuttoDatabase()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return null;
            else return DML.LeggiTuttoDatabase();
        }
        public int LeggiTuttoDatabaseCount()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return 0;
            else return DML.LeggiTuttoDatabaseCount();
        }
        #endregion Database

        #region Update Insert Delete
        public bool Update(Procedura o)
        {
            // Writes convert the entity to the service type first, and the bool result comes
            // straight from whichever side handled the call.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.Update(ConvertiInWebService(o)); else return DML.Update(o);
        }
        public bool Insert(Procedura o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.Insert(ConvertiInWebService(o)); else return DML.Insert(o);
        }
        public bool Delete(Procedura o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.Delete(ConvertiInWebService(o)); else return DML.Delete(o);
        }
        #endregion Update Insert Delete

        /// <summary>
        /// Deletes by identifier alone, so neither path needs entity conversion.
        /// </summary>
        public bool DeleteProcedura(Int32 IDPROCEDURA)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.DeleteProcedura(IDPROCEDURA);
            else return DML.DeleteProcedura(IDPROCEDURA);
        }

        #region Converti
        /// <summary>
        /// Converts item by item and keeps the order. A null list gives null, and null items inside
        /// a list stay null.
        /// </summary>
        public static List<Procedura> ConvertiDaWebService(List<WebServiceProcedura.Procedura> Lobj)
        {
            if (Lobj == null) return null;
            List<Procedura> tmp = new List<Procedura>();
            foreach (WebServiceProcedura.Procedura obj in Lobj)
            {
                tmp.Add(DMProcedura.ConvertiDaWebService(obj));
            }
            return tmp;
        }

        /// <summary>
        /// Copies the six fields BitArr, Descrizione, EntitaUtente, IDPROCEDURA, Nome and
        /// TipoHardware, and any other field of the entity keeps its default. ConvertiInWebService
        /// copies the same six the other way, so the two field lists must change together.
        /// </summary>
        public static Procedura ConvertiDaWebService(WebServiceProcedura.Procedura obj)
        {
            if (obj == null) return null;
            Procedura o = new Procedura
            {

                BitArr = obj.BitArr
,
                Descrizione = obj.Descrizione
,
                EntitaUtente = obj.EntitaUtente
,
                IDPROCEDURA = obj.IDPROCEDURA
,
                Nome = obj.Nome
,
                TipoHardware = obj.TipoHardware

            };

            return o;
        }

        public static List<WebServiceProcedura.Procedura> ConvertiInWebService(List<Procedura> Lobj)
        {
            if (Lobj == null) return null;
            List<WebServiceProcedura.Procedura> tmp = new List<WebServiceProcedura.Procedura>();
            foreach (Procedura obj in Lobj)
            {
                tmp.Add(DMProcedura.ConvertiInWebService(obj));
            }
            return tmp;
        }

        public static WebServiceProcedura.Procedura ConvertiInWebService(Procedura obj)
        {
            if (obj == null) return null;
            WebServiceProcedura.Procedura o = new WebServiceProcedura.Procedura
            {

                BitArr = obj.BitArr
,
                Descrizione = obj.Descrizione
,
                EntitaUtente = obj.EntitaUtente
,
                IDPROCEDURA = obj.IDPROCEDURA
,
                Nome = obj.Nome
,
                TipoHardware = obj.TipoHardware

            };

            return o;
        }
        #endregion Converti

    }
    #endregion DataManager
}
