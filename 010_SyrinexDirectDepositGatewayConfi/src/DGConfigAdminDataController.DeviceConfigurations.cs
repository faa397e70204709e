/*
 * Stores device (capture) configurations and branch-client registrations through stored
 * procedures, using the Enterprise Library SqlDatabase from GetDatabase or, in one method, from
 * DatabaseFactory. Each read maps one result row onto a DeviceConfiguration created in the Edit
 * state, then has the object parse its XML blob of device settings. Each write flattens the object
 * into one parameter per column plus that XML. Add, update and remove open their own connection
 * and run the data change and the AddConfigurationChangeLog audit write in one transaction, so
 * both commit or roll back together.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Registers a branch client against a branch and a scanner and returns the procedure's
        /// scalar result. The unboxing cast expects the first column of the first row to be an int.
        /// If no row comes back, ExecuteScalar gives null and the cast throws
        /// NullReferenceException. A DBNull or other type throws InvalidCastException.
        /// </summary>
        public static int RegisterBranchClient(System.Guid clientId, string name, System.Guid branchId, System.Guid scannerId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("RegisterBranchClient");
            database.AddInParameter(dbCommand, "ClientID", System.Data.DbType.Guid, clientId);
            database.AddInParameter(dbCommand, "Name", System.Data.DbType.String, name);
            database.AddInParameter(dbCommand, "BranchID", System.Data.DbType.Guid, branchId);
            database.AddInParameter(dbCommand, "ScannerID", System.Data.DbType.Guid, scannerId);
            int result = (int)database.ExecuteScalar(dbCommand);
            return result;
        }
        /// <summary>
        /// Removes the registration for the given client id with a non-query call. The affected-row
        /// count is discarded, so the caller cannot tell whether an unknown id matched anything.
        /// </summary>
        public static void UnRegisterBranchClient(System.Guid clientId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("UnregisterBranchClient");
            database.AddInParameter(dbCommand, "ClientID", System.Data.DbType.Guid, clientId);
            database.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Returns true only when the procedure's first row holds a first-column value of zero or
        /// less. It returns false when that value is positive or when no row comes back at all.
        /// Example: a row with 0 gives true, a row with 3 gives false, and an empty result gives
        /// false.
        /// </summary>
        public static bool IsBranchConfigurationUpToDate(string branchName, System.DateTime lastUpdated)
        {
            bool result = false;
            // Builds the database directly from DatabaseFactory rather than GetDatabase. The
            // as-cast yields null if the configured default database is not a SqlDatabase, and the
            // next line would then throw NullReferenceException.
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase sqlDatabase = (Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase() as Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase);
            // Parameter names here carry the @ prefix and use SqlDbType, while the two
            // registration calls above pass bare names with DbType.
            System.Data.Common.DbCommand dbCommand = sqlDatabase.GetStoredProcCommand("IsBranchConfigurationUpdateRequired");
            sqlDatabase.AddInParameter(dbCommand, "@branchName", System.Data.SqlDbType.VarChar, branchName);
            sqlDatabase.AddInParameter(dbCommand, "@lastUpdated", System.Data.SqlDbType.DateTime, lastUpdated);
            using (System.Data.IDataReader reader = sqlDatabase.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // GetInt32 throws if the first column is NULL or is not an int.
                    result = (reader.GetInt32(0) > 0 ? false : true);
                }
            }
            return result;
        }
        /// <summary>
        /// Inserts a new device configuration and its Add audit entry in one transaction. It
        /// returns true on commit. It returns false when the insert did not affect exactly one row
        /// or the log write failed, and both are then rolled back. Any database exception is rolled
        /// back and rethrown.
        /// </summary>
        public static bool AddDeviceConfiguration(Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration deviceConfiguration, string userName)
        {
            bool success = false;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("AddCaptureConfiguration");
            // The key comes from the object, so callers must assign DeviceConfigId before calling;
            // the same value also keys the audit entry written below.
            database.AddInParameter(dbCommand, "@CaptureConfigurationId", System.Data.SqlDbType.UniqueIdentifier, deviceConfiguration.DeviceConfigId);
            database.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, deviceConfiguration.Name);
            database.AddInParameter(dbCommand, "@Description", System.Data.SqlDbType.VarChar, deviceConfiguration.Description);
            database.AddInParameter(dbCommand, "@SortPatternPackagePath", System.Data.SqlDbType.VarChar, deviceConfiguration.SortPatternPackagePath);
            database.AddInParameter(dbCommand, "@DuplicateCheckingEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.DuplicateCheckingEnabled);
            // DuplicateHistorySize, SortPatternId and CacheDuration go out as Int, matching the
            // int unboxing used when the readers load them back.
            database.AddInParameter(dbCommand, "@DuplicateHistorySize", System.Data.SqlDbType.Int, deviceConfiguration.DuplicateHistorySize);
            database.AddInParameter(dbCommand, "@DuplicateItemCriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.DuplicateItemCriticalError);
            database.AddInParameter(dbCommand, "@IqaEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.IqaEnabled);
            database.AddInParameter(dbCommand, "@Iqa1CriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.Iqa1CriticalError);
            database.AddInParameter(dbCommand, "@Iqa2CriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.Iqa2CriticalError);
            database.AddInParameter(dbCommand, "@SortPatternId", System.Data.SqlDbType.Int, deviceConfiguration.SortPatternId);
            database.AddInParameter(dbCommand, "@SortPatternInstitution", System.Data.SqlDbType.VarChar, deviceConfiguration.SortPatternInstitution);
            database.AddInParameter(dbCommand, "@EndorsementEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.EndorsementEnabled);
            database.AddInParameter(dbCommand, "@EndorsementLine1", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementLine1);
            database.AddInParameter(dbCommand, "@EndorsementLine2", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementLine2);
            database.AddInParameter(dbCommand, "@EndorsementLine3", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementLine3);
            // Settings not held in separate columns travel as one XML document produced by the
            // object itself. GetDeviceConfiguration feeds the stored text back through
            // ReadConfigFromXml.
            string deviceConfig = deviceConfiguration.WriteConfigToXml();
            database.AddInParameter(dbCommand, "@DeviceConfig", System.Data.SqlDbType.Xml, deviceConfig);
            database.AddInParameter(dbCommand, "@InlineCorrection", System.Data.SqlDbType.Bit, deviceConfiguration.InlineCorrection);
            // The correction option is stored by enum member name, not by number. The readers
            // restore it with Enum.Parse, so renaming a member stops rows saved under the old name
            // from loading.
            database.AddInParameter(dbCommand, "@CorrectionOption", System.Data.SqlDbType.VarChar, deviceConfiguration.CorrectionOption.ToString());
            // ImageType is stored as its integer value, and the readers cast the stored int
            // straight back to the enum.
            database.AddInParameter(dbCommand, "@ImageType", System.Data.SqlDbType.Int, (int)deviceConfiguration.ImageType);
            database.AddInParameter(dbCommand, "@CacheDuration", System.Data.SqlDbType.Int, deviceConfiguration.CacheDuration);
            database.AddInParameter(dbCommand, "@AmountRejectEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.AmountRejectEnabled);
            database.AddInParameter(dbCommand, "@AmountRejectCriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.AmountRejectCriticalError);
            database.AddInParameter(dbCommand, "@BOFDEndorsementType", System.Data.SqlDbType.Int, (uint)deviceConfiguration.BOFDEndorsementType);
            database.AddInParameter(dbCommand, "@AllowHistoryReset", System.Data.SqlDbType.Bit, deviceConfiguration.AllowHistoryReset);
            database.AddInParameter(dbCommand, "@EnableDataEncryption", System.Data.SqlDbType.Bit, deviceConfiguration.EnableDataProtection);
            database.AddInParameter(dbCommand, "@EnterpriseDuplicateCheckingEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.EnterpriseDuplicateCheckingEnabled);
            database.AddInParameter(dbCommand, "@EnterpriseDuplicateItemCriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.EnterpriseDuplicateItemCriticalError);
            database.AddInParameter(dbCommand, "@EndorsementDateFormat", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementDateFormat);
            database.AddInParameter(dbCommand, "@EnableVirtualTellerStamp", System.Data.SqlDbType.Bit, deviceConfiguration.EnableVirtualTellerStamp);
            database.AddInParameter(dbCommand, "@EnableBlankRearImage", System.Data.SqlDbType.Bit, deviceConfiguration.EnableBlankRearImage);
            // A dedicated connection is opened so the insert and the audit write can share the
            // same transaction object.
            System.Data.Common.DbConnection dbCon = database.CreateConnection();
            dbCon.Open();
            System.Data.Common.DbTransaction trx = dbCon.BeginTransaction();
            try
            {
                // The result flags are AND-ed, so the commit happens only when the insert affected
                // exactly one row and the change-log write reported success; otherwise roll back
                // and return false.
                success = (database.ExecuteNonQuery(dbCommand, trx) == 1);
                // For adds, the log entry takes the id and name from the object being inserted and
                // an empty change description.
                Syrinex.Direct.DepositGateway.Configuration.ConfigurationChangeLogEntry logEntry = new Syrinex.Direct.DepositGateway.Configuration.ConfigurationChangeLogEntry(userName, ConfigObjectType.DeviceConfiguration, deviceConfiguration.DeviceConfigId, deviceConfiguration.Name, OperationType.Add, string.Empty);
                success &= AddConfigurationChangeLog(logEntry, trx);
                if (success)
                    trx.Commit();
                else
                {
                    trx.Rollback();
                    // The finally block closes the connection again on this early return, because
                    // finally runs on every exit.
                    dbCon.Close();
                    return false;
                }
            }
            catch
            {
                // An exception from either the insert or the log write undoes both before it
                // reaches the caller.
                trx.Rollback();
                throw;
            }
            finally
            {
                dbCon.Close();
            }
            return true;
        }
        /// <summary>
        /// Loads one device configuration by id, or returns null when the procedure returns no row.
        /// Columns are read by name with direct casts, so a NULL in any unguarded column throws
        /// InvalidCastException, and so does a column whose type differs from the cast. Only the
        /// encryption, control-total, virtual-teller-stamp and blank-rear-image flags are checked
        /// for DBNull.
        /// </summary>
        public static Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration GetDeviceConfiguration(System.Guid deviceConfigurationId)
        {
            Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration deviceConfiguration = null;
            string deviceConfigXml = string.Empty;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("GetCaptureConfiguration");
            database.AddInParameter(dbCommand, "@CaptureConfigurationId", System.Data.SqlDbType.UniqueIdentifier, deviceConfigurationId);
            using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // A row loaded from the database produces an object in the Edit state.
                    deviceConfiguration = new Configuration.DeviceConfiguration(ObjectState.Edit);
                    deviceConfiguration.DeviceConfigId = (System.Guid)reader["CaptureConfigurationId"];
                    deviceConfiguration.Name = (string)reader["Name"];
                    deviceConfiguration.Description = (string)reader["Description"];
                    deviceConfiguration.SortPatternPackagePath = (string)reader["SortPatternPackagePath"];
                    deviceConfiguration.DuplicateCheckingEnabled = (bool)reader["DuplicateCheckingEnabled"];
                    // Unboxing needs an exact type match, so a smallint or bigint column here
                    // would throw even though the value fits in an int.
                    deviceConfiguration.DuplicateHistorySize = (int)reader["DuplicateHistorySize"];
                    deviceConfiguration.DuplicateItemCriticalError = (bool)reader["DuplicateItemCriticalError"];
                    deviceConfiguration.IqaEnabled = (bool)reader["IqaEnabled"];
                    deviceConfiguration.Iqa1CriticalError = (bool)reader["Iqa1CriticalError"];
                    deviceConfiguration.Iqa2CriticalError = (bool)reader["Iqa2CriticalError"];
                    deviceConfiguration.SortPatternId = (int)reader["SortPatternId"];
                    deviceConfiguration.SortPatternInstitution = (string)reader["SortPatternInstitution"];
                    deviceConfiguration.EndorsementEnabled = (bool)reader["EndorsementEnabled"];
                    deviceConfiguration.EndorsementLine1 = (string)reader["EndorsementLine1"];
                    deviceConfiguration.EndorsementLine2 = (string)reader["EndorsementLine2"];
                    deviceConfiguration.EndorsementLine3 = (string)reader["EndorsementLine3"];
                    deviceConfiguration.LastModifiedDate = (System.DateTime?)reader["LastModifiedDate"];
                    deviceConfiguration.InlineCorrection = (bool)reader["InlineCorrection"];
                    // Enum.Parse throws ArgumentException when the stored text matches no
                    // CorrectionOption member name.
                    deviceConfiguration.CorrectionOption = (CorrectionOption)System.Enum.Parse(typeof(CorrectionOption), (string)reader["CorrectionOption"]);
                    deviceConfiguration.ImageType = (ImageType)reader["ImageType"];
                    deviceConfiguration.CacheDuration = (int)reader["CacheDuration"];
                    deviceConfiguration.AmountRejectEnabled = (bool)reader["AmountRejectEnabled"];
                    deviceConfiguration.AmountRejectCriticalError = (bool)reader["AmountRejectCriticalError"];
                    // The BOFD endorsement column is turned into text and parsed. A stored integer
                    // such as 2 becomes the enum value 2 whether or not a member is defined for
                    // it. A name that matches no member throws.
                    deviceConfiguration.BOFDEndorsement = (Syrinex.Direct.BOFDEndorsementType)System.Enum.Parse(typeof(Syrinex.Direct.BOFDEndorsementType), reader["BOFDEndorsementType"].ToString());
                    deviceConfiguration.AllowHistoryReset = (bool)reader["AllowHistoryReset"];
                    // Nullable flag columns fall back to defaults when NULL: false for encryption,
                    // virtual teller stamp and blank rear image, but true for the deposit control
                    // total.
                    deviceConfiguration.EnableDataProtection = ((reader["EnableDataEncryption"] != System.DBNull.Value) ? ((bool)reader["EnableDataEncryption"]) : false);
                    deviceConfiguration.RequireDeopsitControlTotal = ((reader["RequireDepositControlTotal"] != System.DBNull.Value) ? ((bool)reader["RequireDepositControlTotal"]) : true);
                    deviceConfiguration.EnterpriseDuplicateCheckingEnabled = (bool)reader["EnterpriseDuplicateCheckingEnabled"];
                    deviceConfiguration.EnterpriseDuplicateItemCriticalError = (bool)reader["EnterpriseDuplicateItemCriticalError"];
                    // CaptureType reuses the ImageType enum and is cast from the stored integer in
                    // the same way.
                    deviceConfiguration.CaptureType = (ImageType)reader["CaptureType"];
                    deviceConfiguration.EndorsementDateFormat = (string)reader["EndorsementDateFormat"];
                    deviceConfiguration.EnableVirtualTellerStamp = ((reader["EnableVirtualTellerStamp"] != System.DBNull.Value) ? ((bool)reader["EnableVirtualTellerStamp"]) : false);
                    deviceConfiguration.EnableBlankRearImage = ((reader["EnableBlankRearImage"] != System.DBNull.Value) ? ((bool)reader["EnableBlankRearImage"]) : false);
                    // The XML text is kept aside and parsed only after the reader has been
                    // disposed.
                    deviceConfigXml = (string)reader["DeviceConfig"];
                }
            }
            // With no row, the text stays empty, so the XML step is skipped and null is returned.
            // A stored empty string also skips it, leaving the object's XML-backed settings as the
            // constructor set them.
            if (deviceConfigXml != string.Empty)
            {
                deviceConfiguration.ReadConfigFromXml(deviceConfigXml);
            }
            return deviceConfiguration;
        }
        /// <summary>
        /// Runs the same mapping as GetDeviceConfiguration but looks the row up by name, and
        /// returns null when no row matches. It also assigns DeviceConfig by deserializing the XML
        /// column through XmlFactory before the other fields are read. It then still runs
        /// ReadConfigFromXml on the same text at the end. This mapping reads no CaptureType or
        /// EndorsementDateFormat column, so those properties keep whatever the Edit-state
        /// constructor gives them.
        /// </summary>
        public static Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration GetDeviceConfigurationByName(string deviceConfigurationName)
        {
            Configuration.DeviceConfiguration deviceConfiguration = null;
            string deviceConfigXml = string.Empty;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("GetCaptureConfigurationByName");
            database.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, deviceConfigurationName);
            using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    deviceConfiguration = new Configuration.DeviceConfiguration(ObjectState.Edit);
                    deviceConfiguration.DeviceConfig = Utility.XmlFactory.FromXmlString<DeviceConfig>(reader["DeviceConfig"].ToString());
                    deviceConfiguration.DeviceConfigId = (System.Guid)reader["CaptureConfigurationId"];
                    deviceConfiguration.Name = (string)reader["Name"];
                    deviceConfiguration.Description = (string)reader["Description"];
                    deviceConfiguration.SortPatternPackagePath = (string)reader["SortPatternPackagePath"];
                    deviceConfiguration.DuplicateCheckingEnabled = (bool)reader["DuplicateCheckingEnabled"];
                    deviceConfiguration.DuplicateHistorySize = (int)reader["DuplicateHistorySize"];
                    deviceConfiguration.DuplicateItemCriticalError = (bool)reader["DuplicateItemCriticalError"];
                    deviceConfiguration.IqaEnabled = (bool)reader["IqaEnabled"];
                    deviceConfiguration.Iqa1CriticalError = (bool)reader["Iqa1CriticalError"];
                    deviceConfiguration.Iqa2CriticalError = (bool)reader["Iqa2CriticalError"];
                    deviceConfiguration.SortPatternId = (int)reader["SortPatternId"];
                    deviceConfiguration.SortPatternInstitution = (string)reader["SortPatternInstitution"];
                    deviceConfiguration.EndorsementEnabled = (bool)reader["EndorsementEnabled"];
                    deviceConfiguration.EndorsementLine1 = (string)reader["EndorsementLine1"];
                    deviceConfiguration.EndorsementLine2 = (string)reader["EndorsementLine2"];
                    deviceConfiguration.EndorsementLine3 = (string)reader["EndorsementLine3"];
                    deviceConfiguration.LastModifiedDate = (System.DateTime?)reader["LastModifiedDate"];
                    deviceConfiguration.InlineCorrection = (bool)reader["InlineCorrection"];
                    deviceConfiguration.CorrectionOption = (CorrectionOption)System.Enum.Parse(typeof(CorrectionOption), (string)reader["CorrectionOption"]);
                    deviceConfiguration.ImageType = (ImageType)reader["ImageType"];
                    deviceConfiguration.CacheDuration = (int)reader["CacheDuration"];
                    deviceConfiguration.AmountRejectEnabled = (bool)reader["AmountRejectEnabled"];
                    deviceConfiguration.AmountRejectCriticalError = (bool)reader["AmountRejectCriticalError"];
                    deviceConfiguration.BOFDEndorsement = (Syrinex.Direct.BOFDEndorsementType)System.Enum.Parse(typeof(Syrinex.Direct.BOFDEndorsementType), reader["BOFDEndorsementType"].ToString());
                    deviceConfiguration.AllowHistoryReset = (bool)reader["AllowHistoryReset"];
                    deviceConfiguration.EnableDataProtection = ((reader["EnableDataEncryption"] != System.DBNull.Value) ? ((bool)reader["EnableDataEncryption"]) : false);
                    deviceConfiguration.RequireDeopsitControlTotal = ((reader["RequireDepositControlTotal"] != System.DBNull.Value) ? ((bool)reader["RequireDepositControlTotal"]) : true);
                    deviceConfiguration.EnterpriseDuplicateCheckingEnabled = (bool)reader["EnterpriseDuplicateCheckingEnabled"];
                    deviceConfiguration.EnterpriseDuplicateItemCriticalError = (bool)reader["EnterpriseDuplicateItemCriticalError"];
                    deviceConfiguration.EnableVirtualTellerStamp = ((reader["EnableVirtualTellerStamp"] != System.DBNull.Value) ? ((bool)reader["EnableVirtualTellerStamp"]) : false);
                    deviceConfiguration.EnableBlankRearImage = ((reader["EnableBlankRearImage"] != System.DBNull.Value) ? ((bool)reader["EnableBlankRearImage"]) : false);
                    deviceConfigXml = (string)reader["DeviceConfig"];
                }
            }
            if (deviceConfigXml != string.Empty)
            {
                deviceConfiguration.ReadConfigFromXml(deviceConfigXml);
            }
            return deviceConfiguration;
        }
        /// <summary>
        /// Returns the transaction-code associations for an ATM profile id. The collection is
        /// created up front, so no matching rows gives an empty collection, not null. Each row adds
        /// one association with its id, item type, description and code, in the order the procedure
        /// returns them.
        /// </summary>
        public static Configuration.TransactionCodeAssociationCollection GetATMTransactioCodeAssociationByProfileId(System.Guid ATMProfileId)
        {
            Configuration.TransactionCodeAssociationCollection list = new Configuration.TransactionCodeAssociationCollection();
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("GetATMTransactioCodeAssociationByProfileId");
            database.AddInParameter(dbCommand, "@ATMProfileId", System.Data.SqlDbType.UniqueIdentifier, ATMProfileId);
            using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    Configuration.TransactionCodeAssociation transactionCodeAssociation = new TransactionCodeAssociation();
                    transactionCodeAssociation.TransactionCodeAssociationId = (System.Guid)reader["TransactionCodeAssociationId"];
                    transactionCodeAssociation.ItemType = (string)reader["ItemType"];
                    transactionCodeAssociation.Description = (string)reader["Description"];
                    transactionCodeAssociation.Code = (string)reader["Code"];
                    list.CodeAssociationList.Add(transactionCodeAssociation);
                }
            }
            return list;
        }
        /// <summary>
        /// Returns every row from the list procedure as a lightweight object holding only id and
        /// name, each tagged as a device configuration. No rows gives an empty list.
        /// </summary>
        public static System.Collections.Generic.List<Configuration.LightWeightConfigObject> GetDeviceConfigurations()
        {
            System.Collections.Generic.List<Configuration.LightWeightConfigObject> deviceConfigList = new System.Collections.Generic.List<LightWeightConfigObject>();
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("GetCaptureConfigurationList");
            using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject deviceConfig = new LightWeightConfigObject();
                    deviceConfig.Id = (System.Guid)reader["CaptureConfigurationId"];
                    deviceConfig.Name = (string)reader["Name"];
                    // The type tag is set here rather than read from the row, so every entry in
                    // this list carries DeviceConfiguration.
                    deviceConfig.ConfigType = ConfigObjectType.DeviceConfiguration;
                    deviceConfigList.Add(deviceConfig);
                }
            }
            return deviceConfigList;
        }
        /// <summary>
        /// Saves changes to an existing device configuration. The timestamp check runs first, and
        /// any non-Success status from it is returned before the database is touched. The method
        /// returns Fail, after a rollback, when the update did not affect exactly one row or the
        /// audit write failed. Exceptions are rolled back and rethrown.
        /// </summary>
        public static Configuration.CRUDOperationStatus UpdateDeviceConfiguration(Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration deviceConfiguration, string userName)
        {
            CRUDOperationStatus status = CheckDeviceConfigurationTimeStamp(deviceConfiguration);
            if (status != CRUDOperationStatus.Success)
            {
                return status;
            }
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("UpdateCaptureConfiguration");
            database.AddInParameter(dbCommand, "@CaptureConfigurationId", System.Data.SqlDbType.UniqueIdentifier, deviceConfiguration.DeviceConfigId);
            database.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, deviceConfiguration.Name);
            database.AddInParameter(dbCommand, "@Description", System.Data.SqlDbType.VarChar, deviceConfiguration.Description);
            database.AddInParameter(dbCommand, "@SortPatternPackagePath", System.Data.SqlDbType.VarChar, deviceConfiguration.SortPatternPackagePath);
            database.AddInParameter(dbCommand, "@DuplicateCheckingEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.DuplicateCheckingEnabled);
            database.AddInParameter(dbCommand, "@DuplicateHistorySize", System.Data.SqlDbType.Int, deviceConfiguration.DuplicateHistorySize);
            database.AddInParameter(dbCommand, "@DuplicateItemCriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.DuplicateItemCriticalError);
            database.AddInParameter(dbCommand, "@IqaEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.IqaEnabled);
            database.AddInParameter(dbCommand, "@Iqa1CriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.Iqa1CriticalError);
            database.AddInParameter(dbCommand, "@Iqa2CriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.Iqa2CriticalError);
            database.AddInParameter(dbCommand, "@SortPatternId", System.Data.SqlDbType.Int, deviceConfiguration.SortPatternId);
            database.AddInParameter(dbCommand, "@SortPatternInstitution", System.Data.SqlDbType.VarChar, deviceConfiguration.SortPatternInstitution);
            database.AddInParameter(dbCommand, "@EndorsementEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.EndorsementEnabled);
            database.AddInParameter(dbCommand, "@EndorsementLine1", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementLine1);
            database.AddInParameter(dbCommand, "@EndorsementLine2", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementLine2);
            database.AddInParameter(dbCommand, "@EndorsementLine3", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementLine3);
            string deviceConfig = deviceConfiguration.WriteConfigToXml();
            database.AddInParameter(dbCommand, "@DeviceConfig", System.Data.SqlDbType.Xml, deviceConfig);
            database.AddInParameter(dbCommand, "@InlineCorrection", System.Data.SqlDbType.Bit, deviceConfiguration.InlineCorrection);
            database.AddInParameter(dbCommand, "@CorrectionOption", System.Data.SqlDbType.VarChar, deviceConfiguration.CorrectionOption.ToString());
            database.AddInParameter(dbCommand, "@ImageType", System.Data.SqlDbType.Int, (int)deviceConfiguration.ImageType);
            database.AddInParameter(dbCommand, "@CacheDuration", System.Data.SqlDbType.Int, deviceConfiguration.CacheDuration);
            database.AddInParameter(dbCommand, "@AmountRejectEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.AmountRejectEnabled);
            database.AddInParameter(dbCommand, "@AmountRejectCriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.AmountRejectCriticalError);
            database.AddInParameter(dbCommand, "@BOFDEndorsementType", System.Data.SqlDbType.Int, deviceConfiguration.BOFDEndorsementType);
            database.AddInParameter(dbCommand, "@AllowHistoryReset", System.Data.SqlDbType.Bit, deviceConfiguration.AllowHistoryReset);
            database.AddInParameter(dbCommand, "@EnableDataEncryption", System.Data.SqlDbType.Bit, deviceConfiguration.EnableDataProtection);
            // Besides the fields the insert sends, the update also passes
            // RequireDepositControlTotal and, a few lines below, CaptureType.
            database.AddInParameter(dbCommand, "@RequireDepositControlTotal", System.Data.SqlDbType.Bit, deviceConfiguration.RequireDeopsitControlTotal);
            database.AddInParameter(dbCommand, "@EnterpriseDuplicateCheckingEnabled", System.Data.SqlDbType.Bit, deviceConfiguration.EnterpriseDuplicateCheckingEnabled);
            database.AddInParameter(dbCommand, "@EnterpriseDuplicateItemCriticalError", System.Data.SqlDbType.Bit, deviceConfiguration.EnterpriseDuplicateItemCriticalError);
            database.AddInParameter(dbCommand, "@CaptureType", System.Data.SqlDbType.Int, (int)deviceConfiguration.CaptureType);
            database.AddInParameter(dbCommand, "@EndorsementDateFormat", System.Data.SqlDbType.VarChar, deviceConfiguration.EndorsementDateFormat);
            database.AddInParameter(dbCommand, "@EnableVirtualTellerStamp", System.Data.SqlDbType.Bit, deviceConfiguration.EnableVirtualTellerStamp);
            database.AddInParameter(dbCommand, "@EnableBlankRearImage", System.Data.SqlDbType.Bit, deviceConfiguration.EnableBlankRearImage);
            bool success = false;
            // As in the insert, the update and the optional log write share one connection and one
            // transaction.
            System.Data.Common.DbConnection dbCon = database.CreateConnection();
            dbCon.Open();
            System.Data.Common.DbTransaction trx = dbCon.BeginTransaction();
            try
            {
                success = (database.ExecuteNonQuery(dbCommand, trx) == 1);
                // Edits whose ModifiedData, trimmed and compared case-insensitively, names General
                // Information, Capture Errors or CAR Settings write no change-log entry. Any other
                // value is logged as a Modify carrying that text. Example: " capture errors "
                // skips the log, while "Endorsement" writes it. A null ModifiedData throws on
                // Trim, which the catch turns into a rollback and rethrow.
                if (!string.Equals(deviceConfiguration.ModifiedData.Trim(), "General Information", System.StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(deviceConfiguration.ModifiedData.Trim(), "Capture Errors", System.StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(deviceConfiguration.ModifiedData.Trim(), "CAR Settings", System.StringComparison.InvariantCultureIgnoreCase)
                    )
                {
                    Syrinex.Direct.DepositGateway.Configuration.ConfigurationChangeLogEntry logEntry = new Syrinex.Direct.DepositGateway.Configuration.ConfigurationChangeLogEntry(userName, ConfigObjectType.DeviceConfiguration, deviceConfiguration.DeviceConfigId, deviceConfiguration.Name, OperationType.Modify, deviceConfiguration.ModifiedData);
                    success &= AddConfigurationChangeLog(logEntry, trx);
                }
                // Because the flags are AND-ed, the commit happens only when the update affected
                // exactly one row and the log write reported success; if no log entry was written,
                // only the row count decides.
                if (success)
                    trx.Commit();
                else
                {
                    trx.Rollback();
                    dbCon.Close();
                    return CRUDOperationStatus.Fail;
                }
            }
            catch
            {
                trx.Rollback();
                throw;
            }
            finally
            {
                dbCon.Close();
            }
            return CRUDOperationStatus.Success;
        }
        /// <summary>
        /// Deletes a device configuration by id, writing a Remove audit entry in the same
        /// transaction. It first loads the full row so the log entry can carry the configuration's
        /// name, and returns silently when no row exists for the id. A failed delete or log write
        /// only rolls back, and the method returns no status either way. Exceptions are rolled back
        /// and rethrown.
        /// </summary>
        public static void RemoveDeviceConfiguration(System.Guid deviceConfigurationId, string userName)
        {
            bool success = false;
            // This lookup runs on its own connection before the delete's transaction begins, so it
            // sits outside that transaction.
            Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration deviceConfiguration = GetDeviceConfiguration(deviceConfigurationId);
            if (deviceConfiguration == null)
                return;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase database = GetDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("RemoveCaptureConfiguration");
            database.AddInParameter(dbCommand, "@CaptureConfigurationId", System.Data.SqlDbType.UniqueIdentifier, deviceConfigurationId);
            System.Data.Common.DbConnection dbCon = database.CreateConnection();
            dbCon.Open();
            System.Data.Common.DbTransaction trx = dbCon.BeginTransaction();
            try
            {
                // Delete and audit entry share one transaction; as with add, the AND-ed flags
                // commit only when both steps report success.
                success = (database.ExecuteNonQuery(dbCommand, trx) == 1);
                // The logged id and name come from the object loaded before the delete, since the
                // row no longer exists after the delete runs.
                Syrinex.Direct.DepositGateway.Configuration.ConfigurationChangeLogEntry logEntry = new Syrinex.Direct.DepositGateway.Configuration.ConfigurationChangeLogEntry(userName, ConfigObjectType.DeviceConfiguration, deviceConfiguration.DeviceConfigId, deviceConfiguration.Name, OperationType.Remove, string.Empty);
                success &= AddConfigurationChangeLog(logEntry, trx);
                if (success)
                    trx.Commit();
                else
                {
                    trx.Rollback();
                    // After this rollback the method falls through to finally and returns
                    // normally.
                    dbCon.Close();
                }
            }
            catch
            {
                trx.Rollback();
                throw;
            }
            finally
            {
                // Runs after a commit, after the failure-path rollback and after a rethrow, so the
                // connection is closed on every exit.
                dbCon.Close();
            }
        }
    }
}
