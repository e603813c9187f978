/*
 * Gives the rest of the program one entry point for patient records, served either by a remote WCF
 * service over BasicHttpBinding or by the local data manager DMPazienteLocal. Every public read or
 * write tests Istanze.isLizardWorkgroup && !Istanze.IsExternDB when it is called. When the test is
 * true, the method calls the ServicePazienteClient proxy and maps service Paziente objects to and
 * from ValbeFen.Entita.Paziente with the ConvertiDaWebService and ConvertiInWebService pairs. When
 * it is false, the method forwards the same arguments to DML. The constructors build the proxy
 * only under that same test, and two small helpers reformat surnames for storage and display.
 */
using System.Collections.Generic;
using ValbeFen.WebServicePaziente;
using System;
using ValbeFen.Entita;

namespace ValbeFen.Data
{
    public class DMPaziente
    {
        /// <summary>
        /// Proxy to the remote patient service, assigned by the constructors only when the
        /// workgroup and non-external test holds and null otherwise; the methods use it only under
        /// that same test.
        /// </summary>
        public ServicePazienteClient WebService;

        /// <summary>
        /// Not a cached singleton: each read of DM constructs a new DMPaziente with the current
        /// Istanze.IsExternDB, so it also builds a new DMPazienteLocal and, in workgroup mode, a
        /// new service proxy every time.
        /// </summary>
        static public DMPaziente DM { get { return new DMPaziente(Istanze.IsExternDB); }}

        /// <summary>
        /// Local data manager that answers every call when the remote path is not taken.
        /// </summary>
        DMPazienteLocal DML;

        /// <summary>
        /// Builds DMPazienteLocal with its default constructor; the service setup matches the
        /// overload below.
        /// </summary>
        public DMPaziente()
        {
            DML = new DMPazienteLocal();

            // The proxy is created under the same condition that each method checks before calling
            // WebService.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                System.ServiceModel.BasicHttpBinding myBinding = new System.ServiceModel.BasicHttpBinding();
                // The address is Url_Workstation followed directly by "ServicePaziente/basic", so
                // Url_Workstation needs its trailing separator for that text to form its own path
                // segment.
                System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(Istanze.Url_Workstation + "Service" + "Paziente/" + "basic");
                WebService = new ServicePazienteClient(myBinding, address);

                // Called only after the client exists, because it is handed the client's Endpoint
                // together with the binding the client was built from.
                Uty.ImpostaParametriWebService(myBinding, WebService.Endpoint);
            }
        }

