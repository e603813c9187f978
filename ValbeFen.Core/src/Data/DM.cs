/*
 * Generic SQLite data-access base. Derived models supply Parse, Insert, Update and Delete for one
 * entity type T. This class builds SQL text from arrays of DbParameter, runs it on the connection
 * inherited from DMA and turns rows into a List<T>. Each command is built for either the Mono
 * SQLite provider or System.Data.SQLite, depending on isMono, and runs under the shared dbLock.
 * The CRUD builders rely on the Genera helpers, which write column names into the SQL and then
 * rename each parameter in place to a unique placeholder, so a parameter array must be built fresh
 * for each call. Errors raised while running a command are caught and logged, and the methods then
 * return an empty or partial list, 0, null or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Text;
using ValbeFen;

namespace ValbeFen.Data
{
    /// <summary>
    /// T is the row entity: Parse turns the reader's current row into one T, and the Execute
    /// helpers below collect those into lists.
    /// </summary>
    public abstract class DM<T> : DMA
    {
        #region Abstract methods
        /// <summary>
        /// Each returns whether the change succeeded; UpdateList, InsertList and DeleteList count
        /// the true results.
        /// </summary>
        public abstract bool Update(T o);
        public abstract bool Insert(T o);
        public abstract bool Delete(T o);
        /// <summary>
        /// Called once per row while the reader is positioned on it; returning null drops that row
        /// from the result list instead of stopping the read.
        /// </summary>
        public abstract T Parse(DbDataReader dr);
        #endregion

        #region Proprietà e Costruttori
        /// <summary>
        /// Target table for the overloads without a Table argument; it also starts the placeholder
        /// prefixes, e.g. TableName + "S" in ExecuteSelect.
        /// </summary>
        protected string TableName;
        /// <summary>
        /// Opens the connection at construction with the non-external setting, so a subclass
        /// instance can query as soon as it exists.
        /// </summary>
        protected DM(string _TableName)
        {
            TableName = _TableName;
            Open(false);
        }

        /// <summary>
        /// The flag reaches both the base constructor and Open, so both see the same
        /// external-database choice.
        /// </summary>
        protected DM(string _TableName, bool IsExternDB)
            : base(IsExternDB)
        {
            TableName = _TableName;
            Open(IsExternDB);
        }


        #endregion

        #region Select database
        /// <summary>
        /// Esecuzione di query e ritorno dati
        /// </summary>
        /// <param name="sql">Query SQL</param>
        protected List<T> ExecuteReader(string sql)
        {
            #region SetVariabili
            var lista = new List<T>();
            #endregion

            // dbLock serialises all commands on the shared connection; the whole read, including
            // every Parse call, happens inside the lock.
            lock (dbLock)
            {
                try
                {
                    DbCommand cmd;
                    // The cast must match the connection's real type: with isMono set, DbConn has
                    // to be a Mono SqliteConnection, otherwise a System.Data.SQLite one, or the
                    // cast throws and lands in the catch.
                    if (isMono)
                        cmd = new global::Mono.Data.SqliteClient.SqliteCommand(sql, (global::Mono.Data.SqliteClient.SqliteConnection)this.DbConn);
                    else
                        cmd = new System.Data.SQLite.SQLiteCommand(sql, (System.Data.SQLite.SQLiteConnection)this.DbConn);

                    // The reader is disposed first and then the command, both when the block ends
                    // normally and when Parse throws.
                    using (cmd)
                    using (DbDataReader dr = cmd.ExecuteReader())
                    {
                        // With no rows the list simply stays empty.
                        if (dr != null && dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                var o = Parse(dr);
                                if (o != null)
                                    lista.Add(o);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure midway keeps the rows already parsed, so the caller can receive a
                    // partial list with no sign of the error besides OnErrorDB and the log.
                    DMA.OnErrorDB(ex);
                    Log.writeLog("Errore READ DB: " + ex.Message + " - " + sql);
                }
            }
            // The result is never null; at worst it is an empty list.
            return lista;
        }

        /// <summary>
        /// Esecuzione di query e ritorno dati
        /// </summary>
        /// <param name="sql">Query SQL</param>
        protected List<T> ExecuteReader(string sql, params DbParameter[] sql_params)
        {
            #region SetVariabili
            var lista = new List<T>();
            #endregion

            lock (dbLock)
            {
                try
                {
                    DbCommand cmd;
                    if (isMono)
                        cmd = new global::Mono.Data.SqliteClient.SqliteCommand(sql, (global::Mono.Data.SqliteClient.SqliteConnection)this.DbConn);
                    else
                        cmd = new System.Data.SQLite.SQLiteCommand(sql, (System.Data.SQLite.SQLiteConnection)this.DbConn);

                    // Each parameter's ParameterName must already equal the placeholder written in
                    // sql, which the Genera helpers ensure by renaming them.
                    foreach (var pre in sql_params)
                        cmd.Parameters.Add(pre);

                    using (cmd)
                    using (DbDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr != null && dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                var o = Parse(dr);
                                if (o != null)
                                    lista.Add(o);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DMA.OnErrorDB(ex);
                    Log.writeLog("Errore READ PARAM DB: " + ex.Message + " - " + sql);
                }
            }
            return lista;
        }
        #endregion

        #region NonQuery database
        /// <summary>
        /// Esegue una query che ritorna il numero di righe coinvolte
        /// </summary>
        /// <param name="sql">Query SQL</param>
        protected int ExecuteNonQuery(string sql)
        {
            // Stays 0 if the command throws, so a failure and a statement that touched no rows
            // return the same value.
            int esito = 0;

            lock (dbLock)
            {
                try
                {
                    DbCommand cmd;
                    if (isMono)
                        cmd = new global::Mono.Data.SqliteClient.SqliteCommand(sql, (global::Mono.Data.SqliteClient.SqliteConnection)this.DbConn);
                    else
                        cmd = new System.Data.SQLite.SQLiteCommand(sql, (System.Data.SQLite.SQLiteConnection)this.DbConn);

                    esito = cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    DMA.OnErrorDB(ex);
                    Log.writeLog("Errore READ NONQUERY DB: " + ex.Message + " - " + sql);
                }
            }

            return esito;
        }

        /// <summary>
        /// Esegue una query che ritorna il numero di righe coinvolte
        /// </summary>
        /// <param name="sql">Query SQL</param>
        protected int ExecuteNonQuery(string sql, params DbParameter[] sql_params)
        {
            int esito = 0;

            lock (dbLock)
            {
                try
                {
                    DbCommand cmd;
                    if (isMono)
                        cmd = new global::Mono.Data.SqliteClient.SqliteCommand(sql, (global::Mono.Data.SqliteClient.SqliteConnection)this.DbConn);
                    else
                        cmd = new System.Data.SQLite.SQLiteCommand(sql, (System.Data.SQLite.SQLiteConnection)this.DbConn);

                    foreach (var pre in sql_params)
                        cmd.Parameters.Add(pre);

                    esito = cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    DMA.OnErrorDB(ex);
                    Log.writeLog("Errore READ NONQUERY PARAM DB: " + ex.Message + " - " + sql);
                }
            }

            return esito;
        }

        /// <summary>
        /// Returns the first column of the first row boxed as the provider gives it, or null after
        /// an error.
        /// </summary>
        protected object ExecuteScalar(string sql)
        {
            lock (dbLock)
            {
                try
                {
                    DbCommand cmd;
                    if (isMono)
                        cmd = new global::Mono.Data.SqliteClient.SqliteCommand(sql, (global::Mono.Data.SqliteClient.SqliteConnection)this.DbConn);
                    else
                        cmd = new System.Data.SQLite.SQLiteCommand(sql, (System.Data.SQLite.SQLiteConnection)this.DbConn);

                    // Returning from inside the lock still releases dbLock on the way out.
                    return cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    DMA.OnErrorDB(ex);
                    Log.writeLog("Errore READ SCALAR DB: " + ex.Message + " - " + sql);
                }
            }

            return null;
        }


        protected object ExecuteScalar(string sql, params DbParameter[] sql_params)
        {
            lock (dbLock)
            {
                try
                {
                    DbCommand cmd;
                    if (isMono)
                        cmd = new global::Mono.Data.SqliteClient.SqliteCommand(sql, (global::Mono.Data.SqliteClient.SqliteConnection)this.DbConn);
                    else
                        cmd = new System.Data.SQLite.SQLiteCommand(sql, (System.Data.SQLite.SQLiteConnection)this.DbConn);

                    foreach (var pre in sql_params)
                        cmd.Parameters.Add(pre);

                    return cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    DMA.OnErrorDB(ex);
                    Log.writeLog("Errore READ SCALAR PARAM DB: " + ex.Message + " - " + sql);
                }
            }

            return null;
        }

        /// <summary>
        /// Runs SQLite's VACUUM to rebuild the database file; unlike the other commands, an error
        /// here is only logged, not passed to DMA.OnErrorDB, and reported as false.
        /// </summary>
        public bool ExecuteVACUUM()
        {
            lock (dbLock)
            {
                try
                {
                    DbCommand cmd;
                    if (isMono)
                        cmd = new global::Mono.Data.SqliteClient.SqliteCommand("VACUUM", (global::Mono.Data.SqliteClient.SqliteConnection)this.DbConn);
                    else
                        cmd = new System.Data.SQLite.SQLiteCommand("VACUUM", (System.Data.SQLite.SQLiteConnection)this.DbConn);

                    cmd.ExecuteNonQuery();

                    return true;
                }
                catch (Exception ex)
                {
                    Log.writeLog("Errore VACUUM: " + ex.Message);
                }
                return false;
            }
        }

        #endregion

        #region NonQuery database interne
        /// <summary>
        /// Esegue una query che ritorna il numero di righe coinvolte
        /// </summary>
        /// <param name="sql">Query SQL</param>
        internal int ExecuteUpdate(string sql)
        {
            // Internal entry points that let other classes in the assembly run raw SQL through the
            // same lock and error handling; the int argument of the protected overloads keeps
            // these apart from the CRUD builder.
            return ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Esegue una query che ritorna il numero di righe coinvolte
        /// </summary>
        /// <param name="sql">Query SQL</param>
        internal int ExecuteUpdate(string sql, params DbParameter[] sql_params)
        {
            return ExecuteNonQuery(sql, sql_params);
        }
        #endregion

        #region UTY
        /// <summary>
        /// Creates a parameter of the provider matching isMono; Nome should be the bare column
        /// name, because the Genera helpers write it into the SQL as the column and then prefix it
        /// to form the placeholder.
        /// </summary>
        protected DbParameter newParameter(string Nome, DbType tipo)
        {
            if (isMono)
                return new global::Mono.Data.SqliteClient.SqliteParameter(Nome, tipo);
            else
                return new System.Data.SQLite.SQLiteParameter(Nome, tipo);

        }

        #endregion

        #region UTY - Generazione query con parametri
        /// <summary>
        /// Joins the WHERE conditions in every builder below.
        /// </summary>
        private const string strSeparatoreAndWhere = " AND ";
        /// <summary>
        /// Covers the whole array; an empty array gives an end index of -1, so nothing is appended.
        /// </summary>
        protected void GeneraSqlParametri(string param_separator, string param_prefix, StringBuilder sql, DbParameter[] sql_params)
        {
            GeneraSqlParametri(param_separator, param_prefix, sql, sql_params, 0, sql_params.Length - 1);
        }
        /// <summary>
        /// Writes column=placeholder pairs for sql_params[start_index..end_index], separated by
        /// param_separator, renaming each parameter as it goes.
        /// </summary>
        protected void GeneraSqlParametri(string param_separator, string param_prefix, StringBuilder sql, DbParameter[] sql_params, int start_index, int end_index)
        {
            bool add_separator = false;
            for (int i = start_index; i <= end_index; i++)
            {
                var prm = sql_params[i];
                // The separator goes before every pair in the range except the first.
                if (!add_separator)
                    add_separator = true;
                else
                    sql.Append(param_separator);
                sql.Append(prm.ParameterName);
                sql.Append("=");
                // Scrittura parametro
                prm.ParameterName = "@" + param_prefix + i + "_" + prm.ParameterName;
                sql.Append(prm.ParameterName);
            }
        }

        /// <summary>
        /// Like GeneraSqlParametri, but with the same comparison operator, e.g. "&lt;" or "LIKE",
        /// between every column and its value.
        /// </summary>
        protected void GeneraSqlParametri_Op(string param_separator, string param_prefix, string param_op, StringBuilder sql, DbParameter[] sql_params)
        {
            GeneraSqlParametri_Op(param_separator, param_prefix, param_op, sql, sql_params, 0, sql_params.Length - 1);
        }
        protected void GeneraSqlParametri_Op(string param_separator, string param_prefix, string param_op, StringBuilder sql, DbParameter[] sql_params, int start_index, int end_index)
        {
            bool add_separator = false;
            for (int i = start_index; i <= end_index; i++)
            {
                var prm = sql_params[i];
                if (!add_separator)
                    add_separator = true;
                else
                    sql.Append(param_separator);
                sql.Append(prm.ParameterName);
                sql.Append(" ");
                sql.Append(param_op);
                sql.Append(" ");
                // For IN, the parameter's Value is written as text inside parentheses and the
                // parameter keeps its name, so nothing is bound to it: a Value of "1,2,3" gives
                // "COL IN  (1,2,3)".
                if (param_op.ToUpper().Equals("IN"))
                {
                    sql.Append(" (");
                    sql.Append(prm.Value);
                    sql.Append(")");
                }
                else
                {
                    // Scrittura parametro
                    prm.ParameterName = "@" + param_prefix + i + "_" + prm.ParameterName;
                    sql.Append(prm.ParameterName);
                }
            }
        }

        protected void GeneraSqlParametri_Op(string param_separator, string param_prefix, string[] param_op, StringBuilder sql, DbParameter[] sql_params)
        {
            GeneraSqlParametri_Op(param_separator, param_prefix, param_op, sql, sql_params, 0, sql_params.Length - 1);
        }
        /// <summary>
        /// param_op is indexed by the same i as sql_params, so it needs one operator for every
        /// parameter in the range.
        /// </summary>
        protected void GeneraSqlParametri_Op(string param_separator, string param_prefix, string[] param_op, StringBuilder sql, DbParameter[] sql_params, int start_index, int end_index)
        {
            bool add_separator = false;
            for (int i = start_index; i <= end_index; i++)
            {
                var prm = sql_params[i];
                if (!add_separator)
                    add_separator = true;
                else
                    sql.Append(param_separator);
                sql.Append(prm.ParameterName);
                sql.Append(" ");
                sql.Append(param_op[i]);
                sql.Append(" ");
                if (param_op[i].ToUpper().Equals("IN"))
                {
                    sql.Append(" (");
                    sql.Append(prm.Value);
                    sql.Append(")");
                }
                else
                {
                    // Scrittura parametro
                    prm.ParameterName = "@" + param_prefix + i + "_" + prm.ParameterName;
                    sql.Append(prm.ParameterName);
                }
            }
        }

        /// <summary>
        /// First half of an INSERT: writes only the column names and renames each parameter, so
        /// GeneraSqlParametri_Valori must run afterwards on the same array to write the matching
        /// placeholders.
        /// </summary>
        protected void GeneraSqlParametri_Nomi(string param_separator, string param_prefix, StringBuilder sql, DbParameter[] sql_params)
        {
            GeneraSqlParametri_Nomi(param_separator, param_prefix, sql, sql_params, 0, sql_params.Length - 1);
        }
        protected void GeneraSqlParametri_Nomi(string param_separator, string param_prefix, StringBuilder sql, DbParameter[] sql_params, int start_index, int end_index)
        {
            bool add_separator = false;
            for (int i = start_index; i <= end_index; i++)
            {
                var prm = sql_params[i];
                if (!add_separator)
                    add_separator = true;
                else
                    sql.Append(param_separator);
                // The column name is appended before the rename, because afterwards ParameterName
                // holds the placeholder.
                sql.Append(prm.ParameterName);
                // Scrittura parametro
                prm.ParameterName = "@" + param_prefix + i + "_" + prm.ParameterName;
            }
        }
        /// <summary>
        /// Writes the current ParameterName of each parameter, which after GeneraSqlParametri_Nomi
        /// is the placeholder; run alone, it would write the bare column names.
        /// </summary>
        protected void GeneraSqlParametri_Valori(string param_separator, StringBuilder sql, DbParameter[] sql_params)
        {
            GeneraSqlParametri_Valori(param_separator, sql, sql_params, 0, sql_params.Length - 1);
        }
        protected void GeneraSqlParametri_Valori(string param_separator, StringBuilder sql, DbParameter[] sql_params, int start_index, int end_index)
        {
            bool add_separator = false;
            for (int i = start_index; i <= end_index; i++)
            {
                var prm = sql_params[i];
                if (!add_separator)
                    add_separator = true;
                else
                    sql.Append(param_separator);
                sql.Append(prm.ParameterName);
            }
        }
        #endregion
        #region UTY - Specializzazioni per CRUD

        /// <summary>
        /// The first num_field_pk parameters are the key columns for WHERE, and the rest are the
        /// columns to SET.
        /// </summary>
        protected bool ExecuteUpdate(int num_field_pk, params DbParameter[] sql_params)
        {
            return ExecuteUpdate(TableName, num_field_pk, sql_params);
        }
        protected bool ExecuteUpdate(string Table, int num_field_pk, params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder(); ;
            sqlcmd.AppendFormat("UPDATE {0} SET ", Table);
            // Needs at least one key parameter: with num_field_pk 0 or no parameters, nothing runs
            // and false is returned. If every parameter is a key, the SET list comes out empty.
            if (sql_params != null && sql_params.Length > 0 && num_field_pk > 0)
            {
                GeneraSqlParametri(", ", Table + "U", sqlcmd, sql_params, num_field_pk, sql_params.Length - 1);
                sqlcmd.Append(" WHERE ");
                // Table T, num_field_pk 1 and parameters ID, NOME, COD give "UPDATE T SET
                // NOME=@TU1_NOME, COD=@TU2_COD WHERE ID=@TUW0_ID"; the index keeps names distinct
                // across both ranges.
                GeneraSqlParametri(strSeparatoreAndWhere, Table + "UW", sqlcmd, sql_params, 0, num_field_pk - 1);

                // True only if at least one row changed, so an update whose key matches nothing
                // also gives false.
                return ExecuteNonQuery(sqlcmd.ToString(), sql_params) > 0;
            }
            return false;
        }

        protected bool ExecuteInsert(params DbParameter[] sql_params)
        {
            return ExecuteInsert(TableName, sql_params);
        }
        protected bool ExecuteInsert(string Table, params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder(); ;
            sqlcmd.AppendFormat("INSERT INTO {0} ", Table);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append("(");
                GeneraSqlParametri_Nomi(", ", Table + "I", sqlcmd, sql_params);
                sqlcmd.Append(") VALUES (");
                GeneraSqlParametri_Valori(", ", sqlcmd, sql_params);
                sqlcmd.Append(")");

                return ExecuteNonQuery(sqlcmd.ToString(), sql_params) > 0;
            }
            return false;
        }

        protected bool ExecuteDelete(params DbParameter[] sql_params)
        {
            return ExecuteDelete(TableName, sql_params);
        }
        /// <summary>
        /// Deletes the rows where every given column equals its value; true only when at least one
        /// row went.
        /// </summary>
        protected bool ExecuteDelete(string Table, params DbParameter[] sql_params)
        {

            var sqlcmd = new StringBuilder(); ;
            sqlcmd.AppendFormat("DELETE FROM {0}", Table);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri(strSeparatoreAndWhere, Table + "D", sqlcmd, sql_params);

                return ExecuteNonQuery(sqlcmd.ToString(), sql_params) > 0;
            }
            // With no parameters the statement has no WHERE and deletes every row in Table; true
            // if the table had any.
            return ExecuteNonQuery(sqlcmd.ToString()) > 0;
        }

        /// <summary>
        /// Returns the first parsed row matching every parameter, or default(T) when none does.
        /// </summary>
        protected T ExecuteSelect1(params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT * FROM {0} ", TableName);

            // WHERE is written unconditionally, so at least one parameter is needed: an empty
            // array leaves a bare WHERE, the read logs an error, and default(T) comes back.
            sqlcmd.Append(" WHERE ");
            GeneraSqlParametri(strSeparatoreAndWhere, TableName + "SS", sqlcmd, sql_params);
            var lista = ExecuteReader(sqlcmd.ToString(), sql_params);
            if (lista == null)
                return default(T);
            if (lista.Count > 0)
                return lista[0];
            return default(T);
        }

        /// <summary>
        /// Picks the first element of a list already read, or default(T) when it is null or empty.
        /// </summary>
        protected T ExecuteSelect1(List<T> Lista)
        {
            if (Lista == null)
                return default(T);
            if (Lista.Count > 0)
                return Lista[0];
            return default(T);
        }

        /// <summary>
        /// All rows when no parameters are given, otherwise the rows where every column equals its
        /// parameter.
        /// </summary>
        protected List<T> ExecuteSelect(params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT * FROM {0} ", TableName);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri(strSeparatoreAndWhere, TableName + "S", sqlcmd, sql_params);
            }

            return ExecuteReader(sqlcmd.ToString(), sql_params);
        }

        /// <summary>
        /// order_by is appended as raw SQL after ORDER BY; null or empty leaves the row order to
        /// SQLite.
        /// </summary>
        protected List<T> ExecuteSelect(string order_by, string param_op, params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT * FROM {0} ", TableName);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri_Op(strSeparatoreAndWhere, TableName + "S", param_op, sqlcmd, sql_params);
            }
            if (order_by != null && order_by.Length > 0)
            {
                sqlcmd.Append(" ORDER BY ");
                sqlcmd.Append(order_by);
            }

            return ExecuteReader(sqlcmd.ToString(), sql_params);
        }

        protected List<T> ExecuteSelect(string order_by, string[] param_op, params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT * FROM {0} ", TableName);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri_Op(strSeparatoreAndWhere, TableName + "S", param_op, sqlcmd, sql_params);
            }
            if (order_by != null && order_by.Length > 0)
            {
                sqlcmd.Append(" ORDER BY ");
                sqlcmd.Append(order_by);
            }

            return ExecuteReader(sqlcmd.ToString(), sql_params);
        }

        /// <summary>
        /// Combines per-column operators, ordering and the LIMIT skip,count clause, with ORDER BY
        /// placed before LIMIT as SQLite requires.
        /// </summary>
        protected List<T> ExecuteSelect(string order_by, string[] param_op, int righeDaSaltare, int numeroRighe, params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT * FROM {0} ", TableName);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri_Op(strSeparatoreAndWhere, TableName + "S", param_op, sqlcmd, sql_params);
            }
            if (order_by != null && order_by.Length > 0)
            {
                sqlcmd.Append(" ORDER BY ");
                sqlcmd.Append(order_by);
            }

            // SQLite reads "LIMIT a,b" as skip a rows and return b.
            sqlcmd.Append(" LIMIT ");
            sqlcmd.Append(righeDaSaltare);
            sqlcmd.Append(",");
            sqlcmd.Append(numeroRighe);

            return ExecuteReader(sqlcmd.ToString(), sql_params);
        }

        /// <summary>
        /// Equality filters plus an optional ORDER BY, with no row limit.
        /// </summary>
        protected List<T> ExecuteSelect(string order_by, params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT * FROM {0} ", TableName);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri(strSeparatoreAndWhere, TableName + "S", sqlcmd, sql_params);
            }
            if (order_by != null && order_by.Length > 0)
            {
                sqlcmd.Append(" ORDER BY ");
                sqlcmd.Append(order_by);
            }

            return ExecuteReader(sqlcmd.ToString(), sql_params);
        }

        /// <summary>
        /// Emits "LIMIT righeDaSaltare,numeroRighe" (SQLite: skip righeDaSaltare rows, return numeroRighe).
        /// The paging overload below depends on this.
        /// </summary>
        protected List<T> ExecuteSelect(string order_by, int righeDaSaltare, int numeroRighe, params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT * FROM {0} ", TableName);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri(strSeparatoreAndWhere, TableName + "S", sqlcmd, sql_params);
            }
            if (order_by != null && order_by.Length > 0)
            {
                sqlcmd.Append(" ORDER BY ");
                sqlcmd.Append(order_by);
            }

            sqlcmd.Append(" LIMIT ");
            sqlcmd.Append(righeDaSaltare);
            sqlcmd.Append(",");
            sqlcmd.Append(numeroRighe);

            return ExecuteReader(sqlcmd.ToString(), sql_params);
        }

        /// <summary>
        /// nPage is first clamped to the range 1..MaxPage. The skip count is then (nPage - 1) *
        /// dimensionePagina. For example, page 3 with a size of 20 gives "LIMIT 40,20", which is
        /// rows 41–60.
        /// </summary>
        protected List<T> ExecuteSelect(string order_by, int nPage, int MaxPage, int dimensionePagina, params DbParameter[] sql_params)
        {
            if (nPage < 1)
                nPage = 1;
            // The upper clamp runs last, so with MaxPage below 1 it wins: MaxPage 0 with a page
            // size of 20 gives nPage 0 and a skip of -20.
            if (nPage > MaxPage)
                nPage = MaxPage;

            int righeDaSaltare = (nPage - 1) * dimensionePagina;
            return ExecuteSelect(order_by, righeDaSaltare, dimensionePagina, sql_params);
        }

        /// <summary>
        /// Counts the rows matching every equality filter, or all rows when none is given.
        /// </summary>
        protected int ExecuteSelectCount(params DbParameter[] sql_params)
        {
            var sqlcmd = new StringBuilder();
            sqlcmd.AppendFormat("SELECT COUNT(*) FROM {0} ", TableName);
            if (sql_params != null && sql_params.Length > 0)
            {
                sqlcmd.Append(" WHERE ");
                GeneraSqlParametri(strSeparatoreAndWhere, TableName + "SC", sqlcmd, sql_params);
            }

            var esito = ExecuteScalar(sqlcmd.ToString(), sql_params);
            if (esito == null)
                return 0;
            // The boxed result type depends on the provider, so both int and long are accepted;
            // any other type, or an error, gives 0.
            if (esito is int)
                return (int)esito;
            if (esito is long)
                return (int)((long)esito);
            return 0;
        }
        #endregion

        #region UTY - Getters
        /// <summary>
        /// Calls the abstract Update on each element in order and returns how many succeeded; a
        /// failure does not stop the loop. InsertList and DeleteList work the same way.
        /// </summary>
        public int UpdateList(List<T> Lista)
        {
            int rc = 0;
            foreach (var o in Lista)
                if (Update(o))
                    rc++;
            return rc;
        }
        public int InsertList(List<T> Lista)
        {
            int rc = 0;
            foreach (var o in Lista)
                if (Insert(o))
                    rc++;
            return rc;
        }
        public int DeleteList(List<T> Lista)
        {
            int rc = 0;
            foreach (var o in Lista)
                if (Delete(o))
                    rc++;
            return rc;
        }
        #endregion

        #region UTY - Getters
        /// <summary>
        /// Only a numeric value of exactly 1 counts as true: 0, 2 or -1 all give false, as do NULL
        /// and other types such as text.
        /// </summary>
        protected bool GetBoolean(DbDataReader dr, int i)
        {
            if (dr.IsDBNull(i)) return false;

            object oo = dr.GetValue(i);
            if (oo is bool) return (bool)oo;
            if (oo is byte) return ((byte)oo) == 1;
            if (oo is short) return ((short)oo) == 1;
            if (oo is int) return ((int)oo) == 1;
            if (oo is long) return ((long)oo) == 1;
            return false;
        }

        /// <summary>
        /// Same rules, but NULL and unsupported types return def_value, while numbers other than 1
        /// still return false.
        /// </summary>
        protected bool GetBoolean(DbDataReader dr, int i, bool def_value)
        {
            if (dr.IsDBNull(i)) return def_value;

            object oo = dr.GetValue(i);
            if (oo is bool) return (bool)oo;
            if (oo is byte) return ((byte)oo) == 1;
            if (oo is short) return ((short)oo) == 1;
            if (oo is int) return ((int)oo) == 1;
            if (oo is long) return ((long)oo) == 1;
            return def_value;
        }

        /// <summary>
        /// NULL becomes 0, which can't be told apart from a stored 0; the overload below lets the
        /// caller choose the value for NULL.
        /// </summary>
        protected int GetInt32(DbDataReader dr, int i)
        {
            if (dr.IsDBNull(i)) return 0;
            return dr.GetInt32(i);
        }

        protected int GetInt32(DbDataReader dr, int i, int def_value)
        {
            if (dr.IsDBNull(i)) return def_value;
            return dr.GetInt32(i);
        }

        /// <summary>
        /// NULL becomes 0.0.
        /// </summary>
        protected double GetDouble(DbDataReader dr, int i)
        {
            if (dr.IsDBNull(i)) return 0; ;
            return dr.GetDouble(i);
        }

        /// <summary>
        /// NULL becomes an empty string, so this overload never returns null for a NULL column.
        /// </summary>
        protected string GetString(DbDataReader dr, int i)
        {
            if (dr.IsDBNull(i)) return string.Empty;
            return dr.GetString(i);
        }

        protected string GetString(DbDataReader dr, int i, string def_value)
        {
            if (dr.IsDBNull(i)) return def_value;
            return dr.GetString(i);
        }

        /// <summary>
        /// Returns the first character of the text; NULL and empty text both give def_value.
        /// </summary>
        protected char GetChar(DbDataReader dr, int i, char def_value)
        {
            string ss = dr.IsDBNull(i) ? string.Empty : dr.GetString(i);

            if (ss.Length > 0)
                return ss[0];
            return def_value;
        }

        /// <summary>
        /// A NULL returns def_value before any conversion. An integer with no named member still
        /// converts to EN; the catch covers Enum.ToObject refusing EN, for example when it is not
        /// an enum type.
        /// </summary>
        protected EN GetEnum<EN>(DbDataReader dr, int i, EN def_value)
        {
            if (dr.IsDBNull(i)) return def_value;

            int ii = dr.GetInt32(i);
            try
            {
                return (EN)Enum.ToObject(typeof(EN), ii);
            }
            catch { return def_value; }
        }

        /// <summary>
        /// The column holds DateTime ticks; NULL, 0 or negative values give new DateTime(), which
        /// is DateTime.MinValue.
        /// </summary>
        protected DateTime GetLongDateTime(DbDataReader dr, int i)
        {
            long ll = dr.IsDBNull(i) ? 0 : dr.GetInt64(i);

            if (ll > 0)
                return new DateTime(ll);
            return new DateTime();
        }

        /// <summary>
        /// Returns an empty array, never null, when the value is NULL, is not a byte array, or
        /// reading it throws.
        /// </summary>
        protected byte[] GetBytes(DbDataReader dr, int i)
        {
            if (!dr.IsDBNull(i))
            {
                try
                {
                    object oo = dr.GetValue(i);
                    if (oo is byte[])
                        return (byte[])oo;
                }
                catch { }
            }
            return new byte[0];
        }

        /// <summary>
        /// Converts a stored byte array through Uty.BitmapFromBitmapData; NULL, another type, or
        /// any exception during the read or conversion gives null.
        /// </summary>
        protected Bitmap GetBitmapBinary(DbDataReader dr, int i)
        {
            if (!dr.IsDBNull(i))
            {
                try
                {
                    object oo = dr.GetValue(i);
                    if (oo is Byte[])
                        return Uty.BitmapFromBitmapData((byte[])oo);
                }
                catch { }
            }
            return null;
        }
        #endregion
    }
}
