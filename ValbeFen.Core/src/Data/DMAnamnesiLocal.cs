/*
 * Maps anamnesis records to and from the "Anamnesi" store through the generic DM base. Each read
 * or write builds typed DbParameter objects from its arguments or from an Entita.Anamnesi and
 * passes them as an array to a base Execute method. Parse turns each reader row back into an
 * entity. Every constructor puts the new instance into the static DM field, so code that reads DM
 * gets whichever instance was built last. BitArr is written as a signed Int32 and read back as a
 * uint.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ValbeFen.Data
{
    public class DMAnamnesiLocal : DM<Entita.Anamnesi>
    {
        /// <summary>
        /// Shared reference that every constructor overwrites; it stays null until one instance has
        /// been built.
        /// </summary>
        public static DMAnamnesiLocal DM;
        public DMAnamnesiLocal() : base("Anamnesi")
        {
            DM = this;
        }

        /// <summary>
        /// Same as the parameterless constructor, but forwards IsExternDB to the base constructor;
        /// the static DM is still replaced.
        /// </summary>
        public DMAnamnesiLocal(bool IsExternDB) : base("Anamnesi", IsExternDB)
        {
            DM = this;
        }

        /// <summary>
        /// Single-row read keyed on IDANAMNESI through ExecuteSelect1; the two readers below follow
        /// the same pattern but call ExecuteSelect and return lists.
        /// </summary>
        public Entita.Anamnesi Leggi1(int IDANAMNESI)
        {
            DbParameter p1 = newParameter("IDANAMNESI", DbType.Int32);
            p1.Value = IDANAMNESI;

            return ExecuteSelect1(new DbParameter[]
            {
                p1
            });
        }
        public List<Entita.Anamnesi> LeggiPaziente(int IDPAZIENTE)
        {
            DbParameter p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = IDPAZIENTE;

            return ExecuteSelect(new DbParameter[]
            {
                p1
            });
        }
        /// <summary>
        /// Filters on patient and section together, passing the parameters in that order.
        /// </summary>
        public List<Entita.Anamnesi> LeggiPazienteSezione(int IDPAZIENTE, int IDSEZIONE)
        {
            DbParameter p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = IDPAZIENTE;

            DbParameter p2 = newParameter("IDSEZIONE", DbType.Int32);
            p2.Value = IDSEZIONE;

            return ExecuteSelect(new DbParameter[]
            {
                p1,
                p2
            });
        }
        /// <summary>
        /// Sends every column, with IDANAMNESI at position 0, in the same order Parse reads them (0
        /// to 6), so keep the two in step when adding a column.
        /// </summary>
        public override bool Update(Entita.Anamnesi o)
        {
            DbParameter p1 = newParameter("IDANAMNESI", DbType.Int32);
            p1.Value = o.IDANAMNESI;

            DbParameter p2 = newParameter("IDPAZIENTE", DbType.Int32);
            p2.Value = o.IDPAZIENTE;

            DbParameter p3 = newParameter("CODANAMNESI", DbType.String);
            p3.Value = o.CODANAMNESI;

            DbParameter p4 = newParameter("IDSEZIONE", DbType.Int32);
            p4.Value = o.IDSEZIONE;

            DbParameter p5 = newParameter("ValoreCampoSezione", DbType.String);
            p5.Value = o.ValoreCampoSezione;

            DbParameter p8 = newParameter("ValoreDescrizioneTipologia", DbType.String);
            p8.Value = o.ValoreDescrizioneTipologia;

            DbParameter p0 = newParameter("BitArray", DbType.Int32);
            // In the default unchecked context this cast keeps the bits of BitArr: 3000000000
            // becomes -1294967296 here, and the (uint) cast in Parse turns it back into
            // 3000000000.
            p0.Value = (int)o.BitArr;

            return ExecuteUpdate(1, new DbParameter[]
            {
                p1,//0
                p2,//1
                p3,//2
                p4,//3
                p5,//4
                p8,//5
                p0//6
                
            });
        }
        /// <summary>
        /// Uses the same parameters as Update minus IDANAMNESI, so the key held in o is not sent,
        /// and this method never writes anything back into o.
        /// </summary>
        public override bool Insert(Entita.Anamnesi o)
        {
            DbParameter p2 = newParameter("IDPAZIENTE", DbType.Int32);
            p2.Value = o.IDPAZIENTE;

            DbParameter p3 = newParameter("CODANAMNESI", DbType.String);
            p3.Value = o.CODANAMNESI;

            DbParameter p4 = newParameter("IDSEZIONE", DbType.Int32);
            p4.Value = o.IDSEZIONE;

            DbParameter p5 = newParameter("ValoreCampoSezione", DbType.String);
            p5.Value = o.ValoreCampoSezione;

            DbParameter p8 = newParameter("ValoreDescrizioneTipologia", DbType.String);
            p8.Value = o.ValoreDescrizioneTipologia;

            DbParameter p0 = newParameter("BitArray", DbType.Int32);
            p0.Value = (int)o.BitArr;

            return ExecuteInsert(new DbParameter[]
            {   
                p2,
                p3,
                p4,
                p5,
                p8,
                p0
            });
        }
        public override bool Delete(Entita.Anamnesi o)
        {
            DbParameter p1 = newParameter("IDANAMNESI", DbType.Int32);
            p1.Value = o.IDANAMNESI;

            return ExecuteDelete(new DbParameter[]
            {
                p1
            });
        }

        /// <summary>
        /// Deletes by section instead of by record; it differs from Delete only in the parameter
        /// name and value handed to ExecuteDelete.
        /// </summary>
        public bool DeleteAnamnesiSezione(int IDSEZIONE)
        {
            DbParameter p1 = newParameter("IDSEZIONE", DbType.Int32);
            p1.Value = IDSEZIONE;

            return ExecuteDelete(new DbParameter[]
            {
                p1
            });
        }
        
        /// <summary>
        /// The same single-parameter delete, keyed on IDPAZIENTE.
        /// </summary>
        public bool DeleteAnamnesiPaziente(int IDPAZIENTE)
        {
            DbParameter p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = IDPAZIENTE;

            return ExecuteDelete(new DbParameter[]
            {
                p1
            });
        }

        /// <summary>
        /// Reads columns by position 0 to 6, so the rows must list them in this order; BitArr
        /// undoes the Int32 cast used when writing.
        /// </summary>
        public override Entita.Anamnesi Parse(DbDataReader dr)
        {
            return new Entita.Anamnesi()
            {
                IDANAMNESI = GetInt32(dr, 0),
                IDPAZIENTE = GetInt32(dr, 1),
                CODANAMNESI = GetString(dr,2),
                IDSEZIONE = GetInt32(dr, 3),
                ValoreCampoSezione = GetString(dr, 4),
                ValoreDescrizioneTipologia = GetString(dr, 5),
                BitArr = (uint)GetInt32(dr, 6),
            };
        }
    }
}
