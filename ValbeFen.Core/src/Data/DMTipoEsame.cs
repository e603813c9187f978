/*
 * Gives callers one entry point for exam types that routes each call either to a WCF client or to
 * the local data manager. The route is chosen on every call by the same test,
 * Istanze.isLizardWorkgroup true and Istanze.IsExternDB false, and the constructor creates the web
 * service client only under that condition. Remote results and arguments pass through static
 * converters that copy the same fourteen properties between the service contract type and the
 * entity type. Methods ending in "Database" have no remote form and return null or 0 on the remote
 * route. CaricaTipoEsami builds a dictionary keyed by exam code on top of LeggiTutto.
 */
using System.Collections.Generic;

namespace ValbeFen.Data
{
    #region DMTipoEsameClient
    /// <summary>
    /// Wrapper per la classe client
    /// </summary>
    public class DMTipoEsame
    {
        /// <summary>
        /// Metodi di accesso al dm da remoto
        /// </summary>
        /// <returns></returns>
        public static DMTipoEsame DM { get { return new DMTipoEsame(); } }

        /// <summary>
        /// Costruttore
        /// </summary>
        public DMTipoEsame()
        {
            // DML is static, so each construction replaces the local manager shared by all
            // instances, and the DM property builds a fresh instance on every access.
            DML = new DMTipoEsameLocal();
            // The WCF client exists only when this same test holds; every method repeats the test,
            // so the remote branch relies on the flags not changing after construction.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                System.ServiceModel.BasicHttpBinding bind = new System.ServiceModel.BasicHttpBinding();
                // The endpoint address is the workstation URL with "ServiceTipoEsame/basic"
                // appended, over a basic HTTP binding.
                System.ServiceModel.EndpointAddress remoteAddress = new System.ServiceModel.EndpointAddress(Istanze.Url_Workstation + "ServiceTipoEsame/basic");
                this.WebService = new ValbeFen.WebServiceTipoEsame.ServiceTipoEsameClient(bind, remoteAddress);
                // The shared helper receives the binding and the client's endpoint after the
                // client has been created with them.
                Uty.ImpostaParametriWebService(bind, this.WebService.Endpoint);
            }
        }

