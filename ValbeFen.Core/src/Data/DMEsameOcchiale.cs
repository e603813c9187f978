/*
 * Wraps a DMEsameOcchialeLocal and forwards every exam read, count, creation, write and delete to
 * it. Arguments are passed unchanged and results are returned as they are. Each wrapper owns the
 * local instance built in its constructor. The static DM property builds a fresh wrapper, and so a
 * fresh local instance, on every access using Istanze.IsExternDB, so two reads of DM share
 * nothing.
 */
using System;
using System.Collections.Generic;

namespace ValbeFen.Data
{
    public class DMEsameOcchiale
    {
        /// <summary>
        /// Per object: each DMEsameOcchiale keeps the local instance built by its own constructor.
        /// </summary>
        readonly DMEsameOcchialeLocal DML;

        /// <summary>
        /// Expression-bodied, so reading DM twice gives two separate objects; a caller that needs
        /// one instance across several calls should keep the returned reference.
        /// </summary>
        public static DMEsameOcchiale DM => new DMEsameOcchiale(Istanze.IsExternDB);

        /// <summary>
        /// Builds the local instance without an IsExternDB argument; the other constructor forwards
        /// the flag.
        /// </summary>
        public DMEsameOcchiale()
        {
            DML = new DMEsameOcchialeLocal();
        }
        public DMEsameOcchiale(bool IsExternDB)
        {
            DML = new DMEsameOcchialeLocal(IsExternDB);
        }

        public Entita.EsameOcchiale Leggi1(int IDPAZIENTE, int IDESAME)
        {
            return DML.Leggi1(IDPAZIENTE, IDESAME);
        }
        public Entita.EsameOcchiale LeggiPrimoEsame(int IDPAZIENTE)
        {
            return DML.LeggiPrimoEsame(IDPAZIENTE);
        }
        public Entita.EsameOcchiale LeggiUltimoEsamePaziente(int IDPAZIENTE)
        {
            return DML.LeggiUltimoEsamePaziente(IDPAZIENTE);
        }
        public List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA)
        {
            return DML.LeggiPazientiEsami(dtDa, dtA);
        }
        /// <summary>
        /// This overload takes one date and returns one exam; the next overload takes a range from
        /// dtDa to dtA and returns a list.
        /// </summary>
        public Entita.EsameOcchiale LeggiPazienteEsameData(DateTime data, int IDPAZIENTE)
        {
            return DML.LeggiPazienteEsameData(data, IDPAZIENTE);
        }
        public List<Entita.EsameOcchiale> LeggiPazienteEsameData(DateTime dtDa, DateTime dtA, int IDPAZIENTE)
        {
            return DML.LeggiPazienteEsameData(dtDa, dtA, IDPAZIENTE);
        }

        public List<Entita.EsameOcchiale> LeggiTutto()
        {
            return DML.LeggiTutto();
        }
        public List<Entita.EsameOcchiale> LeggiTutto(int IDPAZIENTE)
        {
            return DML.LeggiTutto(IDPAZIENTE);
        }
        /// <summary>
        /// limit and offset are passed through untouched, with no range check at this level.
        /// </summary>
        public List<Entita.EsameOcchiale> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset)
        {
            return DML.LeggiUltimiEsami(IDPAZIENTE, limit, offset);
        }

        public int LeggiTuttoCount()
        {
            return DML.LeggiTuttoCount();
        }
        public int LeggiTuttoCount(int IDPAZIENTE)
        {
            return DML.LeggiTuttoCount(IDPAZIENTE);
        }
        public List<Entita.EsameOcchiale> LeggiEsamiUtente(int IDUTENTE)
        {
            return DML.LeggiEsamiUtente(IDUTENTE);
        }
        public int LeggiEsamiUtenteCount(int IDUTENTE)
        {
            return DML.LeggiEsamiUtenteCount(IDUTENTE);
        }
        /// <summary>
        /// Returns whatever the local instance builds; this wrapper adds no logic of its own to
        /// either creation method.
        /// </summary>
        public Entita.EsameOcchiale CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default)
        {
            return DML.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default);
        }
        public Entita.EsameOcchiale CreaNuovoEsame(Entita.EsameOcchiale es)
        {
            return DML.CreaNuovoEsame(es);
        }

        /// <summary>
        /// The write methods hand the entity straight to the local instance and return its bool
        /// result unchanged.
        /// </summary>
        public bool Update(Entita.EsameOcchiale o)
        {
            return DML.Update(o);
        }
        public bool Insert(Entita.EsameOcchiale o)
        {
            return DML.Insert(o);
        }
        public bool Delete(Entita.EsameOcchiale o)
        {
            return DML.Delete(o);
        }
        public bool DeleteEsamiPaziente(int IDPAZIENTE)
        {
            return DML.DeleteEsamiPaziente(IDPAZIENTE);
        }

        /// <summary>
        /// Forwarded as is, like every other member here.
        /// </summary>
        public bool ExecuteVACUUM()
        {
            return DML.ExecuteVACUUM();
        }
    }
}
