/*
 * Holds the process-wide SQLite connections that every data-access object shares: one to the
 * internal database and, on request, one to an external database file. Istanze.isMono picks
 * between the Mono and System.Data.SQLite providers and their connection-string formats. Open and
 * Close create and dispose the static connections under one lock. Instances only choose which
 * shared connection DbConn returns. Failures are not thrown; they are logged and recorded in
 * Istanze.IsDBError and Istanze.LastDBException.
 */
using System;
using System.Data.Common;
using System.IO;
namespace ValbeFen.Data
{
    /// <summary>
    /// Gestore Astratto DB
    /// </summary>
    public class DMA
    {
        /// <summary>
        /// Guards the static connections and connection strings, so Open, Close and the setters
        /// never interleave.
        /// </summary>
        protected static object dbLock = new object();
        /// <summary>
        /// Built once, when the type is first initialized, so Istanze.PathDati must already be set
        /// by then; later changes to PathDati are ignored unless SetConnectionString replaces this
        /// string.
        /// </summary>
        protected static string ConnectionString = @"Data Source=" + Istanze.PathDati + Path.DirectorySeparatorChar+ "Data" + Path.DirectorySeparatorChar + "LizardDB.sdb;Version=3;Compress=True;";
        protected static string ConnectionStringMono = "URI=file:Data/LizardDB.sdb";
        protected static string ConnectionStringExtern = "Data Source=Data"+ Path.DirectorySeparatorChar + "LizardDB.sdb;Version=3;Compress=True;";
        protected static string ConnectionStringMonoExtern = "URI=file:Data/LizardDB.sdb";

        protected static string ConnectionStringExternDefault = "Data Source={0};Version=3;Compress=True;";
        protected static string ConnectionStringMonoExternDefault = "URI=file:{0}";

        /// <summary>
        /// Shared by all DMA instances; null means either not opened yet or a failed open.
        /// </summary>
        protected static DbConnection DbConnInn = null;
        protected static DbConnection DbConnExt = null;

   


        protected static string _ExternDbPath = string.Empty;
        protected static string ExternDbPath
        {
            get { return DMA._ExternDbPath; }
            set { DMA._ExternDbPath = value; }
        }
        private bool _IsExternDB;

        protected static bool isMono
        {
            get { return Istanze.isMono; }
        }

#region Methods-DB
        /// <summary>
        /// Records the failure globally instead of throwing; Istanze.StartDB clears these flags on
        /// the next start.
        /// </summary>
        protected static void OnErrorDB(Exception ex)
        {
            Istanze.IsDBError = true;
            Istanze.LastDBException = ex;
        }
        /// <summary>
        /// Opens the internal connection, and the external one only when IsExternDB is true. A
        /// connection that is already non-null is left alone, so a changed connection string takes
        /// effect only after Close.
        /// </summary>
        public static void Open(bool IsExternDB)
        {
            lock (DMA.dbLock)
            {
                if (DbConnInn == null)
                {
                    try
                    {
                        if (isMono)
                            DbConnInn = new Mono.Data.SqliteClient.SqliteConnection(ConnectionStringMono);
                        else
                            DbConnInn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
                        DbConnInn.Open();
                    }
                    catch (Exception ex)
                    {
                        OnErrorDB(ex);
                        Log.writeLog("Errore Apertura DB: " + ex.Message);
                        // The half-built connection is disposed and reset to null, so the next
                        // Open retries from scratch and DbConn returns null meanwhile.
                        if (DbConnInn != null)
                        {
                            DbConnInn.Dispose();
                            DbConnInn = null;
                        }
                    }
                }
                if (IsExternDB)
                {
                    if (DbConnExt == null)
                    {
                        try
                        {
                            if (isMono)
                                DbConnExt = new Mono.Data.SqliteClient.SqliteConnection(ConnectionStringMonoExtern);
                            else
                                DbConnExt = new System.Data.SQLite.SQLiteConnection(ConnectionStringExtern);
                            DbConnExt.Open();
                        }
                        catch (Exception ex)
                        {
                            OnErrorDB(ex);
                            Log.writeLog("Errore Apertura DB EXT: " + ex.Message);
                            if (DbConnExt != null)
                            {
                                DbConnExt.Dispose();
                                DbConnExt = null;
                            }
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// Each connection is closed in its own try, so an error on the internal one still lets the
        /// external one close; a field is reset to null only if Close and Dispose both succeed.
        /// </summary>
        public static void Close()
        {
            lock (DMA.dbLock)
            {
                try
                {
                    if (DbConnInn != null)
                    {
                        DbConnInn.Close();
                        DbConnInn.Dispose();
                        DbConnInn = null;
                    }
                }
                catch (Exception ex)
                {
                    OnErrorDB(ex);
                    Log.writeLog("Errore Chiusura DB: " + ex.Message);
                }
                try
                {
                    if (DbConnExt != null)
                    {
                        DbConnExt.Close();
                        DbConnExt.Dispose();
                        DbConnExt = null;
                    }
                }
                catch (Exception ex)
                {
                    OnErrorDB(ex);
                    Log.writeLog("Errore Chiusura DB EXT: " + ex.Message);
                }
            }
        }
        public static void SetConnectionString(string newConnectionString)
        {
            lock (DMA.dbLock)
            {
                ConnectionString = newConnectionString;
            }
        }
        public static void SetConnectionStringExtern(string DbPathFile)
        {
            lock (DMA.dbLock)
            {
                ExternDbPath = DbPathFile;
                // For example, DbPathFile "D:\archivio.sdb" gives "Data
                // Source=D:\archivio.sdb;Version=3;Compress=True;" and "URI=file:D:\archivio.sdb".
                ConnectionStringExtern = string.Format(ConnectionStringExternDefault, DbPathFile);
                ConnectionStringMonoExtern = string.Format(ConnectionStringMonoExternDefault, DbPathFile);
            }
        }

        
#endregion
        public DMA()
        {
            _IsExternDB = false;
        }
        public DMA(bool isExternDB)
        {
            _IsExternDB = isExternDB;
        }
        public bool IsExternDB
        {
            get { return _IsExternDB; }
            set { _IsExternDB = value; }
        }
        /// <summary>
        /// The instance flag picks the connection, but the value returned is the shared static one,
        /// which stays null until Open succeeds for that database.
        /// </summary>
        public DbConnection DbConn
        {
            get
            {
                if (_IsExternDB)
                    return DbConnExt;
                else
                    return DbConnInn;
            }
        }
    }
}
