/*
 * Maps eye-exam records (EsameOcchiale) to and from the EsamiOcchiale table of a SQLite database,
 * building on the generic DM base class. Exams are keyed by the pair IDPAZIENTE and IDESAME, and
 * IDESAME is numbered per patient. Reads find a patient's first or last exam by ordering on
 * IDESAME, and CreaNuovoEsame takes the last number plus one under a static lock before inserting.
 * Insert and Update build the same 22 parameters in the column order that Parse reads back by
 * position, so the three must change together. Dates are stored as DateTime ticks in 64-bit
 * columns, and the date-range queries compare those ticks.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ValbeFen.Entita;
using System.Diagnostics;
using System.Data.Common;
using Mono.Data.SqliteClient;


#endregion
namespace ValbeFen.Data
{
    /// <summary>
    /// Data mapper for the EsamiOcchiale table; the table name is passed to the base constructor by
    /// both constructors.
    /// </summary>
    public class DMEsameOcchialeLocal : DM<EsameOcchiale>
    {
        /// <summary>
        /// Shared by every instance because it is static, so numbering in CreaNuovoEsame is
        /// serialized across all mappers in the process.
        /// </summary>
        private static object oLock = new object();
        /// <summary>
        /// Holds whichever instance was constructed most recently, since each constructor
        /// overwrites it; it stays null until one is built.
        /// </summary>
        public static DMEsameOcchialeLocal DM = null;

        //----------------------------------
        public DMEsameOcchialeLocal() : base("EsamiOcchiale")
        {
            DM = this;
        }

        //----------------------------------
        public DMEsameOcchialeLocal(bool IsExternDB) : base("EsamiOcchiale", IsExternDB)
        {
            DM = this;
        }
        //----------------------
        public EsameOcchiale Leggi1(int IDPAZIENTE, int IDESAME)
        {
            // IDPAZIENTE and IDESAME together select a single exam, the same pair that Delete
            // uses.
            var p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = IDPAZIENTE;

            var p2 = newParameter("IDESAME", DbType.Int32);
            p2.Value = IDESAME;
            return ExecuteSelect1(new DbParameter[] { p1, p2 });
        }
        //function that retrieves the first exam done for a given patient
        public EsameOcchiale LeggiPrimoEsame(int IDPAZIENTE)
        {
            DbParameter[] p;

            var p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = IDPAZIENTE;
            p = new DbParameter[] { p1 };

            // Ordered by IDESAME ascending, skip 0 rows, take 1.
            // The lowest IDESAME is taken as the first exam.
            var lstEs = ExecuteSelect("IDESAME", 0, 1, p);

            // Both a null result and an empty list mean the patient has no exams, and both yield
            // null.
            if (lstEs == null)
                return null;

            if (lstEs.Count == 0)
                return null;

            return lstEs[0];
        }

        //--------
        public EsameOcchiale LeggiUltimoEsamePaziente(int IDPAZIENTE)
        {
            var p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = IDPAZIENTE;
            // Sorting by IDESAME descending and taking one row returns the highest-numbered exam.
            // CreaNuovoEsame depends on this to pick the next number.
            return ExecuteSelect1(ExecuteSelect("IDESAME DESC", 0, 1, new DbParameter[] { p1 }));
        }
        //--------
        public List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA)
        {
            // Both bounds use the parameter name Data. The operator array pairs them by position:
            // the first is ">=" with dtDa and the second is "<=" with dtA, so both ends are
            // inclusive. For example, the range from 1 Jan to 31 Jan matches tick values from
            // dtDa.Ticks to dtA.Ticks.
            var p2 = newParameter("Data", DbType.Int64);
            p2.Value = dtDa.Ticks;

            var p3 = newParameter("Data", DbType.Int64);
            p3.Value = dtA.Ticks;

            string[] sOperatorsParam = { ">=", "<=" };
            DbParameter[] p = { p2, p3 };

            StringBuilder sbCommand = new StringBuilder();
            sbCommand.AppendFormat("SELECT DISTINCT IDPAZIENTE FROM {0} ", TableName);
            // p is always a two-element array here, so the WHERE clause is always emitted.
            if (p != null && p.Length > 0)
            {
                sbCommand.Append(" WHERE ");

                GeneraSqlParametri_Op(" AND ", TableName + "S", sOperatorsParam, sbCommand, p);
            }

            DbCommand cm;
            // The command type must match the SQLite provider behind DbConn. Casting the
            // connection to the other provider's type would throw.
            if (DMA.isMono)
            {
                cm = new SqliteCommand(sbCommand.ToString(), (SqliteConnection)DbConn);
            }
            else
            {
                cm = new System.Data.SQLite.SQLiteCommand(sbCommand.ToString(), (System.Data.SQLite.SQLiteConnection)DbConn);
            }
            foreach (var s in p)
            {
                cm.Parameters.Add(s);
            }
            // The command and the reader are both disposed when the list is returned.
            using (cm)
            using (var dr = cm.ExecuteReader())
            {
                List<int> l;
                // Both branches return a new list, so callers get an empty list rather than null
                // when no exam falls in the range.
                if (dr != null && dr.HasRows)
                {
                    l = new List<int>();

                    while (dr.Read())
                    {
                        var id = GetInt32(dr, 0);

                        // Only positive patient IDs are collected. Rows whose IDPAZIENTE reads as
                        // 0 or less are skipped.
                        if (id > 0)
                            l.Add(id);
                    }
                }
                else
                {
                    l = new List<int>();
                }
                return l;
            }
        }

        //--------
        public EsameOcchiale LeggiPazienteEsameData(DateTime data,int IDPAZIENTE)
        {
            var p1 = newParameter("Data", DbType.Int64);
            p1.Value = data.Ticks;

            var p2 = newParameter("IDPAZIENTE", DbType.Int32);
            p2.Value = IDPAZIENTE;

            // The empty ordering string and skip 0 / take 1 return at most one exam matching both
            // the tick value of data and the patient.
            return ExecuteSelect1(ExecuteSelect("",0,1, new DbParameter[] { p1,p2 }));
        }
        //--------
        public List<EsameOcchiale> LeggiPazienteEsameData(DateTime dtDa, DateTime dtA,int IDPAZIENTE)
        {
            var p1 = newParameter("Data", DbType.Int64);
            p1.Value = dtDa.Ticks;

            var p2 = newParameter("Data", DbType.Int64);
            p2.Value = dtA.Ticks;

            var p3 = newParameter("IDPAZIENTE", DbType.Int32);
            p3.Value = IDPAZIENTE;

            // The three operators line up by position with p1, p2 and p3. Both date bounds are
            // inclusive, and the patient must match exactly.
            string[] sOperatorsParam = { ">=", "<=" ,"=" };

            return ExecuteSelect("", sOperatorsParam, new DbParameter[] { p1,p2,p3 });
        }

        //-------------------------------
        public List<EsameOcchiale> LeggiTutto()
        {

            return ExecuteSelect();
        }
        //-------------------------------
        public List<EsameOcchiale> LeggiTutto(int IDPAZIENTE)
        {
            var p = newParameter("IDPAZIENTE", DbType.Int32);
            p.Value = IDPAZIENTE;

            return ExecuteSelect(p);
        }
        //------------------------------
        public List<EsameOcchiale> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset)
        {
            var p = newParameter("IDPAZIENTE", DbType.Int32);
            p.Value = IDPAZIENTE;

            // Newest first; ExecuteSelect takes the skip count first.
            return ExecuteSelect("IDESAME DESC", offset, limit, p);
        }

        //------------------------------
        public int LeggiTuttoCount()
        {
            return ExecuteSelectCount();
        }
        //------------------------------
        public int LeggiTuttoCount(int IDPAZIENTE)
        {
            var p = newParameter("IDPAZIENTE", DbType.Int32);
            p.Value = IDPAZIENTE;

            return ExecuteSelectCount(p);
        }

        //------------------------------
        public List<EsameOcchiale> LeggiEsamiUtente(int IDUTENTE)
        {
            StringBuilder sb = new StringBuilder();
          
            // The joins link each exam to its patient through IDPAZIENTE, then keep the patients
            // of one user. IDUTENTE is an int, so only its digits are appended to the SQL text.
            sb.Append("SELECT E.* FROM Pazienti P,EsamiOcchiale E WHERE P.IDPAZIENTE=E.IDPAZIENTE AND P.IDUTENTE = ");
            sb.Append(IDUTENTE);
          
            return ExecuteReader(sb.ToString());
        }

        //------------------------------
        public int LeggiEsamiUtenteCount(int IDUTENTE)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT COUNT(*) FROM Pazienti P,EsamiOcchiale E WHERE P.IDPAZIENTE=E.IDPAZIENTE AND P.IDUTENTE = ");
            sb.Append(IDUTENTE);

            // The scalar's runtime type depends on the provider, so both int and Int64 are
            // handled. Any other type, or null, counts as 0.
            var res = ExecuteScalar(sb.ToString());
            if (res == null)
                return 0;

            if (res is int)
                return (int)res;
            if (res is System.Int64 )
                return (int )(System.Int64)res;

            return 0;
        }

        //-------------------------------------------------
        public EsameOcchiale CreaNuovoEsameIstanza(int IDSTUDIO,int IDPAZIENTE,int Durata_default)
        {
            // Builds an exam only in memory; nothing is written to the database. IDESAME stays 0
            // until CreaNuovoEsame assigns the real number.
            var es = new EsameOcchiale();
            es.IDPAZIENTE = IDPAZIENTE;
            
            es.IDESAME = 0;
            es.IDSTUDIO = IDSTUDIO;
            es.Data = DateTime.Now;
            // New exams start in the InAttesa state, with the current time and a sample rate of
            // 10.
            es.Stato = EsameStatoEnum.InAttesa;

            es.CODESAME = string.Empty;
            es.DurataEsame_ms = Durata_default;

            es.Hz = 10;

            return es;
        }
        //-------------------------------------------------
        public EsameOcchiale CreaNuovoEsame(EsameOcchiale es)
        {
            // The lock keeps the read of the last number and the insert together. Without it, two
            // concurrent callers could both read 4 and both try to insert exam 5 for the same
            // patient.
            lock (oLock)
            {
                var esU = LeggiUltimoEsamePaziente(es.IDPAZIENTE);

                // For a patient with no exams the first number is 1; a patient whose highest
                // IDESAME is 4 gets 5.
                if (esU == null)
                {
                    es.IDESAME = 1;
                }
                else
                {
                    es.IDESAME = esU.IDESAME + 1;
                }
                // Insert casts BitArr to int, so it must be set before this call.
                Debug.Assert(es.BitArr != null);

                // On failure the caller gets null, even though the passed object already carries
                // the new IDESAME.
                if (Insert(es))
                    return es;
                else
                    return null;
            }
        }
        //-------------------------------------------------
        public override bool Update(EsameOcchiale o)
        {//ALTERTABLE V3.7
            // The parameter order must match the column order that Parse reads by index, from
            // IDPAZIENTE at 0 to MaxRoll at 21.
            var p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = o.IDPAZIENTE;

            var p2 = newParameter("IDESAME", DbType.Int32);
            p2.Value = o.IDESAME;

            var p3 = newParameter("IDSTUDIO", DbType.Int32);
            p3.Value = o.IDSTUDIO;

            var p4 = newParameter("CODESAME", DbType.String);
            p4.Value = o.CODESAME;

            var p5 = newParameter("Data", DbType.Int64);
            // Stored as ticks, the same representation that the date-range queries compare
            // against.
            p5.Value = o.Data.Ticks;

            var p6 = newParameter("DurataEsame_ms", DbType.Int32);
            p6.Value = o.DurataEsame_ms;

            var p7 = newParameter("Stato", DbType.Int32);
            // The enum is stored as its int value; Parse turns it back with InAttesa as the
            // fallback.
            p7.Value = (int)o.Stato;

            var p8 = newParameter("Note", DbType.String);
            p8.Value = o.Note;

            var p9 = newParameter("Descrizione", DbType.String);
            p9.Value = o.Descrizione;

            var p10 = newParameter("DatiPesate", DbType.Binary);
            p10.Value = o.DatiPesate;

            var p11 = newParameter("Hz", DbType.Double);
            p11.Value = o.Hz;

            var p12 = newParameter("Canale", DbType.Int32);
            p12.Value = o.Canale;

            var p13 = newParameter("VersioneSoftware", DbType.Int32);
            p13.Value = o.VersioneSoftware;

            var p14 = newParameter("CodStudioEsterno", DbType.String);
            p14.Value = o.CodStudioEsterno;

            var p15 = newParameter("CodDottoreEsterno", DbType.String);
            p15.Value = o.CodDottoreEsterno;

            var p16 = newParameter("BitArray", DbType.Int32);
            // The int/uint casts here and in Parse keep all 32 bits. For example, 0x80000000 is
            // stored as -2147483648 and read back as 2147483648.
            p16.Value = (int)o.BitArr; //****ALTERTABLE V3

            var p17 = newParameter("MaxGradoDx", DbType.Int32); //****ALTERTABLE V3
            p17.Value = o.MaxGradoDx;

            var p18 = newParameter("MaxGradoSx", DbType.Int32); //****ALTERTABLE V3
            p18.Value = o.MaxGradoSx;

            var p19 = newParameter("MinPitch", DbType.Int32); //****ALTERTABLE V3
            p19.Value = o.MinPitch;

            var p20 = newParameter("MaxPitch", DbType.Int32); //****ALTERTABLE V3
            p20.Value = o.MaxPitch;

            var p21 = newParameter("MinRoll", DbType.Int32); //****ALTERTABLE V3
            p21.Value = o.MinRoll;

            var p22 = newParameter("MaxRoll", DbType.Int32); //****ALTERTABLE V3
            p22.Value = o.MaxRoll;
           
            DbParameter[] p = { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12,p13,p14,p15,p16,p17,p18,p19,p20,p21,p22 };

            // The leading 2 is passed along with the parameter array whose first two entries are
            // IDPAZIENTE and IDESAME, the key pair used by Delete.
            return ExecuteUpdate(2, p);
        }
        //-------------------------------------------------
        public override bool Insert(EsameOcchiale o)
        {//ALTERTABLE V3.7
            // Takes the same 22 parameters, in the same order, as Update, so a new column must be
            // added to both and to Parse.
            var p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = o.IDPAZIENTE;

            var p2 = newParameter("IDESAME", DbType.Int32);
            p2.Value = o.IDESAME;

            var p3 = newParameter("IDSTUDIO", DbType.Int32);
            p3.Value = o.IDSTUDIO;

            var p4 = newParameter("CODESAME", DbType.String);
            p4.Value = o.CODESAME;

            var p5 = newParameter("Data", DbType.Int64);
            p5.Value = o.Data.Ticks;

            var p6 = newParameter("DurataEsame_ms", DbType.Int32);
            p6.Value = o.DurataEsame_ms;

            var p7 = newParameter("Stato", DbType.Int32);
            p7.Value = (int)o.Stato;

            var p8 = newParameter("Note", DbType.String);
            p8.Value = o.Note;

            var p9 = newParameter("Descrizione", DbType.String);
            p9.Value = o.Descrizione;

            var p10 = newParameter("DatiPesate", DbType.Binary);
            p10.Value = o.DatiPesate;

            var p11 = newParameter("Hz", DbType.Double);
            p11.Value = o.Hz;

            var p12 = newParameter("Canale", DbType.Int32);
            p12.Value = o.Canale;

            var p13 = newParameter("VersioneSoftware", DbType.Int32);
            p13.Value = o.VersioneSoftware;

            var p14 = newParameter("CodStudioEsterno", DbType.String);
            p14.Value = o.CodStudioEsterno;

            var p15 = newParameter("CodDottoreEsterno", DbType.String);
            p15.Value = o.CodDottoreEsterno;

            var p16 = newParameter("BitArray", DbType.Int32);
            p16.Value = (int)o.BitArr;//ALTERTABLE V3 

            var p17 = newParameter("MaxGradoDx", DbType.Int32); //****ALTERTABLE V3
            p17.Value = o.MaxGradoDx;

            var p18 = newParameter("MaxGradoSx", DbType.Int32); //****ALTERTABLE V3
            p18.Value = o.MaxGradoSx;

            var p19 = newParameter("MinPitch", DbType.Int32); //****ALTERTABLE V3
            p19.Value = o.MinPitch;

            var p20 = newParameter("MaxPitch", DbType.Int32); //****ALTERTABLE V3
            p20.Value = o.MaxPitch;

            var p21 = newParameter("MinRoll", DbType.Int32); //****ALTERTABLE V3
            p21.Value = o.MinRoll;

            var p22 = newParameter("MaxRoll", DbType.Int32); //****ALTERTABLE V3
            p22.Value = o.MaxRoll;

            DbParameter[] p = { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14, p15, p16, p17,p18,p19,p20,p21,p22 };

            return ExecuteInsert( p);
        }
        //-------------------------------------------------
        public override bool Delete(EsameOcchiale o)
        {
            var p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = o.IDPAZIENTE;

            var p2 = newParameter("IDESAME", DbType.Int32);
            p2.Value = o.IDESAME;

            DbParameter[] p = { p1, p2 };

            // Removes only the exam identified by the patient and exam pair.
            return ExecuteDelete(p);
        }
        //-------------------------------------------------
        public bool DeleteEsamiPaziente(int IDPAZIENTE)
        {
            var p1 = newParameter("IDPAZIENTE", DbType.Int32);
            p1.Value = IDPAZIENTE;

            // Filtering on IDPAZIENTE alone removes every exam of that patient.
            return ExecuteDelete(p1);
        }
        //-------------------------------------------------
        public override EsameOcchiale Parse(System.Data.Common.DbDataReader dr)
        {
            // Columns are read by position, not by name, so the table's column order must stay 0
            // to 21 as listed here.
            var es = new EsameOcchiale();

            es.IDPAZIENTE = GetInt32(dr, 0);
            es.IDESAME = GetInt32(dr, 1);
            es.IDSTUDIO = GetInt32(dr, 2);
            es.CODESAME = GetString(dr, 3);
            es.Data = GetLongDateTime(dr, 4);
            es.DurataEsame_ms = GetInt32(dr, 5);
            es.Stato = GetEnum<EsameStatoEnum>(dr, 6, EsameStatoEnum.InAttesa);
            es.Note = GetString(dr, 7);
            es.Descrizione = GetString(dr, 8);

            es.DatiPesate = GetBytes(dr, 9);
            es.Hz = GetDouble(dr, 10);
            es.Canale = GetInt32(dr, 11);
            es.VersioneSoftware = GetInt32(dr, 12);
            es.CodStudioEsterno = GetString(dr, 13);
            es.CodDottoreEsterno = GetString(dr, 14);
            // Reversing the cast made in Insert and Update restores the original unsigned bit
            // pattern.
            es.BitArr = (uint)GetInt32(dr, 15);
            es.MaxGradoDx = GetInt32(dr, 16); //****ALTERTABLE V3
            es.MaxGradoSx = GetInt32(dr, 17); //****ALTERTABLE V3
            es.MinPitch = GetInt32(dr, 18); //****ALTERTABLE V3
            es.MaxPitch = GetInt32(dr, 19); //****ALTERTABLE V3
            es.MinRoll = GetInt32(dr, 20); //****ALTERTABLE V3
            es.MaxRoll = GetInt32(dr, 21); //****ALTERTABLE V3


            return es;
        }
    }
}
