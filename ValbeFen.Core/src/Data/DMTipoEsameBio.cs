/*
 * Reads and writes TipoEsameBio entries either through a remote service or through a local data
 * class, and every data method makes the same choice from two Istanze flags. On a workgroup
 * instance that is not on an external database, the constructor builds a basic HTTP client, and
 * each call converts entities to or from the service's own proxy type. Otherwise the call goes
 * straight to the shared DMTipoEsameBioLocal instance. The Converti methods copy fourteen
 * properties by hand in each direction, so a property added to the entity has to be added to both
 * mappings.
 */
using System.Collections.Generic;
using ValbeFen.Entita;
using System.ServiceModel;

namespace ValbeFen.Data
{
    public class DMTipoEsameBio
    {
        /// <summary>
        /// Creates a fresh instance on every access, which also replaces the static local data
        /// class and, in workgroup mode, builds a new service client.
        /// </summary>
        public static DMTipoEsameBio DM { get { return new DMTipoEsameBio(); } }
        public WebServiceTipoEsameBio.ServiceTipoEsameBioClient WebService;
        /// <summary>
        /// Static, so all instances share it, and each constructor call overwrites it.
        /// </summary>
        private static DMTipoEsameBioLocal DML;
        public DMTipoEsameBio()
        {
            DML = new DMTipoEsameBioLocal();
            // The client is created only under this condition. The data methods repeat the same
            // test and use the client only on that branch, so the flags are expected to keep the
            // values they had at construction.
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB))
            {
                BasicHttpBinding bind = new BasicHttpBinding();
                // The service path is appended directly to the workstation URL with no separator
                // added, so the URL is expected to end with one.
                EndpointAddress address = new EndpointAddress(Istanze.Url_Workstation + "ServiceTipoEsameBio/basic");
                this.WebService = new WebServiceTipoEsameBio.ServiceTipoEsameBioClient(bind, address);
                // Runs after the client exists because it takes the client's endpoint together
                // with the binding.
                Uty.ImpostaParametriWebService(bind, this.WebService.Endpoint);
            }

        }
        public TipoEsameBio Leggi1(string CODESAME)
        {
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB)) { return DMTipoEsameBio.ConvertiDaWebService(this.WebService.Leggi1(CODESAME)); }
            return DML.Leggi1(CODESAME);
        }
        public TipoEsameBio LeggiUltimaEntita(int TipoHardware)
        {
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB)) { return DMTipoEsameBio.ConvertiDaWebService(this.WebService.LeggiUltimaEntita(TipoHardware)); }
            return DML.LeggiUltimaEntita(TipoHardware);
        }
        public List<TipoEsameBio> LeggiTutto(int TipoHardware)
        {
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB)) { return DMTipoEsameBio.ConvertiDaWebService(this.WebService.LeggiTutto(TipoHardware)); }
            return DML.LeggiTutto(TipoHardware);
        }
        public int LeggiTuttoCount(int TipoHardware)
        {
            // The service returns the count as a plain int, so this path needs no conversion.
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB)) { return this.WebService.LeggiTuttoCount(TipoHardware); }
            return DML.LeggiTuttoCount(TipoHardware);
        }
        /// <summary>
        /// Follows whichever path LeggiTutto takes, so the lookup is built the same way in local
        /// and service mode.
        /// </summary>
        public Dictionary<string, TipoEsameBio> CaricaTipoEsami(int TipoHardware)
        {
            List<TipoEsameBio> lista = this.LeggiTutto(TipoHardware);
            Dictionary<string, TipoEsameBio> retval = new Dictionary<string, TipoEsameBio>();
            foreach (TipoEsameBio item in lista)
            {

                // Null entries and empty codes are skipped. Dictionary.Add throws if two entries
                // share the same CODESAME.
                if ((item != null) && (item.CODESAME.Length > 0))
                {
                    retval.Add(item.CODESAME, item);
                }
            }
            return retval;
        }
        public bool Update(TipoEsameBio o)
        {
            // The entity is converted to the proxy type before sending, and the service's boolean
            // is returned unchanged.
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB)) { return this.WebService.Update(DMTipoEsameBio.ConvertiInWebService(o)); }
            return DML.Update(o);
        }
        public bool Insert(TipoEsameBio o)
        {
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB)) { return this.WebService.Insert(DMTipoEsameBio.ConvertiInWebService(o)); }
            return DML.Insert(o);
        }
        public bool Delete(TipoEsameBio o)
        {
            if ((Istanze.isLizardWorkgroup) && (!Istanze.IsExternDB)) { return this.WebService.Delete(DMTipoEsameBio.ConvertiInWebService(o)); }
            return DML.Delete(o);
        }
        /// <summary>
        /// A null list gives null rather than an empty list. Null items map to null elements, so
        /// length and order are kept.
        /// </summary>
        public static List<TipoEsameBio> ConvertiDaWebService(List<WebServiceTipoEsameBio.TipoEsameBio> Lobj)
        {
            if (Lobj == null) { return null; }
            List<TipoEsameBio> retval = new List<TipoEsameBio>();
            foreach (var item in Lobj)
            {
                retval.Add(DMTipoEsameBio.ConvertiDaWebService(item));
            }
            return retval;
        }
        /// <summary>
        /// Builds a new entity and copies the fourteen properties one by one, Dirty included.
        /// </summary>
        public static TipoEsameBio ConvertiDaWebService(WebServiceTipoEsameBio.TipoEsameBio obj)
        {
            if (obj == null) { return null; }
            return new TipoEsameBio()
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
                TipoHardware = obj.TipoHardware
            };
        }

        public static List<WebServiceTipoEsameBio.TipoEsameBio> ConvertiInWebService(List<TipoEsameBio> Lobj)
        {
            if (Lobj == null) { return null; }
            List<WebServiceTipoEsameBio.TipoEsameBio> retval = new List<WebServiceTipoEsameBio.TipoEsameBio>();
            foreach (var item in Lobj)
            {
                retval.Add(DMTipoEsameBio.ConvertiInWebService(item));
            }
            return retval;
        }
        /// <summary>
        /// Mirror of the reverse mapping. Both must list the same properties, or a value is lost in
        /// one direction of the round trip.
        /// </summary>
        public static WebServiceTipoEsameBio.TipoEsameBio ConvertiInWebService(TipoEsameBio obj)
        {
            if (obj == null) { return null; }
            return new WebServiceTipoEsameBio.TipoEsameBio()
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
                TipoHardware = obj.TipoHardware
            };
        }

    }
}
