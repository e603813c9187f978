/*
 * Routes reads and writes of muscle records either to a local data provider or to a SOAP service
 * client. The same workgroup and external-database test decides the route in the constructor and
 * in every method. Beyond plain CRUD, it builds two lookups from the full list: one keyed by
 * Codice and one grouping records by Catena. Records travel to and from the service through the
 * Converti helpers, which copy eight properties field by field. Every construction replaces the
 * static local provider shared by all instances, and the DM property constructs a new instance on
 * each access.
 */
using ValbeFen.Entita;
using System.Collections.Generic;

namespace ValbeFen.Data
{
    public class DMMuscolo
    {
        /*DataProvider => LOCALE*/
        private static DMMuscoloLocal DML = null;

        /*DataProvider => WEB SERVICE*/
        public WebServiceMuscolo.ServiceMuscoloClient WebService;

        /*Utilizzo Factory Pattern*/
        public static DMMuscolo DM
        {
            // A fresh instance per read: DMMuscolo.DM.LeggiTutto() reruns the constructor,
            // resetting DML and, in remote mode, creating a new client before the call runs.
            get
            {
                return new DMMuscolo();
            }
        }

        /// <summary>
        /// Ritorna un istanza della classe DMMuscolo
        /// </summary>
        /// <returns></returns>
        public DMMuscolo()
        {
            /*Inizializzo sempre i Local*/
            DML = new DMMuscoloLocal();

            /*Verifico se sono attivi i DataProvider Esterni*/
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                /*Genero gli oggetti necessari per la chiamata al WebService*/
                System.ServiceModel.BasicHttpBinding wsBinding;
                // The address is built by plain concatenation, so Istanze.Url_Workstation must end
                // with a slash for ServiceMuscolo/basic to form its own path segment.
                System.ServiceModel.EndpointAddress wsEndPoint;

                /*Istanzio i parametri*/
                wsBinding = new System.ServiceModel.BasicHttpBinding();
                /*Istanzio l'endpoint*/
                wsEndPoint = new System.ServiceModel.EndpointAddress(Istanze.Url_Workstation + "ServiceMuscolo/basic");

                /*Istanzio il webservice*/
                WebService = new WebServiceMuscolo.ServiceMuscoloClient(wsBinding, wsEndPoint);

                /*Imposta i parametri per il  WebService*/
                Uty.ImpostaParametriWebService(wsBinding, WebService.Endpoint);
            }
        }

        #region [ CRUD ]

