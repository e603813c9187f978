// Stand-in for the Mono.Data.SqliteClient library, which no package registry serves.
// The three classes the project uses hand every call on to Mono.Data.Sqlite (Debian's libmono-sqlite4.0-cil),
// whose classes are sealed and so cannot simply be derived from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Inner = Mono.Data.Sqlite;

namespace Mono.Data.SqliteClient
{
    public class SqliteConnection : DbConnection
    {
        internal readonly Inner.SqliteConnection Conn;

        public SqliteConnection(string connectionString) { Conn = new Inner.SqliteConnection(connectionString); }

        public override string ConnectionString { get { return Conn.ConnectionString; } set { Conn.ConnectionString = value; } }
        public override string Database { get { return Conn.Database; } }
        public override string DataSource { get { return Conn.DataSource; } }
        public override string ServerVersion { get { return Conn.ServerVersion; } }
        public override ConnectionState State { get { return Conn.State; } }
        public override void ChangeDatabase(string databaseName) { Conn.ChangeDatabase(databaseName); }
        public override void Open() { Conn.Open(); }
        public override void Close() { Conn.Close(); }
        /// <summary>
        /// Hands back Mono.Data.Sqlite's own transaction, whereas the library returns its own
        /// Mono.Data.SqliteClient.SqliteTransaction, a type this stub does not define.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Conn.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new SqliteCommand(null, this); }
        protected override void Dispose(bool disposing) { if (disposing) Conn.Dispose(); base.Dispose(disposing); }
    }

    public class SqliteCommand : DbCommand
    {
        private readonly Inner.SqliteCommand cmd = new Inner.SqliteCommand();
        private readonly SqliteParameterCollection parametri = new SqliteParameterCollection();
        private SqliteConnection conn;

        public SqliteCommand(string sql, SqliteConnection c)
        {
            cmd.CommandText = sql;
            DbConnection = c;
        }

        public override string CommandText { get { return cmd.CommandText; } set { cmd.CommandText = value; } }
        public override int CommandTimeout { get { return cmd.CommandTimeout; } set { cmd.CommandTimeout = value; } }
        public override CommandType CommandType { get { return cmd.CommandType; } set { cmd.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return cmd.UpdatedRowSource; } set { cmd.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection
        {
            get { return conn; }
            set { conn = (SqliteConnection)value; cmd.Connection = conn == null ? null : conn.Conn; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return parametri; } }
        protected override DbTransaction DbTransaction { get { return cmd.Transaction; } set { cmd.Transaction = (Inner.SqliteTransaction)value; } }
        public override void Cancel() { cmd.Cancel(); }
        public override void Prepare() { cmd.Prepare(); }
        protected override DbParameter CreateDbParameter() { return new SqliteParameter(null, DbType.String); }

        // The parameters are copied onto the inner command just before it runs.
        private Inner.SqliteCommand Pronto()
        {
            cmd.Parameters.Clear();
            foreach (DbParameter p in parametri)
                cmd.Parameters.Add(new Inner.SqliteParameter(p.ParameterName, p.DbType) { Value = p.Value ?? DBNull.Value });
            return cmd;
        }
        /// <summary>
        /// The reader is Mono.Data.Sqlite's SqliteDataReader, whereas the library returns its own
        /// Mono.Data.SqliteClient.SqliteDataReader, a type this stub does not define.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Pronto().ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return Pronto().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Pronto().ExecuteScalar(); }
        protected override void Dispose(bool disposing) { if (disposing) cmd.Dispose(); base.Dispose(disposing); }
    }

    public class SqliteParameter : DbParameter
    {
        public SqliteParameter(string name, DbType t) { ParameterName = name; DbType = t; }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override string SourceColumn { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override bool SourceColumnNullMapping { get; set; }
        public override int Size { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    internal class SqliteParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> lista = new List<DbParameter>();

        public override int Count { get { return lista.Count; } }
        public override object SyncRoot { get { return lista; } }
        public override int Add(object value) { lista.Add((DbParameter)value); return lista.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { lista.Clear(); }
        public override bool Contains(object value) { return lista.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)lista).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return lista.GetEnumerator(); }
        public override int IndexOf(object value) { return lista.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return lista.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { lista.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { lista.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { lista.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return lista[index]; }
        protected override DbParameter GetParameter(string parameterName) { return lista[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { lista[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { lista[IndexOf(parameterName)] = value; }
    }
}
