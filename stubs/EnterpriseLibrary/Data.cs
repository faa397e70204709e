// Stand-in for Enterprise Library's Data Access block (Microsoft.Practices.EnterpriseLibrary.Data and .Data.Sql):
// hands every call on to the ADO.NET provider that the connection string's providerName names.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        private const string SqlClient = "System.Data.SqlClient";

        /// <summary>The database that &lt;dataConfiguration defaultDatabase="..."/&gt; names.</summary>
        public static Database CreateDatabase()
        {
            string name = new SystemConfigurationSource().GetSection("dataConfiguration")?.GetAttribute("defaultDatabase");
            if (string.IsNullOrEmpty(name))
                throw new ConfigurationErrorsException("No default database: the dataConfiguration section names none.");
            return CreateDatabase(name);
        }

        /// <summary>The database of the named connection string; SQL Server (or its stand-in) gives a SqlDatabase.</summary>
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
                throw new ConfigurationErrorsException("The connection string \"" + name + "\" is not configured.");
            string provider = string.IsNullOrEmpty(settings.ProviderName) ? SqlClient : settings.ProviderName;
            DbProviderFactory factory = DbProviderFactories.GetFactory(provider);
            return provider == SqlClient || provider == "SqlServerStandIn"
                ? new SqlDatabase(settings.ConnectionString, factory)
                : new Database(settings.ConnectionString, factory);
        }
    }

    /// <summary>
    /// In Enterprise Library, Database is abstract and a provider other than SQL Server gets a
    /// GenericDatabase; here Database itself is built for any such provider.
    /// </summary>
    public class Database
    {
        private readonly DbProviderFactory _factory;

        public Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            ConnectionString = connectionString;
            _factory = dbProviderFactory;
        }

        public string ConnectionString { get; }

        public DbConnection CreateConnection()
        {
            DbConnection connection = _factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            // Enterprise Library's GetStoredProcCommand throws an ArgumentException for a null or
            // empty procedure name; here the name is set unchecked.
            DbCommand command = _factory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedureName;
            return command;
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            DbParameter parameter = NewParameter(command, name, direction, 0, value);
            parameter.DbType = dbType;
            parameter.SourceColumn = sourceColumn ?? string.Empty;
            parameter.SourceVersion = sourceVersion;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            NewParameter(command, name, ParameterDirection.Input, 0, value).DbType = dbType;
        }

        /// <summary>
        /// In Enterprise Library the SqlDbType overloads belong to SqlDatabase; here every Database
        /// has them, and SetType maps the type when the provider's parameter is not a SqlParameter.
        /// </summary>
        public void AddInParameter(DbCommand command, string name, SqlDbType dbType, object value)
        {
            SetType(NewParameter(command, name, ParameterDirection.Input, 0, value), dbType);
        }

        public void AddOutParameter(DbCommand command, string name, SqlDbType dbType, int size)
        {
            SetType(NewParameter(command, name, ParameterDirection.Output, size, DBNull.Value), dbType);
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public void SetParameterValue(DbCommand command, string parameterName, object value)
        {
            command.Parameters[parameterName].Value = value ?? DBNull.Value;
        }

        public int ExecuteNonQuery(DbCommand command) { return Run(command, null, c => c.ExecuteNonQuery()); }

        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction) { return Run(command, transaction, c => c.ExecuteNonQuery()); }

        public object ExecuteScalar(DbCommand command) { return Run(command, null, c => c.ExecuteScalar()); }

        public object ExecuteScalar(DbCommand command, DbTransaction transaction) { return Run(command, transaction, c => c.ExecuteScalar()); }

        public DataSet ExecuteDataSet(DbCommand command) { return ExecuteDataSet(command, null); }

        public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c =>
            {
                DataSet dataSet = new DataSet();
                DbDataAdapter adapter = _factory.CreateDataAdapter();
                adapter.SelectCommand = c;
                adapter.Fill(dataSet);
                return dataSet;
            });
        }

        public IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteReader());
        }

        /// <summary>The reader owns the connection and closes it when it is closed.</summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            connection.Open();
            try
            {
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        private T Run<T>(DbCommand command, DbTransaction transaction, Func<DbCommand, T> execute)
        {
            if (transaction != null)
            {
                command.Connection = transaction.Connection;
                command.Transaction = transaction;
                return execute(command);
            }
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return execute(command);
            }
        }

        private static DbParameter NewParameter(DbCommand command, string name, ParameterDirection direction, int size, object value)
        {
            DbParameter parameter = command.CreateParameter();
            // Enterprise Library's SqlDatabase puts "@" before a parameter name that lacks it,
            // both when adding the parameter and when reading or setting its value; this stub
            // keeps the name exactly as given, so "Id" and "@Id" are different parameters.
            parameter.ParameterName = name;
            parameter.Direction = direction;
            parameter.Size = size;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>A SqlParameter takes the SqlDbType; any other provider gets the DbType that SqlClient maps it to.</summary>
        private static void SetType(DbParameter parameter, SqlDbType dbType)
        {
            if (parameter is SqlParameter sqlParameter)
                sqlParameter.SqlDbType = dbType;
            else
                parameter.DbType = new SqlParameter { SqlDbType = dbType }.DbType;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    /// <summary>A database on SQL Server, reached through the provider factory given.</summary>
    public class SqlDatabase : Database
    {
        /// <summary>
        /// Enterprise Library's SqlDatabase takes only the connection string and always uses the
        /// SqlClient factory; this one uses whatever factory it is handed.
        /// </summary>
        public SqlDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory) { }
    }
}
