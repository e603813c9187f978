/*
 * Stores and reads Procedura rows in the table named "Procedure" through the generic DM<Procedura>
 * base, which the methods here feed with named DbParameters. Reads either filter on TipoHardware
 * or, in the ...Database forms, cover the whole table. The "latest" reads order by IDPROCEDURA
 * descending and take one row. Writes turn each field into a typed parameter, and Parse rebuilds a
 * Procedura from a reader by column position.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using ValbeFen.Entita;

namespace ValbeFen.Data
{
    public class DMProceduraLocal : DM<Procedura>
    {
        /// <summary>
        /// Set by each constructor call, so it refers to the most recently created instance; it is
        /// null until one is created.
        /// </summary>
        public static DMProceduraLocal DM;

        public DMProceduraLocal() : base("Procedure")
        {
            DM = this;
        }

        public Procedura Leggi1(int IDPROCEDURA)
        {
            DbParameter p = newParameter("IDPROCEDURA", DbType.Int32);
            p.Value = IDPROCEDURA;

            return ExecuteSelect1(p);
        }

        public Procedura LeggiUltimaEntita(int TipoHardware)
        {
            DbParameter p = newParameter("TipoHardware", DbType.Int32);
            p.Value = TipoHardware;
            // The 0, 1 arguments ask the paged select for one row from the start of the
            // IDPROCEDURA DESC order, so this yields the procedure with the highest ID for the
            // given hardware type.
            return ExecuteSelect1(ExecuteSelect("IDPROCEDURA DESC", 0, 1, p));
        }

        public List<Procedura> LeggiTutto(int TipoHardware)
        {
            DbParameter p = newParameter("TipoHardware", DbType.Int32);
            p.Value = TipoHardware;
            return ExecuteSelect(p);
        }

        public int LeggiTuttoCount(int TipoHardware)
        {
            DbParameter p = newParameter("TipoHardware", DbType.Int32);
            p.Value = TipoHardware;
            return ExecuteSelectCount(p);
        }

        public Procedura LeggiUltimaEntitaDatabase()
        {
            // Same single-row pick as above, across every hardware type.
            return ExecuteSelect1(ExecuteSelect("IDPROCEDURA DESC", 0, 1));
        }

        public List<Procedura> LeggiTuttoDatabase()
        {
            return ExecuteSelect();
        }

        public int LeggiTuttoDatabaseCount()
        {
            return ExecuteSelectCount();
        }

        #region Update, Insert, Delete

        /// <summary>
        /// Sends IDPROCEDURA with every other field, so the row to change is identified by
        /// o.IDPROCEDURA.
        /// </summary>
        public override bool Update(Procedura o)
        {
            DbParameter pIDPROCEDURA = newParameter("IDPROCEDURA", DbType.Int32);
            pIDPROCEDURA.Value = o.IDPROCEDURA;

            DbParameter pNome = newParameter("Nome", DbType.String);
            pNome.Value = o.Nome;

            DbParameter pDescrizione = newParameter("Descrizione", DbType.String);
            pDescrizione.Value = o.Descrizione;

            DbParameter pEntitaUtente = newParameter("EntitaUtente", DbType.Boolean);
            pEntitaUtente.Value = o.EntitaUtente;

            DbParameter pBitArray = newParameter("BitArray", DbType.Int32);
            // BitArr is a uint stored in an Int32 column, and the unchecked cast keeps the bits:
            // 4294967295 is written as -1, and Parse's cast back to uint restores 4294967295.
            pBitArray.Value = (int)o.BitArr;

            DbParameter pTipoHardware = newParameter("TipoHardware", DbType.Int32);
            pTipoHardware.Value = o.TipoHardware;

            return ExecuteUpdate(1, pIDPROCEDURA, pNome, pDescrizione, pEntitaUtente, pBitArray, pTipoHardware);
        }

        /// <summary>
        /// No IDPROCEDURA parameter is sent, so any ID already set on o is not written by this
        /// insert.
        /// </summary>
        public override bool Insert(Procedura o)
        {
            DbParameter pNome = newParameter("Nome", DbType.String);
            pNome.Value = o.Nome;

            DbParameter pDescrizione = newParameter("Descrizione", DbType.String);
            pDescrizione.Value = o.Descrizione;

            DbParameter pEntitaUtente = newParameter("EntitaUtente", DbType.Boolean);
            pEntitaUtente.Value = o.EntitaUtente;

            DbParameter pBitArray = newParameter("BitArray", DbType.Int32);
            pBitArray.Value = (int)o.BitArr;

            DbParameter pTipoHardware = newParameter("TipoHardware", DbType.Int32);
            pTipoHardware.Value = o.TipoHardware;

            return ExecuteInsert(pNome, pDescrizione, pEntitaUtente, pBitArray, pTipoHardware);
        }

        public override bool Delete(Procedura o)
        {
            DbParameter pIDPROCEDURA = newParameter("IDPROCEDURA", DbType.Int32);
            pIDPROCEDURA.Value = o.IDPROCEDURA;

            return ExecuteDelete(pIDPROCEDURA);
        }

        public bool DeleteProcedura(int IDPROCEDURA)
        {
            DbParameter pIDPROCEDURA = newParameter("IDPROCEDURA", DbType.String);
            pIDPROCEDURA.Value = IDPROCEDURA;

            return ExecuteDelete(pIDPROCEDURA);
        }
        #endregion Update, Insert, Delete

        #region Parse, First, Single, Probe, Count, All, Paged

        /// <summary>
        /// Reads columns by ordinal 0 to 5, so the select must return IDPROCEDURA, Nome,
        /// Descrizione, EntitaUtente, BitArray and TipoHardware in that order.
        /// </summary>
        public override Procedura Parse(DbDataReader dr)
        {
            return new Procedura()
            {
                IDPROCEDURA = this.GetInt32(dr, 0),
                Nome = this.GetString(dr, 1),
                Descrizione = this.GetString(dr, 2),
                EntitaUtente = this.GetBoolean(dr, 3),
                BitArr = (uint)this.GetInt32(dr, 4),
                TipoHardware = this.GetInt32(dr, 5)
            };
        }


        #endregion Parse, First, Single, Probe, Count, All, Paged        
    }
}
