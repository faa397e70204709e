/*
 * Reads and writes configuration audit logs and institution records through stored procedures on a
 * SQL Server database obtained from the Enterprise Library database factory. Each method that
 * builds a command gets the database from GetDatabase, binds typed parameters, and then either
 * maps reader rows into objects or runs a non-query. The change-log readers map rows into
 * ConfigurationChangeLogEntry objects and parse enum columns from their stored text. The audit
 * writers first resolve a scope name to an institution, merchant or branch id, then pass a built
 * entry to AddConfigurationChangeLog. The transactional write overloads let callers enlist the
 * insert in their own DbTransaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Provide data access functionality from the database.
    /// All data access into the Configuration database is located in this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public partial class DGConfigAdminDataController
    {
        private const string MerchantEntity     = "Merchant";
        private const string AccountEntity      = "Account";
        private const string LocationEntity     = "Location";
        private const string DefaultLanguage    = "en-US";

        private const string MerchantCaptureDatabase = "SyrinexMerchantCapture";

        /// <summary>
        /// Uses the named connection setting when DatabaseSettingsName is set and the factory's
        /// default database otherwise; the as cast yields null if the configured database is not a
        /// SqlDatabase.
        /// </summary>
        private static SqlDatabase GetDatabase()
        {
            if (string.IsNullOrEmpty(DatabaseSettingsName))
                return DatabaseFactory.CreateDatabase() as SqlDatabase;
            else
                return DatabaseFactory.CreateDatabase(DatabaseSettingsName) as SqlDatabase;
        }

        public static List<ConfigurationChangeLogEntry> GetConfigurationChangeLogs(Guid objectId, string field, string filterCondition)
        {
            return GetConfigurationChangeLogs(objectId, ConfigObjectType.Unknown, ConfigObjectType.Unknown, field, filterCondition);
        }

        /// <summary>
        /// Get a list of configuration changes
        /// </summary>
        public static List<ConfigurationChangeLogEntry> GetConfigurationChangeLogs(Guid objectId,
            ConfigObjectType objectType, ConfigObjectType objectReturnType, string field, string filterCondition)
        {
            List<ConfigurationChangeLogEntry> changeLogEntryList = new List<ConfigurationChangeLogEntry>();

            SqlDatabase database    = GetDatabase();
            DbCommand dbCommand     = database.GetStoredProcCommand("GetConfigurationChangeLogList");

            database.AddInParameter(dbCommand, "@ObjectId", SqlDbType.UniqueIdentifier, objectId);
            
            // The two type parameters are sent only together and only when objectType is known;
            // objectReturnType is then sent as its name text, even when it is Unknown.
            if (objectType != ConfigObjectType.Unknown)
            {
                database.AddInParameter(dbCommand, "@ObjectType", SqlDbType.VarChar, objectType.ToString());
                database.AddInParameter(dbCommand, "@ObjectReturnType", SqlDbType.VarChar, objectReturnType.ToString());
            }

            database.AddInParameter(dbCommand, "@field", SqlDbType.VarChar, field);
            // An empty filter is turned into null, so an empty string and null reach the procedure
            // the same way.
            database.AddInParameter(dbCommand, "@filterCondition", SqlDbType.VarChar, (!string.IsNullOrEmpty(filterCondition) ? filterCondition : null));

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // The InstitutionId column may be absent from the result set. Its name is looked
                // up once, before the read loop, because indexing a reader by a column it lacks
                // throws.
                bool bFlag = false;
                for (int i = dataReader.FieldCount - 1; i >= 0; i--)
                {
                    if (dataReader.GetName(i).Equals("InstitutionId", StringComparison.OrdinalIgnoreCase))
                    {
                        bFlag = true;
                        break;
                    }
                }
                while (dataReader.Read())
                {
                    ConfigurationChangeLogEntry changeLogEntry  = new ConfigurationChangeLogEntry();
                    // These casts assume the columns are never DBNull; a null EventTime, UserName,
                    // ObjectId, ObjectName or Comment makes the cast throw InvalidCastException.
                    changeLogEntry.EventTime                    = (DateTime)dataReader["EventTime"];
                    changeLogEntry.UserName                     = (string)dataReader["UserName"];
                    // Enum.Parse throws ArgumentException if the stored text matches no
                    // ConfigObjectType name; OperationType below follows the same rule.
                    changeLogEntry.ObjectType                   = (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), (string)dataReader["ObjectType"]);
                    changeLogEntry.ObjectId                     = (Guid)dataReader["ObjectId"];
                    changeLogEntry.ObjectName                   = (string)dataReader["ObjectName"];

                    changeLogEntry.OperationType                = (OperationType)Enum.Parse(typeof(OperationType), (string)dataReader["OperationType"]);
                    changeLogEntry.Comment = (string)dataReader["Comment"];
                    // Both checks are needed: bFlag covers a missing column and the DBNull test
                    // covers a present but empty value. In either case InstitutionId keeps its
                    // default.
                    if (bFlag && (dataReader["InstitutionId"] != DBNull.Value))
                    {
                        changeLogEntry.InstitutionId = (Guid)dataReader["InstitutionId"];
                    }

                    // When ChangeOrigin is DBNull, the entry keeps its default ChangeOrigin.
                    // ToString is used in place of a string cast, so the value is parsed from its
                    // text.
                    if (dataReader["ChangeOrigin"] != DBNull.Value)
                        changeLogEntry.ChangeOrigin = (ChangeOrigin)Enum.Parse(typeof(ChangeOrigin), dataReader["ChangeOrigin"].ToString());

                    changeLogEntryList.Add(changeLogEntry);
                }
            }

            return changeLogEntryList;
        }


        /// <summary>
        /// Uses the same row mapping as GetConfigurationChangeLogs but filters by change origin,
        /// which is always sent as its enum name; InstitutionId is not read here.
        /// </summary>
        public static List<ConfigurationChangeLogEntry> GetSysAdminChangeLogs(Guid objectId, ChangeOrigin changeOrigin, string field, string filterCondition)
        {
            List<ConfigurationChangeLogEntry>   changeLogEntryList = new List<ConfigurationChangeLogEntry>();

            SqlDatabase database    = GetDatabase();
            DbCommand dbCommand     = database.GetStoredProcCommand("GetSysAdminChangeLogList");

            database.AddInParameter(dbCommand, "@ObjectId", SqlDbType.UniqueIdentifier, objectId);
            database.AddInParameter(dbCommand, "@ChangeOrigin", SqlDbType.VarChar, changeOrigin.ToString());
            database.AddInParameter(dbCommand, "@field", SqlDbType.VarChar, field);
            database.AddInParameter(dbCommand, "@filterCondition", SqlDbType.VarChar, (!string.IsNullOrEmpty(filterCondition) ? filterCondition : null));

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    ConfigurationChangeLogEntry changeLogEntry  = new ConfigurationChangeLogEntry();
                    changeLogEntry.EventTime                    = (DateTime)dataReader["EventTime"];
                    changeLogEntry.UserName                     = (string)dataReader["UserName"];
                    changeLogEntry.ObjectType                   = (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), (string)dataReader["ObjectType"]);
                    changeLogEntry.ObjectId                     = (Guid)dataReader["ObjectId"];
                    changeLogEntry.ObjectName                   = (string)dataReader["ObjectName"];

                    changeLogEntry.OperationType                = (OperationType)Enum.Parse(typeof(OperationType), (string)dataReader["OperationType"]);
                    changeLogEntry.Comment                      = (string)dataReader["Comment"];

                    if (dataReader["ChangeOrigin"] != DBNull.Value)
                        changeLogEntry.ChangeOrigin = (ChangeOrigin)Enum.Parse(typeof(ChangeOrigin), dataReader["ChangeOrigin"].ToString());

                    changeLogEntryList.Add(changeLogEntry);
                }
            }

            return changeLogEntryList;
        }

        /// <summary>
        /// Get specified number of configuration change logs for a given object
        /// </summary>
        /// <param name="objectId">object id</param>
        /// <param name="top">specifies number of lines to return</param>
        /// <param name="field">field name</param>
        /// <param name="filterCondition">field value being filterd</param>
        public static List<ConfigurationChangeLogEntry> GetTopConfigurationChangeLogs(Guid objectId,
            int top, string field, string filterCondition)
        {
            List<ConfigurationChangeLogEntry> changeLogEntryList = new List<ConfigurationChangeLogEntry>();

            SqlDatabase database    = GetDatabase();
            DbCommand dbCommand     = database.GetStoredProcCommand("GetTopConfigurationChangeLogList");

            database.AddInParameter(dbCommand, "@ObjectId", SqlDbType.UniqueIdentifier, objectId);
            // top is passed unchanged as @num; the procedure decides how rows are ordered and
            // limited.
            database.AddInParameter(dbCommand, "@num", SqlDbType.Int, top);
            database.AddInParameter(dbCommand, "@field", SqlDbType.VarChar, field);
            database.AddInParameter(dbCommand, "@filterCondition", SqlDbType.VarChar, (!string.IsNullOrEmpty(filterCondition) ? filterCondition : null));

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    ConfigurationChangeLogEntry changeLogEntry  = new ConfigurationChangeLogEntry();
                    changeLogEntry.EventTime                    = (DateTime)dataReader["EventTime"];
                    changeLogEntry.UserName                     = (string)dataReader["UserName"];
                    changeLogEntry.ObjectType                   = (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), (string)dataReader["ObjectType"]);
                    changeLogEntry.ObjectId                     = (Guid)dataReader["ObjectId"];
                    changeLogEntry.ObjectName                   = (string)dataReader["ObjectName"];

                    changeLogEntry.OperationType                = (OperationType)Enum.Parse(typeof(OperationType), (string)dataReader["OperationType"]);
                    changeLogEntry.Comment = (string)dataReader["Comment"];

                    if (dataReader["ChangeOrigin"] != DBNull.Value)
                        changeLogEntry.ChangeOrigin = (ChangeOrigin)Enum.Parse(typeof(ChangeOrigin), dataReader["ChangeOrigin"].ToString());
                    changeLogEntryList.Add(changeLogEntry);
                }
            }

            return changeLogEntryList;
        }

        /// <summary>
        /// Add configuration change log to the log database
        /// </summary>
        public static bool AddConfigurationChangeLog(ConfigurationChangeLogEntry logEntry, System.Data.Common.DbTransaction dbTransaction)
        {
            // Comment must not be null here, because Equals is called on it. Only an empty comment
            // gets a default, and only for Add, Modify and Remove. For example, ObjectName "Main"
            // with Add gives " - 'Main' added.". Any other operation type keeps the empty comment.
            // The caller's logEntry object is changed in place.
            if (logEntry.Comment.Equals(string.Empty))
            {
                switch (logEntry.OperationType)
                {
                    case OperationType.Add:
                        logEntry.Comment = string.Format(" - '{0}' added.", logEntry.ObjectName);
                        break;
                    case OperationType.Modify:
                        logEntry.Comment = string.Format(" - '{0}' modified.", logEntry.ObjectName);
                        break;
                    case OperationType.Remove:
                        logEntry.Comment = string.Format(" - '{0}' removed.", logEntry.ObjectName);
                        break;
                }
            }

            SqlDatabase database    = GetDatabase();
            DbCommand dbCommand     = database.GetStoredProcCommand("AddConfigurationChangeLog");

            // Enum values are stored as their names via ToString, which matches the Enum.Parse
            // used when the readers load them back.
            database.AddInParameter(dbCommand, "@UserName", SqlDbType.VarChar, logEntry.UserName);
            database.AddInParameter(dbCommand, "@ObjectType", SqlDbType.VarChar, logEntry.ObjectType.ToString());
            database.AddInParameter(dbCommand, "@ObjectId", SqlDbType.UniqueIdentifier, logEntry.ObjectId);
            database.AddInParameter(dbCommand, "@ObjectName", SqlDbType.VarChar, logEntry.ObjectName);
            database.AddInParameter(dbCommand, "@OperationType", SqlDbType.VarChar, logEntry.OperationType.ToString());
            database.AddInParameter(dbCommand, "@Comment", SqlDbType.VarChar, logEntry.Comment);
            database.AddInParameter(dbCommand, "@ChangeOrigin", SqlDbType.VarChar, logEntry.ChangeOrigin.ToString());

            // Returns true only when the insert reports exactly one affected row. The command runs
            // inside the caller's transaction, so commit and rollback stay with the caller.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// Unlike the transactional overload, this one fills in no default comment, ignores the
        /// affected row count and runs outside any caller transaction.
        /// </summary>
        public static void AddConfigurationChangeLog(ConfigurationChangeLogEntry logEntry)
        {
            SqlDatabase database    = GetDatabase();
            DbCommand dbCommand     = database.GetStoredProcCommand("AddConfigurationChangeLog");

            database.AddInParameter(dbCommand, "@UserName", SqlDbType.VarChar, logEntry.UserName);
            database.AddInParameter(dbCommand, "@ObjectType", SqlDbType.VarChar, logEntry.ObjectType.ToString());
            database.AddInParameter(dbCommand, "@ObjectId", SqlDbType.UniqueIdentifier, logEntry.ObjectId);
            database.AddInParameter(dbCommand, "@ObjectName", SqlDbType.VarChar, logEntry.ObjectName);
            database.AddInParameter(dbCommand, "@OperationType", SqlDbType.VarChar, logEntry.OperationType.ToString());
            database.AddInParameter(dbCommand, "@Comment", SqlDbType.VarChar, logEntry.Comment);
            database.AddInParameter(dbCommand, "@ChangeOrigin", SqlDbType.VarChar, logEntry.ChangeOrigin.ToString());

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Logs with ChangeOrigin.ConfigAdmin and, through the default parameter of the full
        /// overload, OperationType.Modify.
        /// </summary>
        public static void AddUserAuditChangeLog(UserScope scope, string scopeInstanceName, string userName,
            string objectUserName, string operation, string commentString)
        {
            AddUserAuditChangeLog(scope, scopeInstanceName, userName, objectUserName, operation, commentString, ChangeOrigin.ConfigAdmin);
        }

        public static void AddUserAuditChangeLog(UserScope scope, string scopeInstanceName, string userName, string objectUserName, string operation, string commentString, ChangeOrigin changeOrigin, OperationType opType = OperationType.Modify)
        {
            // Guid.Empty means no object has been resolved yet; if no lookup below sets an id, the
            // method returns without writing an entry.
            Guid scopeInstanceId    = Guid.Empty;
            Institution institution = null;

            try
            {
                switch (scope)
                {
                    case UserScope.Institution:
                    case UserScope.Dashboard:
                        // scopeInstanceName must not be null, since Equals is called on it. The
                        // name "ASP" skips the lookup, so the id stays empty and nothing is
                        // logged. Dashboard scope resolves through institutions in the same way as
                        // Institution scope.
                        if (!scopeInstanceName.Equals("ASP"))
                        {
                            //get institution by id first
                            try
                            {
                                // A name that parses as a Guid is treated as an institution id,
                                // and the display name is swapped for the stored one. If the id is
                                // unknown, institution stays null and the name is kept, so no log
                                // entry is written.
                                institution = GetInstitution(new Guid(scopeInstanceName));
                                if (institution != null)
                                    scopeInstanceName = institution.Name;
                            }
                            catch (FormatException)
                            {
                                //this means it is an instituion name
                                institution = GetInstitutionByName(scopeInstanceName);
                            }

                            // Whether the institution was found by id or by name, its id becomes
                            // the id of the logged object.
                            if (institution != null)
                                scopeInstanceId = institution.InstitutionId;
                        }
                        break;
                    case UserScope.Merchant:
                        Merchant merchant = null;
                        // Text in Guid format is looked up as a merchant id. For any other text,
                        // the Guid constructor throws FormatException, and the catch then looks
                        // the merchant up by name.
                        try
                        {
                            Guid temp = new Guid(scopeInstanceName);
                            merchant = GetMerchant(new Guid(scopeInstanceName));
                        }
                        catch (FormatException)
                        {
                            merchant = GetMerchantByName(scopeInstanceName, false, false, string.Empty);
                        }

                        // An unknown merchant is an error here, whereas an unknown institution or
                        // branch only means nothing is logged.
                        if (merchant == null)
                            throw new Exception("Users cannot be added to a non-existent merchant");

                        scopeInstanceId = merchant.MerchantId;
                        // The logged name becomes the merchant's DisplayName even when the caller
                        // passed an id, so the entry always shows the stored display name.
                        scopeInstanceName = merchant.DisplayName;
                        break;
                    case UserScope.Branch:
                        if (!scopeInstanceName.Equals("ASP"))
                        {
                            // Branch scope looks up by branch name only. If no branch has that
                            // name, the name is tried as an institution; on success the scope
                            // changes to Institution, so the entry is logged as an institution
                            // change.
                            Branch branch = GetBranchByName(scopeInstanceName, false, false);
                            if (branch != null)
                            {
                                scopeInstanceId = branch.BranchId;
                            }
                            else
                            {
                                institution = GetInstitutionByName(scopeInstanceName);
                                if (institution != null)
                                {
                                    scopeInstanceId = institution.InstitutionId;
                                    scope = UserScope.Institution;
                                }
                            }
                        }
                        break;
                }

                // Catches a merchant that was found but whose MerchantId is Guid.Empty; any other
                // scope with an empty id falls through to the silent return below.
                if (scope == UserScope.Merchant && scopeInstanceId.Equals(Guid.Empty))
                {
                    throw new Exception("Users cannot be added to a non-existent institution/merchant");
                }

                //if scopeInstanceID is empty just return
                if (scopeInstanceId.Equals(Guid.Empty))
                    return;

                // A null comment stays null; only an empty or whitespace-only comment gets the
                // default text. For example, name "North", objectUserName "user1" and operation
                // "added" give "North updated. User 'user1' added.".
                if (commentString != null && string.IsNullOrEmpty(commentString.Trim()))
                    commentString = scopeInstanceName + " updated. User '" + objectUserName + "' " + operation + ".";

                // The scope's name is parsed as a ConfigObjectType, so the scope in use, possibly
                // switched to Institution above, needs a matching ConfigObjectType name or
                // Enum.Parse throws. The entry goes through the non-transactional
                // AddConfigurationChangeLog, which adds no default comment.
                AddConfigurationChangeLog(new ConfigurationChangeLogEntry(userName,
                    (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), scope.ToString()),
                    scopeInstanceId, scopeInstanceName, opType, commentString, changeOrigin));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one deletion record outside any transaction, and billingAccount defaults to null
        /// when the caller has none. These text parameters are NVarChar, unlike the VarChar text
        /// parameters of the change-log procedures.
        /// </summary>
        public static void AddEntityDeletionLogs(string type, string value, string parent, DateTime? createdDate, string billingAccount = null)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("AddEntityDeletionLogs");

            database.AddInParameter(dbCommand, "@Type", SqlDbType.NVarChar, type);
            database.AddInParameter(dbCommand, "@Value", SqlDbType.NVarChar, value);
            database.AddInParameter(dbCommand, "@Parent", SqlDbType.NVarChar, parent);
            database.AddInParameter(dbCommand, "@CreatedDate", SqlDbType.DateTime, createdDate);
            database.AddInParameter(dbCommand, "@BillingAccount", SqlDbType.NVarChar, billingAccount);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Writes the same record as the overload above, but inside the caller's transaction, and
        /// returns true only when exactly one row is reported affected.
        /// </summary>
        public static bool AddEntityDeletionLogs(string type, string value, string parent, DateTime? createdDate, string billingAccount, DbTransaction dbTransaction)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("AddEntityDeletionLogs");

            database.AddInParameter(dbCommand, "@Type", SqlDbType.NVarChar, type);
            database.AddInParameter(dbCommand, "@Value", SqlDbType.NVarChar, value);
            database.AddInParameter(dbCommand, "@Parent", SqlDbType.NVarChar, parent);
            database.AddInParameter(dbCommand, "@CreatedDate", SqlDbType.DateTime, createdDate);
            database.AddInParameter(dbCommand, "@BillingAccount", SqlDbType.NVarChar, billingAccount);

            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// The caller supplies the object id directly, so unlike AddUserAuditChangeLog there is no
        /// lookup and no scope is skipped. The operation type is always Modify, whatever operation
        /// says.
        /// </summary>
        public static void AddAchOptOutAuditChangeLog(UserScope scope, string scopeInstanceName, Guid scopeInstanceId, string userName, string operation, string commentString)
        {
            try
            {
                OperationType operationType = OperationType.Modify;
                // For example, commentString "Item42" and operation "removed" give "ACH Opt-Out \n
                // - Item: 'Item42' removed.", with a line break after "Opt-Out".
                string comment = string.Format("ACH Opt-Out \n - Item: '{0}' {1}.", commentString, operation);
                // The scope name must also match a ConfigObjectType name here, or Enum.Parse
                // throws before anything is written.
                AddConfigurationChangeLog(new ConfigurationChangeLogEntry(userName,
                    (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), scope.ToString()),
                    scopeInstanceId, scopeInstanceName, operationType, comment));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Check if the specified entity with the name exists
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type">entity type</param>
        public static bool EntityExists(string name, ConfigObjectType type)
        {
            bool flag = false;
            try
            {
                SqlDatabase database    = GetDatabase();
                // The stored procedure is chosen by type through GetProcedureName, so the meaning
                // of "exists" depends on each type's lookup procedure.
                DbCommand dbCommand     = database.GetStoredProcCommand(GetProcedureName(type));
                
                // name must not be null, since Trim is called on it; trimming means leading and
                // trailing spaces do not affect the match.
                database.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, name.Trim());

                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    // The entity exists when the procedure returns at least one row; none of the
                    // columns are read.
                    flag = (dataReader.Read());
                }
            }
            catch (Exception)
            {
                throw;
            }

            return flag;
        }

        /// <summary>
        /// Get procedure name based on the given account type
        /// </summary>
        private static string GetProcedureName(ConfigObjectType type)
        {
            // Maps each supported type to a lookup-by-name procedure. Merchant is checked by
            // display name and DeviceConfiguration by capture configuration name. Any type not
            // listed, including Unknown, maps to an empty string.
            switch (type)
            {
                case ConfigObjectType.Institution:
                    return "GetInstitutionByName";
                case ConfigObjectType.MerchantGroup:
                    return "GetMerchantGroupByName";
                case ConfigObjectType.Merchant:
                    return "GetMerchantByDisplayName";
                case ConfigObjectType.BranchGroup:
                    return "GetBranchGroupByName";
                case ConfigObjectType.Branch:
                    return "GetBranchByName";
                case ConfigObjectType.IqaConfiguration:
                    return "GetIqaConfigurationByName";
                case ConfigObjectType.DeviceConfiguration:
                    return "GetCaptureConfigurationByName";
                case ConfigObjectType.DisplayConfiguration:
                    return "GetDisplayConfigurationByName";
                case ConfigObjectType.Notification:
                    return "GetNotificationByName";
                case ConfigObjectType.BranchProfile:
                    return "GetBranchProfileByName";
                case ConfigObjectType.DashboardAlertMessage:
                    return "GetDashboardAlertMessageByName";
                case ConfigObjectType.DashboardAlertGroup:
                    return "GetDashboardAlertGroupByName";
                case ConfigObjectType.DashboardNotificationGroup:
                    return "GetDashboardNotificationGroupByName";
                case ConfigObjectType.ApprovalProfile:
                    return "GetapprovalProfileByName";
                default:
                    return string.Empty;
            }
        }

        #region Institution CRUD
        /// <summary>
        /// Reads only the id and name of each institution and tags every item as Institution; no
        /// rows give an empty list, not null.
        /// </summary>
        public static List<LightWeightConfigObject> GetInstitutions()
        {
            List<LightWeightConfigObject> institutionList = new List<LightWeightConfigObject>();

            SqlDatabase database    = GetDatabase();
            DbCommand dbCommand     = database.GetStoredProcCommand("GetInstitutionList");

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    LightWeightConfigObject institution = new LightWeightConfigObject();
                    institution.Id = (Guid)dataReader["InstitutionId"];
                    institution.Name = (string)dataReader["Name"];
                    institution.ConfigType = ConfigObjectType.Institution;

                    institutionList.Add(institution);
                }
            }

            return institutionList;
        }

        public static Institution GetInstitution(Guid institutionId)
        {
            Institution institutionObject   = null;

            SqlDatabase database            = GetDatabase();
            DbCommand dbCommand             = database.GetStoredProcCommand("GetInstitution");
            database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // ReadInstitutionData builds the object from the reader, and a null result is
                // passed back to the caller unchanged.
                institutionObject           = ReadInstitutionData(dataReader);
            }

            // ReadInstitutionDataExtra runs only after the using block has disposed the reader,
            // and only for a found institution, so it never receives null.
            if (institutionObject != null)
            {
                ReadInstitutionDataExtra(institutionObject);
            }

            return institutionObject;
        }

        /// <summary>
        /// Follows the same read-then-extra sequence as GetInstitution but is keyed by name, which
        /// is sent as VarChar without trimming; AddUserAuditChangeLog uses it when a scope name is
        /// not a Guid.
        /// </summary>
        public static Institution GetInstitutionByName(string name)
        {
            Institution institutionObject = null;

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetInstitutionByName");
            database.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, name);

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                institutionObject = ReadInstitutionData(dataReader);
            }

            if (institutionObject != null)
            {
                ReadInstitutionDataExtra(institutionObject);
            }

            return institutionObject;
        }
        
        /// <summary>
        /// Finds the institution that owns a branch id, using the same read-then-extra sequence as
        /// GetInstitution.
        /// </summary>
        public static Institution GetInstitutionByBranch(Guid branchId)
        {
            Institution institutionObject   = null;

            SqlDatabase database            = GetDatabase();
            DbCommand dbCommand             = database.GetStoredProcCommand("GetInstitutionByBranch");
            database.AddInParameter(dbCommand, "@BranchId", SqlDbType.UniqueIdentifier, branchId);

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                institutionObject           = ReadInstitutionData(dataReader);
            }

            if (institutionObject != null)
            {
                ReadInstitutionDataExtra(institutionObject);
            }

            return institutionObject;
        }
        #endregion
    }
}