        /// <summary>
        /// Ritorna un oggetto dalla tabella Muscolo
        /// </summary>
        /// <param name = "Codice" ></ param >
        /// < returns ></ returns >
        public Muscolo Leggi1(string Codice)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                /*Valorizzo l'obj di tipo della BLL*/
                return ConvertiDaWebService(this.WebService.Leggi1(Codice));
            }

            return DML.Leggi1(Codice);
        }

        /// <summary>
        /// Ritorna una Lista di oggetti dalla tabella Muscolo
        /// </summary>
        /// <returns></returns>
        public List<Muscolo> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                /*Valorizzo l'obj di tipo della BLL*/
                return ConvertiDaWebService(this.WebService.LeggiTutto());
            }

            return DML.LeggiTutto();
        }

        /// <summary>
        /// Ritorna il numero dei records presenti sulla tabella Muscolo
        /// </summary>
        /// <returns></returns>
        public int LeggiTuttoCount()
        {
            // In remote mode the count arrives from the service as an int, so no conversion step
            // is involved.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                /*Valorizzo l'obj di tipo della BLL*/
                return this.WebService.LeggiTuttoCount();
            }

            return DML.LeggiTuttoCount();
        }

        /// <summary>
        /// Builds a lookup keyed by Codice over the whole LeggiTutto result, skipping null records
        /// and records with an empty code. Dictionary.Add throws ArgumentException on a second
        /// record with the same Codice, and a null Codice throws on the Length test, so codes must
        /// be present and unique.
        /// </summary>
        public Dictionary<string, Muscolo> CaricaMuscoli()
        {
            List<Muscolo> LMuscoli = this.LeggiTutto();
            Dictionary<string, Muscolo> dic = new Dictionary<string, ValbeFen.Entita.Muscolo>();
            // The remote LeggiTutto returns null when the service replies null, and a null list
            // makes this foreach throw NullReferenceException.
            foreach (Muscolo item in LMuscoli)
            {
                if (item != null)
                {
                    if (item.Codice.Length > 0)
                    {
                        dic.Add(item.Codice, item);
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// Groups records by Catena, keeping the LeggiTutto order inside each group. Example:
        /// records A and B with Catena X and record C with Catena Y give {X: [A, B], Y: [C]}. The
        /// filter tests only Codice, so a null Catena makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public Dictionary<string, List<Muscolo>> CaricaCateneMuscoli()
        {
            List<Muscolo> LMuscoli = this.LeggiTutto();
            Dictionary<string, List<Muscolo>> dic =  new Dictionary<string, List<Muscolo>>();
            // Raggruppa i muscoli per catena
            foreach (Muscolo item in LMuscoli)
            {
                if (item != null)
                {
                    if (item.Codice.Length > 0)
                    {
                        if (dic.ContainsKey(item.Catena))
                        {
                            dic[item.Catena].Add(item);
                        }
                        else
                        {
                            // The first record of a chain creates its list; later records of the
                            // same chain append to it through the branch above.
                            var l = new List<Muscolo>();
                            l.Add(item);
                            dic.Add(item.Catena, l);
                        }                       
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// Aggiorna un oggetto della tabella Muscolo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool Update(Muscolo o)
        {
            // As with Insert and Delete, the boolean is passed through unchanged from whichever
            // provider the flags select.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));
            }

            return DML.Update(o);
        }

        /// <summary>
        /// Inserisce un nuovo elemento nella tabella Muscolo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool Insert(Muscolo o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Insert(ConvertiInWebService(o));
            }

            return DML.Insert(o);
        }

        /// <summary>
        /// Cancella un elemento dalla tabella Muscolo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool Delete(Muscolo o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // Sends the whole converted record to the service, not only its Codice.
                return WebService.Delete(ConvertiInWebService(o));

            }

            return DML.Delete(o);
        }

        #endregion

        #region [ METODI UTILITY ]

        /// <summary>
        /// Converts in the original order; a null list gives null, and null items become null
        /// entries.
        /// </summary>
        public static List<ValbeFen.Entita.Muscolo> ConvertiDaWebService(List<ValbeFen.WebServiceMuscolo.Muscolo> Lobj)
        {
            if (Lobj == null)
            {
                return null;
            }

            List<ValbeFen.Entita.Muscolo> Lnew = new List<ValbeFen.Entita.Muscolo>();
            foreach (var item in Lobj)
            {
                Lnew.Add(ConvertiDaWebService(item));
            }

            return Lnew;
        }

        public static ValbeFen.Entita.Muscolo ConvertiDaWebService(ValbeFen.WebServiceMuscolo.Muscolo obj)
        {
            if (obj == null)
            {
                return null;
            }


            // Copies eight properties; any property of Muscolo not listed here is dropped when a
            // record arrives from the service.
            return new ValbeFen.Entita.Muscolo()
            {

                BitArr = obj.BitArr,
                Codice = obj.Codice,
                Descrizione = obj.Descrizione,
                EntitaUtente = obj.EntitaUtente,
                Immagine = obj.Immagine,
                SegmentoCorporeo = obj.SegmentoCorporeo,
                Catena = obj.Catena,
                DescrizioneFunzionale = obj.DescrizioneFunzionale,
            };
        }

        /// <summary>
        /// Outgoing counterpart of the list conversion above, with the same null and ordering
        /// rules.
        /// </summary>
        public static List<ValbeFen.WebServiceMuscolo.Muscolo> ConvertiInWebService(List<ValbeFen.Entita.Muscolo> Lobj)
        {
            if (Lobj == null)
            {
                return null;
            }

            List<ValbeFen.WebServiceMuscolo.Muscolo> Lnew = new List<ValbeFen.WebServiceMuscolo.Muscolo>();
            foreach (var item in Lobj)
            {
                Lnew.Add(ConvertiInWebService(item));
            }

            return Lnew;
        }

        public static ValbeFen.WebServiceMuscolo.Muscolo ConvertiInWebService(ValbeFen.Entita.Muscolo obj)
        {
            if (obj == null)
            {
                return null;
            }


            // Must list the same properties as the incoming conversion, or a field changed locally
            // is lost when sent through Update or Insert.
            return new ValbeFen.WebServiceMuscolo.Muscolo()
            {
                BitArr = obj.BitArr,
                Codice = obj.Codice,
                Descrizione = obj.Descrizione,
                EntitaUtente = obj.EntitaUtente,
                Immagine = obj.Immagine,
                SegmentoCorporeo = obj.SegmentoCorporeo,
                Catena = obj.Catena,
                DescrizioneFunzionale = obj.DescrizioneFunzionale
            };
        }

        #endregion

    }//END CLASS
} //END NAMESPACE
