/*
 * Gives the program one entry point for reading and writing licence records, choosing on each call
 * between a local data provider and a SOAP web service client. The constructor always builds a new
 * DMLicenzaLocal into a static field shared by every instance. It builds the service client only
 * when the workgroup flag is set and the external-database flag is not. Each CRUD method tests the
 * same two flags again. It then either forwards to the service, translating records through the
 * Converti helpers in both directions, or hands the entity straight to the local provider.
 */
using ValbeFen.Entita;
using System;
using System.Collections.Generic;

namespace ValbeFen.Data
{
    public class DMLicenza
    {
        public static int IDSTUDIO_ini = 0;
        public static string Titolare_ini = string.Empty;

        /// <summary>
        /// Static, so each construction of DMLicenza replaces the provider that every existing
        /// instance sees; the methods read it only on the local path.
        /// </summary>
        private static DMLicenzaLocal DML = null;

        /// <summary>
        /// Stays null unless the constructor's remote condition held; the methods reach it only
        /// under that same condition, which must therefore not change between construction and
        /// call.
        /// </summary>
        public WebServiceLicenza.ServiceLicenzaClient WebService;

        /*Utilizzo Factory Pattern*/
        public static DMLicenza DM
        {
            // Each read returns a new instance, so every DM access reruns the constructor: it
            // replaces the shared local provider and, in remote mode, builds a new service client.
            get
            {
                return new DMLicenza();
            }
        }

        /// <summary>
        /// Ritorna un istanza della classe DMLicenza
        /// </summary>
        /// <returns></returns>
        public DMLicenza()
        {
            /*Recupero le informazioni relative al DataProvider/DataBase*/
            DML = new DMLicenzaLocal();

            /*Verifico se sono in modalità Workstation*/
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                /*genero gli oggetti necessari per la chiamata al WebService*/
                System.ServiceModel.BasicHttpBinding wsBinding;
                // The endpoint is a plain string concatenation, so Istanze.Url_Workstation must
                // already end with a slash for the service path to be appended as a separate
                // segment.
                System.ServiceModel.EndpointAddress wsEndPoint;

                /*Istanzio i parametri*/
                wsBinding = new System.ServiceModel.BasicHttpBinding();
                /*Istanzio l'endpoint*/
                wsEndPoint = new System.ServiceModel.EndpointAddress(Istanze.Url_Workstation + "ServiceLicenza/basic");

                /*Istanzio il webservice*/
                WebService = new WebServiceLicenza.ServiceLicenzaClient(wsBinding, wsEndPoint);

                /*Imposta i parametri per il  WebService*/
                Uty.ImpostaParametriWebService(wsBinding, WebService.Endpoint);
            }


        }

