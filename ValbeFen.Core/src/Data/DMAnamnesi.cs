/*
 * Routes every ANAMNESI read and write either to a remote service or to the local data model. When
 * Istanze.isLizardWorkgroup is set and Istanze.IsExternDB is false, the constructors build a
 * ServiceAnamnesiClient over a basic HTTP binding at Istanze.Url_Workstation +
 * "ServiceAnamnesi/basic", and each method calls it. Entities are converted to and from the
 * service's Anamnesi type field by field. Otherwise the call goes to DMAnamnesiLocal. Each call
 * reads the condition again from the Istanze globals, so it must still match the state at
 * construction, since WebService is only assigned when it held then.
 */
using System.Collections.Generic;
using ValbeFen.WebServiceAnamnesi;
using ValbeFen.Entita;
using System.ServiceModel;
using Anamnesi = ValbeFen.Entita.Anamnesi;

namespace ValbeFen.Data
{
    /// <summary>
    /// Data Model per la tabella 'ANAMNESI'
    /// </summary>
    public class DMAnamnesi
    {
        #region Web Service Reference
        /// <summary>
        /// Set only by the constructors, and only when the remote condition holds; it stays null
        /// otherwise.
        /// </summary>
        public ValbeFen.WebServiceAnamnesi.ServiceAnamnesiClient WebService;
        #endregion

        #region Data Model Local
        /// <summary>
        /// Per instance, so each DMAnamnesi keeps the local model it was created with.
        /// </summary>
        DMAnamnesiLocal DML;
        #endregion

        #region Pattern SINGLETON
        /// <summary>
        /// Restituisce la del Data Model
        /// </summary>
        public static DMAnamnesi DM
        {
            // Each access builds a new DMAnamnesi, with its own local model and service client,
            // using the current Istanze.IsExternDB.
            get
            {
                return new DMAnamnesi(Istanze.IsExternDB);
            }
        }
        #endregion

        #region Costruttore
        /// <summary>
        /// Creates the local model with its default settings; the service client is added only in
        /// the remote case.
        /// </summary>
        public DMAnamnesi()
        {
            DML = new DMAnamnesiLocal();
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
            {
                var wsBinding = new BasicHttpBinding();
                var wsAddress = new EndpointAddress(Istanze.Url_Workstation + "ServiceAnamnesi/basic");
                WebService = new ServiceAnamnesiClient(wsBinding, wsAddress);
                ValbeFen.Uty.ImpostaParametriWebService(wsBinding, WebService.Endpoint);
            }

        }
        /// <summary>
        /// IsExternDB reaches only the local model; whether a service client is built depends on
        /// the global Istanze.IsExternDB, not on this argument.
        /// </summary>
        public DMAnamnesi(bool IsExternDB)
        {
            DML = new DMAnamnesiLocal(IsExternDB);
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
            {
                var wsBinding = new BasicHttpBinding();
                var wsAddress = new EndpointAddress(Istanze.Url_Workstation + "ServiceAnamnesi/basic");
                WebService = new ServiceAnamnesiClient(wsBinding, wsAddress);
                ValbeFen.Uty.ImpostaParametriWebService(wsBinding, WebService.Endpoint);
            }
        }
        #endregion

        #region Funzioni di lavoro
        /// <summary>
        /// Select per primary key
        /// </summary>
        public Anamnesi Leggi1(int IDANAMNESI)
        {
            // A null result from the service converts to null.
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return ConvertiDaWebService(WebService.Leggi1(IDANAMNESI));
            else
                return DML.Leggi1(IDANAMNESI);
        }

        public List<Anamnesi> LeggiPaziente(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return ConvertiDaWebService(WebService.LeggiPaziente(IDPAZIENTE));
            else
                return DML.LeggiPaziente(IDPAZIENTE);
        }

