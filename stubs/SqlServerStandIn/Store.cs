// Stand-in for SQL Server's databases and the stored procedures this tree calls, none of which is here: tables kept
// per data source, and every procedure run by its name alone, with no code of its own. The name is a verb and an
// entity ("InsertAchOptOutAccount", "GetAchOptOutAccountsByEntityId"); the entity, cut before By/For/From, of a
// trailing List, of a leading Update or OrUpdate ("AddOrUpdate...", an update) and of an All word ("GetMemoPostAllConfigs":
// MemoPostConfig), and made singular, names the table, whose columns are the parameter names without "@". Text that
// calls a procedure ("EXEC @RETURN_VALUE = [dbo].[Name] @A = @p0", as LINQ to SQL sends it) runs as that call.
// - Mark of an existing table ("MarkMerchantItemsForMemoPost") marks every row whose column for each given parameter is
//   empty or equals it: it writes the parameters into those rows and returns them all. A parameter naming no column
//   stands for the longest column that ends its name ("@MemoPostJobId": JobId), else adds its column.
// Where no table has that name yet:
// - Set/Update/Mark of an existing table and one of its parameters' names ("SetScannerAvailable" @Available,
//   "UpdateBranchDeploymentGroup" @DeploymentGroupId) set that column in the rows that match the other parameters
//   (when none does, the procedure upserts as below);
// - a first parameter <X>Id whose X ends in the entity's last word ("AddNotificationProfiles" @NotifyProfileId)
//   names the table X;
// - else a read takes the longest existing table that ends the entity ("GetAllLevelCustomFields": CustomField).
// - Add/Insert/Create/Register/Record, Save/Update/Set/Mark upsert one row. Its key: the <Entity>Id parameter when
//   given; else all parameters for the inserting verbs; else the parameters whose names end in Id (with none, in
//   Name).
// - Remove/Delete/Clear of <Owner>Queued<Subject> with no table of that name ("RemoveMemoPostQueuedJobs") gives back
//   what a Mark queued and nothing recorded: the rows of any table with a <Subject>Id column (JobId) that is set and
//   whose Id columns shared with the table <Owner><Subject> (MemoPostJob: MemoPostId) match none of its rows lose
//   that mark and are returned as they were.
// - Remove/Delete/Clear/Unregister remove the rows that match; any other verb (Get/Search/Find/List/Check/Select/
//   Retrieve...) returns them. A row matches when each parameter naming a column (and not null) equals it, strings
//   without regard to case; a parameter named as a column's plural ("@EntityIds") holds a comma-separated list; an
//   <X>Id naming no column matches an owner column EntityId.
// - An entity ending in Id ("GetRoutingNumberIdByMerchant") returns that column of its table only.
// - Output and return-value parameters take the first result row's column of their name, else 0.
// - Values are kept as their parameter's type sends them: an enum in a text parameter as its name, a DbType.Time as
//   the time of day, XML without its declaration.
// - The reader finds a column it is asked for under a name that the result lacks in the one column whose name
//   begins or ends it, or begins or ends with it ("FileHeaderR01": FileHeader); else, as SqlDataReader, it throws
//   IndexOutOfRangeException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    internal sealed class Store
    {
        private static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex ProcedureName = new Regex(@"^(?:\[?\w+\]?\.)*\[?(?<verb>[A-Z][a-z]+)(?<entity>[A-Z]\w*?)(?:(?:By|For|From)[A-Z]\w*)?\]?$");
        private static readonly string[] Inserts = { "Add", "Insert", "Create", "Register", "Record" };
        private static readonly string[] Updates = { "Save", "Update", "Set", "Mark" };
        private static readonly string[] Removes = { "Remove", "Delete", "Clear", "Unregister" };

        private readonly string _file;

        internal DataSet Data { get; set; } = new DataSet("SqlServerStandIn");

        private Store(string file)
        {
            _file = file;
            if (file != null && File.Exists(file))
                Data.ReadXml(file, XmlReadMode.ReadSchema);
        }

        internal static Store For(string dataSource, string catalog)
        {
            bool isFile = dataSource.EndsWith(".xml", StringComparison.OrdinalIgnoreCase);
            string key = isFile ? Path.GetFullPath(dataSource) : dataSource + "|" + catalog;
            lock (Stores)
            {
                if (!Stores.TryGetValue(key, out Store store))
                    Stores[key] = store = new Store(isFile ? key : null);
                return store;
            }
        }

        internal void Save()
        {
            if (_file != null)
                Data.WriteXml(_file, XmlWriteMode.WriteSchema);
        }

        /// <summary>Runs the procedure; returns the rows it touched, and its result (the rows read, or the row upserted).</summary>
        internal int Run(string procedure, List<DbParameter> parameters, bool inTransaction, out DataTable result)
        {
            Match name = ProcedureName.Match(procedure);
            if (!name.Success)
                throw new NotSupportedException("SqlServerStandIn cannot read the procedure name " + procedure + ".");
            string verb = name.Groups["entity"].Value.StartsWith("OrUpdate") ? "Update" : name.Groups["verb"].Value, entity = Regex.Replace(name.Groups["entity"].Value, "^(?:All|(?:Or)?Update)(?=[A-Z])|(?<=[a-z0-9])All(?=[A-Z])|List$", ""), column = null;
            if (entity.EndsWith("Id") || entity.EndsWith("Ids"))
            {
                column = entity.EndsWith("s") ? entity.Substring(0, entity.Length - 1) : entity;
                entity = column.Substring(0, column.Length - 2);
            }
            string tableName = Singular(entity);
            List<DbParameter> inputs = parameters.Where(p => p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput).ToList();
            int count;
            lock (this)
            {
                DataTable table = Data.Tables[tableName];
                string set = null, first = inputs.Select(Column).FirstOrDefault(), word = Regex.Match(tableName, "[A-Z][a-z0-9]*$").Value;
                if (table == null && Updates.Contains(verb))
                    set = inputs.Select(Column).FirstOrDefault(c => Owner(tableName, c) != null);
                List<DataRow> owned = set == null ? null : Matching(Data.Tables[Owner(tableName, set)], inputs.Where(p => Column(p) != set).ToList(), true);
                if (owned?.Count > 0)
                    table = Data.Tables[tableName = Owner(tableName, set)];
                else if (set != null)
                    set = null;
                else if (table == null && first != null && first.EndsWith(word + "Id") && first != word + "Id")
                    table = Data.Tables[tableName = first.Substring(0, first.Length - 2)];
                else if (table == null && !Inserts.Contains(verb) && !Updates.Contains(verb) && !Removes.Contains(verb))
                    table = Data.Tables.Cast<DataTable>().Where(t => tableName.EndsWith(t.TableName)).OrderByDescending(t => t.TableName.Length).FirstOrDefault();
                tableName = table?.TableName ?? tableName;
                if (set != null)
                {
                    List<DataRow> rows = owned;
                    DbParameter value = inputs.First(p => Column(p) == set);
                    if (!table.Columns.Contains(set))
                        table.Columns.Add(set, ClrType(value.DbType));
                    foreach (DataRow row in rows)
                        row[set] = Coerce(Value(value), table.Columns[set].DataType);
                    result = table.Clone();
                    rows.ForEach(result.ImportRow);
                    count = rows.Count;
                }
                else if (verb == "Mark" && table != null)
                {
                    var given = new Dictionary<string, object>();
                    foreach (DbParameter p in inputs.Where(p => p.Value != null && p.Value != DBNull.Value))
                    {
                        string named = Column(p), target = table.Columns.Contains(named) ? named : table.Columns.Cast<DataColumn>()
                            .Select(c => c.ColumnName).Where(named.EndsWith).OrderByDescending(c => c.Length).FirstOrDefault();
                        given[target ?? table.Columns.Add(named, ClrType(p.DbType)).ColumnName] = Value(p);
                    }
                    List<DataRow> rows = table.Rows.Cast<DataRow>().Where(r => given.All(g => r.IsNull(g.Key) || Equal(r, g.Key, g.Value))).ToList();
                    foreach (DataRow row in rows)
                        foreach (var g in given)
                            row[g.Key] = Coerce(g.Value, table.Columns[g.Key].DataType);
                    result = table.Clone();
                    rows.ForEach(result.ImportRow);
                    count = rows.Count;
                }
                else if (table == null && Removes.Contains(verb) && Regex.Match(tableName, "^([A-Z]\\w*?)Queued([A-Z]\\w*)$") is Match queued && queued.Success)
                {
                    string mark = queued.Groups[2].Value + "Id";
                    DataTable done = Data.Tables[queued.Groups[1].Value + queued.Groups[2].Value];
                    result = new DataTable(tableName);
                    count = 0;
                    foreach (DataTable marked in Data.Tables.Cast<DataTable>().Where(t => t != done && t.Columns.Contains(mark)).ToList())
                    {
                        string[] keys = done == null ? new string[0] : marked.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => c.EndsWith("Id") && done.Columns.Contains(c)).ToArray();
                        List<DataRow> rows = marked.Rows.Cast<DataRow>().Where(r => !r.IsNull(mark)
                            && (done == null || !done.Rows.Cast<DataRow>().Any(d => keys.Length > 0 && keys.All(k => Equal(d, k, r[k]))))).ToList();
                        DataTable taken = marked.Clone();
                        rows.ForEach(taken.ImportRow);
                        result.Merge(taken, false, MissingSchemaAction.Add);
                        rows.ForEach(r => r[mark] = DBNull.Value);
                        count += rows.Count;
                    }
                }
                else if (Inserts.Contains(verb) || Updates.Contains(verb))
                {
                    table = table ?? Data.Tables.Add(tableName);
                    List<DbParameter> key = inputs.Where(p => Column(p) == tableName + "Id").ToList();
                    if (key.Count == 0 && !Inserts.Contains(verb))
                        key = inputs.Where(p => Column(p).EndsWith("Id")).ToList();
                    if (key.Count == 0 && !Inserts.Contains(verb))
                        key = inputs.Where(p => Column(p).EndsWith("Name")).ToList();
                    if (key.Count == 0)
                        key = inputs;
                    foreach (DbParameter p in inputs.Where(p => !table.Columns.Contains(Column(p))))
                        table.Columns.Add(Column(p), ClrType(p.DbType));
                    DataRow row = table.Rows.Cast<DataRow>().FirstOrDefault(r => key.All(p => Equal(r, Column(p), Value(p))));
                    if (row == null)
                        table.Rows.Add(row = table.NewRow());
                    foreach (DbParameter p in inputs)
                        row[Column(p)] = Coerce(Value(p), table.Columns[Column(p)].DataType);
                    result = table.Clone();
                    result.ImportRow(row);
                    count = 1;
                }
                else
                {
                    List<DataRow> rows = table == null ? new List<DataRow>() : Matching(table, inputs, Removes.Contains(verb));
                    result = table == null ? new DataTable(tableName) : table.Clone();
                    foreach (DataRow row in rows)
                    {
                        result.ImportRow(row);
                        if (Removes.Contains(verb))
                            table.Rows.Remove(row);
                    }
                    if (column != null && result.Columns.Contains(column))
                        result = new DataView(result).ToTable(tableName, false, column);
                    count = rows.Count;
                }
                Data.AcceptChanges();
                if (!inTransaction && (Inserts.Contains(verb) || Updates.Contains(verb) || Removes.Contains(verb)))
                    Save();
            }
            foreach (DbParameter p in parameters.Where(p => p.Direction != ParameterDirection.Input))
                p.Value = result.Rows.Count > 0 && result.Columns.Contains(Column(p)) ? result.Rows[0][Column(p)] : Zero(p.DbType);
            return count;
        }

        /// <summary>A removal with parameters of which none names a column removes nothing.</summary>
        private static List<DataRow> Matching(DataTable table, List<DbParameter> inputs, bool removing)
        {
            var filters = new List<Func<DataRow, bool>>();
            foreach (DbParameter p in inputs.Where(p => p.Value != null && p.Value != DBNull.Value))
            {
                string name = Column(p), single = Singular(name);
                object value = Value(p);
                if (table.Columns.Contains(name))
                    filters.Add(r => Equal(r, name, value));
                else if (single != name && table.Columns.Contains(single) && value is string list)
                    filters.Add(r => list.Split(',', ';').Any(v => Equal(r, single, v.Trim())));
                else if (name.EndsWith("Id") && table.Columns.Contains("EntityId"))
                    filters.Add(r => Equal(r, "EntityId", value));
            }
            if (removing && filters.Count == 0 && inputs.Count > 0)
                return new List<DataRow>();
            return table.Rows.Cast<DataRow>().Where(r => filters.All(f => f(r))).ToList();
        }

        /// <summary>The table that an entity names before the given column ("ScannerAvailable", "Available": Scanner), if it exists.</summary>
        private string Owner(string entity, string column)
        {
            string name = column.EndsWith("Id") && !entity.EndsWith("Id") ? column.Substring(0, column.Length - 2) : column;
            return entity.Length > name.Length && entity.EndsWith(name) && Data.Tables.Contains(entity.Substring(0, entity.Length - name.Length))
                ? entity.Substring(0, entity.Length - name.Length) : null;
        }

        private static object Value(DbParameter p)
        {
            if (p.Value is Enum && (p.DbType == DbType.String || p.DbType == DbType.AnsiString || p.DbType == DbType.StringFixedLength || p.DbType == DbType.AnsiStringFixedLength))
                return p.Value.ToString();
            if (p.DbType == DbType.Xml && p.Value is string xml)
                return Regex.Replace(xml, @"^\s*<\?xml[^>]*\?>\s*", "");
            return p.DbType == DbType.Time ? Coerce(p.Value, typeof(TimeSpan)) : p.Value;
        }

        private static bool Equal(DataRow row, string column, object value)
        {
            object cell = row[column], given = Coerce(value, row.Table.Columns[column].DataType);
            return cell is string s && given is string g ? string.Equals(s, g, StringComparison.OrdinalIgnoreCase) : Equals(cell, given);
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            if (type == typeof(Guid))
                return new Guid(value.ToString());
            if (type == typeof(TimeSpan))
                return value is DateTime time ? time.TimeOfDay : TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static string Column(DbParameter parameter)
        {
            return parameter.ParameterName.TrimStart('@');
        }

        private static string Singular(string name)
        {
            if (name.EndsWith("ies"))
                return name.Substring(0, name.Length - 3) + "y";
            if (name.EndsWith("sses") || name.EndsWith("xes") || name.EndsWith("uses"))
                return name.Substring(0, name.Length - 2);
            return name.EndsWith("s") && !name.EndsWith("ss") && !name.EndsWith("us") ? name.Substring(0, name.Length - 1) : name;
        }

        private static Type ClrType(DbType type)
        {
            switch (type)
            {
                case DbType.Guid: return typeof(Guid);
                case DbType.Boolean: return typeof(bool);
                case DbType.Byte: return typeof(byte);
                case DbType.Int16: return typeof(short);
                case DbType.Int32: return typeof(int);
                case DbType.Int64: return typeof(long);
                case DbType.Decimal: case DbType.Currency: return typeof(decimal);
                case DbType.Double: return typeof(double);
                case DbType.Single: return typeof(float);
                case DbType.Date: case DbType.DateTime: case DbType.DateTime2: return typeof(DateTime);
                case DbType.DateTimeOffset: return typeof(DateTimeOffset);
                case DbType.Time: return typeof(TimeSpan);
                case DbType.Binary: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        private static object Zero(DbType type)
        {
            Type clrType = ClrType(type);
            return clrType == typeof(Guid) ? Guid.Empty : clrType.IsPrimitive || clrType == typeof(decimal) || clrType == typeof(string)
                ? Convert.ChangeType(0, clrType, CultureInfo.InvariantCulture) : 0;
        }
    }
}
