/*
 * Loads and stores muscle records from the Muscoli table, keyed by a string code, through the
 * DM<Muscolo> base. The two Carica methods read the whole table once and index it, either by code
 * or grouped by chain, so callers can look muscles up without further queries. The write methods
 * encode the bitmap as JPEG bytes. Parse decodes that column back into a bitmap while reading
 * columns 0 to 7 by position.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data.Common;
using System.Data;

using ValbeFen.Entita;
using System.Drawing.Imaging;

namespace ValbeFen.Data
{

    public class DMMuscoloLocal : DM<Muscolo>
    {
        public static DMMuscoloLocal DM;
        /// <summary>
        /// Each construction replaces the static DM, so it refers to the latest instance.
        /// </summary>
        public DMMuscoloLocal() : base("Muscoli") { DM = this; }

        #region LEGGI

        public Muscolo Leggi1(string Codice)
        {
            // Selects the single muscle whose code matches exactly.
            DbParameter pCodice = this.newParameter(AnaField.CODICE, DbType.String); pCodice.Value = Codice;
            return this.ExecuteSelect1(pCodice);
        }

        // ---------------

        public List<Muscolo> LeggiTutto()
        {
            return this.ExecuteSelect();
        }

        //--------------------------
        public int LeggiTuttoCount()
        {
            return this.ExecuteSelectCount();
        }

        // ---------------

        public Dictionary<string, Muscolo> CaricaMuscoli()
        {
            var list = this.LeggiTutto();
            var dictionary = new Dictionary<string, Muscolo>();
            foreach (var m in list)
            {
                // Rows with an empty code are skipped, and a second row with a code already added
                // makes Dictionary.Add throw ArgumentException.
                if (m == null || m.Codice.Length == 0) continue;
                dictionary.Add(m.Codice, m);
            }
            return dictionary;
        }

        /// <summary>
        /// Groups all muscles by Catena and keeps the read order within each list; for example, A
        /// and B in chain X and C in chain Y give X:[A,B] and Y:[C].
        /// </summary>
        public Dictionary<string, List<Muscolo>> CaricaCateneMuscoli()
        {
            var list = this.LeggiTutto();
            var dictionary = new Dictionary<string, List<Muscolo>>();
            foreach (var m in list)
            {
                // Uses the same skip rule as CaricaMuscoli, so a muscle with an empty code is left
                // out of every chain.
                if (m == null || m.Codice.Length == 0) continue;
                // The first muscle seen for a chain creates its list, and later muscles in that
                // chain are appended to it.
                if (dictionary.ContainsKey(m.Catena))
                {
                    dictionary[m.Catena].Add(m);
                }
                else
                {
                    var listMuscoli = new List<Muscolo>();
                    listMuscoli.Add(m);
                    dictionary.Add(m.Catena, listMuscoli);
                }
            }
            return dictionary;
        }

        #endregion // LEGGI








        #region SCRIVI

        public override bool Update(Muscolo o)
        {
            DbParameter pCodice = this.newParameter(AnaField.CODICE, DbType.String); pCodice.Value = o.Codice;
            DbParameter pDescrizione = this.newParameter(AnaField.DESCRIZIONE, DbType.String); pDescrizione.Value = o.Descrizione;
            DbParameter pCatena = this.newParameter(AnaField.CATENA, DbType.String); pCatena.Value = o.Catena;
            DbParameter pDescrizioneFunzionale = this.newParameter(AnaField.DESCRIZIONEFUNZ, DbType.String); pDescrizioneFunzionale.Value = o.DescrizioneFunzionale;
            DbParameter pSegmentoCorporeo = this.newParameter(AnaField.SEGMENTOCORP, DbType.String); pSegmentoCorporeo.Value = o.SegmentoCorporeo;
            // A missing image is written as null; otherwise it is re-encoded as JPEG, which is
            // lossy, so each update compresses the picture again.
            DbParameter pImmagine = this.newParameter(AnaField.IMMAGINE, DbType.Binary); pImmagine.Value = (o.Immagine != null) ? Uty.BitmapDataFromBitmap(o.Immagine, ImageFormat.Jpeg) : null;
            DbParameter pEntitaUtente = this.newParameter(AnaField.ENTITAUTENTE, DbType.Boolean); pEntitaUtente.Value = o.EntitaUtente;
            DbParameter pBitArr = this.newParameter(AnaField.BITARRAY, DbType.Int32); pBitArr.Value = (int)o.BitArr;
            // Codice, placed first and counted by the leading 1, locates the row that the
            // remaining columns overwrite.
            return this.ExecuteUpdate(1, pCodice, pDescrizione, pCatena, pDescrizioneFunzionale, pSegmentoCorporeo, pImmagine, pEntitaUtente, pBitArr);
        }
        
        // ---------------

        public override bool Insert(Muscolo o)
        {
            DbParameter pCodice = this.newParameter(AnaField.CODICE, DbType.String); pCodice.Value = o.Codice;
            DbParameter pDescrizione = this.newParameter(AnaField.DESCRIZIONE, DbType.String); pDescrizione.Value = o.Descrizione;
            DbParameter pCatena = this.newParameter(AnaField.CATENA, DbType.String); pCatena.Value = o.Catena;
            DbParameter pDescrizioneFunzionale = this.newParameter(AnaField.DESCRIZIONEFUNZ, DbType.String); pDescrizioneFunzionale.Value = o.DescrizioneFunzionale;
            DbParameter pSegmentoCorporeo = this.newParameter(AnaField.SEGMENTOCORP, DbType.String); pSegmentoCorporeo.Value = o.SegmentoCorporeo;
            // Uses the same JPEG conversion as Update, so both write paths store the same format.
            DbParameter pImmagine = this.newParameter(AnaField.IMMAGINE, DbType.Binary); pImmagine.Value = (o.Immagine != null) ? Uty.BitmapDataFromBitmap(o.Immagine, ImageFormat.Jpeg) : null;
            DbParameter pEntitaUtente = this.newParameter(AnaField.ENTITAUTENTE, DbType.Boolean); pEntitaUtente.Value = o.EntitaUtente;
            DbParameter pBitArr = this.newParameter(AnaField.BITARRAY, DbType.Int32); pBitArr.Value = (int)o.BitArr;
            return this.ExecuteInsert(pCodice, pDescrizione, pCatena, pDescrizioneFunzionale, pSegmentoCorporeo, pImmagine, pEntitaUtente, pBitArr);
        }

        // ----------------

        public override bool Delete(Muscolo o)
        {
            DbParameter pCodice = this.newParameter(AnaField.CODICE, DbType.String); pCodice.Value = o.Codice;
            // Deletes by code alone.
            return ExecuteDelete(pCodice);
        }
        #endregion

        // ----------------

        public override Muscolo Parse(DbDataReader dr)
        {
            // Positions 0 to 7 follow the order in which Insert writes the columns. Column 5 is
            // decoded back into a bitmap, and BitArr is cast to uint so that negative stored ints
            // become high flag values.
            var o = new Muscolo();
            o.Codice = this.GetString(dr, 0);
            o.Descrizione = this.GetString(dr, 1);
            o.Catena = this.GetString(dr, 2);
            o.DescrizioneFunzionale = this.GetString(dr, 3);
            o.SegmentoCorporeo = this.GetString(dr, 4);
            o.Immagine = this.GetBitmapBinary(dr, 5);
            o.EntitaUtente = this.GetBoolean(dr, 6);
            o.BitArr = (uint)this.GetInt32(dr, 7);
            return o;
        }

        // ----------------

    }
}