        public List<Anamnesi> LeggiPazienteSezione(int IDPAZIENTE, int IDSEZIONE)
        {
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return ConvertiDaWebService(WebService.LeggiPazienteSezione(IDPAZIENTE, IDSEZIONE));
            else
                return DML.LeggiPazienteSezione(IDPAZIENTE, IDSEZIONE);
        }

        /// <summary>
        /// Update per primary key
        /// </summary>
        public bool Update(Anamnesi o)
        {
            // The entity is converted to the service type before sending; the bool comes from
            // whichever side handled the call.
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return WebService.Update(ConvertiInWebService(o));
            else
                return DML.Update(o);
        }

        /// <summary>
        /// Insert per primary key
        /// </summary>
        public bool Insert(Anamnesi o)
        {
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return WebService.Insert(ConvertiInWebService(o));
            else
                return DML.Insert(o);
        }

        /// <summary>
        /// Delete per primary key
        /// </summary>
        public bool Delete(Anamnesi o)
        {
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return WebService.Delete(ConvertiInWebService(o));
            else
                return DML.Delete(o);
        }

        public bool DeleteAnamnesiSezione(int IDSEZIONE)
        {
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return WebService.DeleteAnamnesiSezione(IDSEZIONE);
            else
                return DML.DeleteAnamnesiSezione(IDSEZIONE);
        }

        public bool DeleteAnamnesiPaziente(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && Istanze.IsExternDB == false)
                return WebService.DeleteAnamnesiPaziente(IDPAZIENTE);
            else
                return DML.DeleteAnamnesiPaziente(IDPAZIENTE);
        }
        #endregion

        /// <summary>
        /// A null list gives null; null elements become null entries, so the list keeps its length
        /// and order.
        /// </summary>
        public static List<Anamnesi> ConvertiDaWebService(List<WebServiceAnamnesi.Anamnesi> Lobj)
        {
            if (Lobj == null)
                return null;
            var res = new List<Anamnesi>();
            foreach (var o in Lobj)
            {
                res.Add(ConvertiDaWebService(o));
            }
            return res;
        }

        public static Anamnesi ConvertiDaWebService(WebServiceAnamnesi.Anamnesi obj)
        {
            if (obj == null)
                return null;
            // Copies the seven fields one by one; a field added to either Anamnesi type must be
            // added here and in ConvertiInWebService, or it is lost in transit.
            return new Anamnesi()
            {
                BitArr = obj.BitArr,
                CODANAMNESI = obj.CODANAMNESI,
                IDANAMNESI = obj.IDANAMNESI,
                IDPAZIENTE = obj.IDPAZIENTE,
                IDSEZIONE = obj.IDSEZIONE,
                ValoreCampoSezione = obj.ValoreCampoSezione,
                ValoreDescrizioneTipologia = obj.ValoreDescrizioneTipologia,
            };
        }

        public static List<WebServiceAnamnesi.Anamnesi> ConvertiInWebService(List<Anamnesi> Lobj)
        {
            if (Lobj == null)
                return null;
            var res = new List<WebServiceAnamnesi.Anamnesi>();
            foreach (var o in Lobj)
            {
                res.Add(ConvertiInWebService(o));
            }
            return res;
        }

        /// <summary>
        /// Mirror of ConvertiDaWebService for sending: null gives null, and the same seven fields
        /// are copied.
        /// </summary>
        public static WebServiceAnamnesi.Anamnesi ConvertiInWebService(Anamnesi obj)
        {
            if (obj == null)
                return null;
            return new WebServiceAnamnesi.Anamnesi()
            {
                BitArr = obj.BitArr,
                CODANAMNESI = obj.CODANAMNESI,
                IDANAMNESI = obj.IDANAMNESI,
                IDPAZIENTE = obj.IDPAZIENTE,
                IDSEZIONE = obj.IDSEZIONE,
                ValoreCampoSezione = obj.ValoreCampoSezione,
                ValoreDescrizioneTipologia = obj.ValoreDescrizioneTipologia,
            };
        }
    }
}
