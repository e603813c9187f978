/*
 * Maps Utente users to the Utenti table through inherited helpers. It offers lookups by id and by
 * username, a whole-table read ordered by Username, and a narrow update that writes only the
 * last-access time. UltimoAccesso travels as DateTime ticks in an Int64 column, and BitArr as a
 * signed Int32. Parse rebuilds both from positional columns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using ValbeFen.Entita;

namespace ValbeFen.Data
{
    public class DMUtenteLocal : DM<ValbeFen.Entita.Utente>
    {
        
        
        /// <summary>
        /// Points to the latest constructed instance and is replaced by each constructor.
        /// </summary>
        public static DMUtenteLocal DM;

        public DMUtenteLocal()
            : base("Utenti") 
        {

            DM = this;

        }

        
        public ValbeFen.Entita.Utente Leggi1(int IDUTENTE)
        {
            DbParameter par1 = newParameter("IDUTENTE", DbType.Int32);
            par1.Value = IDUTENTE;
            return this.ExecuteSelect1(par1);
        }

        public ValbeFen.Entita.Utente LeggiUltimoUtente()
        {
            // Uses descending IDUTENTE order with 0 and 1 as range arguments, then takes one user
            // from the list.
            return this.ExecuteSelect1(ExecuteSelect("IDUTENTE DESC", 0, 1));
        }

        /// <summary>
        /// Builds the filtered list first and then picks one user from it. The username is passed
        /// as given, with no trimming or case change here.
        /// </summary>
        public Entita.Utente LeggiCercaUsername(string username)
        {
            DbParameter par1 = newParameter("Username", DbType.String);
            par1.Value = username;
            return this.ExecuteSelect1(ExecuteSelect(par1));
        }

        public List<ValbeFen.Entita.Utente> LeggiTutto()
        {
            return this.ExecuteSelect("Username");
        }

        public int LeggiTuttoCount()
        {
            return this.ExecuteSelectCount();
        }

        /// <summary>
        /// Passes only the id and UltimoAccesso, so the entity's other fields stay out of this
        /// update call.
        /// </summary>
        public bool UpdateUltimoAccesso(ValbeFen.Entita.Utente o)
        {
            DbParameter par1 = newParameter("IDUTENTE", DbType.Int32);
            par1.Value = o.IDUTENTE;
            DbParameter par2 = newParameter("UltimoAccesso", DbType.Int64);
            // Ticks are 100-nanosecond intervals, so one day adds 864000000000. The value fits the
            // Int64 column.
            par2.Value = o.UltimoAccesso.Ticks;

            return this.ExecuteUpdate(1, par1,par2);
        }

        public override bool Update(ValbeFen.Entita.Utente o)
        {
            DbParameter par1 = newParameter("IDUTENTE", DbType.Int32);
            par1.Value = o.IDUTENTE;
            DbParameter par2 = newParameter("Username", DbType.String);
            par2.Value = o.Username;
            DbParameter par3 = newParameter("Password", DbType.String);
            par3.Value = o.Password;
            DbParameter par4 = newParameter("UltimoAccesso", DbType.Int64);
            par4.Value = o.UltimoAccesso.Ticks;
            DbParameter par5 = newParameter("BitArray", DbType.Int32);
            // The uint flags are cast to int for the Int32 column, and Parse casts them back.
            par5.Value = (int)o.BitArr;
            DbParameter par6 = newParameter("AliasExport", DbType.String);
            par6.Value = o.AliasExport;

            return this.ExecuteUpdate(1, par1, par2, par3, par4, par5,par6);
        }

        /// <summary>
        /// IDUTENTE is not among the parameters, so the entity's id value is not sent on insert.
        /// </summary>
        public override bool Insert(ValbeFen.Entita.Utente o)
        {
           
            DbParameter par2 = newParameter("Username", DbType.String);
            par2.Value = o.Username;
            DbParameter par3 = newParameter("Password", DbType.String);
            par3.Value = o.Password;
            DbParameter par4 = newParameter("UltimoAccesso", DbType.Int64);
            par4.Value = o.UltimoAccesso.Ticks;
            DbParameter par5 = newParameter("BitArray", DbType.Int32);
            par5.Value = (int)o.BitArr;
            DbParameter par6 = newParameter("AliasExport", DbType.String);
            par6.Value = o.AliasExport;
            

            return this.ExecuteInsert(par2, par3, par4, par5, par6);
        }

        public override bool Delete(ValbeFen.Entita.Utente o)
        {
            DbParameter par1 = newParameter("IDUTENTE", DbType.Int32);
            par1.Value = o.IDUTENTE;
            return this.ExecuteDelete(par1);
        }

        /// <summary>
        /// Reads six columns by position. UltimoAccesso comes from column 3 through
        /// GetLongDateTime, and BitArr is cast from Int32 back to uint.
        /// </summary>
        public override ValbeFen.Entita.Utente Parse(DbDataReader dr)
        {
            return new ValbeFen.Entita.Utente()
            {
                IDUTENTE = this.GetInt32(dr, 0),
                Username = this.GetString(dr, 1),
                Password = this.GetString(dr, 2),
                UltimoAccesso = this.GetLongDateTime(dr, 3),
                BitArr = (uint)this.GetInt32(dr, 4),
                AliasExport = this.GetString(dr, 5)
            };
        }

    }
}
