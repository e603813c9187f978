/*
 * Reads and writes the Licenza table through the DM<Licenza> base, with IDSTUDIO identifying a
 * row. Lookups pass an IDSTUDIO parameter to the base select helpers, and both update methods
 * write the same four columns. Parse maps reader columns 0 to 15 by position into a Licenza,
 * rebuilding dates from ticks and flags from a signed int.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using Licenza = ValbeFen.Entita.Licenza;

using ValbeFen.Entita;

namespace ValbeFen.Data
{
    public class DMLicenzaLocal : DM<Licenza>
    {
        public static int IDSTUDIO_ini = 0;
        public static string Titolare_ini = string.Empty;

        // ---------------

        public static DMLicenzaLocal DM = null;
        /// <summary>
        /// Each construction replaces the static DM, so it refers to the latest instance.
        /// </summary>
        public DMLicenzaLocal() : base("Licenza") { DM = this; }

        #region LEGGI

        /// <summary>
        /// Returns the licence row for one IDSTUDIO, as picked by the base ExecuteSelect1.
        /// </summary>
        public Licenza Leggi1(int IDSTUDIO)
        {
            DbParameter pIDSTUDIO = this.newParameter(AnaField.IDSTUDIO, DbType.Int32); pIDSTUDIO.Value = IDSTUDIO;
            return this.ExecuteSelect1(pIDSTUDIO);
        }

        // ---------------

        public List<Licenza> LeggiTutto()
        {
            return this.ExecuteSelect();
        }

        #endregion // LEGGI








        #region SCRIVI

        public override bool Update(Licenza o)
        {
            // IDSTUDIO, placed first and counted by the leading 1, locates the row. Only
            // ProductKey, Hash3 and BitArr are written, so the dates, the other hashes and the
            // codes stay unchanged.
            DbParameter pIDSTUDIO = this.newParameter(AnaField.IDSTUDIO, DbType.Int32); pIDSTUDIO.Value = o.IDSTUDIO;
            DbParameter pProductKey = this.newParameter(AnaField.PRODUCTKEY, DbType.String); pProductKey.Value = o.ProductKey;
            DbParameter pHash3 = this.newParameter(AnaField.HASH3, DbType.Binary); pHash3.Value = o.Hash3;
            DbParameter pBitArray = this.newParameter(AnaField.BITARRAY, DbType.Int32); pBitArray.Value = (int)o.BitArr;
            return this.ExecuteUpdate(1, pIDSTUDIO, pProductKey, pHash3, pBitArray);
        }

        //--------------------

        public bool UpdateProductKey(Licenza o)
        {
            // Sends exactly the same parameters as Update, so both calls have the same effect on
            // the row.
            DbParameter pIDSTUDIO = this.newParameter(AnaField.IDSTUDIO, DbType.Int32); pIDSTUDIO.Value = o.IDSTUDIO;
            DbParameter pProductKey = this.newParameter(AnaField.PRODUCTKEY, DbType.String); pProductKey.Value = o.ProductKey;
            DbParameter pHash3 = this.newParameter(AnaField.HASH3, DbType.Binary); pHash3.Value = o.Hash3;
            DbParameter pBitArray = this.newParameter(AnaField.BITARRAY, DbType.Int32); pBitArray.Value = (int)o.BitArr;
            return this.ExecuteUpdate(1, pIDSTUDIO, pProductKey, pHash3, pBitArray);
        }

        //--------------------

        public override bool Insert(Licenza o)
        {
            var dr = this.ExecuteInsert();
            return dr;
        }

        // ----------------

        public override bool Delete(Licenza o)
        {
            // Removes the row matching the licence's IDSTUDIO.
            DbParameter pIDSTUDIO = this.newParameter(AnaField.IDSTUDIO, DbType.Int32); pIDSTUDIO.Value = o.IDSTUDIO;
            return ExecuteDelete(pIDSTUDIO);
        }
        #endregion

        // ----------------

        public override Licenza Parse(DbDataReader dr)
        {
            // Dates come from tick columns through GetLongDateTime, Tipo falls back to Trial, and
            // BitArr is read as int and cast to uint so that flags above int.MaxValue come back
            // intact.
            var o = new Licenza
            {
                IDSTUDIO = this.GetInt32(dr, 0),
                Titolare = this.GetString(dr, 1),
                Tipo = this.GetEnum<LicenzaTipoEnum>(dr, 2, LicenzaTipoEnum.Trial),
                DataInizio = this.GetLongDateTime(dr, 3),
                DataFine = this.GetLongDateTime(dr, 4),
                DataUpdate = this.GetLongDateTime(dr, 5),
                Hash = this.GetBytes(dr, 6),
                DataUltimoUtilizzo = this.GetLongDateTime(dr, 7),
                Hash2 = this.GetBytes(dr, 8),
                ProductKey = this.GetString(dr, 9),
                Hash3 = this.GetBytes(dr, 10),
                ActivationCode = this.GetString(dr, 11),
                Hash4 = this.GetBytes(dr, 12),
                ActivationCodeTelephone = this.GetString(dr, 13),
                Hash5 = this.GetBytes(dr, 14),
                BitArr = (uint)this.GetInt32(dr, 15)
            };
            return o;
        }

        // ----------------

    }
}
