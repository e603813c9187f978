/*
 * Maps TipoEsameProcedura rows to the TipoEsamiProcedure table through inherited helpers. Each row
 * links an IDPROCEDURA to an exam code with an Ordine and flags. Entries can be read or deleted
 * one at a time by IDESAMEPROCEDURA, or as a group by IDPROCEDURA. Parse builds each entity from
 * six columns read by position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using ValbeFen.Entita;

namespace ValbeFen.Data
{
    public class DMTipoEsameProceduraLocal : DM<TipoEsameProcedura>
    {

        
        /// <summary>
        /// Static reference that points to the latest instance, overwritten by each constructor.
        /// </summary>
        public static DMTipoEsameProceduraLocal DM;

        public DMTipoEsameProceduraLocal()
            : base("TipoEsamiProcedure") 
        {

            DM = this;

        }


        public TipoEsameProcedura Leggi1(int IDESAMEPROCEDURA)
        {
            DbParameter par1 = newParameter("IDESAMEPROCEDURA", DbType.Int32);
            par1.Value = IDESAMEPROCEDURA;
            return this.ExecuteSelect1(par1);
        }

        /// <summary>
        /// Returns the entries of one procedure, ordered by Ordine.
        /// </summary>
        public List<TipoEsameProcedura> LeggiProcedura(int IDPROCEDURA)
        {
            DbParameter par1 = newParameter("IDPROCEDURA", DbType.Int32);
            par1.Value = IDPROCEDURA;
            return this.ExecuteSelect("Ordine", par1);
        }

        public int LeggiProceduraCount(int IDPROCEDURA)
        {
            DbParameter par1 = newParameter("IDPROCEDURA", DbType.Int32);
            par1.Value = IDPROCEDURA;
            return this.ExecuteSelectCount(par1);
        }
        
        /// <summary>
        /// No ordering argument is passed here, unlike LeggiProcedura.
        /// </summary>
        public List<TipoEsameProcedura> LeggiTutto()
        {
            return this.ExecuteSelect();
        }

        public int LeggiTuttoCount()
        {
            return this.ExecuteSelectCount();
        }
        
        public TipoEsameProcedura LeggiUltimaEntita()
        {
            // Orders by IDESAMEPROCEDURA descending rather than by Ordine, with 0 and 1 as range
            // arguments, and takes one entity from that list.
            return this.ExecuteSelect1(ExecuteSelect("IDESAMEPROCEDURA DESC", 0, 1));
        }

        public override bool Update(TipoEsameProcedura o)
        {
            DbParameter par1 = newParameter("IDESAMEPROCEDURA", DbType.Int32);
            par1.Value = o.IDESAMEPROCEDURA;
            DbParameter par2 = newParameter("IDPROCEDURA", DbType.Int32);
            par2.Value = o.IDPROCEDURA;
            DbParameter par3 = newParameter("CODESAME", DbType.String);
            par3.Value = o.CODESAME;
            DbParameter par4 = newParameter("Ordine", DbType.Int32);
            par4.Value = o.Ordine;
            DbParameter par5 = newParameter("EntitaUtente", DbType.Boolean);
            par5.Value = o.EntitaUtente;
            DbParameter par6 = newParameter("BitArray", DbType.Int32);
            par6.Value = (int)o.BitArr;
            // BitArr is cast from uint to int for the Int32 column, and Parse reverses the cast.
            return this.ExecuteUpdate(1, par1, par2, par3, par4,par5,par6);
        }

        /// <summary>
        /// IDESAMEPROCEDURA is left out of the insert parameters, unlike Update, so the entity's
        /// own id value is not sent.
        /// </summary>
        public override bool Insert(TipoEsameProcedura o)
        {
            DbParameter par2 = newParameter("IDPROCEDURA", DbType.Int32);
            par2.Value = o.IDPROCEDURA;
            DbParameter par3 = newParameter("CODESAME", DbType.String);
            par3.Value = o.CODESAME;
            DbParameter par4 = newParameter("Ordine", DbType.Int32);
            par4.Value = o.Ordine;
            DbParameter par5 = newParameter("EntitaUtente", DbType.Boolean);
            par5.Value = o.EntitaUtente;
            DbParameter par6 = newParameter("BitArray", DbType.Int32);
            par6.Value = (int)o.BitArr;
            return this.ExecuteInsert(par2, par3, par4, par5, par6);
        }

        public override bool Delete(TipoEsameProcedura o)
        {
            DbParameter par1 = newParameter("IDESAMEPROCEDURA", DbType.Int32);
            par1.Value = o.IDESAMEPROCEDURA;
            return this.ExecuteDelete(par1);
        }

        /// <summary>
        /// Filters the delete on IDPROCEDURA instead of on the row id.
        /// </summary>
        public bool DeleteProcedura(int IDPROCEDURA)
        {
            DbParameter par1 = newParameter("IDPROCEDURA", DbType.String);
            par1.Value = IDPROCEDURA;
            return this.ExecuteDelete(par1);
        }

        /// <summary>
        /// Six columns are read by position, so the select's column order must match. BitArr comes
        /// back as a signed Int32 and is cast to uint.
        /// </summary>
        public override TipoEsameProcedura Parse(DbDataReader dr)
        {
            return new TipoEsameProcedura()
            {
                IDESAMEPROCEDURA = this.GetInt32(dr, 0),
                IDPROCEDURA = this.GetInt32(dr, 1),
                CODESAME = this.GetString(dr, 2),
                Ordine = this.GetInt32(dr, 3),
                EntitaUtente = this.GetBoolean(dr, 4),
                BitArr = (uint)this.GetInt32(dr, 5),
            };
        }

    }
}
