// Stand-in for SQL Server's databases and the stored procedures this tree calls, none of which is here: tables kept
// per data source, and every procedure run by its name alone, with no code of its own. The name is a verb and an
// entity ("InsertAchOptOutAccount", "GetAchOptOutAccountsByEntityId"); the entity, cut before By/For/From, of a
// trailing List and of a leading All or Update ("InsertUpdate..."), and made singular, names the table, whose
// columns are the parameter names without "@".
// - Add/Insert/Create/Register/Record, Save/Update/Set/Mark upsert one row. Its key: the <Entity>Id parameter when
//   given; else all parameters for the inserting verbs; else the parameters whose names end in Id.
// - Remove/Delete/Clear/Unregister remove the rows that match; any other verb (Get/Search/Find/List/Check/Select/
//   Retrieve...) returns them. A row matches when each parameter naming a column (and not null) equals it, strings
//   without regard to case; a parameter named as a column's plural ("@EntityIds") holds a comma-separated list.
// - An entity ending in Id ("GetRoutingNumberIdByMerchant") returns that column of its table only.
// - Output and return-value parameters take the first result row's column of their name, else 0.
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
            string verb = name.Groups["verb"].Value, entity = Regex.Replace(name.Groups["entity"].Value, "^(?:All|Update)(?=[A-Z])|List$", ""), column = null;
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
                if (Inserts.Contains(verb) || Updates.Contains(verb))
                {
                    table = table ?? Data.Tables.Add(tableName);
                    List<DbParameter> key = inputs.Where(p => Column(p) == tableName + "Id").ToList();
                    if (key.Count == 0 && !Inserts.Contains(verb))
                        key = inputs.Where(p => Column(p).EndsWith("Id")).ToList();
                    if (key.Count == 0)
                        key = inputs;
                    foreach (DbParameter p in inputs.Where(p => !table.Columns.Contains(Column(p))))
                        table.Columns.Add(Column(p), ClrType(p.DbType));
                    DataRow row = table.Rows.Cast<DataRow>().FirstOrDefault(r => key.All(p => Equal(r, Column(p), p.Value)));
                    if (row == null)
                        table.Rows.Add(row = table.NewRow());
                    foreach (DbParameter p in inputs)
                        row[Column(p)] = Coerce(p.Value, table.Columns[Column(p)].DataType);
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
                if (table.Columns.Contains(name))
                    filters.Add(r => Equal(r, name, p.Value));
                else if (single != name && table.Columns.Contains(single) && p.Value is string list)
                    filters.Add(r => list.Split(',', ';').Any(v => Equal(r, single, v.Trim())));
            }
            if (removing && filters.Count == 0 && inputs.Count > 0)
                return new List<DataRow>();
            return table.Rows.Cast<DataRow>().Where(r => filters.All(f => f(r))).ToList();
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
