/*
 * Sends exam reads, writes and counts either to a remote service client or to a local
 * DMEsameBioLocal accessor. Each call picks the path by reading the global flags
 * Istanze.isLizardWorkgroup and Istanze.IsExternDB at that moment. On the local path results pass
 * through unchanged. On the remote path entities are copied into the service's own
 * EsameBio_Factory and Pesata types on the way out and copied back on the way in, with enum fields
 * carried across by their numeric value. The static conversion methods hold no state and can be
 * used without an instance.
 */
using ValbeFen.Entita;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace ValbeFen.Data
{
    /// <summary>
    /// Exam data access. It routes each call to the workgroup web service or to the local/external
    /// database, using the same condition as its constructors.
    /// </summary>
    public class DMEsameBio
    {
        /// <summary>
        /// Assigned only when the workgroup condition holds at construction, and left null
        /// otherwise. The methods below dereference it under the same condition, so the two global
        /// flags must not move into workgroup mode after the instance is built.
        /// </summary>
        public WebServiceEsameBio.ServiceEsameBioClient WebService;

        /// <summary>
        /// Per instance, so each DMEsameBio keeps the DML its own constructor built.
        /// </summary>
        private DMEsameBioLocal DML;
        /// <summary>
        /// Each access builds a new instance, including a new web service client in workgroup mode.
        /// </summary>
        public static DMEsameBio DM { get => new DMEsameBio(Istanze.IsExternDB); }

        /// <summary>
        /// Builds the local accessor even in workgroup mode. Every DMEsameBioLocal constructor
        /// overwrites DMEsameBioLocal.DM, so each new DMEsameBio also replaces that static
        /// reference.
        /// </summary>
        public DMEsameBio()
        {
            DML = new DMEsameBioLocal();
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // A fresh basic HTTP binding per instance, so settings applied to it reach only
                // this client.
                BasicHttpBinding basicBinding = new BasicHttpBinding();
                // The service path is appended directly to Url_Workstation, which must end with a
                // separator.
                EndpointAddress endpointAddress = new EndpointAddress(Istanze.Url_Workstation + "ServiceEsameBio/basic");
                WebService = new WebServiceEsameBio.ServiceEsameBioClient(basicBinding, endpointAddress);
                // Receives the same binding and endpoint the client was just built with, after the
                // client exists.
                Uty.ImpostaParametriWebService(basicBinding, WebService.Endpoint);
            }
        }

        /// <summary>
        /// Passes the flag only to the local accessor; the remote path and the routing in every
        /// method below still read the global flag.
        /// </summary>
        public DMEsameBio(bool IsExternDB)
        {
            DML = new DMEsameBioLocal(IsExternDB);
            // The web client condition reads the global Istanze.IsExternDB, not the parameter. A
            // client built with IsExternDB true may still get a web client.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding basicBinding = new BasicHttpBinding();
                EndpointAddress endpointAddress = new EndpointAddress(Istanze.Url_Workstation + "ServiceEsameBio/basic");
                WebService = new WebServiceEsameBio.ServiceEsameBioClient(basicBinding, endpointAddress);
                Uty.ImpostaParametriWebService(basicBinding, WebService.Endpoint);
            }
        }

        /// <summary>
        /// Exams are keyed by the patient and exam number pair on both paths.
        /// </summary>
        public EsameBio Leggi1(int IDPAZIENTE, int IDESAMEBIO)
        {
            // In workgroup mode this makes two remote calls, and only the second result is
            // returned.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                WebService.Leggi1(IDPAZIENTE, IDESAMEBIO);
                return ConvertiDaWebService(WebService.Leggi1(IDPAZIENTE, IDESAMEBIO));
            }

            return DML.Leggi1(IDPAZIENTE, IDESAMEBIO);
        }

        /// <summary>
        /// On the remote path a null from the service stays null after conversion, which matches
        /// the local path's null when the patient has no exams.
        /// </summary>
        public EsameBio LeggiPrimoEsame(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiPrimoEsame(IDPAZIENTE));
            }

            return DML.LeggiPrimoEsame(IDPAZIENTE);
        }

        public EsameBio LeggiUltimoEsamePaziente(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiUltimoEsamePaziente(IDPAZIENTE));
            }

            return DML.LeggiUltimoEsamePaziente(IDPAZIENTE);
        }

        /// <summary>
        /// The list of patient ids is returned as the service gives it, since plain ints need no
        /// conversion.
        /// </summary>
        public List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiPazientiEsami(dtDa, dtA);
            }

            return DML.LeggiPazientiEsami(dtDa, dtA);
        }

        /// <summary>
        /// The remote and local paths both take the exact date first and the patient second, the
        /// same order as this method's parameters.
        /// </summary>
        public EsameBio LeggiPazienteEsameData(DateTime data, int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiPazienteEsameData(data, IDPAZIENTE));
            }

            return DML.LeggiPazienteEsameData(data, IDPAZIENTE);
        }

        public List<EsameBio> LeggiPazienteEsameData(DateTime dtDa, DateTime dtA, int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // The web service exposes the overloads under distinct names (the "1" suffix), so
                // each overload must map to its numbered operation.
                return ConvertiDaWebService(WebService.LeggiPazienteEsameData1(dtDa, dtA, IDPAZIENTE));
            }

            return DML.LeggiPazienteEsameData(dtDa, dtA, IDPAZIENTE);
        }

        /// <summary>
        /// The parameterless overload maps to the service's unsuffixed LeggiTutto, and the patient
        /// overload below maps to LeggiTutto1.
        /// </summary>
        public List<EsameBio> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiTutto());
            }

            return DML.LeggiTutto();
        }

        public List<EsameBio> LeggiTutto(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiTutto1(IDPAZIENTE));
            }

            return DML.LeggiTutto(IDPAZIENTE);
        }

        /// <summary>
        /// Pages through a patient's most recent exams. limit is the page size and offset is the
        /// number of exams to skip, and both are passed unchanged to either backend.
        /// </summary>
        public List<EsameBio> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiUltimiEsami(IDPAZIENTE, limit, offset));
            }

            return DML.LeggiUltimiEsami(IDPAZIENTE, limit, offset);
        }

        /// <summary>
        /// Counts come straight from the service as int, with no conversion step.
        /// </summary>
        public int LeggiTuttoCount()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiTuttoCount();
            }

            return DML.LeggiTuttoCount();
        }

        /// <summary>
        /// The patient overload of the count maps to the numbered operation LeggiTuttoCount1.
        /// </summary>
        public int LeggiTuttoCount(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiTuttoCount1(IDPAZIENTE);
            }

            return DML.LeggiTuttoCount(IDPAZIENTE);
        }

        /// <summary>
        /// Selects exams by the owning user of each patient, so it spans every patient of that
        /// user.
        /// </summary>
        public List<EsameBio> LeggiEsamiUtente(int IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiEsamiUtente(IDUTENTE));
            }

            return DML.LeggiEsamiUtente(IDUTENTE);
        }

        public int LeggiEsamiUtenteCount(int IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiEsamiUtenteCount(IDUTENTE);
            }

            return DML.LeggiEsamiUtenteCount(IDUTENTE);
        }

        /// <summary>
        /// Builds an exam in memory only and stores nothing; CreaNuovoEsame does the storing.
        /// </summary>
        public EsameBio CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default, EsameBioEnum TipoEsameBio)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // The enum crosses to the service type by its numeric value, so both enum
                // definitions must keep the same numbers. This call also runs twice remotely, and
                // only the second result is returned.
                WebService.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default, (WebServiceEsameBio.EsameBioEnum)Enum.ToObject(typeof(WebServiceEsameBio.EsameBioEnum), TipoEsameBio));
                return ConvertiDaWebService(WebService.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default, (WebServiceEsameBio.EsameBioEnum)Enum.ToObject(typeof(WebServiceEsameBio.EsameBioEnum), TipoEsameBio)));
            }

            return DML.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default, TipoEsameBio);
        }
        /// <summary>
        /// The code-based overload maps to the numbered operation CreaNuovoEsameIstanza1.
        /// </summary>
        public EsameBio CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default, string CODESAME)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.CreaNuovoEsameIstanza1(IDSTUDIO, IDPAZIENTE, Durata_default, CODESAME));
            }

            return DML.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default, CODESAME);
        }
        /// <summary>
        /// On the local path the returned object is es itself, now numbered, or null if the insert
        /// fails. On the remote path it is a new instance converted from the service reply, and es
        /// keeps its old IDESAMEBIO.
        /// </summary>
        public EsameBio CreaNuovoEsame(EsameBio es)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.CreaNuovoEsame(ConvertiInWebService(es)));
            }

            return DML.CreaNuovoEsame(es);
        }

        /// <summary>
        /// The entity is converted first, so only the fields that ConvertiInWebService copies reach
        /// the service.
        /// </summary>
        public bool Update(EsameBio o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));
            }

            return DML.Update(o);
        }

        public bool Insert(EsameBio o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Insert(ConvertiInWebService(o));
            }

            return DML.Insert(o);
        }

        /// <summary>
        /// The service receives the whole converted entity, while the local delete uses only
        /// IDPAZIENTE and IDESAMEBIO.
        /// </summary>
        public bool Delete(EsameBio o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Delete(ConvertiInWebService(o));
            }

            return DML.Delete(o);
        }

        /// <summary>
        /// Both paths delete all of the patient's exams in one call and return a single success
        /// flag.
        /// </summary>
        public bool DeleteEsamiPaziente(int IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.DeleteEsamiPaziente(IDPAZIENTE);
            }

            return DML.DeleteEsamiPaziente(IDPAZIENTE);
        }

        /// <summary>
        /// A null list stays null, and null items stay null entries.
        /// </summary>
        public static List<EsameBio> ConvertiDaWebService(List<WebServiceEsameBio.EsameBio_Factory> Lobj)
        {
            // An empty list gives an empty list, and the result keeps the order of the input.
            if (Lobj == null)
                return null;

            List<EsameBio> lista = new List<EsameBio>();
            foreach (WebServiceEsameBio.EsameBio_Factory o in Lobj)
            {
                lista.Add(ConvertiDaWebService(o));
            }
            return lista;
        }

        /// <summary>
        /// Builds a factory from TipoBio and returns GeneraIstanzaCorretta's result, so callers
        /// receive the instance that the exam type selects.
        /// </summary>
        public static EsameBio ConvertiDaWebService(WebServiceEsameBio.EsameBio_Factory obj)
        {
            // A null service object maps to null, so single-exam lookups that find nothing stay
            // null after conversion.
            if (obj == null)
                return null;

            // Enum.ToObject maps by number, so an unknown TipoBio value yields an unnamed enum
            // value instead of an exception.
            return new EsameBio_Factory((EsameBioEnum)Enum.ToObject(typeof(EsameBioEnum), obj.TipoBio))
            {
                // The factory takes TipoBio both in its constructor and through this initialiser,
                // so both carry the same numeric value. MonoPodalico and Stato also cross by
                // number: if the service sends 2, the local enum gets 2, whatever name that number
                // has.
                BitArr = obj.BitArr,
                Canale = obj.Canale,
                Checked = obj.Checked,
                CodDottoreEsterno = obj.CodDottoreEsterno,
                CODESAME = obj.CODESAME,
                CodStudioEsterno = obj.CodStudioEsterno,
                Data = obj.Data,
                DatiPesate = obj.DatiPesate,
                Descrizione = obj.Descrizione,
                DurataEsame_ms = obj.DurataEsame_ms,
                EsameTerminato = obj.EsameTerminato,
                FotoFineEsame = obj.FotoFineEsame,
                Hz = obj.Hz,
                IDESAME = obj.IDESAME,
                IDESAMEBIO = obj.IDESAMEBIO,
                IDPAZIENTE = obj.IDPAZIENTE,
                IDSTUDIO = obj.IDSTUDIO,
                ListaPesate = ConvertiPesataDaWebService(obj.ListaPesate),
                MonoPodalico = (MonoPodalicoEnum)Enum.ToObject(typeof(MonoPodalicoEnum), obj.MonoPodalico),
                Note = obj.Note,
                NumeroBersagliCentrati = obj.NumeroBersagliCentrati,
                NumeroBersagliTotali = obj.NumeroBersagliTotali,
                NumeroFuoriTraccia = obj.NumeroFuoriTraccia,
                PunteggioEsame = obj.PunteggioEsame,
                RipetiEsame = obj.RipetiEsame,
                RipetiEsameCount = obj.RipetiEsameCount,
                RipetiEsameIndex = obj.RipetiEsameIndex,
                Stato = (EsameStatoEnum)Enum.ToObject(typeof(EsameStatoEnum), obj.Stato),
                TipoBio = (EsameBioEnum)Enum.ToObject(typeof(EsameBioEnum), obj.TipoBio),
                UltimoBersaglioCoplito = obj.UltimoBersaglioCoplito,
                VersioneSoftware = obj.VersioneSoftware
            }.GeneraIstanzaCorretta();
        }

        /// <summary>
        /// The weighing list is rebuilt as a new list of new Pesata objects, so later edits to the
        /// entity do not touch the service objects.
        /// </summary>
        public static List<Pesata> ConvertiPesataDaWebService(List<WebServiceEsameBio.Pesata> Lobj)
        {
            if (Lobj == null)
                return null;

            List<Pesata> lista = new List<Pesata>();
            foreach (WebServiceEsameBio.Pesata o in Lobj)
            {
                lista.Add(ConvertiPesataDaWebService(o));
            }

            return lista;
        }

        /// <summary>
        /// Copies the three D and three S values and the weighing number one to one.
        /// </summary>
        public static Pesata ConvertiPesataDaWebService(WebServiceEsameBio.Pesata obj)
        {
            // A null weighing stays null inside the list instead of being dropped.
            if (obj == null)
                return null;

            return new Pesata()
            {
                D1 = obj.D1,
                D2 = obj.D2,
                D3 = obj.D3,
                NPesata = obj.NPesata,
                S1 = obj.S1,
                S2 = obj.S2,
                S3 = obj.S3
            };
        }

        /// <summary>
        /// This mirrors ConvertiPesataDaWebService in the other direction, with the same null
        /// handling for the list and for its items.
        /// </summary>
        public static List<WebServiceEsameBio.Pesata> ConvertiPesataInWebService(List<Pesata> Lobj)
        {
            if (Lobj == null)
                return null;

            List<WebServiceEsameBio.Pesata> lista = new List<WebServiceEsameBio.Pesata>();
            foreach (Pesata o in Lobj)
            {
                lista.Add(ConvertiPesataInWebService(o));
            }

            return lista;
        }

        /// <summary>
        /// The same seven values are copied as in the inbound conversion, so a round trip gives
        /// back the same numbers.
        /// </summary>
        public static WebServiceEsameBio.Pesata ConvertiPesataInWebService(Pesata obj)
        {
            if (obj == null)
                return null;

            return new WebServiceEsameBio.Pesata()
            {
                D1 = obj.D1,
                D2 = obj.D2,
                D3 = obj.D3,
                NPesata = obj.NPesata,
                S1 = obj.S1,
                S2 = obj.S2,
                S3 = obj.S3
            };
        }

        /// <summary>
        /// Has the same shape as the inbound list conversion: null stays null, and the order and
        /// null items are kept.
        /// </summary>
        public static List<WebServiceEsameBio.EsameBio_Factory> ConvertiInWebService(List<EsameBio> Lobj)
        {
            if (Lobj == null)
                return null;

            List<WebServiceEsameBio.EsameBio_Factory> lista = new List<WebServiceEsameBio.EsameBio_Factory>();
            foreach (EsameBio o in Lobj)
            {
                lista.Add(ConvertiInWebService(o));
            }

            return lista;
        }

        /// <summary>
        /// Only the fields listed here are sent to the service. A field added to EsameBio is lost
        /// in workgroup mode unless it is also added here.
        /// </summary>
        public static WebServiceEsameBio.EsameBio_Factory ConvertiInWebService(EsameBio obj)
        {
            // A null entity gives a null service object, which is then passed on to the service
            // call as it stands.
            if (obj == null)
                return null;

            // Builds a plain service factory with no GeneraIstanzaCorretta step; the concrete exam
            // type is chosen only when the service reply is converted back. The enum fields
            // MonoPodalico and Stato are converted by numeric value, as in the inbound direction.
            return new WebServiceEsameBio.EsameBio_Factory()
            {
                BitArr = obj.BitArr,
                Canale = obj.Canale,
                Checked = obj.Checked,
                CodDottoreEsterno = obj.CodDottoreEsterno,
                CODESAME = obj.CODESAME,
                CodStudioEsterno = obj.CodStudioEsterno,
                Data = obj.Data,
                DatiPesate = obj.DatiPesate,
                Descrizione = obj.Descrizione,
                DurataEsame_ms = obj.DurataEsame_ms,
                FotoFineEsame = obj.FotoFineEsame,
                Hz = obj.Hz,
                IDESAME = obj.IDESAME,
                IDPAZIENTE = obj.IDPAZIENTE,
                IDSTUDIO = obj.IDSTUDIO,
                ListaPesate = ConvertiPesataInWebService(obj.ListaPesate),
                MonoPodalico = (WebServiceEsameBio.MonoPodalicoEnum)Enum.ToObject(typeof(WebServiceEsameBio.MonoPodalicoEnum), obj.MonoPodalico),
                Note = obj.Note,
                Stato = (WebServiceEsameBio.EsameStatoEnum)Enum.ToObject(typeof(WebServiceEsameBio.EsameStatoEnum), obj.Stato),
                VersioneSoftware = obj.VersioneSoftware,

                EsameTerminato = obj.EsameTerminato,
                IDESAMEBIO = obj.IDESAMEBIO,
                NumeroBersagliCentrati = obj.NumeroBersagliCentrati,
                NumeroBersagliTotali = obj.NumeroBersagliTotali,
                NumeroFuoriTraccia = obj.NumeroFuoriTraccia,
                PunteggioEsame = obj.PunteggioEsame,
                RipetiEsame = obj.RipetiEsame,
                RipetiEsameCount = obj.RipetiEsameCount,
                RipetiEsameIndex = obj.RipetiEsameIndex,
                TipoBio = (WebServiceEsameBio.EsameBioEnum)Enum.ToObject(typeof(EsameBioEnum), obj.TipoBio),
                UltimoBersaglioCoplito = obj.UltimoBersaglioCoplito
            };
        }
    }
}
