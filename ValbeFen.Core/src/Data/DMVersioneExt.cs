/*
 * Reads and writes Versione rows through the generic DM base bound to the "Versione" table. Each
 * operation builds DbParameters named after the columns, and Parse maps reader rows back by column
 * position. Both constructors store the new instance in the static DM field, so code reading DM
 * sees whichever instance was built last. UpdatePassword and Update both go through ExecuteUpdate
 * with ID as the first parameter; they differ only in which value parameters follow it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using ValbeFen.Entita;

namespace ValbeFen.Data
{
    /// <summary>
    /// Versione access with the same layout as DMVersioneLocal, plus an update that writes only the
    /// password.
    /// </summary>
    public class DMVersioneExt : DM<Versione>
    {


        /// <summary>
        /// Holds the last instance built by either constructor.
        /// </summary>
        public static DMVersioneExt DM;

        public DMVersioneExt()
            : base("Versione")
        {
            DM = this;
        }

        /// <summary>
        /// The flag is passed to the base constructor unchanged; the parameterless constructor
        /// leaves that choice to the base.
        /// </summary>
        public DMVersioneExt(bool IsExternDB)
            : base("Versione", IsExternDB)
        {
            DM = this;
        }
        public Versione Leggi1(int ID)
        {
            // ID is the only parameter sent, so the select is keyed on ID alone.
            DbParameter par1 = newParameter("ID", DbType.Int32);
            par1.Value = ID;
            return this.ExecuteSelect1(par1);
        }

        public List<Versione> LeggiTutto()
        {
            return this.ExecuteSelect();
        }
       /// <summary>
       /// Changes only Password for the row with this ID. DBVER, BitArray and ExternDB are left as
       /// they are.
       /// </summary>
       public bool UpdatePassword(Versione o)
        {
            DbParameter par1 = newParameter("ID", DbType.Int32);
            par1.Value = o.ID;
            DbParameter par2 = newParameter("Password", DbType.String);
            par2.Value = o.Password;
            // The same leading 1 is passed as in Update. Only ID and Password follow it.
            return this.ExecuteUpdate(1, par1, par2);
        }
        public override bool Update(Versione o)
        {
            DbParameter par1 = newParameter("ID", DbType.Int32);
            par1.Value = o.ID;
            DbParameter par2 = newParameter("DBVER", DbType.Int32);
            par2.Value = o.DBVER;
            DbParameter par3 = newParameter("BitArray", DbType.Int32);
            // In the default unchecked context this cast wraps rather than throws. For example, a
            // BitArr of 2147483648 is stored as -2147483648, and Parse's uint cast turns it back
            // into 2147483648.
            par3.Value = (int)o.BitArr;
            DbParameter par4 = newParameter("ExternDB", DbType.Int32);
            par4.Value = o.ExternDB;
            DbParameter par5 = newParameter("Password", DbType.String);
            par5.Value = o.Password;
            return this.ExecuteUpdate(1, par1, par2, par3, par4, par5);
        }

        public override bool Insert(Versione o)
        {
            DbParameter par1 = newParameter("ID", DbType.Int32);
            par1.Value = o.ID;
            DbParameter par2 = newParameter("DBVER", DbType.Int32);
            par2.Value = o.DBVER;
            DbParameter par3 = newParameter("BitArray", DbType.Int32);
            par3.Value = (int)o.BitArr;
            DbParameter par4 = newParameter("ExternDB", DbType.Int32);
            par4.Value = o.ExternDB;
            DbParameter par5 = newParameter("Password", DbType.String);
            par5.Value = o.Password;
            // Insert sends the same five columns as Update, so a new row gets its Password at
            // creation.
            return this.ExecuteInsert(par1, par2, par3, par4, par5);
        }

        public override bool Delete(Versione o)
        {
            DbParameter par1 = newParameter("ID", DbType.Int32);
            par1.Value = o.ID;
            // Only o.ID is read; the other fields of o play no part in the delete.
            return this.ExecuteDelete(par1);
        }

        /// <summary>
        /// Column 4 is optional, so tables without a Password column can still be read.
        /// </summary>
        public override Versione Parse(DbDataReader dr)
        {
            Versione versione = new Versione();
            versione.ID = this.GetInt32(dr, 0);
            versione.DBVER = this.GetInt32(dr, 1);
            // Reverses the (int) cast used in Update and Insert, so flag values above int.MaxValue
            // survive a write followed by a read.
            versione.BitArr = (uint)this.GetInt32(dr, 2);
            versione.ExternDB = this.GetInt32(dr, 3);

            if (dr.FieldCount > 4)
            {
                // When column 4 is absent, Password keeps whatever value the Versione constructor
                // gives it.
                versione.Password = this.GetString(dr, 4);
            }

            return versione;
        }

    }
}