        /// <summary>
        /// Passes IsExternDB on to DMPazienteLocal; the service setup below matches the
        /// parameterless constructor.
        /// </summary>
        public DMPaziente(Boolean IsExternDB)
        {
            DML = new DMPazienteLocal(IsExternDB);

            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                System.ServiceModel.BasicHttpBinding myBinding = new System.ServiceModel.BasicHttpBinding();
                System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(Istanze.Url_Workstation + "Service" + "Paziente/" + "basic");
                WebService = new ServicePazienteClient(myBinding, address);

                Uty.ImpostaParametriWebService(myBinding, WebService.Endpoint);
            }
        }

        /// <summary>
        /// Normalises a surname for storage: null becomes an empty string, and anything else is
        /// lowercased with the current culture, e.g. "Rossi" becomes "rossi".
        /// </summary>
        public string FiltraCognomeToDb(string cognome)
        {
            if (cognome == null) return string.Empty;
            return cognome.ToLower();
        }

        /// <summary>
        /// Turns a stored surname back into display form by uppercasing only its first character
        /// and keeping the rest as stored, e.g. "rossi" gives "Rossi", "de luca" gives "De luca"
        /// and "x" gives "X". Null and empty input both give an empty string.
        /// </summary>
        public string FiltraCognomeFromDb(string cognome)
        {
            if (cognome == null) return string.Empty;
            if (cognome.Length == 0) return string.Empty;
            if (cognome.Length == 1) return cognome.ToUpper();
            return cognome[0].ToString().ToUpper() + cognome.Substring(1);
        }

        /// <summary>
        /// Every method follows this routing pattern. On the service path the result is converted
        /// to the entity type, and a null service result stays null through ConvertiDaWebService.
        /// </summary>
        public ValbeFen.Entita.Paziente LeggiUltimoPaziente()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiUltimoPaziente());
            else
                return DML.LeggiUltimoPaziente();
        }

        /// <summary>
        /// The proxy exposes each overload under a numbered name, and this overload calls
        /// LeggiUltimoPaziente1. The later overloads follow the same pattern with suffixes 1 to 4.
        /// </summary>
        public ValbeFen.Entita.Paziente LeggiUltimoPaziente(int IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiUltimoPaziente1(IDUTENTE));
            else
                return DML.LeggiUltimoPaziente(IDUTENTE);
        }

        /// <summary>
        /// Looks up one patient by user, surname, name and birth date. The strings are passed on as
        /// given, and FiltraCognomeToDb is not applied to them here.
        /// </summary>
        public ValbeFen.Entita.Paziente LeggiCognomeNome(int IDUTENTE, string cognome, string nome, System.DateTime DataNascita)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiCognomeNome(IDUTENTE, cognome, nome, DataNascita));
            else
                return DML.LeggiCognomeNome(IDUTENTE, cognome, nome, DataNascita);
        }

        /// <summary>
        /// On the service path, a null reply or a reply with no patients reaches the caller as
        /// null, not as an empty list, because of ConvertiDaWebService. The local path returns
        /// whatever DML returns, so callers should handle both null and an empty list.
        /// </summary>
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(string cognome)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiCercaCognome(cognome));
            else
                return DML.LeggiCercaCognome(cognome);
        }

        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognome)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiCercaCognome1(IDUTENTE, cognome));
            else
                return DML.LeggiCercaCognome(IDUTENTE, cognome);
        }

        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognome, int Canale)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiCercaCognome2(IDUTENTE, cognome, Canale));
            else
                return DML.LeggiCercaCognome(IDUTENTE, cognome, Canale);
        }

        /// <summary>
        /// ListaPazientiIN is forwarded unchanged to whichever backend runs.
        /// </summary>
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognome, int Canale, List<int> ListaPazientiIN)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiCercaCognome3(IDUTENTE, cognome, Canale, ListaPazientiIN));
            else
                return DML.LeggiCercaCognome(IDUTENTE, cognome, Canale, ListaPazientiIN);
        }

        /// <summary>
        /// Takes two surnames, cognomeDa and cognomeA, and maps to LeggiCercaCognome4 on the
        /// service.
        /// </summary>
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognomeDa, string cognomeA)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiCercaCognome4(IDUTENTE, cognomeDa, cognomeA));
            else
                return DML.LeggiCercaCognome(IDUTENTE, cognomeDa, cognomeA);
        }

        public ValbeFen.Entita.Paziente Leggi1(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.Leggi1(IDPAZIENTE));
            else
                return DML.Leggi1(IDPAZIENTE);
        }

        public ValbeFen.Entita.Paziente Leggi1(int IDUTENTE, int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.Leggi11(IDUTENTE, IDPAZIENTE));
            else
                return DML.Leggi1(IDUTENTE, IDPAZIENTE);
        }

        public ValbeFen.Entita.Paziente Leggi1(int IDUTENTE, int IDPAZIENTE, int Canale)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.Leggi12(IDUTENTE, IDPAZIENTE, Canale));
            else
                return DML.Leggi1(IDUTENTE, IDPAZIENTE, Canale);
        }

        public List<ValbeFen.Entita.Paziente> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiTutto());
            else
                return DML.LeggiTutto();
        }

        public List<ValbeFen.Entita.Paziente> LeggiTutto(int IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiTutto1(IDUTENTE));
            else
                return DML.LeggiTutto(IDUTENTE);
        }

        public List<ValbeFen.Entita.Paziente> LeggiTutto(int IDUTENTE, int Canale)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiTutto2(IDUTENTE, Canale));
            else
                return DML.LeggiTutto(IDUTENTE, Canale);
        }

        public List<ValbeFen.Entita.Paziente> LeggiTutto(int IDUTENTE, int Canale, List<int> ListaPazientiIN)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return ConvertiDaWebService(WebService.LeggiTutto3(IDUTENTE, Canale, ListaPazientiIN));
            else
                return DML.LeggiTutto(IDUTENTE, Canale, ListaPazientiIN);
        }

        /// <summary>
        /// Counts are plain ints, so both backends return them directly without conversion.
        /// </summary>
        public int LeggiTuttoCount()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.LeggiTuttoCount();
            else
                return DML.LeggiTuttoCount();
        }

        public int LeggiTuttoCount(int IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.LeggiTuttoCount1(IDUTENTE);
            else
                return DML.LeggiTuttoCount(IDUTENTE);
        }

        /// <summary>
        /// Writes convert the entity into the service type first; a null o becomes null before the
        /// service call.
        /// </summary>
        public bool UpdateAnamnesi(ValbeFen.Entita.Paziente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.UpdateAnamnesi(ConvertiInWebService(o));
            else
                return DML.UpdateAnamnesi(o);
        }

        public bool UpdateUltimoEsame(ValbeFen.Entita.Paziente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.UpdateUltimoEsame(ConvertiInWebService(o));
            else
                return DML.UpdateUltimoEsame(o);
        }

        public bool Update(ValbeFen.Entita.Paziente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.Update(ConvertiInWebService(o));
            else
                return DML.Update(o);
        }

        /// <summary>
        /// The bool is whatever the chosen backend reports. Nothing here retries or falls back to
        /// the other backend on false or on an exception.
        /// </summary>
        public bool Insert(ValbeFen.Entita.Paziente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.Insert(ConvertiInWebService(o));
            else
                return DML.Insert(o);
        }

        public bool Delete(ValbeFen.Entita.Paziente o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.Delete(ConvertiInWebService(o));
            else
                return DML.Delete(o);
        }

        public bool DeletePazientiUtente(int IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
                return WebService.DeletePazientiUtente(IDUTENTE);
            else
                return DML.DeletePazientiUtente(IDUTENTE);
        }

        /// <summary>
        /// Maps a service list element by element and keeps the order. Null or empty input gives
        /// null rather than an empty list, e.g. a reply of zero patients reaches the caller as
        /// null.
        /// </summary>
        static public List<ValbeFen.Entita.Paziente> ConvertiDaWebService(List<ValbeFen.WebServicePaziente.Paziente> Lpw)
        {
            if (Lpw == null || Lpw.Count == 0)
                return null;

            List<ValbeFen.Entita.Paziente> list = new List<ValbeFen.Entita.Paziente>();
            foreach (ValbeFen.WebServicePaziente.Paziente pw in Lpw)
            {
                // Null elements map to null entries, so a non-empty input yields an output of the
                // same count.
                list.Add(ConvertiDaWebService(pw));
            }
            return list;
        }

        /// <summary>
        /// Copies each property one to one with no transformation. A property added to either
        /// Paziente class must also be added here and in ConvertiInWebService, or it is lost in the
        /// round trip.
        /// </summary>
        static public ValbeFen.Entita.Paziente ConvertiDaWebService(ValbeFen.WebServicePaziente.Paziente pw)
        {
            if (pw == null)
                return null;

            return new ValbeFen.Entita.Paziente()
            {
                Altezza_cm = pw.Altezza_cm,
                BitArr = pw.BitArr,
                Canale = pw.Canale,
                CAP = pw.CAP,
                Citta = pw.Citta,
                CodDottoreEsterno = pw.CodDottoreEsterno,
                CodStudioEsterno = pw.CodStudioEsterno,
                Cognome = pw.Cognome,
                DataNascita = pw.DataNascita,
                Foto = pw.Foto,
                FotoThumb = pw.FotoThumb,
                FotoThumbBig = pw.FotoThumbBig,
                Fumatore = pw.Fumatore,
                IDPAZIENTE = pw.IDPAZIENTE,
                IDUTENTE = pw.IDUTENTE,
                Importa = pw.Importa,
                Indirizzo = pw.Indirizzo,
                Mancino = pw.Mancino,
                Mantieni = pw.Mantieni,
                Nome = pw.Nome,
                Note = pw.Note,
                Peso_g = pw.Peso_g,
                Professione = pw.Professione,
                Provincia = pw.Provincia,
                Scarpe_num = pw.Scarpe_num,
                Sesso = pw.Sesso,
                Stato = pw.Stato,
                Telefono = pw.Telefono,
                Titolo = pw.Titolo,
                UltimoEsame = pw.UltimoEsame
            };
        }

        /// <summary>
        /// Mirrors the list converter above in the other direction, with the same rule that null or
        /// empty input gives null.
        /// </summary>
        static public List<ValbeFen.WebServicePaziente.Paziente> ConvertiInWebService(List<ValbeFen.Entita.Paziente> Lpw)
        {
            if (Lpw == null || Lpw.Count == 0)
                return null;

            List<ValbeFen.WebServicePaziente.Paziente> list = new List<ValbeFen.WebServicePaziente.Paziente>();
            foreach (ValbeFen.Entita.Paziente pw in Lpw)
            {
                list.Add(ConvertiInWebService(pw));
            }
            return list;
        }

        /// <summary>
        /// Builds the service-side Paziente with the same property set as ConvertiDaWebService, so
        /// an entity converted out and back keeps every listed field.
        /// </summary>
        static public ValbeFen.WebServicePaziente.Paziente ConvertiInWebService(ValbeFen.Entita.Paziente pw)
        {
            if (pw == null)
                return null;

            return new WebServicePaziente.Paziente()
            {
                Altezza_cm = pw.Altezza_cm,
                BitArr = pw.BitArr,
                Canale = pw.Canale,
                CAP = pw.CAP,
                Citta = pw.Citta,
                CodDottoreEsterno = pw.CodDottoreEsterno,
                CodStudioEsterno = pw.CodStudioEsterno,
                Cognome = pw.Cognome,
                DataNascita = pw.DataNascita,
                Foto = pw.Foto,
                FotoThumb = pw.FotoThumb,
                FotoThumbBig = pw.FotoThumbBig,
                Fumatore = pw.Fumatore,
                IDPAZIENTE = pw.IDPAZIENTE,
                IDUTENTE = pw.IDUTENTE,
                Importa = pw.Importa,
                Indirizzo = pw.Indirizzo,
                Mancino = pw.Mancino,
                Mantieni = pw.Mantieni,
                Nome = pw.Nome,
                Note = pw.Note,
                Peso_g = pw.Peso_g,
                Professione = pw.Professione,
                Provincia = pw.Provincia,
                Scarpe_num = pw.Scarpe_num,
                Sesso = pw.Sesso,
                Stato = pw.Stato,
                Telefono = pw.Telefono,
                Titolo = pw.Titolo,
                UltimoEsame = pw.UltimoEsame
            };
        }
    }
}
