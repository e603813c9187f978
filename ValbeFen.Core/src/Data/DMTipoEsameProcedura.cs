/*
 * Routes reads, writes and deletes of TipoEsameProcedura entities either to a WCF service or to
 * the local DMTipoEsameProceduraLocal, using the same test on every call: remote when
 * Istanze.isLizardWorkgroup is true and Istanze.IsExternDB is false. On the remote path, the
 * Converti methods translate the service's own TipoEsameProcedura type to and from the entity,
 * copying seven fields each way. Besides single, full and latest reads, the class can fetch or
 * count the records for a given IDPROCEDURA and issue a delete keyed by that value.
 */
using ValbeFen.Entita;
using ValbeFen.WebServiceTipoEsameProcedura;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TipoEsameProcedura = ValbeFen.Entita.TipoEsameProcedura;

namespace ValbeFen.Data
{
    #region DataManager

    public class DMTipoEsameProcedura
    {
        public ServiceTipoEsameProceduraClient WebService = null;
        /// <summary>
        /// Static and shared by every instance, and each run of the constructor replaces it with a
        /// new local manager.
        /// </summary>
        private static DMTipoEsameProceduraLocal DML;

        #region SINGLETON

        public static DMTipoEsameProcedura DM
        {
            get
            {
                // Every access constructs a new instance, so the constructor's setup runs each
                // time, including creating a service client in remote mode.
                return new DMTipoEsameProcedura();
            }
        }
        #endregion SINGLETON

        #region Costruttori
        public DMTipoEsameProcedura()
        {
            DML = new DMTipoEsameProceduraLocal();
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                // The service address is Istanze.Url_Workstation plus
                // ServiceTipoEsameProcedura/basic. The next line passes the binding and endpoint
                // to Uty.ImpostaParametriWebService before any call is made.
                EndpointAddress endpoint = new EndpointAddress(Istanze.Url_Workstation + "ServiceTipoEsameProcedura/basic");
                WebService = new ServiceTipoEsameProceduraClient(binding, endpoint);
                Uty.ImpostaParametriWebService(binding, WebService.Endpoint);
            }
        }
        #endregion Costruttori

        public TipoEsameProcedura Leggi1(Int32 IDESAMEPROCEDURA)
        {
            // WebService is non-null only if the routing condition held when this instance was
            // constructed, and the condition is evaluated again here.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return ConvertiDaWebService(WebService.Leggi1(IDESAMEPROCEDURA)); else return DML.Leggi1(IDESAMEPROCEDURA);
        }
        public List<TipoEsameProcedura> LeggiProcedura(Int32 IDPROCEDURA)
        {
            // Returns the records for one IDPROCEDURA. On the remote path, a null list from the
            // service is returned as null, not as an empty list.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return ConvertiDaWebService(WebService.LeggiProcedura(IDPROCEDURA)); else return DML.LeggiProcedura(IDPROCEDURA);
        }
        public Int32 LeggiProceduraCount(Int32 IDPROCEDURA)
        {
            // Counts come back as plain integers, so neither path applies any conversion.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return (WebService.LeggiProceduraCount(IDPROCEDURA)); else return DML.LeggiProceduraCount(IDPROCEDURA);
        }
        public List<TipoEsameProcedura> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return ConvertiDaWebService(WebService.LeggiTutto()); else return DML.LeggiTutto();
        }
        public int LeggiTuttoCount()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return (WebService.LeggiTuttoCount()); else return DML.LeggiTuttoCount();
        }
        public TipoEsameProcedura LeggiUltimaEntita()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return ConvertiDaWebService(WebService.LeggiUltimaEntita()); else return DML.LeggiUltimaEntita();
        }

        #region Update Insert Delete
        public bool Update(TipoEsameProcedura o)
        {
            // The entity is converted to the service type before sending, and a null entity
            // becomes a null argument to the service.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.Update(ConvertiInWebService(o)); else return DML.Update(o);
        }
        public bool Insert(TipoEsameProcedura o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.Insert(ConvertiInWebService(o)); else return DML.Insert(o);
        }
        public bool Delete(TipoEsameProcedura o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.Delete(ConvertiInWebService(o)); else return DML.Delete(o);
        }
        #endregion Update Insert Delete

        public bool DeleteProcedura(Int32 IDPROCEDURA)
        {
            // Takes only the procedure key, so neither path needs conversion.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB) return WebService.DeleteProcedura(IDPROCEDURA);
            else return DML.DeleteProcedura(IDPROCEDURA);
        }

        #region Converti
        /// <summary>
        /// Keeps the list's order and length. Each element goes through the single-item overload,
        /// so null elements remain null.
        /// </summary>
        public static List<TipoEsameProcedura> ConvertiDaWebService(List<WebServiceTipoEsameProcedura.TipoEsameProcedura> Lobj)
        {
            if (Lobj == null) return null;
            List<TipoEsameProcedura> tmp = new List<TipoEsameProcedura>();
            foreach (WebServiceTipoEsameProcedura.TipoEsameProcedura obj in Lobj)
            {
                tmp.Add(DMTipoEsameProcedura.ConvertiDaWebService(obj));
            }
            return tmp;
        }

        /// <summary>
        /// Copies BitArr, CODESAME, Dirty, EntitaUtente, IDESAMEPROCEDURA, IDPROCEDURA and Ordine,
        /// including the Dirty flag. ConvertiInWebService copies the same seven in reverse, so a
        /// field added to one side must be added to both to survive a round trip.
        /// </summary>
        public static TipoEsameProcedura ConvertiDaWebService(WebServiceTipoEsameProcedura.TipoEsameProcedura obj)
        {
            if (obj == null) return null;
            TipoEsameProcedura o = new TipoEsameProcedura
            {

                BitArr = obj.BitArr
,
                CODESAME = obj.CODESAME
,
                Dirty = obj.Dirty
,
                EntitaUtente = obj.EntitaUtente
,
                IDESAMEPROCEDURA = obj.IDESAMEPROCEDURA
,
                IDPROCEDURA = obj.IDPROCEDURA
,
                Ordine = obj.Ordine

            };

            return o;
        }

        public static List<WebServiceTipoEsameProcedura.TipoEsameProcedura> ConvertiInWebService(List<TipoEsameProcedura> Lobj)
        {
            if (Lobj == null) return null;
            List<WebServiceTipoEsameProcedura.TipoEsameProcedura> tmp = new List<WebServiceTipoEsameProcedura.TipoEsameProcedura>();
            foreach (TipoEsameProcedura obj in Lobj)
            {
                tmp.Add(DMTipoEsameProcedura.ConvertiInWebService(obj));
            }
            return tmp;
        }

        public static WebServiceTipoEsameProcedura.TipoEsameProcedura ConvertiInWebService(TipoEsameProcedura obj)
        {
            if (obj == null) return null;
            WebServiceTipoEsameProcedura.TipoEsameProcedura o = new WebServiceTipoEsameProcedura.TipoEsameProcedura
            {

                BitArr = obj.BitArr
,
                CODESAME = obj.CODESAME
,
                Dirty = obj.Dirty
,
                EntitaUtente = obj.EntitaUtente
,
                IDESAMEPROCEDURA = obj.IDESAMEPROCEDURA
,
                IDPROCEDURA = obj.IDPROCEDURA
,
                Ordine = obj.Ordine

            };

            return o;
        }
        #endregion Converti

    }
    #endregion DataManager
}
