/*
 * Most methods here are data access for branches, IQA configurations, item type and item
 * constraint configurations, and rescan email options. Each of those builds a stored-procedure
 * command on the SqlDatabase returned by GetDatabase and binds typed parameters. Stand-alone
 * writes open their own connection and begin a transaction. They run the change and a
 * ConfigurationChangeLogEntry write inside it, then commit or roll back, and roll back and rethrow
 * on exceptions. Updates to branches and IQA configurations first call a timestamp-check procedure
 * and return its status unchanged when it is not Success. Reads map rows onto model objects
 * created in ObjectState.Saved and parse stored XML into them only when the column is non-empty.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        #region BR

        /// <summary>
        /// Saves a branch together with pending changes to its primary contact and address, and
        /// logs the change. Returns the timestamp-check status as is when it is not Success, Fail
        /// when a write inside the transaction reports failure, and Success otherwise. Database
        /// exceptions are rethrown after rollback. Contacts and addresses marked ToBeRemoved are
        /// deleted only after the commit, by separate calls.
        /// </summary>
        public static CRUDOperationStatus UpdateBranch(Branch branch, string userName, ChangeOrigin changeOrigin)
        {
            // Runs before any parameter is built or connection opened, so a branch that fails the
            // check causes no writes at all.
            CRUDOperationStatus status = CheckBranchTimeStamp(branch);

            if (status != CRUDOperationStatus.Success)
            {
                return status;
            }

            bool result = false;
            // The branch update command is fully prepared here but only executed later, after the
            // contact and address writes inside the transaction.
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateBranch");
            // BranchId identifies the row to update; it is also the object id recorded in the
            // change log entry.
            db.AddInParameter(dbCommand, "@BranchId", SqlDbType.UniqueIdentifier, branch.BranchId);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, branch.Name);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, branch.Description);
            // A contact marked ToBeRemoved is bound as DBNull, so the committed branch row no
            // longer carries its id by the time RemoveCustomerContact deletes it after the commit.
            if (branch.PrimaryContact != null && branch.PrimaryContact.ObjectState != ObjectState.ToBeRemoved)
            {
                db.AddInParameter(dbCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier, branch.PrimaryContact.CustomerContactId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            // Same rule as the contact: an address marked ToBeRemoved is bound as DBNull so the
            // branch row drops its reference before RemoveCustomerAddress runs.
            if (branch.PrimaryAddress != null && branch.PrimaryAddress.ObjectState != ObjectState.ToBeRemoved)
            {
                db.AddInParameter(dbCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier, branch.PrimaryAddress.CustomerAddressId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            // BranchGroupId has no Guid.Empty check, so whatever value the branch holds is sent
            // unchanged.
            db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branch.BranchGroupId);
            // Optional links treat Guid.Empty as "not set". For example, a branch with no capture
            // configuration has BranchCaptureConfigurationId equal to Guid.Empty, so the parameter
            // becomes DBNull and the column is stored as NULL. The same rule applies to every link
            // bound below.
            if (branch.BranchCaptureConfigurationId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, branch.BranchCaptureConfigurationId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            if (branch.BranchDisplayConfigurationId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, branch.BranchDisplayConfigurationId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            if (branch.BranchIqaConfigurationId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, branch.BranchIqaConfigurationId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            if (branch.ClientBranchProfileId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, branch.ClientBranchProfileId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // For API based branches
            if (branch.ApiCaptureConfigurationId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, branch.ApiCaptureConfigurationId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ApiDisplayConfigurationId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, branch.ApiDisplayConfigurationId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ApiIqaConfigurationId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, branch.ApiIqaConfigurationId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ApiBranchProfileId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, branch.ApiBranchProfileId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }


            if (branch.DepositGroupId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, branch.DepositGroupId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            if (branch.DeploymentGroupId != Guid.Empty)
            {
                db.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, branch.DeploymentGroupId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            // The same userName is passed to the procedure and recorded in the change log entry.
            db.AddInParameter(dbCommand, "@UserName", SqlDbType.VarChar, userName);
            DbConnection connection = db.CreateConnection();
            connection.Open();
            // The contact, address, branch update and change log all share this transaction, so a
            // failure in any one of them undoes the others.
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                if (branch.PrimaryContact != null)
                {
                    // A new contact is inserted before the branch row is updated, so the contact
                    // id bound to @CustomerContactId already exists when the branch update runs in
                    // the same transaction. Any return other than 1 from AddCustomerContact counts
                    // as failure. Because result is still false here, the |= acts like a plain
                    // assignment.
                    if (branch.PrimaryContact.ObjectState == ObjectState.ToBeAdded)
                    {
                        result |= AddCustomerContact(branch.PrimaryContact, transaction) == 1;
                        if (!result)
                        {
                            // Rolls back and returns Fail immediately. The finally block still
                            // runs on this return path.
                            transaction.Rollback();
                            connection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (branch.PrimaryContact.ObjectState == ObjectState.ToBeModified)
                    {
                        // Same rule as the add path: UpdateCustomerContact must return exactly 1
                        // or the whole update is abandoned.
                        result |= UpdateCustomerContact(branch.PrimaryContact, transaction) == 1;
                        if (!result)
                        {
                            transaction.Rollback();
                            connection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (branch.PrimaryContact.ObjectState == ObjectState.ToBeRemoved)
                    {
                        // The contact row is removed only after the branch row that references it
                        // has been committed, see below.
                    }
                }

                // The address is handled the same way as the contact, before the branch row. Here
                // result is assigned directly, replacing the value from the contact step.
                if (branch.PrimaryAddress != null)
                {
                    if (branch.PrimaryAddress.ObjectState == ObjectState.ToBeAdded)
                    {
                        // Returns Fail unless AddCustomerAddress returns exactly 1.
                        result = AddCustomerAddress(branch.PrimaryAddress, transaction) == 1;
                        if (!result)
                        {
                            transaction.Rollback();
                            connection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (branch.PrimaryAddress.ObjectState == ObjectState.ToBeModified)
                    {
                        // Returns Fail unless UpdateCustomerAddress returns exactly 1.
                        result = UpdateCustomerAddress(branch.PrimaryAddress, transaction) == 1;
                        if (!result)
                        {
                            transaction.Rollback();
                            connection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (branch.PrimaryAddress.ObjectState == ObjectState.ToBeRemoved)
                    {
                        // The address row is removed only after the branch row has been committed.
                    }
                }

                // Replaces whatever result held from the contact and address steps. Those steps
                // already returned on failure, so the commit now depends only on this row count
                // being exactly 1 and on the change log.
                result = db.ExecuteNonQuery(dbCommand, transaction) == 1;

                // ModifiedData is trimmed and compared case-insensitively. When it equals "General
                // Information", no log entry is written and the commit rests on the branch row
                // count alone.
                if (!string.Equals(branch.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase))
                {
                    var changeLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Branch, branch.BranchId,
                        branch.Name, OperationType.Modify, branch.ModifiedData, changeOrigin);
                    // Combined with &=, so a failed log write turns a successful branch update
                    // into a rollback and Fail.
                    result &= AddConfigurationChangeLog(changeLog, transaction);
                }

                if (result)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    connection.Close();
                    return CRUDOperationStatus.Fail;
                }
            }
            catch
            {
                // Rolls back before rethrowing. The bare throw keeps the original exception and
                // stack trace for the caller.
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }

            // These deletes run only after a commit and outside the transaction. Their outcome
            // does not change the Success returned below.
            if (branch.PrimaryContact != null && branch.PrimaryContact.ObjectState == ObjectState.ToBeRemoved)
            {
                RemoveCustomerContact(branch.PrimaryContact.CustomerContactId);
            }
            if (branch.PrimaryAddress != null && branch.PrimaryAddress.ObjectState == ObjectState.ToBeRemoved)
            {
                RemoveCustomerAddress(branch.PrimaryAddress.CustomerAddressId);
            }

            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Convenience overload that records the removal with ChangeOrigin.ConfigAdmin.
        /// </summary>
        public static void RemoveBranch(Guid branchId, string userName)
        {
            RemoveBranch(branchId, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Loads the branch first so the change log can record its name; an unknown id returns
        /// without touching the database further. Being void, the method reports nothing when the
        /// transaction is rolled back, and callers only see exceptions.
        /// </summary>
        public static void RemoveBranch(Guid branchId, string userName, ChangeOrigin changeOrigin)
        {
            bool result = false;
            Branch branch = GetBranch(branchId);

            if (branch == null)
            {
                return;
            }

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveBranch");
            db.AddInParameter(dbCommand, "@BranchId", SqlDbType.UniqueIdentifier, branchId);
            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                // Both steps use |= on a result that starts false. The transaction commits when
                // the delete affected exactly one row or the log write returned true, and rolls
                // back only when both report failure.
                result |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;

                // The log entry uses OperationType.Remove with an empty detail string and the
                // caller's change origin.
                var changeLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Branch, branch.BranchId,
                    branch.Name, OperationType.Remove, string.Empty, changeOrigin);
                result |= AddConfigurationChangeLog(changeLog, dbTransaction);

                if (result)
                {
                    dbTransaction.Commit();
                }
                else
                {
                    dbTransaction.Rollback();
                    dbConnection.Close();
                }
            }
            catch
            {
                // Rolls back and rethrows the exception unchanged; the finally block then closes
                // the connection.
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                dbConnection.Close();
            }
        }

        public static CRUDOperationStatus CheckBranchTimeStamp(Branch branch)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("CheckBranchTimeStamp");
            db.AddInParameter(dbCommand, "@BranchId", SqlDbType.UniqueIdentifier, branch.BranchId);
            db.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, branch.LastModifiedDate);
            db.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);
            db.ExecuteNonQuery(dbCommand);

            // GetParameterValue returns the output value as object, so a NULL output would fail
            // this cast.
            return (CRUDOperationStatus)db.GetParameterValue(dbCommand, "@ReturnValue");
        }

        /// <summary>
        /// Returns a bit mask: 2 when the rescan request email is enabled and 1 when the branch
        /// contact is CC'd. Both set gives 3, email only gives 2, CC only gives 1, and a missing
        /// row gives 0.
        /// </summary>
        public static int GetRescanMessageEmailOptions(Guid depositId)
        {
            int options = 0;
            int sendRescanEmailBit = 2;
            int includeBranchCCBit = 1;
            int disabled = 0;

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetRescanMessageEmailOptions");
            db.AddInParameter(dbCommand, "@DepositId", SqlDbType.UniqueIdentifier, depositId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                // Only the first row is read; with no row, options stays 0.
                if (reader.Read())
                {
                    // A NULL column counts as off and adds nothing, the same as false.
                    if (reader["SendRescanRequestEmail"] != DBNull.Value)
                    {
                        options += ((bool)reader["SendRescanRequestEmail"]) ? sendRescanEmailBit : disabled;
                    }
                   
                    if (reader["IncludeCCBranchContact"] != DBNull.Value)
                    {
                        options += ((bool)reader["IncludeCCBranchContact"]) ? includeBranchCCBit : disabled;
                    }
                }
            }

            return options;
        }
        #endregion

        #region IQA

        /// <summary>
        /// Returns an empty list, never null, when the procedure yields no rows. Each entry carries
        /// only id, name and type rather than the full configuration.
        /// </summary>
        public static List<LightWeightConfigObject> GetIqaConfigurations()
        {
            List<LightWeightConfigObject> result = new List<LightWeightConfigObject>();
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetIqaConfigurationList");
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject iqaConfiguration = new LightWeightConfigObject();
                    iqaConfiguration.Id = (Guid)reader["IqaConfigurationId"];
                    iqaConfiguration.Name = (string)reader["Name"];
                    // The type tag lets callers that mix lightweight objects of several kinds tell
                    // IQA entries apart.
                    iqaConfiguration.ConfigType = ConfigObjectType.IqaConfiguration;
                    result.Add(iqaConfiguration);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when no row matches the id; otherwise returns a configuration in Saved
        /// state whose LastModifiedDate can later be used by CheckIqaConfigurationTimeStamp.
        /// </summary>
        public static IqaConfiguration GetIqaConfiguration(Guid iqaConfigurationId)
        {
            IqaConfiguration iqaConfiguration = null;
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetIqaConfiguration");
            db.AddInParameter(dbCommand, "@IqaConfigurationId", SqlDbType.UniqueIdentifier, iqaConfigurationId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    iqaConfiguration = new IqaConfiguration(ObjectState.Saved);
                    iqaConfiguration.IqaConfigurationId = (Guid)reader["IqaConfigurationId"];
                    iqaConfiguration.Name = (string)reader["Name"];
                    iqaConfiguration.Description = (string)reader["Description"];
                    iqaConfiguration.LastModifiedDate = (DateTime)reader["LastModifiedDate"];

                    string configXml = (string)reader["IqaConfig"];
                    // An empty IqaConfig string skips parsing, leaving the object with whatever
                    // its constructor set.
                    if (configXml != string.Empty)
                    {
                        iqaConfiguration.ReadIqaConfiguration(configXml);
                    }
                }
            }
            return iqaConfiguration;
        }

        /// <summary>
        /// Inserts the configuration and its Add log entry in one transaction. Returns false after
        /// a rollback and true after a commit; exceptions roll back and propagate.
        /// </summary>
        public static bool AddIqaConfiguration(IqaConfiguration iqaConfiguration, string userName)
        {
            bool result = false;
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddIqaConfiguration");
            db.AddInParameter(dbCommand, "@IqaConfigurationId", SqlDbType.UniqueIdentifier, iqaConfiguration.IqaConfigurationId);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, iqaConfiguration.Name);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, iqaConfiguration.Description);
            // The configuration is serialized to XML here and bound as SqlDbType.Xml for the
            // procedure.
            string iqaConfigurationXml = iqaConfiguration.WriteConfigToXML();
            db.AddInParameter(dbCommand, "@IqaConfig", SqlDbType.Xml, iqaConfigurationXml);

            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                // As in RemoveBranch, |= on both steps means a commit happens when either the
                // insert affected exactly one row or the log write returned true.
                result |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;

                var configurationChangeLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.IqaConfiguration,
                    iqaConfiguration.IqaConfigurationId, iqaConfiguration.Name, OperationType.Add, string.Empty);
                result |= AddConfigurationChangeLog(configurationChangeLog, dbTransaction);

                if (result)
                {
                    dbTransaction.Commit();
                }
                else
                {
                    dbTransaction.Rollback();
                    dbConnection.Close();
                    return false;
                }
            }
            catch
            {
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                dbConnection.Close();
            }

            return true;
        }

        /// <summary>
        /// Checks the timestamp first and returns its status unchanged on mismatch. Otherwise it
        /// writes the update and, for most kinds of change, a Modify log entry in one transaction.
        /// </summary>
        public static CRUDOperationStatus UpdateIqaConfiguration(IqaConfiguration iqaConfiguration, string userName)
        {
            CRUDOperationStatus timestampCheck = CheckIqaConfigurationTimeStamp(iqaConfiguration);
            if (timestampCheck != CRUDOperationStatus.Success)
            {
                return timestampCheck;
            }

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateIqaConfiguration");
            db.AddInParameter(dbCommand, "@IqaConfigurationId", SqlDbType.UniqueIdentifier, iqaConfiguration.IqaConfigurationId);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, iqaConfiguration.Name);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, iqaConfiguration.Description);
            db.AddInParameter(dbCommand, "@IqaConfig", SqlDbType.Xml, iqaConfiguration.WriteConfigToXML());

            bool result = false;
            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                result |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;

                // ModifiedData is trimmed and compared case-insensitively against three section
                // names. For example, " weights " matches "Weights", so no log entry is written
                // and the commit depends on the update row count alone.
                if (!string.Equals(iqaConfiguration.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(iqaConfiguration.ModifiedData.Trim(), "Ignore Error Codes", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(iqaConfiguration.ModifiedData.Trim(), "Weights", StringComparison.InvariantCultureIgnoreCase))
                {
                    var configurationChangeLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.IqaConfiguration,
                        iqaConfiguration.IqaConfigurationId, iqaConfiguration.Name, OperationType.Modify, iqaConfiguration.ModifiedData);
                    // Combined with |=, so a successful log write alone is enough to commit even
                    // when the update did not report exactly one row.
                    result |= AddConfigurationChangeLog(configurationChangeLog, dbTransaction);
                }

                if (result)
                {
                    dbTransaction.Commit();
                }
                else
                {
                    dbTransaction.Rollback();
                    dbConnection.Close();
                    return CRUDOperationStatus.Fail;
                }                
            }
            catch
            {
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                dbConnection.Close();
            }

            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Loads the configuration first, including parsing its XML, only to get the name for the
        /// log entry. An unknown id returns silently, and the void return hides a rollback from
        /// callers.
        /// </summary>
        public static void RemoveIqaConfiguration(Guid iqaConfigurationId, string userName)
        {
            bool result = false;
            IqaConfiguration iqaConfig = GetIqaConfiguration(iqaConfigurationId);

            if (iqaConfig == null)
            {
                return;
            }

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveIqaConfiguration");
            db.AddInParameter(dbCommand, "@IqaConfigurationId", SqlDbType.UniqueIdentifier, iqaConfigurationId);

            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                // Same commit rule as RemoveBranch: the delete row count or the log write
                // returning true is enough to commit.
                result |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;

                var configurationChangeLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.IqaConfiguration,
                    iqaConfig.IqaConfigurationId, iqaConfig.Name, OperationType.Remove, string.Empty);
                result |= AddConfigurationChangeLog(configurationChangeLog, dbTransaction);

                if (result)
                {
                    dbTransaction.Commit();
                }
                else
                {
                    dbTransaction.Rollback();
                    dbConnection.Close();
                }
            }
            catch
            {
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                dbConnection.Close();
            }
        }

        /// <summary>
        /// Same protocol as CheckBranchTimeStamp: the id and held LastModifiedDate go in, and the
        /// procedure's integer output is cast to CRUDOperationStatus.
        /// </summary>
        public static CRUDOperationStatus CheckIqaConfigurationTimeStamp(IqaConfiguration iqaConfiguration)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("CheckIqaConfigurationTimeStamp");
            db.AddInParameter(dbCommand, "@IqaConfigurationId", SqlDbType.UniqueIdentifier, iqaConfiguration.IqaConfigurationId);
            db.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, iqaConfiguration.LastModifiedDate);
            db.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);
            db.ExecuteNonQuery(dbCommand);

            return (CRUDOperationStatus)db.GetParameterValue(dbCommand, "@ReturnValue");
        }
        #endregion

        #region ItemType

        /// <summary>
        /// Returns null when no row matches. In that case itemConfigXml stays empty, so
        /// ReadConfigFromXml is never called on the null reference.
        /// </summary>
        public static ItemTypeConfiguration GetItemTypeConfiguration(Guid configId)
        {
            ItemTypeConfiguration itemTypeConfiguration = null;
            string itemConfigXml = string.Empty;

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetItemTypeConfiguration");
            db.AddInParameter(dbCommand, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, configId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    itemTypeConfiguration = new ItemTypeConfiguration(ObjectState.Saved);
                    itemTypeConfiguration.ItemTypeConfigurationId = (Guid)reader["ItemTypeConfigurationId"];
                    itemConfigXml = (string)reader["ItemTypeConfig"];
                }
            }
            // The XML is parsed after the reader has been disposed, so no reader is held open
            // during parsing.
            if (itemConfigXml != string.Empty)
            {
                itemTypeConfiguration.ReadConfigFromXml(itemConfigXml);
            }

            return itemTypeConfiguration;
        }

        /// <summary>
        /// Runs on the caller's transaction and leaves commit or rollback to the caller. Any
        /// positive row count counts as success, unlike the exactly-one checks used for branches.
        /// </summary>
        public static bool AddItemTypeConfiguration(ItemTypeConfiguration itConfiguration, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddItemTypeConfiguration");
            db.AddInParameter(dbCommand, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, itConfiguration.ItemTypeConfigurationId);
            string itConfigurationXml = itConfiguration.WriteConfigToXml();
            db.AddInParameter(dbCommand, "@ItemTypeConfig", SqlDbType.Xml, itConfigurationXml);

            int success = db.ExecuteNonQuery(dbCommand, transaction);

            if (success > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This overload runs without a transaction, so its write is not tied to any other change.
        /// Returns true when at least one row was affected.
        /// </summary>
        public static bool UpdateItemTypeConfiguration(ItemTypeConfiguration itConfiguration)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateItemTypeConfiguration");
            db.AddInParameter(dbCommand, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, itConfiguration.ItemTypeConfigurationId);
            string itConfigurationXml = itConfiguration.WriteConfigToXml();
            db.AddInParameter(dbCommand, "@ItemTypeConfig", SqlDbType.Xml, itConfigurationXml);

            int success = db.ExecuteNonQuery(dbCommand);

            if (success > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Variant for callers that already hold a transaction, so the update commits or rolls back
        /// with their other writes.
        /// </summary>
        private static bool UpdateItemTypeConfiguration(ItemTypeConfiguration itConfiguration, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateItemTypeConfiguration");
            db.AddInParameter(dbCommand, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, itConfiguration.ItemTypeConfigurationId);
            string itConfigurationXml = itConfiguration.WriteConfigToXml();
            db.AddInParameter(dbCommand, "@ItemTypeConfig", SqlDbType.Xml, itConfigurationXml);

            int success = db.ExecuteNonQuery(dbCommand, transaction);

            if (success > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The row count is ignored, so removing an id that does not exist is not reported.
        /// </summary>
        public static void RemoveItemTypeConfiguration(Guid configId, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveItemTypeConfiguration");
            db.AddInParameter(dbCommand, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, configId);

            db.ExecuteNonQuery(dbCommand, dbTransaction);
        }
        #endregion

        #region ItemConstraint

        /// <summary>
        /// Returns null when no row matches. The XML is parsed only when the row supplied a
        /// non-empty string, after the reader is disposed.
        /// </summary>
        private static ItemConstraintConfiguration GetItemConstraintConfiguration(Guid itemConstraintConfigurationId)
        {
            ItemConstraintConfiguration itemConstraintConfiguration = null;
            string itemConstraintConfiXml = string.Empty;

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetItemConstraintConfiguration");
            db.AddInParameter(dbCommand, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, itemConstraintConfigurationId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    itemConstraintConfiguration = new ItemConstraintConfiguration(ObjectState.Saved);
                    itemConstraintConfiguration.ItemConstraintConfigurationId = (Guid)reader["ItemConstraintConfigurationId"];
                    itemConstraintConfiXml = (string)reader["ItemConstraintConfig"];
                }
            }
            if (itemConstraintConfiXml != string.Empty)
            {
                itemConstraintConfiguration.ReadConfigFromXml(itemConstraintConfiXml);
            }

            return itemConstraintConfiguration;
        }

        /// <summary>
        /// Runs on the caller's transaction and reports success for any positive row count; commit
        /// is left to the caller.
        /// </summary>
        private static bool AddItemConstraintConfiguration(ItemConstraintConfiguration itemConstraintConfiguration, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddItemConstraintConfiguration");
            db.AddInParameter(dbCommand, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, itemConstraintConfiguration.ItemConstraintConfigurationId);
            string itemConstraintConfigurationStr = itemConstraintConfiguration.WriteConfigToXml();
            db.AddInParameter(dbCommand, "@ItemConstraintConfig", SqlDbType.Xml, itemConstraintConfigurationStr);

            int success = db.ExecuteNonQuery(dbCommand, dbTransaction);

            if (success > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same contract as the add: caller's transaction, true on any positive row count.
        /// </summary>
        private static bool UpdateItemConstraintConfiguration(ItemConstraintConfiguration itemConstraintConfiguration, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateItemConstraintConfiguration");
            db.AddInParameter(dbCommand, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, itemConstraintConfiguration.ItemConstraintConfigurationId);
            string itemConstraintConfigurationStr = itemConstraintConfiguration.WriteConfigToXml();
            db.AddInParameter(dbCommand, "@ItemConstraintConfig", SqlDbType.Xml, itemConstraintConfigurationStr);

            int success = db.ExecuteNonQuery(dbCommand, dbTransaction);

            if (success > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs inside the caller's transaction; the affected row count is not checked.
        /// </summary>
        private static void RemoveItemConstraintConfiguration(Guid itemConstraintConfigurationId, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveItemConstraintConfiguration");
            db.AddInParameter(dbCommand, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, itemConstraintConfigurationId);

            db.ExecuteNonQuery(dbCommand, dbTransaction);
        }
        #endregion
        #region  ListData
        /// <summary>
        /// Gathers five lookup lists into one ListData object. The object initializer calls the
        /// getters in the order written. No transaction spans these reads.
        /// </summary>
        public static ListData GetListData()
        {
            return new ListData()
            {
                PaymentMethods = GetPaymentMethods(),
                MaintenanceAgreements = GetMaintainenceAgreements(),
                MerchantSystemFields = GetMerchantSystemFields(),
                BranchSystemFields = GetBranchSystemFields(),
                Countries = GetCountries()
            };
        }
        #endregion
    }
}
