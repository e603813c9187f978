/*
 * Reads and writes exam records together with their list of weighings (Pesata). Each call goes to
 * a WCF service client when Istanze.isLizardWorkgroup is true and Istanze.IsExternDB is false, and
 * to DMEsameLocal otherwise. Service replies are mapped into entity types, including nested
 * weighings and the two enums, and entities are mapped back before being sent. In service mode
 * LeggiTuttoPerCanale filters the full list locally, and UpdateNote sends the whole exam through
 * the service's Update. WebService and DML are per instance, and DM builds a new instance on each
 * read.
 */
using ValbeFen.Entita;
using ValbeFen.WebServiceEsame;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace ValbeFen.Data
{
    public class DMEsame
    {
        /// <summary>
        /// Per-instance client, left null unless the constructor runs in service mode.
        /// </summary>
        public ValbeFen.WebServiceEsame.ServiceEsameClient WebService;
        //Data layer Mode Locale
        private DMEsameLocal DML;

        /// <summary>
        /// Every read builds a new DMEsame through the flag constructor, so the local layer
        /// receives the value Istanze.IsExternDB has at that moment.
        /// </summary>
        public static DMEsame DM
        {
            get
            {
                return new DMEsame(Istanze.IsExternDB);
            }
        }

        /// <summary>
        /// Builds the local layer with its parameterless constructor; the service client is created
        /// under the same condition as in the flag constructor.
        /// </summary>
        public DMEsame()
        {
            //Data Mode Local
            DML = new DMEsameLocal();
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding b = new BasicHttpBinding();
                EndpointAddress a = new EndpointAddress(Istanze.Url_Workstation + "ServiceEsame/basic");
                WebService = new ServiceEsameClient(b, a);
                Uty.ImpostaParametriWebService(b, WebService.Endpoint);
            }
        }

        /// <summary>
        /// The argument only reaches DMEsameLocal. Both client creation and the routing in every
        /// method still test Istanze.IsExternDB. Example: DMEsame(true) while Istanze.IsExternDB is
        /// false and workgroup mode is on still routes calls to the service.
        /// </summary>
        public DMEsame(Boolean IsExternDB)
        {
            DML = new DMEsameLocal(IsExternDB);
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding b = new BasicHttpBinding();
                EndpointAddress a = new EndpointAddress(Istanze.Url_Workstation + "ServiceEsame/basic");
                WebService = new ServiceEsameClient(b, a);
                Uty.ImpostaParametriWebService(b, WebService.Endpoint);
            }
        }

        /// <summary>
        /// An exam is identified by patient ID and exam ID together; a null service reply becomes
        /// null through the mapping.
        /// </summary>
        public ValbeFen.Entita.Esame Leggi1(Int32 IDPAZIENTE, Int32 IDESAME)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.Leggi1(IDPAZIENTE, IDESAME));
            }
            else
            {
                return DML.Leggi1(IDPAZIENTE, IDESAME);
            }
        }
        /// <summary>
        /// This read and the next rely on the same null-preserving mapping, so a patient with no
        /// matching exam can yield null in service mode.
        /// </summary>
        public ValbeFen.Entita.Esame LeggiPrimoEsame(Int32 IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiPrimoEsame(IDPAZIENTE));
            }
            else
            {
                return DML.LeggiPrimoEsame(IDPAZIENTE);
            }
        }
        public ValbeFen.Entita.Esame LeggiUltimoEsamePaziente(Int32 IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiUltimoEsamePaziente(IDPAZIENTE));
            }
            else
            {
                return DML.LeggiUltimoEsamePaziente(IDPAZIENTE);
            }
        }
        /// <summary>
        /// Patient IDs come back as a plain Int32 list and need no mapping.
        /// </summary>
        public List<Int32> LeggiPazientiEsami(DateTime dtDa, DateTime dtA)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiPazientiEsami(dtDa, dtA);
            }
            else
            {
                return DML.LeggiPazientiEsami(dtDa, dtA);
            }
        }

        /// <summary>
        /// Single-date overload, returning one exam or null.
        /// </summary>
        public ValbeFen.Entita.Esame LeggiPazienteEsameData(DateTime data, Int32 IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiPazienteEsameData(data, IDPAZIENTE));
            }
            else
            {
                return DML.LeggiPazienteEsameData(data, IDPAZIENTE);
            }

        }

        /// <summary>
        /// The service exposes this range overload as LeggiPazienteEsameData1; likewise LeggiTutto1
        /// and LeggiTuttoCount1 below carry the per-patient overloads.
        /// </summary>
        public List<ValbeFen.Entita.Esame> LeggiPazienteEsameData(DateTime dtDa, DateTime dtA, Int32 IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiPazienteEsameData1(dtDa, dtA, IDPAZIENTE));
            }
            else
            {
                return DML.LeggiPazienteEsameData(dtDa, dtA, IDPAZIENTE);
            }

        }
        /// <summary>
        /// Whole-table read; the per-patient overload follows.
        /// </summary>
        public List<ValbeFen.Entita.Esame> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiTutto());
            }
            else
            {
                return DML.LeggiTutto();
            }
        }
        public List<ValbeFen.Entita.Esame> LeggiTutto(Int32 IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiTutto1(IDPAZIENTE));
            }
            else
            {
                return DML.LeggiTutto(IDPAZIENTE);
            }
        }
        /// <summary>
        /// In workgroup mode the service has only LeggiTutto with no arguments: Canale, DataTicks
        /// and max_num are applied here to its list, as the local layer applies them.
        /// </summary>
        public List<ValbeFen.Entita.Esame> LeggiTuttoPerCanale(Int32 Canale, Int64 DataTicks, Int32 max_num)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                // Example: Canale 2, DataTicks t and max_num 3 keep the exams on channel 2 dated
                // strictly after t, sort them oldest first and return at most three. The whole
                // table is downloaded and converted before filtering. A max_num of zero or less
                // yields an empty list, as Take does.
                return ConvertiDaWebService(WebService.LeggiTutto()).Where(e => e.Canale == Canale && e.Data.Ticks > DataTicks)
                    .OrderBy(e => e.Data).Take(max_num).ToList();
            }
            else
            {
                return DML.LeggiTuttoPerCanale(Canale, DataTicks,max_num);
            }
        }
        /// <summary>
        /// limit and offset are passed unchanged to whichever layer answers.
        /// </summary>
        public List<ValbeFen.Entita.Esame> LeggiUltimiEsami(Int32 IDPAZIENTE, Int32 limit, Int32 offset)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiUltimiEsami(IDPAZIENTE, limit, offset));
            }
            else
            {
                return DML.LeggiUltimiEsami(IDPAZIENTE, limit, offset);
            }
        }
        /// <summary>
        /// Counts come straight from the chosen layer as Int32, with no mapping.
        /// </summary>
        public Int32 LeggiTuttoCount()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiTuttoCount();
            }
            else
            {
                return DML.LeggiTuttoCount();
            }
        }
        public Int32 LeggiTuttoCount(Int32 IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiTuttoCount1(IDPAZIENTE);
            }
            else
            {
                return DML.LeggiTuttoCount(IDPAZIENTE);
            }
        }
        public List<ValbeFen.Entita.Esame> LeggiEsamiUtente(Int32 IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiEsamiUtente(IDUTENTE));
            }
            else
            {
                return DML.LeggiEsamiUtente(IDUTENTE);
            }
        }
        public Int32 LeggiEsamiUtenteCount(Int32 IDUTENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.LeggiEsamiUtenteCount(IDUTENTE);
            }
            else
            {
                return DML.LeggiEsamiUtenteCount(IDUTENTE);
            }
        }
        /// <summary>
        /// Both layers return the created exam, so in service mode the caller receives the
        /// service's object mapped back into an entity.
        /// </summary>
        public ValbeFen.Entita.Esame CreaNuovoEsameIstanza(Int32 IDSTUDIO, Int32 IDPAZIENTE, Int32 Durata_default)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default));
            }
            else
            {
                return DML.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default);
            }
        }

        /// <summary>
        /// The exam is mapped to the proxy type, and the service's reply is mapped back into a new
        /// entity; this branch does not modify es itself.
        /// </summary>
        public ValbeFen.Entita.Esame CreaNuovoEsame(ValbeFen.Entita.Esame es)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.CreaNuovoEsame(ConvertiInWebService(es)));
            }
            else
            {
                return DML.CreaNuovoEsame(es);
            }
        }
        /// <summary>
        /// In service mode the whole exam goes through WebService.Update, so every mapped field is
        /// sent, while the local branch calls DML.UpdateNote.
        /// </summary>
        public Boolean UpdateNote(ValbeFen.Entita.Esame o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));
            }
            else
            {
                return DML.UpdateNote(o);
            }
        }

        /// <summary>
        /// Update, Insert and Delete map the entity to the proxy type before the service call and
        /// return its Boolean unchanged.
        /// </summary>
        public Boolean Update(ValbeFen.Entita.Esame o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));
            }
            else
            {
                return DML.Update(o);
            }
        }
        public Boolean Insert(ValbeFen.Entita.Esame o)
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
        public Boolean Delete(ValbeFen.Entita.Esame o)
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

        /// <summary>
        /// Deletes by patient ID rather than by entity, so no mapping is needed.
        /// </summary>
        public Boolean DeleteEsamiPaziente(Int32 IDPAZIENTE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.DeleteEsamiPaziente(IDPAZIENTE);
            }
            else
            {
                return DML.DeleteEsamiPaziente(IDPAZIENTE);
            }
        }

        /// <summary>
        /// Returns the Boolean from whichever layer runs the command.
        /// </summary>
        public Boolean ExecuteVACUUM()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.ExecuteVACUUM();
            }
            else
            {
                return DML.ExecuteVACUUM();
            }
        }
        /// <summary>
        /// Order-keeping per-item mapping; a null list gives null, and null items become null
        /// entries.
        /// </summary>
        public static List<ValbeFen.Entita.Esame> ConvertiDaWebService(List<ValbeFen.WebServiceEsame.Esame> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.Entita.Esame> ContenitoreRitorno = new List<Entita.Esame>();
            foreach (ValbeFen.WebServiceEsame.Esame o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiDaWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Builds a new entity field by field, and ListaPesate is mapped into new Pesata objects.
        /// The two enums convert by numeric value: the proxy value is cast to Int32, and
        /// Enum.ToObject returns the entity member with that number. For example, Stato 2 becomes
        /// the EsameStatoEnum member whose value is 2. Enum.ToObject does not check that such a
        /// member exists. A null exam gives null.
        /// </summary>
        public static ValbeFen.Entita.Esame ConvertiDaWebService(ValbeFen.WebServiceEsame.Esame obj)
        {
            if (obj == null) return null;
            return new ValbeFen.Entita.Esame()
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
                ListaPesate = ConvertiPesataDaWebService(obj.ListaPesate),
                MonoPodalico = (ValbeFen.Entita.MonoPodalicoEnum)Enum.ToObject(typeof(ValbeFen.Entita.MonoPodalicoEnum), (Int32)obj.MonoPodalico),
                Note = obj.Note,
                Stato = (ValbeFen.Entita.EsameStatoEnum)Enum.ToObject(typeof(ValbeFen.Entita.EsameStatoEnum), (Int32)obj.Stato),
                VersioneSoftware = obj.VersioneSoftware,
            };
        }

        /// <summary>
        /// Order-keeping mapping of weighings; a null list gives null, so an exam without weighings
        /// keeps a null ListaPesate.
        /// </summary>
        public static List<ValbeFen.Entita.Pesata> ConvertiPesataDaWebService(List<ValbeFen.WebServiceEsame.Pesata> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.Entita.Pesata> ContenitoreRitorno = new List<Entita.Pesata>();
            foreach (ValbeFen.WebServiceEsame.Pesata o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiPesataDaWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Copies the seven weighing values, D1 to D3, S1 to S3 and NPesata, into a new entity.
        /// </summary>
        public static ValbeFen.Entita.Pesata ConvertiPesataDaWebService(ValbeFen.WebServiceEsame.Pesata obj)
        {
            if (obj == null) return null;
            return new ValbeFen.Entita.Pesata()
            {
                D1 = obj.D1,
                D2 = obj.D2,
                D3 = obj.D3,
                NPesata = obj.NPesata,
                S1 = obj.S1,
                S2 = obj.S2,
                S3 = obj.S3,
            };
        }

        /// <summary>
        /// Same order-keeping mapping of weighings in the direction of the service type.
        /// </summary>
        public static List<ValbeFen.WebServiceEsame.Pesata> ConvertiPesataInWebService(List<ValbeFen.Entita.Pesata> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.WebServiceEsame.Pesata> ContenitoreRitorno = new List<ValbeFen.WebServiceEsame.Pesata>();
            foreach (ValbeFen.Entita.Pesata o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiPesataInWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Mirror of the read-side weighing copy.
        /// </summary>
        public static ValbeFen.WebServiceEsame.Pesata ConvertiPesataInWebService(ValbeFen.Entita.Pesata obj)
        {
            if (obj == null) return null;
            return new ValbeFen.WebServiceEsame.Pesata()
            {
                D1 = obj.D1,
                D2 = obj.D2,
                D3 = obj.D3,
                NPesata = obj.NPesata,
                S1 = obj.S1,
                S2 = obj.S2,
                S3 = obj.S3,
            };
        }

        /// <summary>
        /// Per-item mapping toward the service type, keeping count and order.
        /// </summary>
        public static List<ValbeFen.WebServiceEsame.Esame> ConvertiInWebService(List<ValbeFen.Entita.Esame> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.WebServiceEsame.Esame> ContenitoreRitorno = new List<ValbeFen.WebServiceEsame.Esame>();
            foreach (ValbeFen.Entita.Esame o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiInWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Reverse of the read-side mapping, used by CreaNuovoEsame, UpdateNote, Update, Insert and
        /// Delete. Enums travel by numeric value in the same way, and weighings go through
        /// ConvertiPesataInWebService.
        /// </summary>
        public static ValbeFen.WebServiceEsame.Esame ConvertiInWebService(ValbeFen.Entita.Esame obj)
        {
            if (obj == null) return null;
            return new ValbeFen.WebServiceEsame.Esame()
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
                MonoPodalico = (ValbeFen.WebServiceEsame.MonoPodalicoEnum)Enum.ToObject(typeof(ValbeFen.WebServiceEsame.MonoPodalicoEnum), (Int32)obj.MonoPodalico),
                Note = obj.Note,
                Stato = (ValbeFen.WebServiceEsame.EsameStatoEnum)Enum.ToObject(typeof(ValbeFen.WebServiceEsame.EsameStatoEnum), (Int32)obj.Stato),
                VersioneSoftware = obj.VersioneSoftware,
            };
        }
    }
}
