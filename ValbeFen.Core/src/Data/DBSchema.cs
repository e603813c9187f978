using System;
using System.Data.Common;
using System.IO;

namespace ValbeFen.Data
{
    /// <summary>
    /// Creates the database file from the schema shipped in this assembly (LizardDB.sql), through
    /// the same provider the data layer uses (Istanze.isMono).
    /// </summary>
    public static class DBSchema
    {
        /// <summary>
        /// Creates &lt;pathDati&gt;/Data/LizardDB.sdb with its tables and seed rows when it does not
        /// exist; returns true when it was created. An existing file is left untouched.
        /// </summary>
        public static bool CreaSeMancante(string pathDati)
        {
            string dir = Path.Combine(pathDati, "Data");
            string file = Path.Combine(dir, "LizardDB.sdb");
            if (File.Exists(file))
                return false;
            Directory.CreateDirectory(dir);

            string sql;
            using (Stream s = typeof(DBSchema).Assembly.GetManifestResourceStream("ValbeFen.Data.LizardDB.sql"))
            using (StreamReader r = new StreamReader(s))
                sql = r.ReadToEnd();

            try
            {
                DbConnection conn;
                if (Istanze.isMono)
                    conn = new Mono.Data.SqliteClient.SqliteConnection("URI=file:" + file);
                else
                    conn = new System.Data.SQLite.SQLiteConnection("Data Source=" + file + ";Version=3;");
                using (conn)
                {
                    conn.Open();
                    using (DbTransaction t = conn.BeginTransaction())
                    {
                        DbCommand cmd;
                        if (Istanze.isMono)
                            cmd = new Mono.Data.SqliteClient.SqliteCommand(sql, (Mono.Data.SqliteClient.SqliteConnection)conn);
                        else
                            cmd = new System.Data.SQLite.SQLiteCommand(sql, (System.Data.SQLite.SQLiteConnection)conn);
                        using (cmd)
                        {
                            cmd.Transaction = t;
                            cmd.ExecuteNonQuery();
                        }
                        t.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.writeLog("Errore creazione DB: " + ex.Message);
                // A half-made file would be taken as a valid database at the next start.
                try { File.Delete(file); } catch { }
                throw;
            }
            return true;
        }
    }
}