        /// <summary>
        /// Client di accesso alla classe del database
        /// </summary>
        public ValbeFen.WebServiceTipoEsame.ServiceTipoEsameClient WebService;
        /// <summary>
        /// Puntatore di riferimento alla classe DML
        /// </summary>
        static DMTipoEsameLocal DML;
        #region Wcf
        #region Memberwise
        /// <summary>
        /// Legge il tipo esame con il codice indicato
        /// </summary>
        /// <param name="CODESAME"></param>
        /// <returns></returns>
        public ValbeFen.Entita.TipoEsame Leggi1(string CODESAME)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // The service result goes through ConvertiDaWebService, which passes a null
                // straight back as null.
                return ConvertiDaWebService(WebService.Leggi1(CODESAME));
            }
            else
            {
                return DML.Leggi1(CODESAME);
            }
        }
        public ValbeFen.Entita.TipoEsame LeggiUltimaEntita(int TipoHardware)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiUltimaEntita(TipoHardware));
            }
            else
            {
                return DML.LeggiUltimaEntita(TipoHardware);
            }
        }
        public List<ValbeFen.Entita.TipoEsame> LeggiTutto(int TipoHardware)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // The list conversion keeps the service's order and turns a null list into null.
                return ConvertiDaWebService(WebService.LeggiTutto(TipoHardware));
            }
            else
            {
                return DML.LeggiTutto(TipoHardware);
            }
        }
        public int LeggiTuttoCount(int TipoHardware)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // On the remote route the count comes directly from the service, with no
                // conversion needed.
                return WebService.LeggiTuttoCount(TipoHardware);
            }
            else
            {
                return DML.LeggiTuttoCount(TipoHardware);
            }
        }
        public ValbeFen.Entita.TipoEsame LeggiUltimaEntitaDatabase()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // Reading the whole database has no remote form, so on this route the result is
                // null instead of an entity.
                return null;
            }
            else
            {
                return DML.LeggiUltimaEntitaDatabase();
            }
        }
        public List<ValbeFen.Entita.TipoEsame> LeggiTuttoDatabase()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return null;
            }
            else
            {
                return DML.LeggiTuttoDatabase();
            }
        }
        public int LeggiTuttoCountDatabase()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // The remote route reports 0 rather than a real count.
                return 0;
            }
            else
            {
                return DML.LeggiTuttoCountDatabase();
            }
        }
        #endregion
        #region CaricaDatabase
        public System.Collections.Generic.Dictionary<string, ValbeFen.Entita.TipoEsame> CaricaTipoEsami(int TipoHardware)
        {
            // Uses the same remote-or-local routing as LeggiTutto for the given hardware type.
            List<ValbeFen.Entita.TipoEsame> items = LeggiTutto(TipoHardware);
            System.Collections.Generic.Dictionary<string, ValbeFen.Entita.TipoEsame> ret = new Dictionary<string, ValbeFen.Entita.TipoEsame>();
            foreach (var d in items)
            {
                // Null entries and entries with an empty CODESAME are skipped. Because
                // Dictionary.Add throws ArgumentException on a repeated key, two exam types
                // sharing a code stop the load.
                if (d != null)
                {
                    if (d.CODESAME.Length > 0)
                    {
                        ret.Add(d.CODESAME, d);
                    }
                }
            }
            return ret;
        }
        #endregion
        #region Strutturali
        public bool Update(ValbeFen.Entita.TipoEsame o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // Outgoing entities are converted into the service contract type before the remote
                // call; the local route takes the entity directly.
                return WebService.Update(ConvertiInWebService(o));
            }
            else
            {
                return DML.Update(o);
            }
        }
        public bool Insert(ValbeFen.Entita.TipoEsame o)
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
        public bool Delete(ValbeFen.Entita.TipoEsame o)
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
        public bool ExecuteVACUUM()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // The VACUUM request runs on whichever side holds the database: the service on the
                // remote route, the local manager otherwise.
                return WebService.ExecuteVACUUM();
            }
            else
            {
                return DML.ExecuteVACUUM();
            }
        }
        #endregion
        #region Conversioni
        /// <summary>
        /// Conversione da WebService
        /// </summary>
        /// <returns></returns>
        public static List<ValbeFen.Entita.TipoEsame> ConvertiDaWebService(List<ValbeFen.WebServiceTipoEsame.TipoEsame> Lobj)
        {
            // A null list maps to null, while a list with null items keeps them, because the
            // single-item converter returns null for each.
            if (Lobj == null) { return null; }
            List<ValbeFen.Entita.TipoEsame> ret = new List<ValbeFen.Entita.TipoEsame>();
            foreach (var item in Lobj)
            {
                ret.Add(DMTipoEsame.ConvertiDaWebService(item));
            }
            return ret;
        }
        /// <summary>
        /// Conversione da webservice
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static ValbeFen.Entita.TipoEsame ConvertiDaWebService(ValbeFen.WebServiceTipoEsame.TipoEsame obj)
        {
            if (obj == null) { return null; }
            // Field-by-field copy of the fourteen exam type properties, including Dirty; a
            // property added to either type has to be added here and in ConvertiInWebService.
            return new ValbeFen.Entita.TipoEsame()
            {
                BitArr = obj.BitArr,
                CODESAME = obj.CODESAME,
                CodTitolo = obj.CodTitolo,
                Dirty = obj.Dirty,
                DurataPredefinita_ms = obj.DurataPredefinita_ms,
                EntitaUtente = obj.EntitaUtente,
                Hz = obj.Hz,
                IsMonopodalicoDX = obj.IsMonopodalicoDX,
                IsMonopodalicoSX = obj.IsMonopodalicoSX,
                Ordine = obj.Ordine,
                RichiestaDescrizione = obj.RichiestaDescrizione,
                TitoloDescrizione = obj.TitoloDescrizione,
                Visibile = obj.Visibile,
                TipoHardware = obj.TipoHardware,
            };
        }
        /// <summary>
        /// COnversione in wcf
        /// </summary>
        /// <param name="Lobj"></param>
        /// <returns></returns>
        public static List<ValbeFen.WebServiceTipoEsame.TipoEsame> ConvertiInWebService(List<ValbeFen.Entita.TipoEsame> Lobj)
        {
            if (Lobj == null) { return null; }
            List<ValbeFen.WebServiceTipoEsame.TipoEsame> ret = new List<ValbeFen.WebServiceTipoEsame.TipoEsame>();
            foreach (var item in Lobj)
            {
                ret.Add(DMTipoEsame.ConvertiInWebService(item));
            }
            return ret;
        }
        /// <summary>
        /// Conversione in wcf
        /// </summary>
        /// <returns></returns>
        public static ValbeFen.WebServiceTipoEsame.TipoEsame ConvertiInWebService(ValbeFen.Entita.TipoEsame obj)
        {
            // Mirror of ConvertiDaWebService: null becomes null, otherwise the same fourteen
            // properties are copied into a new service object.
            if (obj == null) { return null; }
            return new ValbeFen.WebServiceTipoEsame.TipoEsame()
            { 
                BitArr = obj.BitArr, 
                CODESAME = obj.CODESAME, 
                CodTitolo = obj.CodTitolo,
                Dirty = obj.Dirty,
                DurataPredefinita_ms = obj.DurataPredefinita_ms,
                EntitaUtente = obj.EntitaUtente, 
                Hz = obj.Hz, 
                IsMonopodalicoDX = obj.IsMonopodalicoDX,
                IsMonopodalicoSX = obj.IsMonopodalicoSX, 
                Ordine = obj.Ordine, 
                RichiestaDescrizione = obj.RichiestaDescrizione, 
                TitoloDescrizione = obj.TitoloDescrizione, 
                Visibile = obj.Visibile, 
                TipoHardware = obj.TipoHardware,
            };
        }
        #endregion
        #endregion
    }
    #endregion
}
