/*
 * Maps rows of the EsamiBio table to EsameBio objects and back, on top of the generic DM<EsameBio>
 * base that runs the SQL. Rows are keyed by the pair IDPAZIENTE and IDESAMEBIO, where IDESAMEBIO
 * counts exams per patient. Readers build named DbParameter objects and hand them to base helpers,
 * while a few queries write their SQL text directly. New exams are built in memory with
 * CreaNuovoEsameIstanza and then stored with CreaNuovoEsame, which takes the patient's highest
 * IDESAMEBIO plus one as the new id under a static lock before calling Insert. Dates are stored as
 * DateTime.Ticks in Int64 columns, and Parse reads columns by position.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using ValbeFen.Entita;

namespace ValbeFen.Data
{
    /// <summary>
    /// Data manager for the EsamiBio table; Insert, Update and Parse must keep the same column set.
    /// </summary>
    public class DMEsameBioLocal : DM<EsameBio>
    {
        /// <summary>
        /// Shared by all instances, so CreaNuovoEsame calls made through any instance in this
        /// process take turns reading the last id and inserting.
        /// </summary>
        private static Object oLock = new object();
        /// <summary>
        /// Set by each constructor, so it holds the most recently built instance.
        /// </summary>
        public static DMEsameBioLocal DM = null;

        
        
        /// <summary>
        /// Passes the table name to the base class and registers this instance in DM.
        /// </summary>
        public DMEsameBioLocal()
            : base("EsamiBio")
        {
            DM = this;
        }

        /// <summary>
        /// Same as the default constructor, but forwards IsExternDB to the base class.
        /// </summary>
        public DMEsameBioLocal(bool IsExternDB)
            : base("EsamiBio", IsExternDB)
        {
            DM = this;
        }
        
        /// <summary>
        /// Fetches one exam by its key pair, patient id and per-patient exam number.
        /// </summary>
        public EsameBio Leggi1(int IDPAZIENTE, int IDESAMEBIO)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;

            DbParameter IDESAMEBIO_DbP = this.newParameter("IDESAMEBIO", System.Data.DbType.Int32);
            IDESAMEBIO_DbP.Value = IDESAMEBIO;

            return ExecuteSelect1(new DbParameter[] { IDPAZIENTE_DbP, IDESAMEBIO_DbP });

        }

        /// <summary>
        /// Sorts ascending by IDESAMEBIO and asks for one row at offset 0 (same argument order as
        /// LeggiUltimiEsami), so the lowest exam number comes back.
        /// </summary>
        public EsameBio LeggiPrimoEsame(int IDPAZIENTE)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;

            List<EsameBio> risultati = ExecuteSelect("IDESAMEBIO", 0, 1, new DbParameter[] { IDPAZIENTE_DbP });

            // A null list and an empty list both mean the patient has no exams, and both give
            // null.
            if (risultati == null)
                return null;

            if (risultati.Count == 0)
                return null;

            return risultati[0];

        }

        /// <summary>
        /// Sorting IDESAMEBIO descending with offset 0 and limit 1 returns the patient's highest
        /// exam number. CreaNuovoEsame depends on this to pick the next id.
        /// </summary>
        public EsameBio LeggiUltimoEsamePaziente(int IDPAZIENTE)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;
            // ExecuteSelect1 takes the first element of the one-row list.
            return ExecuteSelect1(ExecuteSelect("IDESAMEBIO DESC", 0, 1, new DbParameter[] { IDPAZIENTE_DbP }));

        }

        /// <summary>
        /// Returns the distinct ids of patients with at least one exam whose Data falls between
        /// dtDa and dtA, both ends included.
        /// </summary>
        public List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA)
        {
            // Both bounds use the column name Data; the operators array pairs with the parameters
            // by position, giving Data >= dtDa AND Data <= dtA.
            DbParameter DataDa_DbP = this.newParameter("Data", System.Data.DbType.Int64);
            // Data is stored as Ticks, so the bounds are compared as 64-bit tick counts.
            DataDa_DbP.Value = dtDa.Ticks;

            DbParameter DataA_DbP = this.newParameter("Data", System.Data.DbType.Int64);
            DataA_DbP.Value = dtA.Ticks;

            String[] operatori = { ">=", "<=" };

            DbParameter[] parametri = new DbParameter[] { DataDa_DbP, DataA_DbP };

            StringBuilder strBuilder = new StringBuilder();

            // Written as direct SQL because the query returns only the IDPAZIENTE column, not
            // whole EsameBio rows.
            strBuilder.AppendFormat("SELECT DISTINCT IDPAZIENTE FROM {0} ", TableName);

            if (parametri != null)
                if (parametri.Length > 0)
                {
                    strBuilder.Append(" WHERE ");
                    // Writes the two comparisons joined by AND, using the table-name-based string
                    // passed here and the operators in array order.
                    GeneraSqlParametri_Op(" AND ", String.Format("{0}S", TableName), operatori, strBuilder, parametri);
                }

            DbCommand Dbc;

            // DbConn is cast to the matching SQLite connection type, so the command class must
            // match the provider chosen by DMA.isMono.
            if (DMA.isMono)
                Dbc = new Mono.Data.SqliteClient.SqliteCommand(strBuilder.ToString(), (Mono.Data.SqliteClient.SqliteConnection)DbConn);
            else
                Dbc = new System.Data.SQLite.SQLiteCommand(strBuilder.ToString(), (System.Data.SQLite.SQLiteConnection)DbConn);

            // The same parameter objects that produced the placeholders are attached, in the same
            // order.
            foreach (DbParameter Param in parametri)
                Dbc.Parameters.Add(Param);

            List<int> retVal = new List<int>();

            // Disposes both the command and the reader, even if reading throws.
            using (Dbc)
            using (DbDataReader Dbdr = Dbc.ExecuteReader())
            {
                if (Dbdr != null)
                    if (Dbdr.HasRows)
                        while (Dbdr.Read())
                        {
                            int ident = GetInt32(Dbdr, 0);

                            // Ids of 0 or less are not added to the result.
                            if (ident > 0)
                                retVal.Add(ident);
                        }
            }

            return retVal;
        }

        /// <summary>
        /// Finds the patient's exam whose Data equals this exact tick count; no ordering is given,
        /// so the first row returned by the database wins.
        /// </summary>
        public EsameBio LeggiPazienteEsameData(DateTime data, int IDPAZIENTE)
        {
            DbParameter Data_DbP = this.newParameter("Data", System.Data.DbType.Int64);
            Data_DbP.Value = data.Ticks;

            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;
            return ExecuteSelect1(ExecuteSelect("", 0, 1, new DbParameter[] { Data_DbP, IDPAZIENTE_DbP }));
        }

        /// <summary>
        /// Range overload: the operators &gt;=, &lt;=, = pair in order with dtDa, dtA and
        /// IDPAZIENTE, giving every exam of the patient whose date lies between the bounds, both
        /// included.
        /// </summary>
        public List<EsameBio> LeggiPazienteEsameData(DateTime dtDa, DateTime dtA, int IDPAZIENTE)
        {
            DbParameter DataDa_DbP = this.newParameter("Data", System.Data.DbType.Int64);
            DataDa_DbP.Value = dtDa.Ticks;

            DbParameter DataA_DbP = this.newParameter("Data", System.Data.DbType.Int64);
            DataA_DbP.Value = dtA.Ticks;

            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;

            String[] operatori = { ">=", "<=", "=" };

            return ExecuteSelect("", operatori, new DbParameter[] { DataDa_DbP, DataA_DbP, IDPAZIENTE_DbP });

        }
        
        /// <summary>
        /// Tutti gli esami
        /// </summary>
        /// <returns></returns>
        public List<EsameBio> LeggiTutto()
        {
            // No filter: every row of the table.
            return base.ExecuteSelect();

        }

        /// <summary>
        /// Tutti gli esami per paziente
        /// </summary>
        /// <param name="IDPAZIENTE"></param>
        /// <returns></returns>
        public List<EsameBio> LeggiTutto(Int32 IDPAZIENTE)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;

            // Filters on IDPAZIENTE only, so every exam of the patient is returned.
            return base.ExecuteSelect(IDPAZIENTE_DbP);

        }

        /// <summary>
        /// Pages through the patient's exams, newest number first. For example, limit 10 and offset
        /// 20 give the third page of ten.
        /// </summary>
        public List<EsameBio> LeggiUltimiEsami(Int32 IDPAZIENTE, Int32 limit, Int32 offset)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;

            return base.ExecuteSelect("IDESAMEBIO DESC", offset, limit, IDPAZIENTE_DbP);

        }

        /// <summary>
        /// Row count of the whole table.
        /// </summary>
        public int LeggiTuttoCount()
        {
            return base.ExecuteSelectCount();

        }

        /// <summary>
        /// Counts the exams of one patient.
        /// </summary>
        public int LeggiTuttoCount(Int32 IDPAZIENTE)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;

            return base.ExecuteSelectCount(IDPAZIENTE_DbP);

        }

        /// <summary>
        /// Joins Pazienti to EsamiBio on IDPAZIENTE to list the exams of every patient whose
        /// IDUTENTE matches. The integer id is appended directly into the SQL text.
        /// </summary>
        public List<EsameBio> LeggiEsamiUtente(int IDUTENTE)
        {
            var strBuilder = new StringBuilder();
            strBuilder.Append("SELECT E.* FROM Pazienti P,EsamiBio E WHERE P.IDPAZIENTE=E.IDPAZIENTE AND P.IDUTENTE = ");
            strBuilder.Append(IDUTENTE);

            // E.* selects the EsamiBio columns in table order, which Parse reads by position.
            return ExecuteReader(strBuilder.ToString());
        }

        /// <summary>
        /// Same join as LeggiEsamiUtente, but only counts the rows.
        /// </summary>
        public Int32 LeggiEsamiUtenteCount(int IDUTENTE)
        {
            var strBuilder = new StringBuilder();
            strBuilder.Append("SELECT COUNT(*) FROM Pazienti P,EsamiBio E WHERE P.IDPAZIENTE=E.IDPAZIENTE AND P.IDUTENTE = ");
            strBuilder.Append(IDUTENTE);

            // The scalar may come back boxed as Int32 or Int64 depending on the provider, so both
            // are handled.
            var obj = base.ExecuteScalar(strBuilder.ToString());

            // Null or any other type gives 0.
            if (obj == null)
                return 0;
            if (obj is Int32)
                return (int)obj;
            // Narrows the Int64 count to int.
            if (obj is Int64)
                return (int)(Int64)obj;

            return 0;
        }

        /// <summary>
        /// Creazione nuovo esame EsameBio in memoria
        /// </summary>
        /// <param name="IDSTUDIO"></param>
        /// <param name="IDPAZIENTE"></param>
        /// <param name="Durata_default"></param>
        /// <param name="TipoEsameBio"></param>
        /// <returns></returns>
        public EsameBio CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE,   int Durata_default, EsameBioEnum TipoEsameBio)
        {
            // FromTipo builds the instance for the requested exam type; the fields below then
            // reset it to a pending, empty exam.
            EsameBio es = EsameBio.FromTipo(TipoEsameBio);

            es.IDPAZIENTE = IDPAZIENTE;
            // Stays 0 until CreaNuovoEsame assigns the real per-patient number.
            es.IDESAMEBIO = 0;       //progressivo
            es.IDSTUDIO = IDSTUDIO;
            // Local clock time; it is later stored as Ticks.
            es.Data = DateTime.Now;
            es.Stato = EsameStatoEnum.InAttesa;
            es.CODESAME = string.Empty;



            // Length of the exam in milliseconds, as given by the caller.
            es.DurataEsame_ms = Durata_default;

            // Default rate for a new exam; the value is saved in the Hz column.
            es.Hz = 10;
            // Score and counters start at zero for an exam not yet run.
            es.PunteggioEsame = 0;            
            es.NumeroBersagliCentrati=0;
            es.NumeroFuoriTraccia=0;

            return es;

        }
        /// <summary>
        /// Creazione nuovo esame EsameBio in memoria
        /// </summary>
        /// <param name="IDSTUDIO"></param>
        /// <param name="IDPAZIENTE"></param>
        /// <param name="Durata_default"></param>
        /// <param name="CODESAME"></param>
        /// <returns></returns>
        public EsameBio CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default, String CODESAME)
        {
            // Same setup as the other overload, but the instance is built from an exam code
            // instead of a type value.
            EsameBio es = EsameBio.FromCODESAME(CODESAME);

            es.IDPAZIENTE = IDPAZIENTE;
            es.IDESAMEBIO = 0;       //progressivo
            es.IDSTUDIO = IDSTUDIO;
            es.Data = DateTime.Now;
            es.Stato = EsameStatoEnum.InAttesa;
            // Cleared after the instance is built, as in the other overload.
            es.CODESAME = string.Empty;

            es.DurataEsame_ms = Durata_default;

            es.Hz = 10;
            es.PunteggioEsame = 0;
            es.NumeroBersagliCentrati = 0;
            es.NumeroFuoriTraccia = 0;

            return es;

        }

        /// <summary>
        /// Creazione nuovo esame EsameBio in archivio database
        /// </summary>
        /// <param name="es"></param>
        /// <returns></returns>
        public EsameBio CreaNuovoEsame(EsameBio es)
        {

            // Reading the last number and inserting the new row form one step under the lock, so
            // two threads cannot pick the same number for a patient.
            lock (oLock)
            {

                // Any IDESAMEBIO already on es is ignored and replaced here.
                EsameBio esUltimo = LeggiUltimoEsamePaziente(es.IDPAZIENTE);

                // Numbering starts at 1 for a patient with no exams; otherwise it is the highest
                // number plus one. For example, a patient whose last exam is 7 gets 8.
                if (esUltimo == null)
                    es.IDESAMEBIO = 1;
                else
                    es.IDESAMEBIO = esUltimo.IDESAMEBIO + 1;

                // On a failed insert the method returns null, but es keeps the number it was
                // given.
                if (Insert(es))
                    return es;

                return null;
            }
        }

        #region Metodi di Base

        /// <summary>
        /// Writes every column of the exam. The first two parameters are IDPAZIENTE and IDESAMEBIO,
        /// the same pair Delete and Leggi1 use to identify a row.
        /// </summary>
        public override bool Update(EsameBio o)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = o.IDPAZIENTE;

            DbParameter IDESAMEBIO_DbP = this.newParameter("IDESAMEBIO", System.Data.DbType.Int32);
            IDESAMEBIO_DbP.Value = o.IDESAMEBIO;

            DbParameter IDSTUDIO_DbP = this.newParameter("IDSTUDIO", System.Data.DbType.Int32);
            IDSTUDIO_DbP.Value = o.IDSTUDIO;

            DbParameter CODESAME_DbP = this.newParameter("CODESAME", System.Data.DbType.String);
            CODESAME_DbP.Value = o.CODESAME;

            DbParameter Data_DbP = this.newParameter("Data", System.Data.DbType.Int64);
            // Stored as Ticks, matching how the range queries compare dates.
            Data_DbP.Value = o.Data.Ticks;

            DbParameter DurataEsame_ms_DbP = this.newParameter("DurataEsame_ms", System.Data.DbType.Int32);
            DurataEsame_ms_DbP.Value = o.DurataEsame_ms;

            DbParameter Stato_DbP = this.newParameter("Stato", System.Data.DbType.Int32);
            // Enums are stored as their integer values.
            Stato_DbP.Value = (Int32)o.Stato;

            DbParameter Note_DbP = this.newParameter("Note", System.Data.DbType.String);
            Note_DbP.Value = o.Note;

            DbParameter Descrizione_DbP = this.newParameter("Descrizione", System.Data.DbType.String);
            Descrizione_DbP.Value = o.Descrizione;

            DbParameter DatiPesate_DbP = this.newParameter("DatiPesate", System.Data.DbType.Binary);
            DatiPesate_DbP.Value = o.DatiPesate;

            DbParameter Hz_DbP = this.newParameter("Hz", System.Data.DbType.Double);
            Hz_DbP.Value = o.Hz;

            DbParameter Canale_DbP = this.newParameter("Canale", System.Data.DbType.Int32);
            Canale_DbP.Value = o.Canale;

            DbParameter VersioneSoftware_DbP = this.newParameter("VersioneSoftware", System.Data.DbType.Int32);
            VersioneSoftware_DbP.Value = o.VersioneSoftware;

            DbParameter CodStudioEsterno_DbP = this.newParameter("CodStudioEsterno", System.Data.DbType.String);
            CodStudioEsterno_DbP.Value = o.CodStudioEsterno;

            DbParameter CodDottoreEsterno_DbP = this.newParameter("CodDottoreEsterno", System.Data.DbType.String);
            CodDottoreEsterno_DbP.Value = o.CodDottoreEsterno;

            DbParameter BitArray_DbP = this.newParameter("BitArray", System.Data.DbType.Int32);
            // Cast to Int32 for the integer column; Parse reads it back with a cast to UInt32. For
            // example, 0x80000001 is stored as -2147483647 and read back as 0x80000001.
            BitArray_DbP.Value = (Int32)o.BitArr;

            DbParameter MonoPodalico_DbP = this.newParameter("MonoPodalico", System.Data.DbType.Int32);
            MonoPodalico_DbP.Value = (Int32)o.MonoPodalico;

           
            DbParameter PunteggioEsame_DbP = this.newParameter("PunteggioEsame", System.Data.DbType.Int32);
            PunteggioEsame_DbP.Value = o.PunteggioEsame;

            DbParameter TipoBio_DbP = this.newParameter("TipoBio", System.Data.DbType.Int32);
            TipoBio_DbP.Value = (Int32)o.TipoBio;

            DbParameter NumeroBersagliCentrati_DbP = this.newParameter("NumeroBersagliCentrati", System.Data.DbType.Int32);
            NumeroBersagliCentrati_DbP.Value = o.NumeroBersagliCentrati;

            DbParameter NumeroFuoriTraccia_DbP = this.newParameter("NumeroFuoriTraccia", System.Data.DbType.Int32);
            NumeroFuoriTraccia_DbP.Value = o.NumeroFuoriTraccia;

            DbParameter NumeroBersagliTotali_DbP = this.newParameter("NumeroBersagliTotali", System.Data.DbType.Int32);
            NumeroBersagliTotali_DbP.Value = o.NumeroBersagliTotali;



            // Array order follows the column order listed in Parse.
            DbParameter[] parametri = new DbParameter[] { IDPAZIENTE_DbP, IDESAMEBIO_DbP, IDSTUDIO_DbP,  CODESAME_DbP, Data_DbP, DurataEsame_ms_DbP, Stato_DbP, Note_DbP, Descrizione_DbP, DatiPesate_DbP, Hz_DbP, Canale_DbP, VersioneSoftware_DbP, CodStudioEsterno_DbP, CodDottoreEsterno_DbP, BitArray_DbP, MonoPodalico_DbP, PunteggioEsame_DbP, TipoBio_DbP, NumeroBersagliCentrati_DbP, NumeroFuoriTraccia_DbP, NumeroBersagliTotali_DbP,  };

            // The first argument goes with the order of the array, so the two key parameters must
            // stay first.
            return ExecuteUpdate(2, parametri);
        }

        /// <summary>
        /// Builds the same 22 parameters as Update, in the same order. IDESAMEBIO must already be
        /// set, as CreaNuovoEsame does.
        /// </summary>
        public override bool Insert(EsameBio o)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = o.IDPAZIENTE;

            DbParameter IDESAMEBIO_DbP = this.newParameter("IDESAMEBIO", System.Data.DbType.Int32);
            IDESAMEBIO_DbP.Value = o.IDESAMEBIO;

            DbParameter IDSTUDIO_DbP = this.newParameter("IDSTUDIO", System.Data.DbType.Int32);
            IDSTUDIO_DbP.Value = o.IDSTUDIO;

            DbParameter CODESAME_DbP = this.newParameter("CODESAME", System.Data.DbType.String);
            CODESAME_DbP.Value = o.CODESAME;

            DbParameter Data_DbP = this.newParameter("Data", System.Data.DbType.Int64);
            // Ticks keep the full DateTime precision in an Int64 column.
            Data_DbP.Value = o.Data.Ticks;

            DbParameter DurataEsame_ms_DbP = this.newParameter("DurataEsame_ms", System.Data.DbType.Int32);
            DurataEsame_ms_DbP.Value = o.DurataEsame_ms;

            DbParameter Stato_DbP = this.newParameter("Stato", System.Data.DbType.Int32);
            Stato_DbP.Value = (int)o.Stato;

            DbParameter Note_DbP = this.newParameter("Note", System.Data.DbType.String);
            Note_DbP.Value = o.Note;

            DbParameter Descrizione_DbP = this.newParameter("Descrizione", System.Data.DbType.String);
            Descrizione_DbP.Value = o.Descrizione;
            DbParameter DatiPesate_DbP = this.newParameter("DatiPesate", System.Data.DbType.Binary);
            // Raw byte payload stored in the binary column.
            DatiPesate_DbP.Value = o.DatiPesate;
            DbParameter Hz_DbP = this.newParameter("Hz", System.Data.DbType.Double);
            Hz_DbP.Value = o.Hz;

            DbParameter Canale_DbP = this.newParameter("Canale", System.Data.DbType.Int32);
            Canale_DbP.Value = o.Canale;

            DbParameter VersioneSoftware_DbP = this.newParameter("VersioneSoftware", System.Data.DbType.Int32);
            VersioneSoftware_DbP.Value = o.VersioneSoftware;

            DbParameter CodStudioEsterno_DbP = this.newParameter("CodStudioEsterno", System.Data.DbType.String);
            CodStudioEsterno_DbP.Value = o.CodStudioEsterno;

            DbParameter CodDottoreEsterno_DbP = this.newParameter("CodDottoreEsterno", System.Data.DbType.String);
            CodDottoreEsterno_DbP.Value = o.CodDottoreEsterno;

            DbParameter BitArray_DbP = this.newParameter("BitArray", System.Data.DbType.Int32);
            BitArray_DbP.Value = (Int32)o.BitArr;

            DbParameter MonoPodalico_DbP = this.newParameter("MonoPodalico", System.Data.DbType.Int32);
            MonoPodalico_DbP.Value = (Int32)o.MonoPodalico;



            DbParameter PunteggioEsame_DbP = this.newParameter("PunteggioEsame", System.Data.DbType.Int32);
            PunteggioEsame_DbP.Value = o.PunteggioEsame;

            DbParameter TipoBio_DbP = this.newParameter("TipoBio", System.Data.DbType.Int32);
            TipoBio_DbP.Value = (Int32)o.TipoBio;

            DbParameter NumeroBersagliCentrati_DbP = this.newParameter("NumeroBersagliCentrati", System.Data.DbType.Int32);
            NumeroBersagliCentrati_DbP.Value = o.NumeroBersagliCentrati;

            DbParameter NumeroFuoriTraccia_DbP = this.newParameter("NumeroFuoriTraccia", System.Data.DbType.Int32);
            NumeroFuoriTraccia_DbP.Value = o.NumeroFuoriTraccia;

            DbParameter NumeroBersagliTotali_DbP = this.newParameter("NumeroBersagliTotali", System.Data.DbType.Int32);
            NumeroBersagliTotali_DbP.Value = o.NumeroBersagliTotali;

            // Same column order as Update and Parse.
            DbParameter[] parametri = new DbParameter[] { IDPAZIENTE_DbP, IDESAMEBIO_DbP, IDSTUDIO_DbP, CODESAME_DbP, Data_DbP, DurataEsame_ms_DbP, Stato_DbP, Note_DbP, Descrizione_DbP, DatiPesate_DbP, Hz_DbP, Canale_DbP, VersioneSoftware_DbP, CodStudioEsterno_DbP, CodDottoreEsterno_DbP, BitArray_DbP, MonoPodalico_DbP, PunteggioEsame_DbP, TipoBio_DbP, NumeroBersagliCentrati_DbP, NumeroFuoriTraccia_DbP, NumeroBersagliTotali_DbP, };

            // The base helper returns whether the insert succeeded; CreaNuovoEsame turns false
            // into a null result.
            return ExecuteInsert(parametri);

        }

        /// <summary>
        /// Deletes the single row that matches the patient and exam number pair.
        /// </summary>
        public override bool Delete(EsameBio o)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = o.IDPAZIENTE;

            DbParameter IDESAMEBIO_DbP = this.newParameter("IDESAMEBIO", System.Data.DbType.Int32);
            IDESAMEBIO_DbP.Value = o.IDESAMEBIO;

            return ExecuteDelete(IDPAZIENTE_DbP, IDESAMEBIO_DbP);

        }

        /// <summary>
        /// Filters on IDPAZIENTE alone, so every exam of the patient is removed.
        /// </summary>
        public bool DeleteEsamiPaziente(int IDPAZIENTE)
        {
            DbParameter IDPAZIENTE_DbP = this.newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            IDPAZIENTE_DbP.Value = IDPAZIENTE;

            return ExecuteDelete(IDPAZIENTE_DbP);
            
        }


        /// <summary>
        /// Reads a row by column position, so the SELECT must return the columns in the order
        /// listed below.
        /// </summary>
        public override EsameBio Parse(DbDataReader dr)
        {
            /*
                            IDPAZIENTE = 0,
                            IDESAMEBIO = 1,
                            IDSTUDIO = 2,
                            CODESAME = 3,
                            Data = 4,
                            DurataEsame_ms = 5,
                            Stato = 6,
                            Note = 7,     
                            Descrizione = 8,
                            DatiPesate = 9,
                            Hz = 10,
                            Canale = 11,
                            VersioneSoftware = 12,
                            CodStudioEsterno = 13,
                            CodDottoreEsterno = 14,
                            BitArr = 15,
                            MonoPodalico = 16,
                            PunteggioEsame = 17,
                            TipoBio = 18,
                            NumeroBersagliCentrati = 19,
                            NumeroFuoriTraccia = 20,
                            NumeroBersagliTotali = 21,
                          */
            
            EsameBio es = EsameBio.FromTipo(GetEnum<EsameBioEnum>(dr, 18, EsameBioEnum.Postura));

            // TipoBio (column 18) is read first because it decides which instance FromTipo builds,
            // with Postura passed as the fallback; the remaining columns are then copied in.
            es.IDPAZIENTE = GetInt32(dr, 0);
            es.IDESAMEBIO = GetInt32(dr, 1);
            es.IDSTUDIO = GetInt32(dr, 2);
            es.CODESAME = GetString(dr, 3);
            // Turns the stored tick count back into a DateTime.
            es.Data = GetLongDateTime(dr, 4);
            es.DurataEsame_ms = GetInt32(dr, 5);
            // InAttesa is passed as the fallback for the state column.
            es.Stato = GetEnum<EsameStatoEnum>(dr, 6, EsameStatoEnum.InAttesa);
            es.Note = GetString(dr,7);
            es.Descrizione = GetString(dr, 8);
            es.DatiPesate = GetBytes(dr, 9);
            es.Hz = GetDouble(dr, 10);
            es.Canale = GetInt32(dr, 11);
            es.VersioneSoftware = GetInt32(dr, 12);
            es.CodStudioEsterno = GetString(dr, 13);
            es.CodDottoreEsterno = GetString(dr, 14);
            // Reverses the Int32 cast made in Insert and Update, so bit patterns above
            // Int32.MaxValue survive the round trip.
            es.BitArr = (UInt32)GetInt32(dr, 15);
            // Entrambi is passed as the fallback for this column.
            es.MonoPodalico = GetEnum<MonoPodalicoEnum>(dr, 16, MonoPodalicoEnum.Entrambi);
            es.PunteggioEsame = GetInt32(dr, 17);
            // Column 18 is skipped here because it was already used to build the instance.
            es.NumeroBersagliCentrati = GetInt32(dr, 19);
            es.NumeroFuoriTraccia = GetInt32(dr, 20);
            es.NumeroBersagliTotali = GetInt32(dr, 21);

            return es;
        }
        #endregion

    }
}
