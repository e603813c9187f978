/*
 * Stores and reads TipoEsameBio rows in the "TipoEsamiBio" table through DM<TipoEsameBio>, keyed
 * by the string CODESAME. List reads are sorted by Ordine and come in two forms: filtered by
 * TipoHardware, or whole-table in the ...Database variants. The "latest" reads take the single row
 * with the highest Ordine. CaricaTipoEsami builds a lookup by code on top of the filtered list.
 * Writes pass ten fields as typed parameters, and Parse reads them back by column position in the
 * same order.
 */
using ValbeFen.Entita;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

namespace ValbeFen.Data
{
    public class DMTipoEsameBioLocal : DM<TipoEsameBio>
    {
        /// <summary>
        /// Set by each constructor call, so it holds the most recently created instance and is null
        /// before any is created.
        /// </summary>
        public static DMTipoEsameBioLocal DM;

        public DMTipoEsameBioLocal() : base("TipoEsamiBio")
        {
            DM = this;
        }

        /// <summary>
        /// Looks up one type by its code. CODESAME is also the key used by Update, Delete and the
        /// CaricaTipoEsami dictionary.
        /// </summary>
        public TipoEsameBio Leggi1(string CODESAME)
        {
            DbParameter p = newParameter("CODESAME", DbType.String);
            p.Value = CODESAME;

            return ExecuteSelect1(p);
        }

        public TipoEsameBio LeggiUltimaEntita(int TipoHardware)
        {
            DbParameter p = newParameter("TipoHardware", DbType.Int32);
            p.Value = TipoHardware;
            // Takes one row from the start of the Ordine DESC order, which is the type with the
            // largest Ordine for that hardware. Rows tied on Ordine leave the choice to the
            // database.
            return ExecuteSelect1(ExecuteSelect("Ordine DESC", 0, 1, p));
        }

        public List<TipoEsameBio> LeggiTutto(int TipoHardware)
        {
            DbParameter p = newParameter("TipoHardware", DbType.Int32);
            p.Value = TipoHardware;
            // Sorted ascending by Ordine, which is also the order in which CaricaTipoEsami visits
            // the entries.
            return ExecuteSelect("Ordine", p);
        }

        public int LeggiTuttoCount(int TipoHardware)
        {
            DbParameter p = newParameter("TipoHardware", DbType.Int32);
            p.Value = TipoHardware;
            return ExecuteSelectCount(p);
        }

        public TipoEsameBio LeggiUltimaEntitaDatabase()
        {
            return ExecuteSelect1(ExecuteSelect("Ordine DESC", 0, 1));
        }

        public List<TipoEsameBio> LeggiTuttoDatabase()
        {
            return ExecuteSelect("Ordine");
        }

        /// <summary>
        /// Counts the whole table and ignores TipoHardware.
        /// </summary>
        public int LeggiTuttoCountDatabase()
        {
            return ExecuteSelectCount();
        }

        /// <summary>
        /// Builds a code-to-type map for one hardware type from LeggiTutto. For example, rows with
        /// codes "A" and "B" give two keys, while a null entry or an entry with an empty code is
        /// left out.
        /// </summary>
        public Dictionary<string, TipoEsameBio> CaricaTipoEsami(int TipoHardware)
        {
            List<TipoEsameBio> Tipi = LeggiTutto(TipoHardware);
            Dictionary<string, TipoEsameBio> ret = new Dictionary<string, TipoEsameBio>();

            foreach (TipoEsameBio p in Tipi)
            {
                if (p != null && p.CODESAME.Length > 0)
                {
                    // Dictionary.Add throws ArgumentException when the key already exists, so two
                    // rows with the same CODESAME for this hardware type stop the load.
                    ret.Add(p.CODESAME, p);
                }
            }

            return ret;
        }