        /// <summary>
        /// On the remote path a null reply from the service stays null, because
        /// ConvertiDaWebService returns null for null input.
        /// </summary>
        public Licenza Leggi1(int IDSTUDIO)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                /*Valorizzo l'obj di tipo della BLL*/
                return ConvertiDaWebService(this.WebService.Leggi1(IDSTUDIO));
            }

            return DML.Leggi1(IDSTUDIO);
        }

        public List<Licenza> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                /*Valorizzo l'obj di tipo della BLL*/
                return ConvertiDaWebService(this.WebService.LeggiTutto());
            }

            return DML.LeggiTutto();
        }

        public bool Update(Licenza o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));

            }

            return DML.Update(o);
        }

        /// <summary>
        /// Takes exactly the same route as Update, sending the whole converted record through the
        /// service Update or the local Update, so every field of o is written.
        /// </summary>
        public bool UpdateProductKey(Licenza o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));

            }

            return DML.Update(o);
        }

        public bool Insert(Licenza o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Insert(ConvertiInWebService(o));

            }

            return DML.Insert(o);
        }

        /// <summary>
        /// The full record is converted and sent, not only IDSTUDIO; the boolean result comes
        /// unchanged from whichever provider the flags select.
        /// </summary>
        public bool Delete(Licenza o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Delete(ConvertiInWebService(o));
            }

            return DML.Delete(o);
        }

        #region [ METODI UTILITY ]

        /// <summary>
        /// Converts element by element in the original order; a null list gives null, and a null
        /// element becomes a null entry because the single-item overload returns null for it.
        /// </summary>
        public static List<ValbeFen.Entita.Licenza> ConvertiDaWebService(List<ValbeFen.WebServiceLicenza.Licenza> Lobj)
        {
            if (Lobj == null)
            {
                return null;
            }

            List<ValbeFen.Entita.Licenza> Lnew = new List<ValbeFen.Entita.Licenza>();
            foreach (var item in Lobj)
            {
                var obj = ConvertiDaWebService(item);
                Lnew.Add(obj);
            }

            return Lnew;
        }

        public static ValbeFen.Entita.Licenza ConvertiDaWebService(ValbeFen.WebServiceLicenza.Licenza obj)
        {
            if (obj == null)
            {
                return null;
            }

            // Tipo is mapped by integer value, not by name: a source member whose value is 2
            // becomes the target member with value 2, and Enum.ToObject does not reject a value
            // that no target member defines.
            return new ValbeFen.Entita.Licenza()
            {
                ActivationCode = obj.ActivationCode,
                ActivationCodeTelephone = obj.ActivationCodeTelephone,
                BitArr = obj.BitArr,
                DataFine = obj.DataFine,
                DataInizio = obj.DataInizio,
                DataUltimoUtilizzo = obj.DataUltimoUtilizzo,
                DataUpdate = obj.DataUpdate,
                Hash = obj.Hash,
                Hash2 = obj.Hash2,
                Hash3 = obj.Hash3,
                Hash4 = obj.Hash4,
                Hash5 = obj.Hash5,
                IDSTUDIO = obj.IDSTUDIO,
                ProductKey = obj.ProductKey,
                Tipo = (ValbeFen.Entita.LicenzaTipoEnum)System.Enum.ToObject(typeof(ValbeFen.Entita.LicenzaTipoEnum), (int)obj.Tipo),
                Titolare = obj.Titolare
            };
        }

        /// <summary>
        /// Outgoing counterpart of the list conversion, with the same null and ordering rules.
        /// </summary>
        public static List<ValbeFen.WebServiceLicenza.Licenza> ConvertiInWebService(List<ValbeFen.Entita.Licenza> Lobj)
        {
            if (Lobj == null)
            {
                return null;
            }

            List<ValbeFen.WebServiceLicenza.Licenza> Lnew = new List<ValbeFen.WebServiceLicenza.Licenza>();
            foreach (var item in Lobj)
            {
                var obj = ConvertiInWebService(item);
                Lnew.Add(obj);
            }

            return Lnew;
        }

        public static ValbeFen.WebServiceLicenza.Licenza ConvertiInWebService(ValbeFen.Entita.Licenza obj)
        {
            if (obj == null)
            {
                return null;
            }

            // Copies the same sixteen properties as the incoming conversion; any property missing
            // from either initializer is lost on a round trip through the service.
            return new ValbeFen.WebServiceLicenza.Licenza()
            {

                ActivationCode = obj.ActivationCode,
                ActivationCodeTelephone = obj.ActivationCodeTelephone,
                BitArr = obj.BitArr,
                DataFine = obj.DataFine,
                DataInizio = obj.DataInizio,
                DataUltimoUtilizzo = obj.DataUltimoUtilizzo,
                DataUpdate = obj.DataUpdate,
                Hash = obj.Hash,
                Hash2 = obj.Hash2,
                Hash3 = obj.Hash3,
                Hash4 = obj.Hash4,
                Hash5 = obj.Hash5,
                IDSTUDIO = obj.IDSTUDIO,
                ProductKey = obj.ProductKey,
                Tipo = (ValbeFen.WebServiceLicenza.LicenzaTipoEnum)System.Enum.ToObject(typeof(ValbeFen.WebServiceLicenza.LicenzaTipoEnum), (int)obj.Tipo),
                Titolare = obj.Titolare

            };
        }




        #endregion


    }//END CLASS
} //END NAMESPACE
