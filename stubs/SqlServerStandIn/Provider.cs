// Stand-in for SQL Server's ADO.NET provider (SQL Server does not run here): factory, connection, command, parameters,
// transaction and data adapter of the provider that a configuration registers under the invariant name
// "SqlServerStandIn". The commands run on the tables of Store.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return new StandInParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new StandInDataAdapter(); }
    }

    /// <summary>Connects to the tables of its data source: "Data Source=name" (with "Initial Catalog" when given)
    /// in memory, or "Data Source=file.xml" in that file.</summary>
    public sealed class StandInConnection : DbConnection
    {
        private string _connectionString = string.Empty;
        private ConnectionState _state;

        internal Store Store { get; private set; }

        public override string ConnectionString { get => _connectionString; set => _connectionString = value ?? string.Empty; }
        public override string Database => Setting("Initial Catalog", "Database");
        public override string DataSource => Setting("Data Source", "Server");
        public override string ServerVersion => "SqlServerStandIn";
        public override ConnectionState State => _state;

        /// <summary>
        /// Opening never fails and may be repeated: any data source name gets a store, whereas
        /// SqlConnection throws SqlException for a server it cannot reach and
        /// InvalidOperationException when already open.
        /// </summary>
        public override void Open()
        {
            Store = Store.For(DataSource, Database);
            _state = ConnectionState.Open;
        }

        public override void Close() { _state = ConnectionState.Closed; }
        /// <summary>
        /// SqlConnection switches to the named database here, but this stub throws
        /// NotSupportedException instead.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        /// <summary>
        /// The isolation level is only stored, and a second transaction on the same connection is
        /// allowed, whereas SqlConnection throws InvalidOperationException for parallel
        /// transactions.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new StandInTransaction(this, isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }

        private string Setting(params string[] keys)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
            return keys.Select(k => builder.TryGetValue(k, out object v) ? v.ToString() : null).FirstOrDefault(v => v != null) ?? string.Empty;
        }
    }

    /// <summary>A snapshot of the tables taken at the start; Rollback (or Dispose before Commit) puts it back.</summary>
    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection _connection;
        private readonly IsolationLevel _isolationLevel;
        private readonly DataSet _snapshot;
        private bool _done;

        internal StandInTransaction(StandInConnection connection, IsolationLevel isolationLevel)
        {
            if (connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            _connection = connection;
            _isolationLevel = isolationLevel;
            lock (connection.Store)
                _snapshot = connection.Store.Data.Copy();
        }

        public override IsolationLevel IsolationLevel => _isolationLevel;
        protected override DbConnection DbConnection => _connection;

        /// <summary>
        /// Commit and Rollback may be called again after the transaction has completed (a later
        /// Rollback does nothing, a later Commit saves again), whereas SqlTransaction throws
        /// InvalidOperationException once it has completed.
        /// </summary>
        public override void Commit()
        {
            _done = true;
            lock (_connection.Store)
                _connection.Store.Save();
        }

        public override void Rollback()
        {
            if (!_done)
                lock (_connection.Store)
                    _connection.Store.Data = _snapshot;
            _done = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Rollback();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInCommand : DbCommand
    {
        private static readonly Regex Call = new Regex(@"^\s*EXEC(?:UTE)?\s+(?:@(?<return>\w+)\s*=\s*)?(?<name>[\w\[\].]+)(?:\s+@(?<parameter>\w+)\s*=\s*@(?<argument>\w+)(?:\s+OUT(?:PUT)?)?\s*,?)*\s*;?\s*$", RegexOptions.IgnoreCase);
        private readonly StandInParameterCollection _parameters = new StandInParameterCollection();

        public override string CommandText { get; set; }
        /// <summary>
        /// The timeout is stored but never applied to a run, whereas SqlCommand stops a command
        /// that runs longer than this many seconds.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => _parameters;

        /// <summary>
        /// Cancel and Prepare do nothing here, whereas SqlCommand tries to cancel a running command
        /// and prepares the statement on the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new StandInParameter(); }

        public override int ExecuteNonQuery() { return Execute(out _); }

        public override object ExecuteScalar()
        {
            Execute(out DataTable result);
            return result.Rows.Count > 0 && result.Columns.Count > 0 ? result.Rows[0][0] : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Execute(out DataTable result);
            // The reader holds its rows itself, so a connection it should close is closed now.
            if ((behavior & CommandBehavior.CloseConnection) != 0)
                Connection.Close();
            return new StandInReader(result);
        }

        /// <summary>
        /// SqlCommand runs any T-SQL text and throws when its connection has a pending transaction
        /// that is not set on the command; this stub accepts only a procedure call and never checks
        /// which transaction is set.
        /// </summary>
        private int Execute(out DataTable result)
        {
            StandInConnection connection = Connection as StandInConnection;
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open SqlServerStandIn connection.");
            if (CommandType == CommandType.StoredProcedure)
                return connection.Store.Run(CommandText, _parameters.Items, Transaction != null, out result);
            // Text that calls a procedure, as LINQ to SQL sends it ("EXEC @RETURN_VALUE = [dbo].[Name] @A = @p0, @B = @p1"),
            // runs as that call: each argument under the procedure's parameter name, the return value as the return value.
            Match call = Call.Match(CommandText ?? string.Empty);
            if (!call.Success)
                throw new NotSupportedException("SqlServerStandIn runs stored procedures, or text that calls one: " + CommandText);
            List<string> names = call.Groups["argument"].Captures.Cast<Capture>().Select(c => c.Value).ToList();
            var arguments = new Dictionary<DbParameter, DbParameter>();
            foreach (DbParameter p in _parameters.Items)
            {
                int i = names.FindIndex(n => string.Equals(n, p.ParameterName.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                if (i >= 0)
                    arguments[new StandInParameter { ParameterName = "@" + call.Groups["parameter"].Captures[i].Value, DbType = p.DbType, Direction = p.Direction, Value = p.Value }] = p;
                else if (string.Equals(p.ParameterName.TrimStart('@'), call.Groups["return"].Value, StringComparison.OrdinalIgnoreCase))
                    arguments[new StandInParameter { ParameterName = p.ParameterName, DbType = p.DbType, Direction = ParameterDirection.ReturnValue }] = p;
            }
            int count = connection.Store.Run(call.Groups["name"].Value, arguments.Keys.ToList(), Transaction != null, out result);
            foreach (var a in arguments.Where(a => a.Key.Direction != ParameterDirection.Input))
                a.Value.Value = a.Key.Value;
            return count;
        }
    }

    public sealed class StandInParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = string.Empty;
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = string.Empty;
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public sealed class StandInParameterCollection : DbParameterCollection
    {
        internal readonly List<DbParameter> Items = new List<DbParameter>();

        public override int Count => Items.Count;
        public override object SyncRoot => Items;
        public override bool IsFixedSize => false;
        public override bool IsReadOnly => false;
        public override bool IsSynchronized => false;
        public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }
        public override void AddRange(Array values) { Items.AddRange(values.Cast<DbParameter>()); }
        public override void Clear() { Items.Clear(); }
        public override bool Contains(object value) { return Items.Contains(value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        public override int IndexOf(object value) { return Items.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return Items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { Items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { Items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { Items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { Items.RemoveAt(Find(parameterName)); }
        protected override DbParameter GetParameter(int index) { return Items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return Items[Find(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { Items[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { Items[Find(parameterName)] = value; }

        private int Find(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
            return index;
        }
    }

    public sealed class StandInDataAdapter : DbDataAdapter { }

    /// <summary>A DataTableReader that finds a column under a name the result lacks as Store.cs says, else throws as
    /// SqlDataReader does.</summary>
    public sealed class StandInReader : DbDataReader
    {
        private readonly DataTable _table;
        private readonly DataTableReader _rows;

        internal StandInReader(DataTable table) { _table = table; _rows = new DataTableReader(table); }

        public override object this[int ordinal] => _rows[ordinal];
        public override object this[string name] => _rows[GetOrdinal(name)];
        public override int Depth => _rows.Depth;
        public override int FieldCount => _rows.FieldCount;
        public override bool HasRows => _rows.HasRows;
        public override bool IsClosed => _rows.IsClosed;
        /// <summary>
        /// RecordsAffected comes from the DataTableReader, not from the row count that Execute
        /// returned, because ExecuteDbDataReader drops that count before the reader is made.
        /// </summary>
        public override int RecordsAffected => _rows.RecordsAffected;
        public override void Close() { _rows.Close(); }
        public override bool GetBoolean(int ordinal) => _rows.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => _rows.GetByte(ordinal);
        public override long GetBytes(int ordinal, long offset, byte[] buffer, int index, int length) => _rows.GetBytes(ordinal, offset, buffer, index, length);
        public override char GetChar(int ordinal) => _rows.GetChar(ordinal);
        public override long GetChars(int ordinal, long offset, char[] buffer, int index, int length) => _rows.GetChars(ordinal, offset, buffer, index, length);
        public override string GetDataTypeName(int ordinal) => _rows.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => _rows.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => _rows.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => _rows.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => _rows.GetEnumerator();
        public override Type GetFieldType(int ordinal) => _rows.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => _rows.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => _rows.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => _rows.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => _rows.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => _rows.GetInt64(ordinal);
        public override string GetName(int ordinal) => _rows.GetName(ordinal);
        public override DataTable GetSchemaTable() => _rows.GetSchemaTable();
        public override string GetString(int ordinal) => _rows.GetString(ordinal);
        public override object GetValue(int ordinal) => _rows.GetValue(ordinal);
        public override int GetValues(object[] values) => _rows.GetValues(values);
        public override bool IsDBNull(int ordinal) => _rows.IsDBNull(ordinal);
        public override bool NextResult() => _rows.NextResult();
        public override bool Read() => _rows.Read();

        public override int GetOrdinal(string name)
        {
            if (_table.Columns.Contains(name))
                return _table.Columns[name].Ordinal;
            List<DataColumn> near = _table.Columns.Cast<DataColumn>().Where(c => Near(c.ColumnName, name) || Near(name, c.ColumnName)).ToList();
            if (near.Count != 1)
                throw new IndexOutOfRangeException(name);
            return near[0].Ordinal;
        }

        private static bool Near(string longer, string shorter)
        {
            return longer.Length > shorter.Length && (longer.StartsWith(shorter, StringComparison.OrdinalIgnoreCase) || longer.EndsWith(shorter, StringComparison.OrdinalIgnoreCase));
        }
    }
}
