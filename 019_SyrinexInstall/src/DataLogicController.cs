/*
 * Installs, checks and upgrades SQL Server databases for the installer, and grants database access
 * to accounts. InitializeDatabases goes through a map of database type to database name. For each
 * database that already exists, InitializeDatabase runs UpgradeInit.sql, loads and sorts that
 * type's UpgradeConfig.xml into _upgradeConfig, and caches the database's current version in the
 * static _versionMap. StartUpgrade then applies the scripts newer than a given version, using
 * whatever configuration was loaded last, so it must follow InitializeDatabase for the same
 * database type. The account methods build SQL text whose names are escaped with QuoteLiteral and
 * QuoteIdentifier.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Management;
using System.Xml.Serialization;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Data.SqlClient;

namespace Syrinex.Install
{
    public class DataLogicController
    {
        /// <summary>
        /// Template filled with string.Format: {0} is the server and {1} the catalog, with Windows
        /// authentication. For example, server "SQL1" and "master" give "Data Source=SQL1;Initial
        /// Catalog=master;Integrated Security=True".
        /// </summary>
        private const string ConnectionString = "Data Source={0};Initial Catalog={1};Integrated Security=True";

        /// <summary>
        /// Set by ReadUpdateConfiguration and replaced on each call, so it holds only the most
        /// recently initialized database type. It stays null until an installed database has been
        /// initialized, and StartUpgrade fails before that.
        /// </summary>
        private DBConfiguration _upgradeConfig;
        /// <summary>
        /// Set after the first InitializeDatabases pass whether or not each database succeeded, so
        /// any later call returns at once.
        /// </summary>
        private bool IsInitialized;
        private Configuration _configuration;
        private string _pathToDatabaseRoot;
        string databaseServer = string.Empty;
        string databaseName = string.Empty;
        /// <summary>
        /// Static, so it is shared by every controller instance. Keyed by database type, and the
        /// first version stored for a type is kept because later adds are skipped.
        /// </summary>
        static Dictionary<string, DBVersionInfo> _versionMap = new Dictionary<string, DBVersionInfo>(); 

        /// <summary>
        /// Seconds, used both for SqlCommand.CommandTimeout and for the SMO statement timeout. The
        /// default of 600 is ten minutes.
        /// </summary>
        private static int sqlCommandTimeout = 600;

        public DataLogicController()
        {
        }

        /// <summary>
        /// Write-only and backed by a static field, so setting it on one instance changes the
        /// timeout for every instance.
        /// </summary>
        public int SqlCommandTimeout { set { sqlCommandTimeout = value; } }

        /// <summary>
        /// Installer configuration
        /// </summary>
        public Configuration Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }

        public string PathToDatabaseRoot
        {
            get
            {
                // A relative root is joined to the release path and stored back, so it is resolved
                // only once. For example, "Database" with a release path of C:\Rel becomes
                // C:\Rel\Database. Without a Configuration the path stays relative.
                if (!Path.IsPathRooted(_pathToDatabaseRoot) && _configuration != null)
                    _pathToDatabaseRoot = System.IO.Path.Combine(_configuration.ReleasePath, _pathToDatabaseRoot);

                return _pathToDatabaseRoot;
            }
            set
            {
                _pathToDatabaseRoot = value;
            }
        }

        /// <summary>
        /// Runs, in list order, every script of each configured upgrade whose version compares
        /// above existingVersionInfo. The list was sorted in ReadUpdateConfiguration, which fixes
        /// the order in which upgrades apply.
        /// </summary>
        public void StartUpgrade( DBVersionInfo existingVersionInfo, string serverName, string dbType, string dbName )
        {

            for ( int i = 0; i < _upgradeConfig.Upgrades.Count; i++ )
            {
                if ( existingVersionInfo.CompareTo( _upgradeConfig.Upgrades[ i ].VersionInfo ) == -1 )
                {
                    for ( int j = 0; j < _upgradeConfig.Upgrades[ i ].Scripts.Count; j ++ )
                    {
                        // Read outside the try block, so a missing script surfaces as the
                        // FileNotFoundException from ReadScriptContents rather than through the
                        // log line below.
                        string scriptContent = ReadScriptContents( _upgradeConfig.Upgrades[ i ].Scripts[ j ], dbType );
                        try 
                        {
                            ProcessUpgradeScript( serverName, dbName, scriptContent );
                            InstallLogger.Log( string.Format( "Upgrade script {0} completed successfully.", _upgradeConfig.Upgrades[ i ].Scripts[ j ].Name ), System.Diagnostics.TraceEventType.Information );

                        }
                        catch ( Exception ex )
                        {
                            InstallLogger.Log( string.Format( "Could not execute upgrade script {0}: {1}", _upgradeConfig.Upgrades[ i ].Scripts[ j ].Name, InstallLogger.GetCombinedExceptionMessage( ex ) ), System.Diagnostics.TraceEventType.Information );
                            // Rethrowing stops all remaining scripts. Scripts that already ran
                            // stay applied to the database.
                            throw;
                        }
                        
                    }
                }
            }
   
            // After the scripts run, the version is read back from the database and must equal the
            // highest configured version. With upgrades 1.2.0 and 1.3.0 configured, a database at
            // 1.3.0 passes and one at 1.2.5 throws.
            DBVersionInfo latestVersionInfo = _upgradeConfig.Upgrades.Select( u => u.VersionInfo ).Max();
            DBVersionInfo dbVersionInfo = GetDatabaseVersion( serverName, dbName );

            if ( dbVersionInfo.CompareTo( latestVersionInfo ) != 0 )
            {
                throw new ApplicationException( string.Format( "Unexpected database version for {0}: expected: {1} actual: {2} ", dbType, latestVersionInfo.ToString(), dbVersionInfo.ToString() ) );
            }            
        }

        /// <summary>
        /// Returns null when the type was never cached, which happens when the database was not
        /// installed or its initialization failed.
        /// </summary>
        public DBVersionInfo GetDatabaseVersionFromCache( string dbType )
        {
            DBVersionInfo dbVersionInfo = null;
            _versionMap.TryGetValue( dbType, out dbVersionInfo );
            return dbVersionInfo;
        }

        /// <summary>
        /// Keys are database types and values are database names. A failure on one database is only
        /// logged as a warning, so the remaining databases are still processed.
        /// </summary>
        public void InitializeDatabases( string serverName, Dictionary< string, string > databaseNames )
        {
            if (IsInitialized) return;

            foreach (KeyValuePair< string, string > pair in databaseNames)
            {       
                try
                {
                    InitializeDatabase(serverName, pair.Value, pair.Key);
                }
                catch (Exception ex)
                {
                    InstallLogger.Log(string.Format("Could not initialize database {0}: {1}", pair.ToString(), InstallLogger.GetCombinedExceptionMessage(ex)), System.Diagnostics.TraceEventType.Warning);
                }                          
            }

            IsInitialized = true;
        }

        /// <summary>
        /// Returns false and does nothing when the database does not exist. Otherwise the version
        /// is cached after UpgradeInit.sql has run, so the cache reflects that script.
        /// </summary>
        public bool InitializeDatabase( string serverName, string dbName, string dbType )
        {
            if ( IsDatabaseInstalled( serverName, dbName ) )
            {
                InitiateDBUpgrade(serverName, dbName, dbType);
                if (!_versionMap.ContainsKey(dbType.ToString()))
                    _versionMap.Add(dbType.ToString(), GetDatabaseVersion(serverName, dbName));
                return true;
            }
            else
            {
                return false;
            }
        }

        public DBVersionInfo GetDatabaseVersion( string serverName, string dbName )
        {
            string connectionString = null;
            connectionString = string.Format(ConnectionString, serverName, dbName);
            return GetDatabaseVersion( connectionString );
        }

        /// <summary>
        /// Calls the GetDatabaseVersion stored procedure. If it returns several rows the last one
        /// wins, and with no rows the result keeps DBVersionInfo's initial values. Only
        /// SqlException is logged here; a conversion error on a column passes up unlogged.
        /// </summary>
        public DBVersionInfo GetDatabaseVersion( string connectionString )
        {
            DBVersionInfo dbVersionInfo = new DBVersionInfo();

            using ( SqlConnection conn = new SqlConnection( connectionString ) )
            {
                try
                {
                    conn.Open();        
                    using ( SqlCommand cmd = new SqlCommand() )
                    {  		                                    
                        cmd.Connection = conn;                    
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
				        cmd.CommandText = "GetDatabaseVersion";
                        cmd.CommandTimeout = sqlCommandTimeout;
                        SqlDataReader dr = cmd.ExecuteReader();

                        while ( dr.Read() )
                        {
                            dbVersionInfo.Version = Convert.ToInt32( dr[ "Version" ].ToString() );
                            dbVersionInfo.Revision = Convert.ToInt32( dr[ "Revision" ].ToString() );
                            dbVersionInfo.Increment = Convert.ToInt32( dr[ "Increment" ].ToString() );
                        }
                    }

                    conn.Close();
                }
                catch ( SqlException ex )
                {
                    InstallLogger.Log(
                        string.Format( "An error occured during reading the version info. The details of the error are: {0}",
                                      InstallLogger.GetCombinedExceptionMessage( ex ) )
                        , System.Diagnostics.TraceEventType.Error );

                    throw;
                }
            }

            return dbVersionInfo;
        }

        /// <summary>
        /// A script's own Database setting overrides the folder chosen by dbType. The path is
        /// root\type\Upgrade\name: root C:\Rel\Database, type Core and a.sql give
        /// C:\Rel\Database\Core\Upgrade\a.sql. Any read error, not only a missing file, is reported
        /// as FileNotFoundException after the real cause is logged.
        /// </summary>
        private string ReadScriptContents( Script script, string dbType )
        {
            if ( !string.IsNullOrEmpty(script.Database) )
                dbType = script.Database;

            string scriptPath = System.IO.Path.Combine( System.IO.Path.Combine( PathToDatabaseRoot, dbType + "\\Upgrade" ), script.Name );
            FileInfo fileInfo = new FileInfo( scriptPath );

            try
            {       
                return fileInfo.OpenText().ReadToEnd();
            }
            catch ( Exception ex )
            {
                InstallLogger.Log( string.Format( "An error occured while loading script {0}. Details: {1}",
                        script.Name, 
				        InstallLogger.GetCombinedExceptionMessage( ex ) )
				        , System.Diagnostics.TraceEventType.Error );
                throw new FileNotFoundException(@"The file could not be found", script.Name);
            }
        }

        /// <summary>
        /// Loads root\type\Upgrade\UpgradeConfig.xml. Sorting right after deserializing is what
        /// StartUpgrade relies on for applying upgrades in order.
        /// </summary>
        private void ReadUpdateConfiguration( string dbType )
		{
			string fileName = System.IO.Path.Combine( System.IO.Path.Combine( PathToDatabaseRoot, dbType + "\\Upgrade" ), "UpgradeConfig.xml" );

			// Checked first so a missing file gives a message that names both the path and the
			// database type.
			if ( !File.Exists( fileName ) )
				throw new FileNotFoundException(string.Format("An error occured while reading configuration file '{0}' for database {1}", fileName, dbType), fileName);

			TextReader fileReader = new StreamReader( fileName );
			XmlSerializer serializer = new XmlSerializer( typeof( DBConfiguration ) );

			try
			{       
				_upgradeConfig = ( DBConfiguration ) serializer.Deserialize( fileReader );
                _upgradeConfig.Upgrades.Sort();
                fileReader.Close();
			}
			catch ( InvalidOperationException ex )
			{
				InstallLogger.Log( string.Format( "An error occured while reading configuration information for {0} upgrade. Details: {1}",
					dbType.ToString(), 
					InstallLogger.GetCombinedExceptionMessage( ex ) )
					, System.Diagnostics.TraceEventType.Error );

				throw;
			}
		}

        /// <summary>
        /// The init script runs against the database before the upgrade configuration is read. An
        /// empty Database value makes ReadScriptContents use the dbType folder.
        /// </summary>
        private void InitiateDBUpgrade( string serverName, string dbName, string dbType )
        {
            Script script = new Script();
            script.Name = "UpgradeInit.sql";  
            script.Database = string.Empty;
            string scriptContent = ReadScriptContents( script, dbType );
            ProcessUpgradeScript( serverName, dbName, scriptContent );    
            ReadUpdateConfiguration( dbType );
            InstallLogger.Log(string.Format("The database {0} was initiated successfully.", dbType), System.Diagnostics.TraceEventType.Information);
        }

        public void ProcessUpgradeScript (string serverName, string dbName, string scriptContent )
        {
            string connectionString = null;
            connectionString = string.Format(ConnectionString, serverName, dbName);
            ProcessUpgradeScript( connectionString, scriptContent );
        }

        /// <summary>
        /// The script is run through SMO's ServerConnection, whose ExecuteNonQuery accepts script
        /// text split into batches with GO lines, which plain SqlCommand does not.
        /// </summary>
        public static void ProcessUpgradeScript (string connectionString, string scriptContent )
        {
            using ( var connection = new SqlConnection(connectionString) )
            {
            
                Server server = new Server(new ServerConnection(connection)); 
                server.ConnectionContext.StatementTimeout = sqlCommandTimeout;
                server.ConnectionContext.ExecuteNonQuery(scriptContent);
            }
        }

        public bool IsDatabaseInstalled( string serverName, string database )
        {
            InstallLogger.Log(string.Format("Database Name is : {0} and server name is {1}", database, serverName), System.Diagnostics.TraceEventType.Information);
            // Queries sys.databases in master with the name escaped for a string literal, so
            // O'Brien becomes O''Brien. count returns an int, which the cast on the next line
            // expects.
            string sql = string.Format("select count(Name) from sys.databases where name='{0}'", QuoteLiteral(database));
            var dbCount = (int)ProcessSqlCommandScalar(serverName, "master", sql);
            InstallLogger.Log(string.Format("Query Count is : {0}", dbCount), System.Diagnostics.TraceEventType.Information);
            return dbCount > 0;                                                
        }

        /// <summary>
        /// Opens a new connection for each call, targeting the given database, and returns the
        /// first column of the first row, or null when no rows come back.
        /// </summary>
        public object ProcessSqlCommandScalar(string serverName, string database, string sqlCommand)
        {                       
            using (SqlConnection conn = new SqlConnection(string.Format(ConnectionString, serverName, database)))
            {
                conn.Open();
                SqlCommand command = new SqlCommand(sqlCommand, conn);
                command.CommandTimeout = sqlCommandTimeout;
                object obj = command.ExecuteScalar();
                conn.Close();
                return obj;
            }
        }

        /// <summary>
        /// Opens master only to test reachability. Any exception is logged and turned into false
        /// instead of being thrown.
        /// </summary>
        public bool ValidateDatabaseConnection( string serverName )
        {
            string connectionString = string.Format( ConnectionString, serverName, "master" );

            try
            {
                SqlConnection conn = new SqlConnection(connectionString);
                conn.Open();
                conn.Close();
                return true;
            }
            catch (Exception ex)
            {
                InstallLogger.Log( string.Format( "Could not connect to database server {0}: {1}", serverName, InstallLogger.GetCombinedExceptionMessage(ex) ), System.Diagnostics.TraceEventType.Error );
                return false;
            }
        }

        /// <summary>
        /// The dbType value is used directly as the database name, both for the connection and for
        /// the bracketed identifier. The trailing select 1 gives ExecuteScalar a value to return.
        /// </summary>
        public void ChangeDatabaseOwner( string serverName, string dbType, string userName )
        {                                     
            try
            {
                string sqlCommand = "ALTER AUTHORIZATION ON DATABASE::[{0}] TO [{1}]; select 1";
                ProcessSqlCommandScalar(serverName, dbType, string.Format( sqlCommand, QuoteIdentifier(dbType.ToString()), QuoteIdentifier(userName)));
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format("Could not change database owner for Database {0}, User {1}:  {2}", dbType.ToString(), userName, ex.Message), ex);
            }                                                        
        }

        /// <summary>
        /// Returns true when a Windows login was created and false when a principal with that SID
        /// already exists. The name inside EXEC('...') is escaped twice, as an identifier and then
        /// as a literal: a]b'c becomes a]]b'c, then a]]b''c.
        /// </summary>
        public bool CreateDatabaseLogin( string serverName, string userName )
        {            
            try
            {                                                
                string sqlCommand = "if not exists (select * from sys.server_principals Where Sid in (Select SUSER_SID('{0}')))begin EXEC('CREATE LOGIN [{1}] FROM WINDOWS'); select 1 end else select 0";
                return (((int)ProcessSqlCommandScalar(serverName, "master", string.Format(sqlCommand, QuoteLiteral(userName), QuoteLiteral(QuoteIdentifier(userName))))) > 0);
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format("Could not create database login for User {0}:  {1}", userName, ex.Message), ex);
            }                                                        
        }

        /// <summary>
        /// Checks the sysusers table of the database named dbType, then creates a user mapped to
        /// the login of the same name. Returns false when a user with that name already exists.
        /// </summary>
        public bool CreateDatabaseUser( string serverName, string dbType, string userName )
        {            
            try
            {
                string sqlCommand = "if not exists (select * from [{0}].[dbo].[sysusers] where name = '{1}')begin EXEC('USE [{2}]; CREATE USER [{3}] FOR LOGIN [{3}]'); select 1 end else select 0";
                return (((int)ProcessSqlCommandScalar(serverName, dbType, string.Format(sqlCommand, QuoteIdentifier(dbType.ToString()), QuoteLiteral(userName), QuoteLiteral(QuoteIdentifier(dbType.ToString())), QuoteLiteral(QuoteIdentifier(userName))))) > 0);
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format("Could not create database user for Database {0}, User {1}:  {2}", dbType.ToString(), userName, ex.Message), ex);
            }                                                        
        }

        /// <summary>
        /// Returns false when sysusers in the target database has no row named roleName. Role and
        /// user names are escaped as literals twice because they sit in ''...'' inside the EXEC
        /// string: O'x becomes O''x, then O''''x, and both levels of parsing reduce it back to O'x.
        /// </summary>
        public bool AddDatabaseRoleMember( string serverName, string dbType, string userName, string roleName )
        {            
            try
            {                
                string sqlCommand = "if exists (select * from [{0}].[dbo].[sysusers] where name = '{1}')begin EXEC('USE [{2}]; exec sp_addrolemember ''{3}'', ''{4}'''); select 1 end else select 0";
                return (((int)ProcessSqlCommandScalar(serverName, dbType, string.Format(sqlCommand, QuoteIdentifier(dbType.ToString()), QuoteLiteral(roleName), QuoteLiteral(QuoteIdentifier(dbType.ToString())), QuoteLiteral(QuoteLiteral(roleName)), QuoteLiteral(QuoteLiteral(userName))))) > 0);
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format("Could not add database role membership for Database {0}, User {1}, Role {2}:  {3}", dbType.ToString(), userName, roleName, ex.Message), ex);
            }                                                                    
        }

        /// <summary>
        /// Installs the Membership database and associated database tables.
        /// </summary>
        public void InstallMembershipDatabase(string serverName)
        {

            string connectionString =
                string.Format(ConnectionString, serverName, "master");

            // Installs with no features using a master connection string, then installs all
            // features through the server-name overload, which uses Windows authentication.
            SqlServices.Install("SyrinexMembership", SqlFeatures.None, connectionString);

            SqlServices.Install(serverName, "SyrinexMembership", SqlFeatures.All);
        }

        /// <summary>
        /// Does Everything Needed To Add UserRoles
        /// </summary>
        public bool AddUserRoles(string dbServerName, string dbType, string user, string[] SQLRoles)
        {
            // Runs first for every user, including service logons. Its failure is rethrown, so
            // nothing later in this method runs.
            ChangeDatabaseOwner(dbServerName, dbType, "sa");                                   

            //Remove domain portion of user login since this is all we
            //need for both service and configuration logon types.
            var APIUserNoDomain = user.Contains(@"\") ? user.Split('\\')[1] : user;

            //don't try to create the login or create the user in the database
            //if this user is a service account
            if (!Enum.IsDefined(typeof(ServiceLogons), APIUserNoDomain))
            {
                // The return values are ignored, since both methods create only what is missing.
                // Their exceptions are not caught here and leave AddUserRoles.
                CreateDatabaseLogin(dbServerName, user);
                CreateDatabaseUser(dbServerName, dbType, user);
                //add at least the minimum required role membership for the API user.
                foreach (string roleName in SQLRoles)
                {
                    // The first role that fails stops the loop and returns false, so the roles
                    // after it are not attempted.
                    try
                    {
                        // Empty entries in SQLRoles are skipped without being logged.
                        if (!string.IsNullOrEmpty(roleName))
                        {
                            if (AddDatabaseRoleMember(dbServerName, dbType, user, roleName))
                                InstallLogger.Log(string.Format("Role membership added for database {0}, user {1}, role {2}", dbType.ToString(), user, roleName), System.Diagnostics.TraceEventType.Information);
                            else
                                InstallLogger.Log(string.Format("Role membership NOT added for database {0}, user {1}, role {2}:  Role does not exist.", dbType.ToString(), user, roleName), System.Diagnostics.TraceEventType.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        InstallLogger.Log(InstallLogger.GetCombinedExceptionMessage(ex), System.Diagnostics.TraceEventType.Warning);
                        return false;
                    }
                }
            }
            // Also returns true for service logons, where no login, user or role membership is
            // created.
            return true; //the user and roles were added successfully
        }

        /// <summary>
        /// Doubles single quotes for use inside a T-SQL string literal. A null value stays null,
        /// and string.Format renders it as empty text.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets for use inside a [bracketed] T-SQL identifier. A null value
        /// stays null.
        /// </summary>
        private static string QuoteIdentifier(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }
    }
}
