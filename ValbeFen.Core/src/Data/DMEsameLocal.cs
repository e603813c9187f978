/*
 * Reads and writes exam records in the Esami table through the DM<Esame> base, where an exam is
 * identified by patient id plus an exam number counted per patient. Most lookups build named
 * DbParameters from AnaField constants and pass them to the base ExecuteSelect,
 * ExecuteSelectCount, ExecuteUpdate, ExecuteInsert and ExecuteDelete helpers. LeggiPazientiEsami,
 * LeggiEsamiUtente and LeggiEsamiUtenteCount build their SQL text here instead. Dates travel as
 * DateTime.Ticks in Int64 columns. Insert writes columns 0 to 16 in the order that Parse reads
 * them back. CreaNuovoEsame must be used to create exams, because it assigns the next exam number
 * under a shared lock before inserting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.Text;
using ValbeFen.Entita;
using Mono.Data.SqliteClient;

namespace ValbeFen.Data
{
    public class DMEsameLocal : DM<Esame>
    {
        /// <summary>
        /// Static, so the lock taken in CreaNuovoEsame is shared by every instance in the process,
        /// not held per object.
        /// </summary>
        private static object oLock = new object();
        /// <summary>
        /// Each constructor overwrites this field, so it refers to the most recently constructed
        /// instance, and it stays null until one is built.
        /// </summary>
        public static DMEsameLocal DM = null;

        //---------------------------

        #region COSTRUTTORI
        public DMEsameLocal() : base("Esami") { DM = this; }
        /// <summary>
        /// Same table as the default constructor; IsExternDB is only forwarded to the base
        /// constructor.
        /// </summary>
        public DMEsameLocal(bool IsExternDB) : base("Esami", IsExternDB) { DM = this; }
        #endregion

        //--------------------------

        #region LEGGI

        public Esame Leggi1(int IDPAZIENTE, int IDESAME)
        {
            // Both keys are needed to select one row: exam numbers restart for each patient (see
            // CreaNuovoEsame), so IDESAME alone does not identify an exam.
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            DbParameter pIDESAME = this.newParameter(AnaField.IDESAME, DbType.Int32); pIDESAME.Value = IDESAME;
            return this.ExecuteSelect1(pIDPAZIENTE, pIDESAME);
        }

        //--------------------------

        public Esame LeggiPrimoEsame(int IDPAZIENTE)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            // The arguments are the order clause, then offset, then limit: ascending IDESAME, skip
            // 0, take 1, which gives the patient's lowest-numbered exam.
            var lista = this.ExecuteSelect(AnaField.IDESAME, 0, 1, pIDPAZIENTE);
            // A null result and an empty page both mean the patient has no exams, and both return
            // null.
            if (lista == null) return null;
            if (lista.Count == 0) return null;
            return lista[0];
        }

        //--------------------------

        public Esame LeggiUltimoEsamePaziente(int IDPAZIENTE)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            // Descending IDESAME with limit 1 yields the highest exam number; CreaNuovoEsame
            // relies on this to compute the next one.
            return this.ExecuteSelect1(this.ExecuteSelect(AnaField.IDESAME + " DESC", 0, 1, pIDPAZIENTE));
        }


        //--------------------------

        public List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA)
        {
            // Dates are stored as ticks in an Int64 column, so the range is compared as plain
            // integers.
            DbParameter pDataDa = this.newParameter(AnaField.DATA, DbType.Int64);
            pDataDa.Value = dtDa.Ticks;
            DbParameter pDataA = this.newParameter(AnaField.DATA, DbType.Int64);
            pDataA.Value = dtA.Ticks;

            //-----------------------------

            string[] op = { ">=", "<=" };
            // Each operator pairs with the parameter at the same index, giving DATA >= dtDa AND
            // DATA <= dtA, so both ends are inclusive; an exam stamped exactly at dtA is included.
            DbParameter[] pp = new DbParameter[] { pDataDa, pDataA };
            var sb = new StringBuilder();
            // DISTINCT collapses a patient with several exams in the range into one id.
            sb.AppendFormat("SELECT DISTINCT {0} FROM {1} ", AnaField.IDPAZIENTE, this.TableName);
            if (pp != null && pp.Length > 0) {
                sb.Append(" WHERE ");
                this.GeneraSqlParametri_Op(" AND ", this.TableName + "S", op, sb, pp);
            }
            DbCommand cmd = null;
            // Under Mono the Mono.Data.SqliteClient command is used, otherwise System.Data.SQLite,
            // and the base connection is cast to the matching type; a mismatch would throw
            // InvalidCastException.
            if (DMA.isMono) cmd = new SqliteCommand(sb.ToString(), (SqliteConnection)this.DbConn);
            else cmd = new SQLiteCommand(sb.ToString(), (SQLiteConnection)this.DbConn);
            foreach (DbParameter pa in pp) cmd.Parameters.Add(pa);
            // The using blocks dispose the reader and then the command once the list has been
            // returned.
            using (cmd)
            using (var dr = cmd.ExecuteReader())
            {
                //-----------------------

                var lista = new List<int>();
                if (dr != null && dr.HasRows)
                {
                    while (dr.Read())
                    {
                        int IDPAZIENTE = this.GetInt32(dr, 0);
                        // Ids of 0 or below are skipped, so the list holds only positive patient
                        // ids.
                        if (IDPAZIENTE > 0) lista.Add(IDPAZIENTE);
                    }
                }

                // ---------------

                return lista;
            }
        }

        //--------------------------
        public Esame LeggiPazienteEsameData(DateTime data, int IDPAZIENTE)
        {
            // The date is an exact tick match, so data must carry the same ticks the exam was
            // saved with, down to sub-millisecond precision, or no exam is found.
            DbParameter pData = this.newParameter(AnaField.DATA, DbType.Int64); pData.Value = data.Ticks;
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;

            // ---------------

            return this.ExecuteSelect1(this.ExecuteSelect("", 0, 1, pData, pIDPAZIENTE));
        }

        //--------------

        public List<Esame> LeggiPazienteEsameData(DateTime dtDa, DateTime dtA, int IDPAZIENTE)
        {
            DbParameter pDataDa = this.newParameter(AnaField.DATA, DbType.Int64); pDataDa.Value = dtDa.Ticks;
            DbParameter pDataA = this.newParameter(AnaField.DATA, DbType.Int64); pDataA.Value = dtA.Ticks;
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;

            // ---------------

            string[] op = { ">=", "<=", "=" };
            // Operators pair by position: DATA >= dtDa, DATA <= dtA, and IDPAZIENTE = IDPAZIENTE;
            // the order clause is passed empty.
            return this.ExecuteSelect("", op, pDataDa, pDataA, pIDPAZIENTE);
        }

        // --------------

        public List<Esame> LeggiTutto()
        {
            return this.ExecuteSelect();
        }

        //--------------------------

        public List<Esame> LeggiTutto(int IDPAZIENTE)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            return this.ExecuteSelect(pIDPAZIENTE);
        }

        //--------------------------
        public List<Esame> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            // Returns pages newest first: offset rows are skipped, then up to limit rows are
            // returned; for example, offset 10 with limit 10 gives the 11th to 20th highest exam
            // numbers.
            return this.ExecuteSelect(AnaField.IDESAME + " DESC", offset, limit, pIDPAZIENTE);
        }


        //--------------------------

        public List<Esame> LeggiTuttoPerCanale(int Canale, long DataTicks, int max_num)
        {
            // Selects rows with CANALE equal to Canale and DATA strictly after DataTicks, sorted
            // by DATA and capped at max_num rows starting from offset 0.
            DbParameter pCanale = this.newParameter(AnaField.CANALE, DbType.Int64); pCanale.Value = Canale;
            DbParameter pData = this.newParameter(AnaField.DATA, DbType.Int64); pData.Value = DataTicks;
            string[] ope = { "=", ">" };
            return this.ExecuteSelect(AnaField.DATA, ope, 0, max_num, pCanale, pData);
        }

        //--------------------------

        public int LeggiTuttoCount()
        {
            return this.ExecuteSelectCount();
        }

        //--------------------------

        public int LeggiTuttoCount(int IDPAZIENTE)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            return this.ExecuteSelectCount(pIDPAZIENTE);
        }

        //--------------
        public List<Esame> LeggiEsamiUtente(int IDUTENTE)
        {
            var sb = new StringBuilder();
            // The join keeps exams whose patient row carries the given user id. E.* returns the
            // Esami columns in table order, which Parse reads by position.
            sb.Append("SELECT E.* FROM Pazienti P,Esami E WHERE P.IDPAZIENTE=E.IDPAZIENTE AND P.IDUTENTE = ");
            sb.Append(IDUTENTE);
            return ExecuteReader(sb.ToString());
        }

        //--------------
        public int LeggiEsamiUtenteCount(int IDUTENTE)
        {

            var sb = new StringBuilder();
            sb.Append("SELECT COUNT(*) FROM Pazienti P,Esami E WHERE P.IDPAZIENTE=E.IDPAZIENTE AND P.IDUTENTE = ");
            sb.Append(IDUTENTE);
            // The scalar may come back as Int32 or Int64. An Int64 count is narrowed by a cast,
            // and a null or any other type yields 0.
            var o = ExecuteScalar(sb.ToString());
            if (o == null) return 0;
            if (o is Int32) return (Int32)o;
            if (o is Int64) return (Int32)((Int64)o);
            return 0;
        }
        #endregion // LEGGI




        //-------------------------

        #region SCRIVI

        public Esame CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default)
        {
            // Builds an unsaved exam: IDESAME 0 is a placeholder that CreaNuovoEsame replaces, Hz
            // defaults to 10, the state is InAttesa and the date is the current local time.
            Esame es = new Esame();
            es.IDPAZIENTE = IDPAZIENTE;
            es.IDESAME = 0;
            es.IDSTUDIO = IDSTUDIO;
            es.Data = DateTime.Now;
            es.Stato = EsameStatoEnum.InAttesa;
            es.CODESAME = string.Empty;

            es.DurataEsame_ms = Durata_default;
            es.Hz = 10;
            return es;
        }

        //----------------------------

        public Esame CreaNuovoEsame(Esame es)
        {
            // Reading the last number and inserting happen under the static lock, so two callers
            // in this process cannot both compute the same next number.
            lock (oLock)
            {
                Esame e = this.LeggiUltimoEsamePaziente(es.IDPAZIENTE);
                // Numbers count per patient: if the patient has exams 1 to 3, the last is 3 and
                // the new exam gets 4; with no exams it gets 1.
                if (e == null) es.IDESAME = 1;
                else es.IDESAME = e.IDESAME + 1;
                // On a failed insert null is returned, but es keeps the IDESAME assigned above.
                if (this.Insert(es)) return es;
                return null;
            }
        }

        /// <summary>
        /// Writes only the NOTE column of the row located by patient id and exam id.
        /// </summary>
        public bool UpdateNote(Esame o)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = o.IDPAZIENTE;
            DbParameter pIDESAME = this.newParameter(AnaField.IDESAME, DbType.Int32); pIDESAME.Value = o.IDESAME;
            DbParameter pNote = this.newParameter(AnaField.NOTE, DbType.String); pNote.Value = o.Note;
            // The leading 2 matches the two key parameters placed first, as in Update.
            return this.ExecuteUpdate(2, pIDPAZIENTE, pIDESAME, pNote);
        }

        /// <summary>
        /// Rewrites every stored column of the row that the two leading key parameters locate.
        /// </summary>
        public override bool Update(Esame o)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = o.IDPAZIENTE;
            DbParameter pIDESAME = this.newParameter(AnaField.IDESAME, DbType.Int32); pIDESAME.Value = o.IDESAME;

            DbParameter pIDSTUDIO = this.newParameter(AnaField.IDSTUDIO, DbType.Int32); pIDSTUDIO.Value = o.IDSTUDIO;
            DbParameter pCODESAME = this.newParameter(AnaField.CODESAME, DbType.String); pCODESAME.Value = o.CODESAME;
            // Stored as ticks, matching how the reads compare dates and how Parse rebuilds them.
            DbParameter pData = this.newParameter(AnaField.DATA, DbType.Int64); pData.Value = o.Data.Ticks;
            DbParameter pDurataEsame_ms = this.newParameter(AnaField.DURATAESAME_MS, DbType.Int32); pDurataEsame_ms.Value = o.DurataEsame_ms;
            DbParameter pStato = this.newParameter(AnaField.STATO, DbType.Int32); pStato.Value = (Int32)o.Stato;
            DbParameter pNote = this.newParameter(AnaField.NOTE, DbType.String); pNote.Value = o.Note;
            DbParameter pDescrizione = this.newParameter(AnaField.DESCRIZIONE, DbType.String); pDescrizione.Value = o.Descrizione;
            DbParameter pDatiPesate = this.newParameter(AnaField.DATIPESATE, DbType.Binary); pDatiPesate.Value = o.DatiPesate;
            DbParameter pHz = this.newParameter(AnaField.HZ, DbType.Double); pHz.Value = o.Hz;
            DbParameter pCanale = this.newParameter(AnaField.CANALE, DbType.Int32); pCanale.Value = o.Canale;
            DbParameter pVersioneSoftware = this.newParameter(AnaField.VERSIONESOFTWARE, DbType.Int32); pVersioneSoftware.Value = o.VersioneSoftware;
            DbParameter pCodStudioEsterno = this.newParameter(AnaField.COD_STUDIO_ESTERNO, DbType.String); pCodStudioEsterno.Value = o.CodStudioEsterno;
            DbParameter pCodDottoreEsterno = this.newParameter(AnaField.COD_DOTTORE_ESTERNO, DbType.String); pCodDottoreEsterno.Value = o.CodDottoreEsterno;
            // The unsigned flags are stored as int: for example, 0x80000000 becomes -2147483648
            // here, and Parse casts it back to 2147483648.
            DbParameter pBitArr = this.newParameter(AnaField.BITARRAY, DbType.Int32); pBitArr.Value = (int)o.BitArr;
            DbParameter pMonoPodalico = this.newParameter(AnaField.MONOPODALICO, DbType.Int32); pMonoPodalico.Value = (int)o.MonoPodalico;
            return ExecuteUpdate(2, pIDPAZIENTE, pIDESAME, pIDSTUDIO, pCODESAME, pData, pDurataEsame_ms, pStato, pNote, pDescrizione, pDatiPesate, pHz, pCanale, pVersioneSoftware, pCodStudioEsterno, pCodDottoreEsterno, pBitArr, pMonoPodalico);
        }

        // ---------------

        public override bool Insert(Esame o)
        {
            // The parameters follow the column positions 0 to 16 that Parse reads, so a new column
            // must be added at the same place in both.
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = o.IDPAZIENTE;
            DbParameter pIDESAME = this.newParameter(AnaField.IDESAME, DbType.Int32); pIDESAME.Value = o.IDESAME;
            DbParameter pIDSTUDIO = this.newParameter(AnaField.IDSTUDIO, DbType.Int32); pIDSTUDIO.Value = o.IDSTUDIO;
            DbParameter pCODESAME = this.newParameter(AnaField.CODESAME, DbType.String); pCODESAME.Value = o.CODESAME;
            DbParameter pData = this.newParameter(AnaField.DATA, DbType.Int64); pData.Value = o.Data.Ticks;
            DbParameter pDurataEsame_ms = this.newParameter(AnaField.DURATAESAME_MS, DbType.Int32); pDurataEsame_ms.Value = o.DurataEsame_ms;
            DbParameter pStato = this.newParameter(AnaField.STATO, DbType.Int32); pStato.Value = (Int32)o.Stato;
            DbParameter pNote = this.newParameter(AnaField.NOTE, DbType.String); pNote.Value = o.Note;
            DbParameter pDescrizione = this.newParameter(AnaField.DESCRIZIONE, DbType.String); pDescrizione.Value = o.Descrizione;
            DbParameter pDatiPesate = this.newParameter(AnaField.DATIPESATE, DbType.Binary); pDatiPesate.Value = o.DatiPesate;
            DbParameter pHz = this.newParameter(AnaField.HZ, DbType.Double); pHz.Value = o.Hz;
            DbParameter pCanale = this.newParameter(AnaField.CANALE, DbType.Int32); pCanale.Value = o.Canale;
            DbParameter pVersioneSoftware = this.newParameter(AnaField.VERSIONESOFTWARE, DbType.Int32); pVersioneSoftware.Value = o.VersioneSoftware;
            DbParameter pCodStudioEsterno = this.newParameter(AnaField.COD_STUDIO_ESTERNO, DbType.String); pCodStudioEsterno.Value = o.CodStudioEsterno;
            DbParameter pCodDottoreEsterno = this.newParameter(AnaField.COD_DOTTORE_ESTERNO, DbType.String); pCodDottoreEsterno.Value = o.CodDottoreEsterno;
            DbParameter pBitArr = this.newParameter(AnaField.BITARRAY, DbType.Int32); pBitArr.Value = (int)o.BitArr;
            DbParameter pMonoPodalico = this.newParameter(AnaField.MONOPODALICO, DbType.Int32); pMonoPodalico.Value = (int)o.MonoPodalico;
            return this.ExecuteInsert(pIDPAZIENTE, pIDESAME, pIDSTUDIO, pCODESAME, pData, pDurataEsame_ms, pStato, pNote, pDescrizione, pDatiPesate, pHz, pCanale, pVersioneSoftware, pCodStudioEsterno, pCodDottoreEsterno, pBitArr, pMonoPodalico);
        }

        //------------------

        public override bool Delete(Esame o)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = o.IDPAZIENTE;
            DbParameter pIDESAME = this.newParameter(AnaField.IDESAME, DbType.Int32); pIDESAME.Value = o.IDESAME;
            return ExecuteDelete(pIDPAZIENTE, pIDESAME);
        }

        //------------------
        public bool DeleteEsamiPaziente(int IDPAZIENTE)
        {
            DbParameter pIDPAZIENTE = this.newParameter(AnaField.IDPAZIENTE, DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            // Only the patient id is given, so every exam of that patient is removed.
            return ExecuteDelete(pIDPAZIENTE);
        }

        //------------------

        public override Esame Parse(DbDataReader dr)
        {
            // Column positions 0 to 16 must match the Esami table order. GetEnum receives InAttesa
            // and Entrambi as the fallback values for state and MonoPodalico.
            return new Esame
            {
                IDPAZIENTE = this.GetInt32(dr, 0),
                IDESAME = this.GetInt32(dr, 1),
                IDSTUDIO = this.GetInt32(dr, 2),
                CODESAME = this.GetString(dr, 3),
                Data = this.GetLongDateTime(dr, 4),
                DurataEsame_ms = this.GetInt32(dr, 5),
                Stato = this.GetEnum<EsameStatoEnum>(dr, 6, EsameStatoEnum.InAttesa),
                Note = this.GetString(dr, 7),
                Descrizione = this.GetString(dr, 8),
                DatiPesate = this.GetBytes(dr, 9),
                Hz = this.GetDouble(dr, 10),
                Canale = this.GetInt32(dr, 11),
                VersioneSoftware = this.GetInt32(dr, 12),
                CodStudioEsterno = this.GetString(dr, 13),
                CodDottoreEsterno = this.GetString(dr, 14),
                BitArr = (UInt32)this.GetInt32(dr, 15),
                MonoPodalico = this.GetEnum<MonoPodalicoEnum>(dr, 16, MonoPodalicoEnum.Entrambi)
            };
        }

        #endregion // SCRIVI
    }
}
