/*
 * Persists anamnesis sections in the "AnamnesiSezioni" store, using the same pattern as the other
 * DM classes here. Typed DbParameter arrays go to the base Execute methods, and Parse rebuilds
 * each row into an Entita.AnamnesiSezione. There is only a parameterless constructor, and it puts
 * the newest instance into the static DM field.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ValbeFen.Data
{
    public class DMAnamnesiSezioneLocal : DM<Entita.AnamnesiSezione>
    {
        public static DMAnamnesiSezioneLocal DM;
        public DMAnamnesiSezioneLocal() : base("AnamnesiSezioni")
        {
            DM = this;
        }

        /// <summary>
        /// Returns the one section keyed by IDSEZIONE, via ExecuteSelect1.
        /// </summary>
        public Entita.AnamnesiSezione Leggi1(int IDSEZIONE)
        {
            DbParameter p1 = newParameter("IDSEZIONE", DbType.Int32);
            p1.Value = IDSEZIONE;

            return ExecuteSelect1(new DbParameter[]
            {
                p1
            });
        }
        /// <summary>
        /// Passes an empty parameter array, so the select gets no value to filter on; this is the
        /// only read here without a key.
        /// </summary>
        public List<Entita.AnamnesiSezione> LeggiTutto()
        {
            return ExecuteSelect(new DbParameter[]{});
        }
        /// <summary>
        /// IDSEZIONE goes first, followed by the remaining columns in the order Parse reads them (1
        /// to 4).
        /// </summary>
        public override bool Update(Entita.AnamnesiSezione o)
        {
            DbParameter p1 = newParameter("IDSEZIONE", DbType.Int32);
            p1.Value = o.IDSEZIONE;

            DbParameter p2 = newParameter("CodiceSezione", DbType.String);
            p2.Value = o.CodiceSezione;

            DbParameter p3 = newParameter("CodiceCampoRichiesto", DbType.String);
            p3.Value = o.CodiceCampoRichiesto;

            DbParameter p4 = newParameter("EntitaUtente", DbType.Boolean);
            p4.Value = o.EntitaUtente;

            // The unchecked int cast stores values above 2147483647 as negatives, and the (uint)
            // cast in Parse recovers them.
            DbParameter p0 = newParameter("BitArray", DbType.Int32);
            p0.Value = (int)o.BitArr;

            return ExecuteUpdate(1, new DbParameter[]
            {
                p1,
                p2,
                p3,
                p4,
                p0
            });
        }
        /// <summary>
        /// IDSEZIONE is left out, so this call does not supply the section's key.
        /// </summary>
        public override bool Insert(Entita.AnamnesiSezione o)
        {
            DbParameter p2 = newParameter("CodiceSezione", DbType.String);
            p2.Value = o.CodiceSezione;

            DbParameter p3 = newParameter("CodiceCampoRichiesto", DbType.String);
            p3.Value = o.CodiceCampoRichiesto;

            DbParameter p4 = newParameter("EntitaUtente", DbType.Boolean);
            p4.Value = o.EntitaUtente;

            DbParameter p0 = newParameter("BitArray", DbType.Int32);
            p0.Value = (int)o.BitArr;

            return ExecuteInsert(new DbParameter[]
            {  
                p2,
                p3,
                p4,
                p0
            });
        }
        public override bool Delete(Entita.AnamnesiSezione o)
        {
            DbParameter p1 = newParameter("IDSEZIONE", DbType.Int32);
            p1.Value = o.IDSEZIONE;

            return ExecuteDelete(new DbParameter[]
            {
                p1
            });
        }
        /// <summary>
        /// Positional reads: 0 is the ID, 1 and 2 are the codes, 3 is the EntitaUtente flag and 4
        /// is the bit field.
        /// </summary>
        public override Entita.AnamnesiSezione Parse(DbDataReader dr)
        {
            return new Entita.AnamnesiSezione()
            {
                IDSEZIONE = GetInt32(dr, 0),
                CodiceSezione = GetString(dr, 1),
                CodiceCampoRichiesto = GetString(dr, 2),
                EntitaUtente = GetBoolean(dr, 3),
                BitArr = (uint)GetInt32(dr, 4),
            };
        }
    }
}
