/*
 * Reads and writes anamnesis typology records, routing each call either to a WCF service client or
 * to DMAnamnesiTipologiaLocal according to Istanze.isLizardWorkgroup and Istanze.IsExternDB. Proxy
 * objects are mapped to entities on the way in and back again on the way out. On top of
 * LeggiTutto, the code builds two lookups. CaricaTipologieAnamnesi groups typologies by section ID
 * and adds empty lists for sections without any, and CaricaTipologieAnamnesiCod flattens that
 * result into a map keyed by CODANAMNESI, so the second is fed the first one's output. DML is
 * static and replaced on each construction, while WebService belongs to the instance.
 */
using ValbeFen.WebServiceAnamnesiTipologia;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace ValbeFen.Data
{
    public class DMAnamnesiTipologia
    {
        /// <summary>
        /// Per-instance, unlike the static DML; it is set only when the constructor runs in service
        /// mode and is otherwise left null.
        /// </summary>
        public ServiceAnamnesiTipologiaClient WebService;
        //Data layer Mode Locale
        private static DMAnamnesiTipologiaLocal DML;

        /// <summary>
        /// Each read constructs a new instance, which also replaces the static DML shared by all
        /// instances.
        /// </summary>
        public static DMAnamnesiTipologia DM { get { return new DMAnamnesiTipologia(); } }
        public DMAnamnesiTipologia()
        {
            //Data Mode Local
            DML = new DMAnamnesiTipologiaLocal();
            // Every method repeats this test, so WebService exists exactly when a method takes the
            // service branch, provided the flags have not changed since construction.
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding b = new BasicHttpBinding();
                EndpointAddress a = new EndpointAddress(Istanze.Url_Workstation + "ServiceAnamnesiTipologia/basic");
                WebService = new ServiceAnamnesiTipologiaClient(b, a);
                Uty.ImpostaParametriWebService(b, WebService.Endpoint);
            }
        }
        /// <summary>
        /// Typologies are read by their string code rather than a numeric ID; a null service reply
        /// is mapped to null.
        /// </summary>
        public ValbeFen.Entita.AnamnesiTipologia Leggi1(String CODANAMNESI)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.Leggi1(CODANAMNESI));
            }
            else
            {
                return DML.Leggi1(CODANAMNESI);
            }
        }
        public List<ValbeFen.Entita.AnamnesiTipologia> LeggiTutto()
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
        /// <summary>
        /// Groups every typology by IDSEZIONE, keeping LeggiTutto's order inside each list, then
        /// gives each section in TutteSezioni that has no typologies an empty list. Example:
        /// typologies A(1), B(1) and C(3) with sections 1, 2 and 3 give {1: [A, B], 3: [C], 2: []}.
        /// A typology whose section is absent from TutteSezioni still keeps its key. Both lists are
        /// enumerated directly, so neither may be null.
        /// </summary>
        public Dictionary<Int32, List<ValbeFen.Entita.AnamnesiTipologia>> CaricaTipologieAnamnesi(List<ValbeFen.Entita.AnamnesiSezione> TutteSezioni)
        {
            List<ValbeFen.Entita.AnamnesiTipologia> tipologieAnamnesiFromDB = LeggiTutto();
            Dictionary<Int32, List<ValbeFen.Entita.AnamnesiTipologia>> TipologieAnamnesi = new Dictionary<Int32, List<ValbeFen.Entita.AnamnesiTipologia>>();
            // popolo le sezioni dalle righe della tabella ANTIPOLOGIA
            foreach (ValbeFen.Entita.AnamnesiTipologia A in tipologieAnamnesiFromDB)
            {
                List<ValbeFen.Entita.AnamnesiTipologia> lista;
                // The first typology of a section creates and registers its list; later typologies
                // of that section append to the same list object.
                if (!TipologieAnamnesi.ContainsKey(A.IDSEZIONE))
                {
                    lista = new List<ValbeFen.Entita.AnamnesiTipologia>();
                    TipologieAnamnesi.Add(A.IDSEZIONE, lista);
                }
                else
                {
                    lista = TipologieAnamnesi[A.IDSEZIONE];
                }
                lista.Add(A);
            }
            //popolo le rimanenti sezioni non riferite ad elementi in ANTIPOLOGIA
            foreach (ValbeFen.Entita.AnamnesiSezione S in TutteSezioni)
            {
                // Only missing keys are added, so lists filled in the first pass are left
                // untouched.
                if (!TipologieAnamnesi.ContainsKey(S.IDSEZIONE))
                {
                    TipologieAnamnesi.Add(S.IDSEZIONE, new List<ValbeFen.Entita.AnamnesiTipologia>());
                }
            }
            return TipologieAnamnesi;
        }
        /// <summary>
        /// Flattens the grouped map into one keyed by CODANAMNESI. If two typologies share a code,
        /// the one met first while enumerating Dic is kept and later ones are skipped, so no
        /// duplicate-key exception is raised. A null CODANAMNESI makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public Dictionary<String, ValbeFen.Entita.AnamnesiTipologia> CaricaTipologieAnamnesiCod(Dictionary<Int32, List<ValbeFen.Entita.AnamnesiTipologia>> Dic)
        {
            //Lo ritorno per lavorarci in relazione al codice e non all'ID
            Dictionary<String, ValbeFen.Entita.AnamnesiTipologia> DicRitorno = new Dictionary<String, ValbeFen.Entita.AnamnesiTipologia>();
            foreach (KeyValuePair<Int32, List<ValbeFen.Entita.AnamnesiTipologia>> KVP in Dic)
            {
                foreach (ValbeFen.Entita.AnamnesiTipologia L in KVP.Value)
                {
                    if (!DicRitorno.ContainsKey(L.CODANAMNESI))
                    {
                        DicRitorno.Add(L.CODANAMNESI, L);
                    }
                }
            }
            // impongo che il dicitonary abbia come chiave il codice dell'anamnesi
            return DicRitorno;
        }
        /// <summary>
        /// Update, Insert and Delete share this routing; in service mode the entity is mapped to
        /// the proxy type before sending, and the service's Boolean is returned unchanged.
        /// </summary>
        public Boolean Update(ValbeFen.Entita.AnamnesiTipologia o)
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
        public Boolean Insert(ValbeFen.Entita.AnamnesiTipologia o)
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
        public Boolean Delete(ValbeFen.Entita.AnamnesiTipologia o)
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
        /// In service mode no call is made and false is returned; only the local layer removes
        /// typologies by section ID.
        /// </summary>
        public Boolean DeleteAnamnesiSezione(Int32 IDSEZIONE)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return false;
            }
            else
            {
                return DML.DeleteAnamnesiSezione(IDSEZIONE);
            }
        }

        /// <summary>
        /// Order-keeping per-item mapping; a null list gives null, and null items become null
        /// entries.
        /// </summary>
        public static List<ValbeFen.Entita.AnamnesiTipologia> ConvertiDaWebService(List<ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.Entita.AnamnesiTipologia> ContenitoreRitorno = new List<ValbeFen.Entita.AnamnesiTipologia>();
            foreach (ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiDaWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Copies all seven properties into a new entity; a null input gives null.
        /// </summary>
        public static ValbeFen.Entita.AnamnesiTipologia ConvertiDaWebService(ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia obj)
        {
            if (obj == null) return null;
            return new ValbeFen.Entita.AnamnesiTipologia()
            {
                BitArr = obj.BitArr,
                CODANAMNESI = obj.CODANAMNESI,
                CodiceDescrizioneRichiesta = obj.CodiceDescrizioneRichiesta,
                CodiceNome = obj.CodiceNome,
                EntitaUtente = obj.EntitaUtente,
                IDSEZIONE = obj.IDSEZIONE,
                RichiedeDescrizione = obj.RichiedeDescrizione,
            };
        }

        /// <summary>
        /// Same per-item mapping in the direction of the service type.
        /// </summary>
        public static List<ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia> ConvertiInWebService(List<ValbeFen.Entita.AnamnesiTipologia> Lobj)
        {
            if (Lobj == null) return null;
            List<ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia> ContenitoreRitorno = new List<ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia>();
            foreach (ValbeFen.Entita.AnamnesiTipologia o in Lobj)
            {
                ContenitoreRitorno.Add(ConvertiInWebService(o));
            }
            return ContenitoreRitorno;
        }
        /// <summary>
        /// Mirror of the read-side mapping, used by Update, Insert and Delete before calling the
        /// service.
        /// </summary>
        public static ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia ConvertiInWebService(ValbeFen.Entita.AnamnesiTipologia obj)
        {
            if (obj == null) return null;
            return new ValbeFen.WebServiceAnamnesiTipologia.AnamnesiTipologia()
            {
                BitArr = obj.BitArr,
                CODANAMNESI = obj.CODANAMNESI,
                CodiceDescrizioneRichiesta = obj.CodiceDescrizioneRichiesta,
                CodiceNome = obj.CodiceNome,
                EntitaUtente = obj.EntitaUtente,
                IDSEZIONE = obj.IDSEZIONE,
                RichiedeDescrizione = obj.RichiedeDescrizione,
            };
        }
    }
}
