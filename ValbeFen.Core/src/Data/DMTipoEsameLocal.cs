/*
 * Maps TipoEsame entities to the TipoEsami table through inherited select, insert, update and
 * delete helpers, building named DbParameters for each call. Reads filtered by TipoHardware sit
 * beside whole-table variants whose names end in Database, and every list read here is ordered by
 * Ordine. Parse turns a reader row into an entity by column position. Insert and Update send the
 * same eleven named values, so column layout and parameter names have to stay in step with the
 * table.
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
    public class DMTipoEsameLocal : DM<TipoEsame>
    {

        
        /// <summary>
        /// Holds the most recently constructed instance. It is null until the constructor has run
        /// once.
        /// </summary>
        public static DMTipoEsameLocal DM;

        public DMTipoEsameLocal()
            : base("TipoEsami") 
        {

            // Each construction replaces the static reference, so code using DM always sees the
            // latest instance.
            DM = this;

        }


        /// <summary>
        /// Looks up one entry by CODESAME through the single-row select helper.
        /// </summary>
        public TipoEsame Leggi1(string CODESAME)
        {
            DbParameter par1 = newParameter("CODESAME", DbType.String);
            par1.Value = CODESAME;
            return this.ExecuteSelect1(par1);
        }

        public TipoEsame LeggiUltimaEntita(int TipoHardware)
        {
            DbParameter par1 = newParameter("TipoHardware", DbType.Int32);
            par1.Value = TipoHardware;
            // Selects entries of this hardware type ordered by Ordine descending, passing 0 and 1
            // as range arguments, then ExecuteSelect1 picks a single entity out of that list.
            return this.ExecuteSelect1(ExecuteSelect("Ordine DESC", 0, 1, par1));
        }
        public List<TipoEsame> LeggiTutto(int TipoHardware)
        {
            DbParameter par1 = newParameter("TipoHardware", DbType.Int32);
            par1.Value = TipoHardware;
            return this.ExecuteSelect("Ordine", par1);
        }

        public int LeggiTuttoCount(int TipoHardware)
        {
            DbParameter par1 = newParameter("TipoHardware", DbType.Int32);
            par1.Value = TipoHardware;
            return this.ExecuteSelectCount(par1);
        }
        
        /// <summary>
        /// Same as LeggiUltimaEntita but without the TipoHardware filter, so it spans every
        /// hardware type.
        /// </summary>
        public TipoEsame LeggiUltimaEntitaDatabase()
        {
            return this.ExecuteSelect1(ExecuteSelect("Ordine DESC", 0, 1));
        }
        public List<TipoEsame> LeggiTuttoDatabase()
        {
            return this.ExecuteSelect("Ordine");
        }
        
        public int LeggiTuttoCountDatabase()
        {

            return this.ExecuteSelectCount();

        }


        /// <summary>
        /// Builds the lookup from the hardware-filtered list. Entries that are null or have an
        /// empty code are skipped, and a repeated CODESAME makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, TipoEsame> CaricaTipoEsami(int TipoHardware)
        {
            List<TipoEsame> lista = this.LeggiTutto(TipoHardware);
            Dictionary<string, TipoEsame> retval = new Dictionary<string, TipoEsame>();
            foreach (TipoEsame item in lista)
            {

                if ((item != null) && (item.CODESAME.Length > 0))
                {
                    retval.Add(item.CODESAME, item);
                }
            }
            return retval;
        }

        public override bool Update(TipoEsame o)
        {
            DbParameter par1 = newParameter("CODESAME", DbType.String);
            par1.Value = o.CODESAME;
            DbParameter par2 = newParameter("CodTitolo", DbType.String);
            par2.Value = o.CodTitolo;
            DbParameter par3 = newParameter("RichiestaDescrizione", DbType.Boolean);
            par3.Value = o.RichiestaDescrizione;
            DbParameter par4 = newParameter("TitoloDescrizione", DbType.String);
            par4.Value = o.TitoloDescrizione;
            DbParameter par5 = newParameter("DurataPredefinita_ms", DbType.Int32);
            par5.Value = o.DurataPredefinita_ms;
            DbParameter par6 = newParameter("EntitaUtente", DbType.Boolean);
            par6.Value = o.EntitaUtente;
            DbParameter par7 = newParameter("Hz", DbType.Double);
            par7.Value = o.Hz;
            // BitArr is a uint cast to int for the Int32 column. In the default unchecked context,
            // 2147483648 becomes -2147483648, and Parse casts it back to the same uint.
            DbParameter par8 = newParameter("BitArray", DbType.Int32);
            par8.Value = (int)o.BitArr;
            DbParameter par9 = newParameter("Ordine", DbType.Int32);
            par9.Value = o.Ordine;
            DbParameter par10 = newParameter("Visibile", DbType.Int32);
            par10.Value = o.Visibile;
            DbParameter par11 = newParameter("TipoHardware", DbType.Int32);
            par11.Value = o.TipoHardware;
            return this.ExecuteUpdate(1, par1, par2, par3, par4, par5, par6, par7, par8, par9, par10,par11);
        }

        public override bool Insert(TipoEsame o)
        {
            DbParameter par1 = newParameter("CODESAME", DbType.String);
            par1.Value = o.CODESAME;
            DbParameter par2 = newParameter("CodTitolo", DbType.String);
            par2.Value = o.CodTitolo;
            DbParameter par3 = newParameter("RichiestaDescrizione", DbType.Boolean);
            par3.Value = o.RichiestaDescrizione;
            DbParameter par4 = newParameter("TitoloDescrizione", DbType.String);
            par4.Value = o.TitoloDescrizione;
            DbParameter par5 = newParameter("DurataPredefinita_ms", DbType.Int32);
            par5.Value = o.DurataPredefinita_ms;
            DbParameter par6 = newParameter("EntitaUtente", DbType.Boolean);
            par6.Value = o.EntitaUtente;
            DbParameter par7 = newParameter("Hz", DbType.Double);
            par7.Value = o.Hz;
            DbParameter par8 = newParameter("BitArray", DbType.Int32);
            par8.Value = (int)o.BitArr;
            DbParameter par9 = newParameter("Ordine", DbType.Int32);
            par9.Value = o.Ordine;
            DbParameter par10 = newParameter("Visibile", DbType.Int32);
            par10.Value = o.Visibile;
            DbParameter par11 = newParameter("TipoHardware", DbType.Int32);
            par11.Value = o.TipoHardware;
            // Sends the same eleven parameters as Update, CODESAME included, so the caller must
            // supply the code.
            return this.ExecuteInsert(par1, par2, par3, par4, par5, par6, par7, par8, par9, par10,par11);
        }

        public override bool Delete(TipoEsame o)
        {
            // Only the code is passed to the delete helper; the entity's other properties play no
            // part.
            DbParameter par1 = newParameter("CODESAME", DbType.String);
            par1.Value = o.CODESAME;
            return this.ExecuteDelete(par1);
        }

        /// <summary>
        /// Reads columns 0 to 10 by position, so the select's column order must match these
        /// ordinals. BitArr is read as Int32 and cast back to uint.
        /// </summary>
        public override TipoEsame Parse(DbDataReader dr)
        {
            return new TipoEsame()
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
                Visibile = this.GetBoolean(dr, 9),
                TipoHardware = this.GetInt32(dr, 10)
            };
        }

    }
}
