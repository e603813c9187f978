/*
 * Reads a whole table from a Jet (.mdb) database file over OLE DB and returns it as a list of
 * rows, each row a list of objects. The connection string is built per call from a template
 * holding the file path, so each call opens and closes its own connection. The first returned row
 * holds the column names, and each later row holds one record's values in column order.
 */
#region

using ValbeFen.Entita;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;


#endregion

namespace ValbeFen.Data
{
    #region DAO

    #region DBAccess
    public static class DBAccess
    {
        /// <summary>
        /// Template for string.Format, where the {0} slot receives the full path of the .mdb file
        /// passed to LeggiTutto.
        /// </summary>
        private static string ConnString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=True";
        /// <summary>
        /// Gets all the records in a table.
        /// </summary>
        /// <param name="Tabella">The name of the table to read.</param>
        /// <returns></returns>
        public static List<List<Object>> LeggiTutto(string Tabella, string MDBFileFullPath)
        {
            List<List<Object>> Risultato = new List<List<Object>>();
            string tmpconnString = string.Format(ConnString, MDBFileFullPath);
            OleDbConnection conn = null;
            OleDbCommand cmd = null;
            OleDbDataReader sqlReader = null;

            try
            {
                conn = new OleDbConnection(tmpconnString);
                // The table name is wrapped in square brackets with each ] doubled, so a name such
                // as a]b becomes [a]]b] and stays a single identifier.
                cmd = new OleDbCommand("select * from [" + Tabella.Replace("]", "]]") + "]", conn);
                conn.Open();
                sqlReader = cmd.ExecuteReader();

                // Tracks whether the header row has been written. It is added inside the loop, so
                // an empty table yields an empty list with no header at all.
                bool intest = false;
                while (sqlReader.Read())
                {
                    List<Object> riga = new List<object>();
                    if (!intest)
                    {
                        for (int i = 0; i < sqlReader.FieldCount; i++)
                        {
                            riga.Add(sqlReader.GetName(i));
                        }
                        Risultato.Add(riga);
                        // A fresh list is needed because the header list is already stored in
                        // Risultato, and reusing it would append the first record's values to the
                        // header.
                        riga = new List<object>();
                        intest = true;
                    }
                    for (int i = 0; i < sqlReader.FieldCount; i++)
                    {
                        riga.Add(sqlReader.GetValue(i));
                    }
                    // For a table with columns A and B and two records, Risultato ends as [A,B],
                    // [a1,b1], [a2,b2].
                    Risultato.Add(riga);
                }
                //Clean up, first the reader, then the connection
                sqlReader.Close();
                conn.Close();
            }
            catch (Exception ex)
            {
                // On any failure the error is logged, the resources are released and the
                // exception is passed on to the caller.
                Log.writeLog("Errore ACCESS DB: " + ex.Message);

                if (sqlReader != null)
                {
                    if (!sqlReader.IsClosed)
                        sqlReader.Close();

                    sqlReader.Dispose();
                    sqlReader = null;
                }

                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (conn != null)
                {
                    if (conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                    conn = null;
                }
                throw;
            }

            return Risultato;
        }
    }
    #endregion DBAccess

    #endregion DAO
}