        #region Update, Insert, Delete
        /// <summary>
        /// Sends all ten columns, with the CODESAME key first.
        /// </summary>
        public override bool Update(TipoEsameBio o)
        {
            DbParameter pCODESAME = newParameter("CODESAME", DbType.String);
            pCODESAME.Value = o.CODESAME;

            DbParameter pCodTitolo = newParameter("CodTitolo", DbType.String);
            pCodTitolo.Value = o.CodTitolo;

            DbParameter pRichiestaDescrizione = newParameter("RichiestaDescrizione", DbType.Boolean);
            pRichiestaDescrizione.Value = o.RichiestaDescrizione;

            DbParameter pTitoloDescrizione = newParameter("TitoloDescrizione", DbType.String);
            pTitoloDescrizione.Value = o.TitoloDescrizione;

            DbParameter pDurataPredefinita_ms = newParameter("DurataPredefinita_ms", DbType.Int32);
            pDurataPredefinita_ms.Value = o.DurataPredefinita_ms;

            DbParameter pEntitaUtente = newParameter("EntitaUtente", DbType.Boolean);
            pEntitaUtente.Value = o.EntitaUtente;

            DbParameter pHz = newParameter("Hz", DbType.Double);
            pHz.Value = o.Hz;

            DbParameter pBitArray = newParameter("BitArray", DbType.Int32);
            // The uint BitArr goes into an Int32 column through an unchecked cast that keeps the
            // bits, e.g. 2147483648 is written as -2147483648 and Parse turns it back into
            // 2147483648.
            pBitArray.Value = (int)o.BitArr;

            DbParameter pOrdine = newParameter("Ordine", DbType.Int32);
            pOrdine.Value = o.Ordine;

            DbParameter pTipoHardware = newParameter("TipoHardware", DbType.Int32);
            pTipoHardware.Value = o.TipoHardware;

            return ExecuteUpdate(1, pCODESAME, pCodTitolo, pRichiestaDescrizione, pTitoloDescrizione, pDurataPredefinita_ms,
                                    pEntitaUtente, pHz, pBitArray, pOrdine, pTipoHardware);
        }

        /// <summary>
        /// The key comes from the caller here, so CODESAME is sent along with every other field.
        /// </summary>
        public override bool Insert(TipoEsameBio o)
        {
            DbParameter pCODESAME = newParameter("CODESAME", DbType.String);
            pCODESAME.Value = o.CODESAME;

            DbParameter pCodTitolo = newParameter("CodTitolo", DbType.String);
            pCodTitolo.Value = o.CodTitolo;

            DbParameter pRichiestaDescrizione = newParameter("RichiestaDescrizione", DbType.Boolean);
            pRichiestaDescrizione.Value = o.RichiestaDescrizione;

            DbParameter pTitoloDescrizione = newParameter("TitoloDescrizione", DbType.String);
            pTitoloDescrizione.Value = o.TitoloDescrizione;

            DbParameter pDurataPredefinita_ms = newParameter("DurataPredefinita_ms", DbType.Int32);
            pDurataPredefinita_ms.Value = o.DurataPredefinita_ms;

            DbParameter pEntitaUtente = newParameter("EntitaUtente", DbType.Boolean);
            pEntitaUtente.Value = o.EntitaUtente;

            DbParameter pHz = newParameter("Hz", DbType.Double);
            pHz.Value = o.Hz;

            DbParameter pBitArray = newParameter("BitArray", DbType.Int32);
            pBitArray.Value = (int)o.BitArr;

            DbParameter pOrdine = newParameter("Ordine", DbType.Int32);
            pOrdine.Value = o.Ordine;

            DbParameter pTipoHardware = newParameter("TipoHardware", DbType.Int32);
            pTipoHardware.Value = o.TipoHardware;

            return ExecuteInsert(pCODESAME, pCodTitolo, pRichiestaDescrizione, pTitoloDescrizione, pDurataPredefinita_ms,
                                    pEntitaUtente, pHz, pBitArray, pOrdine, pTipoHardware);
        }

        /// <summary>
        /// Deletes by code alone; the other fields of o are not used.
        /// </summary>
        public override bool Delete(TipoEsameBio o)
        {
            DbParameter pCODESAME = newParameter("CODESAME", DbType.String);
            pCODESAME.Value = o.CODESAME;

            return ExecuteDelete(pCODESAME);
        }
        #endregion Update, Insert, Delete

        #region Parse, First, Single, Probe, Count, All, Paged

        /// <summary>
        /// Reads columns by ordinal 0 to 9 in the same order the write parameters use, with Hz read
        /// as a double and BitArray cast back to uint.
        /// </summary>
        public override TipoEsameBio Parse(DbDataReader dr)
        {
            return new TipoEsameBio()
            {
                CODESAME = this.GetString(dr, 0),
                CodTitolo = this.GetString(dr, 1),
                RichiestaDescrizione = this.GetBoolean(dr, 2),
                TitoloDescrizione = this.GetString(dr, 3),
                DurataPredefinita_ms = this.GetInt32(dr, 4),
                EntitaUtente = this.GetBoolean(dr, 5),
                Hz = this.GetDouble(dr, 6),
                BitArr = (uint)this.GetInt32(dr, 7),
                Ordine = this.GetInt32(dr, 8),
                TipoHardware = this.GetInt32(dr, 9)
            };
        }

        #endregion Parse, First, Single, Probe, Count, All, Paged        
    }
}
