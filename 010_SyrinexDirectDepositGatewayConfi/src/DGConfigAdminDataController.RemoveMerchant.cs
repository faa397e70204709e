/*
 * Static data-access routines that remove merchants, enable, disable or logically delete them,
 * read, add, update and remove merchant locations, and read a few merchant and institution
 * settings, all through stored procedures on the Enterprise Library Database returned by
 * GetDatabase; a helper also turns a merchant account list into change text. Each write method
 * first loads the current merchant (and related rows) outside any transaction, builds its
 * stored-procedure command, then opens a connection and one transaction in which the command, any
 * contact or address writes, configuration change-log entries and entity deletion logs all run.
 * Step results are ORed into a success flag that decides commit or rollback, an exception rolls
 * back and is rethrown, and the finally block closes the connection. The overloads without a
 * changeOrigin argument pass ChangeOrigin.ConfigAdmin.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using System.Xml.Linq;
using System.Xml.Serialization;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        #region Utility Methods

        /// <summary>
        /// Get merchant account modified data
        /// </summary>
        /// <param name="merchantAccounts">List of merchant accounts</param>
        /// <param name="oldAccounts">List of existing merchant accounts</param>
        /// <returns> A merchant account information notification</returns>
        private static string GetMerchantAccountsModifiedDataText(List<MerchantAccount> merchantAccounts, List<MerchantAccount> oldAccounts)
        {
            // Builds the change text from up to three sections: added accounts, removed accounts
            // and a reorder note. With no changes it returns the empty string. Every line starts
            // with a newline, so the result can be appended directly after another log text.
            var merchantComment = string.Empty;
            // Get the added accounts info
            var addedAccounts = merchantAccounts.FindAll(i => i.State == ObjectState.NewObject);
            // Added and removed accounts are picked from the new list by their ObjectState, so the
            // caller must mark each account NewObject or RemovedObject; oldAccounts plays no part
            // in these two sections.
            if (addedAccounts.Count > 0)
            {
                merchantComment += string.Format("\n Following merchant account(s) got added");
                foreach (var addedAccount in addedAccounts)
                {
                    // Example: accounts '111' and '222' marked NewObject give "\n Following
                    // merchant account(s) got added\n - '111'\n - '222'".
                    merchantComment += string.Format("\n - '{0}'", addedAccount.Account);
                }
            }
            // Get the removed accounts info
            var removedAccounts = merchantAccounts.FindAll(i => i.State == ObjectState.RemovedObject);
            // Removed accounts use the same format as added ones and follow them in the text. They
            // are still present in the new list, only marked RemovedObject.
            if (removedAccounts.Count > 0)
            {
                merchantComment += string.Format("\n Following merchant account(s) got removed");
                foreach (var removedAccount in removedAccounts)
                {
                    merchantComment += string.Format("\n - '{0}'", removedAccount.Account);
                }
            }
            // Get the reordered accounts info
            var isReordered = false;
            // Reorder detection walks the old list only. An old account missing from the new list,
            // or one whose DisplayOrder differs, marks the list as reordered and stops the scan.
            // Example: old A=1, B=2 and new A=2, B=1 is flagged at A. An account that is only in
            // the new list never triggers the note on its own.
            foreach (var oldAccount in oldAccounts)
            {
                // Accounts are matched by their Account value; if two entries share one, only the
                // first match is compared.
                var updatedAccount = merchantAccounts.FirstOrDefault(x => x.Account == oldAccount.Account);
                if (updatedAccount == null || updatedAccount.DisplayOrder != oldAccount.DisplayOrder)
                {
                    isReordered = true;
                    break;
                }
            }
            if (isReordered)
            {
                // The reorder note is added at most once, after the added and removed sections.
                merchantComment += string.Format("\n Merchant accounts have been reordered.");
            }
            return merchantComment;
        }
        #endregion

        #region Merchant Group

        /// <summary>
        /// Remove Merchant Data
        /// Stored Procedure used: RemoveMerchant
        /// </summary>
        /// <param name="merchantId">MerchantId Uniqueidentifier for the deleted Merchant</param>
        /// <param name="userName">Username</param>
        public static void RemoveMerchant(Guid merchantId, string userName)
        {
            // Delegates to the full overload with ChangeOrigin.ConfigAdmin as the origin recorded
            // in the change-log entries.
            RemoveMerchant(merchantId, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Remove Merchant Data
        /// Stored Procedure used: RemoveMerchant
        /// </summary>
        /// <param name="merchantId">MerchantId Uniqueidentifier for the deleted Merchant</param>
        /// <param name="userName">Username</param>
        /// <param name="changeOrigin">Origin of change.</param>
        public static void RemoveMerchant(Guid merchantId, string userName, ChangeOrigin changeOrigin)
        {
            // Starts false. Each step below ORs its own result in, so the commit decision further
            // down depends on whether any of those steps reported success.
            bool success = false;

            // A missing merchant ends the call with nothing written and no error raised.
            Merchant tempMerchant = GetMerchant(merchantId);

            if (tempMerchant == null)
            {
                return;
            }
            // The group is read only for its institution id, which keys the second, parent-level
            // change-log entry.
            MerchantGroup tempMerchantGroup = GetMerchantGroup(tempMerchant.MerchantGroupId);
            // Get the existing accounts and locations for the deletion logs.
            List<MerchantAccount> oldAccounts = GetMerchantAccounts(tempMerchant.MerchantId);
            // These reads happen before the delete runs, so the names, created dates and billing
            // accounts they return still reflect the rows being removed.
            List<MerchantLocation> merchantLocations = GetMerchantLocations(tempMerchant.MerchantId, null);
            var db = GetDatabase();
            // The command is prepared before the connection opens. Every earlier read has already
            // completed by then, outside the transaction.
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveMerchant");
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                merchantId);

            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();

            // The delete, both change-log entries and every deletion log share this transaction,
            // so a rollback discards all of them together.
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                // The stored procedure counts as successful only when it reports exactly one
                // affected row.
                success |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
                // Add billing log comment
                string billingComment = string.Empty;
                // Merchant billing account deleted
                if (!string.IsNullOrEmpty(tempMerchant.BillingAccount))
                {
                    // The billing comment starts with the merchant's own billing account line, if
                    // any. Location lines are then appended, each with a leading newline. Example:
                    // merchant 'M1' with billing 'B1' and location 'North' with 'B2' gives the
                    // merchant line followed by "\nMerchant 'M1' (...) Location 'North' billing
                    // account 'B2' deleted."
                    billingComment = string.Format("Merchant '{0}' ({1}) billing account '{2}' deleted.", tempMerchant.DisplayName, tempMerchant.MerchantId, tempMerchant.BillingAccount);
                }
                merchantLocations.ForEach(l =>
                {
                    // Merchant location billing account deleted.
                    if (!string.IsNullOrEmpty(l.BillingAccount))
                    {
                        billingComment += string.Format("\nMerchant '{0}' ({1}) Location '{2}' billing account '{3}' deleted.", tempMerchant.DisplayName, tempMerchant.MerchantId, l.Name, l.BillingAccount);
                    }
                    // A deletion log is written for every location, whether or not it has a
                    // billing account. The lambda's |= updates the captured local success flag.
                    success |= AddEntityDeletionLogs(LocationEntity, l.Name, tempMerchant.MerchantId.ToString(), l.CreatedDate, l.BillingAccount, dbTransaction);
                });
                // Creat a config change log entry
                ConfigurationChangeLogEntry entry = new ConfigurationChangeLogEntry(userName,
                    ConfigObjectType.Merchant,
                    tempMerchant.MerchantId, tempMerchant.DisplayName,
                    OperationType.Remove, billingComment, changeOrigin);

                // The first change-log entry is keyed by the merchant id.
                success |= AddConfigurationChangeLog(entry, dbTransaction);

                // The second entry carries the same text and operation but is keyed by the
                // institution id of the merchant's group instead of the merchant id.
                var parentEntry = new ConfigurationChangeLogEntry(userName,
                    ConfigObjectType.Merchant,
                    tempMerchantGroup.InstitutionId, tempMerchant.DisplayName,
                    OperationType.Remove, billingComment, changeOrigin);

                success |= AddConfigurationChangeLog(parentEntry, dbTransaction);

                foreach (MerchantAccount oldAccount in oldAccounts)
                {
                    // Account deletion logs use each account's created date and pass null for the
                    // billing account.
                    success |= AddEntityDeletionLogs(AccountEntity, oldAccount.Account,
                        tempMerchant.MerchantId.ToString(), oldAccount.CreatedDate, null, dbTransaction);
                }

                // The merchant's own deletion log is parented to its merchant group id. It is
                // dated by the live date when that is set, otherwise by the created date.
                success |= AddEntityDeletionLogs(MerchantEntity, tempMerchant.Name,
                    tempMerchant.MerchantGroupId.ToString(),
                    tempMerchant.MerchantLiveDate ?? tempMerchant.CreatedDate, tempMerchant.BillingAccount, dbTransaction);

                // Commits when at least one of the accumulated steps reported success; otherwise
                // everything in the transaction is rolled back. The outcome is not returned to the
                // caller.
                if (success)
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
                // Any exception from the writes rolls back and is rethrown unchanged; the finally
                // block still closes the connection.
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                dbConnection.Close();
            }
        }

        /// <summary>
        /// Enable/Disable Merchant
        /// Stored Procedure Used: ChangeMerchantDisabledStatus
        /// </summary>
        /// <param name="merchantId">MerchantId Uniqueidentifier for the deleted Merchant</param>
        /// <param name="disabled">To be updated active status value in UI</param>
        /// <param name="userName">Username</param>
        /// <param name="changeOrigin">Origin of change.</param>
        public static bool SetMerchantDisabled(Guid merchantId, bool disabled, bool? logicallyDeleted, string userName, ChangeOrigin changeOrigin)
        {
            // Returned at the end; it is the same flag that decides commit or rollback below.
            bool success = false;

            Merchant tempMerchant = GetMerchant(merchantId);

            if (tempMerchant == null)
            {
                // A missing merchant returns false before any database work.
                return false;
            }
            // The group supplies the institution id for the institution-level entries written in
            // the restored and deleted cases.
            MerchantGroup tempMerchantGroup = GetMerchantGroup(tempMerchant.MerchantGroupId);
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("ChangeMerchantDisabledStatus");
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);
            db.AddInParameter(dbCommand, "@Disabled", SqlDbType.Bit, disabled);
            // The nullable logicallyDeleted is passed to the procedure as given, null included.
            db.AddInParameter(dbCommand, "@LogicallyDeleted", SqlDbType.Bit, logicallyDeleted);
            db.AddInParameter(dbCommand, "@UserName", SqlDbType.VarChar, userName);
            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                // Here any positive row count counts as success, unlike the exactly-one-row checks
                // in the other write methods.
                if (db.ExecuteNonQuery(dbCommand, dbTransaction) > 0)
                {
                    success = true;
                }
                string description = string.Empty;
                // The description is chosen by comparing the requested logicallyDeleted with the
                // merchant's stored flag read before the update. Example: a stored
                // LogicallyDeleted of true and a request with logicallyDeleted null or false gives
                // "Merchant 'X' restored." plus an institution-level entry, whatever disabled is.
                if ((logicallyDeleted == null || logicallyDeleted == false) && tempMerchant.LogicallyDeleted == true)
                {
                    description = string.Format("Merchant '{0}' {1}.", tempMerchant.DisplayName, "restored");
                    var parentEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant, tempMerchantGroup.InstitutionId, tempMerchant.DisplayName,
                        OperationType.Modify, description, changeOrigin);
                    success |= AddConfigurationChangeLog(parentEntry, dbTransaction);
                }
                else
                {
                    // With no logical-delete request and a merchant that is not logically deleted,
                    // only the disabled flag is described. For example, disabled=false gives
                    // "Merchant 'X' enabled." No institution-level entry is written in this case.
                    if (!logicallyDeleted.HasValue)
                    {
                        description = string.Format("Merchant '{0}' {1}.", tempMerchant.DisplayName, disabled ? "disabled" : "enabled");
                    }
                    else if (disabled == true && logicallyDeleted == true)
                    {
                        // Only disabled=true together with logicallyDeleted=true is described as
                        // deleted and gets an institution-level entry. Other combinations leave
                        // the description empty, such as logicallyDeleted false on a merchant not
                        // already deleted, or logicallyDeleted true with disabled false.
                        description = string.Format("Merchant '{0}' {1}.", tempMerchant.DisplayName, "deleted");
                        var parentEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant, tempMerchantGroup.InstitutionId, tempMerchant.DisplayName,
                       OperationType.Modify, description, changeOrigin);
                        success |= AddConfigurationChangeLog(parentEntry, dbTransaction);
                    }
                }

                // The merchant-level entry is written in every branch, even when the description
                // is empty.
                var entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant, tempMerchant.MerchantId, tempMerchant.DisplayName,
                    OperationType.Modify, description, changeOrigin);
                success |= AddConfigurationChangeLog(entry, dbTransaction);
                // Since the log writes are ORed in too, success from the update or from any log
                // write leads to a commit.
                if (success)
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
            // True here means the transaction was committed.
            return success;
        }

        /// <summary>
        /// Check whether the merchant was modified since it was read
        /// Stored Procedure Used: CheckMerchantTimeStamp
        /// </summary>
        /// <param name="merchant">Merchant to check</param>
        /// <returns>Operation status of the check</returns>
        public static CRUDOperationStatus CheckMerchantTimeStamp(Merchant merchant)
        {
            // The procedure compares the caller's LastModifiedDate with the stored row. The
            // integer it writes to @ReturnValue is cast straight to CRUDOperationStatus, so the
            // procedure's codes must match that enum's values.
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("CheckMerchantTimeStamp");
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                merchant.MerchantId);
            db.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime,
                merchant.LastModifiedDate);
            db.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);
            db.ExecuteNonQuery(dbCommand);
            // The output value is read only after ExecuteNonQuery has run; a DBNull there would
            // make the enum cast throw.
            return (CRUDOperationStatus)db.GetParameterValue(dbCommand, "@ReturnValue");
        }

        /// <summary>
        /// Get the accounts of a merchant
        /// </summary>
        /// <param name="merchantId">MerchantId Uniqueidentifier of the Merchant</param>
        /// <returns>List of merchant accounts</returns>
        public static List<MerchantAccount> GetMerchantAccounts(Guid merchantId)
        {
            // Forwards to GetMerchantAccountsByMerchant and returns its list directly.
            return GetMerchantAccountsByMerchant(merchantId);
        }

        /// <summary>
        /// Get the deposit history day limit of a merchant
        /// Stored Procedure Used: GetMerchantDepositHistoryDayLimit
        /// </summary>
        /// <param name="merchantId">MerchantId Uniqueidentifier of the Merchant</param>
        /// <returns>Deposit history day limit</returns>
        public static int GetMerchantDepositHistoryDayLimit(Guid merchantId)
        {
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantDepositHistoryDayLimit");
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                merchantId);
            // ExecuteScalar returns the first column of the first row. If the procedure returns no
            // row, the result is null and unboxing it to int throws; a DBNull value makes the cast
            // throw as well.
            return (int)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Check whether deposit groups are shown in the dashboard for an institution
        /// Stored Procedure Used: IsShowDepositGroupInDashboardEnable
        /// </summary>
        /// <param name="institutionId">Institution id</param>
        /// <returns>True when deposit groups are shown in the dashboard</returns>
        public static bool IsShowDepositGroupInDashboardEnable(Guid institutionId)
        {
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("IsShowDepositGroupInDashboardEnable");
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier,
                institutionId);
            db.AddOutParameter(dbCommand, "@ShowDepositGroupInDashboard", SqlDbType.Bit, 0);
            db.ExecuteNonQuery(dbCommand);
            // The value is read from the command's parameter collection after execution. The
            // procedure must assign it, since a DBNull would make the bool cast throw.
            return (bool)dbCommand.Parameters["@ShowDepositGroupInDashboard"].Value;
        }

        /// <summary>
        /// Get the locations of a merchant
        /// Stored Procedure Used: GetMerchantLocations
        /// </summary>
        /// <param name="merchantId">MerchantId Uniqueidentifier of the Merchant</param>
        /// <returns>List of light weight merchant location objects</returns>
        public static List<LightWeightConfigObject> GetMerchantLocationsByMerchant(Guid merchantId)
        {
            // Returns an empty list when the merchant has no locations. Each row becomes a
            // light-weight object tagged MerchantLocation, carrying only id, name and properties.
            var locations = new List<LightWeightConfigObject>();
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantLocations");
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                merchantId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    var location = new LightWeightConfigObject();
                    location.Id = (Guid)reader["MerchantLocationId"];
                    location.Name = (string)reader["Name"];
                    location.ConfigType = ConfigObjectType.MerchantLocation;
                    location.Properties = new XmlSerializableDictionary();
                    // TrackingFieldValue is the only property stored, and only when the column is
                    // not NULL, so readers must check that the key exists before reading it.
                    if (reader["TrackingFieldValue"] != DBNull.Value)
                    {
                        location.Properties.Add("TrackingFieldValue", (string)reader["TrackingFieldValue"]);
                    }
                    locations.Add(location);
                }
            }
            return locations;
        }

        /// <summary>
        /// Get Merchant Location Data
        /// Stored Procedure Used: GetMerchantLocation
        /// </summary>
        /// <param name="merchantLocationId">MerchantLocationId uniqueidentifier of the merchant location</param>
        /// <returns>The merchant location, or null when it does not exist</returns>
        public static MerchantLocation GetMerchantLocation(Guid merchantLocationId)
        {
            // Stays null, and is returned as null, when no row matches. Only the first row is
            // read.
            MerchantLocation merchantLocation = null;
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("[GetMerchantLocation]");
            db.AddInParameter(dbCommand, "@MerchantLocationId", SqlDbType.UniqueIdentifier,
                merchantLocationId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    merchantLocation = new MerchantLocation(ObjectState.UnchangedObject);
                    merchantLocation.MerchantLocationId = (Guid)reader["MerchantLocationId"];
                    merchantLocation.Name = (string)reader["Name"];
                    merchantLocation.Description = (string)reader["Description"];
                    merchantLocation.MerchantId = (Guid)reader["MerchantId"];
                    if (reader["CustomerContactId"] != DBNull.Value)
                    {
                        // Contact and address start as placeholders holding only their ids. Below,
                        // they are replaced by full objects loaded by those ids.
                        merchantLocation.PrimaryContact = new CustomerContact();
                        merchantLocation.PrimaryContact.CustomerContactId = (Guid)reader["CustomerContactId"];
                    }
                    if (reader["CustomerAddressId"] != DBNull.Value)
                    {
                        merchantLocation.PrimaryAddress = new CustomerAddress();
                        merchantLocation.PrimaryAddress.CustomerAddressId = (Guid)reader["CustomerAddressId"];
                    }
                    // Nullable columns are assigned only when present, so BillingAccount,
                    // BillingOrganization and TrackingFieldValue otherwise keep their object
                    // defaults.
                    if (reader["BillingAccount"] != DBNull.Value)
                    {
                        merchantLocation.BillingAccount = (string)reader["BillingAccount"];
                    }
                    if (reader["BillingOrganization"] != DBNull.Value)
                    {
                        merchantLocation.BillingOrganization = (string)reader["BillingOrganization"];
                    }
                    // LastModifiedDate and CreatedDate are cast without a NULL check, so the
                    // procedure must always return them.
                    merchantLocation.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                    if (reader["TrackingFieldValue"] != DBNull.Value)
                    {
                        merchantLocation.TrackingFieldValue = (string)reader["TrackingFieldValue"];
                    }
                    merchantLocation.CreatedDate = (DateTime)reader["CreatedDate"];
                }
                if (merchantLocation != null)
                {
                    if (merchantLocation.PrimaryContact != null)
                    {
                        // These lookups run inside the using block, while the reader is still
                        // open, and replace the id-only placeholders with the loaded objects.
                        merchantLocation.PrimaryContact = GetCustomerContact(merchantLocation.PrimaryContact.CustomerContactId);
                    }
                    if (merchantLocation.PrimaryAddress != null)
                    {
                        merchantLocation.PrimaryAddress = GetCustomerAddress(merchantLocation.PrimaryAddress.CustomerAddressId);
                    }
                }
            }
            return merchantLocation;
        }

        /// <summary>
        /// Add Merchant Location Data
        /// Stored Procedure Used: AddMerchantLocation
        /// </summary>
        /// <param name="merchantLocation">Object type merchant location is an input parameter</param>
        /// <param name="userName">Username for the adding Merchant</param>
        /// <returns>A Boolean value as to whether Add query is success or fail</returns>
        public static bool AddMerchantLocation(MerchantLocation merchantLocation, string userName)
        {
            // Passes ChangeOrigin.ConfigAdmin as the change origin and returns the full overload's
            // result.
            return AddMerchantLocation(merchantLocation, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Add Merchant Location Data
        /// Stored Procedure Used: AddMerchantLocation
        /// </summary>
        /// <param name="merchantLocation">Object type merchant location is an input parameter</param>
        /// <param name="userName">Username for the adding Merchant</param>
        /// <param name="changeOrigin">Origin of change.</param>
        /// <returns>A Boolean value as to whether Add query is success or fail</returns>
        public static bool AddMerchantLocation(MerchantLocation merchantLocation, string userName, ChangeOrigin changeOrigin)
        {
            // The parent merchant must exist; otherwise false is returned before any database
            // write.
            Merchant tempMerchant = GetMerchant(merchantLocation.MerchantId);

            if (tempMerchant == null)
            {
                return false;
            }

            bool success = false;
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddMerchantLocation");

            db.AddInParameter(dbCommand, "@MerchantLocationId", SqlDbType.UniqueIdentifier,
                merchantLocation.MerchantLocationId);
            // The name is trimmed before it is stored.
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar,
                merchantLocation.Name.Trim());
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar,
                merchantLocation.Description);
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                merchantLocation.MerchantId);

            // A contact or address that is absent or marked RemovedObject is sent as NULL, so the
            // new location is created without that link.
            if ((merchantLocation.PrimaryContact != null) && (merchantLocation.PrimaryContact.ObjectState != ObjectState.RemovedObject))
            {
                db.AddInParameter(dbCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier,
                    merchantLocation.PrimaryContact.CustomerContactId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier,
                    System.DBNull.Value);
            }

            if ((merchantLocation.PrimaryAddress != null) && (merchantLocation.PrimaryAddress.ObjectState != ObjectState.RemovedObject))
            {
                db.AddInParameter(dbCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier,
                    merchantLocation.PrimaryAddress.CustomerAddressId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier,
                    System.DBNull.Value);
            }

            // Empty and null billing values are both stored as NULL.
            if (!string.IsNullOrEmpty(merchantLocation.BillingAccount))
            {
                db.AddInParameter(dbCommand, "@BillingAccount", SqlDbType.VarChar,
                    merchantLocation.BillingAccount);
            }
            else
            {
                db.AddInParameter(dbCommand, "@BillingAccount", SqlDbType.VarChar,
                    System.DBNull.Value);
            }

            if (!string.IsNullOrEmpty(merchantLocation.BillingOrganization))
            {
                db.AddInParameter(dbCommand, "@BillingOrganization", SqlDbType.VarChar,
                    merchantLocation.BillingOrganization);
            }
            else
            {
                db.AddInParameter(dbCommand, "@BillingOrganization", SqlDbType.VarChar,
                    System.DBNull.Value);
            }

            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                // Contact and address rows are inserted before the location row, inside the same
                // transaction, so their ids already exist when the location row that names them is
                // written. If the accumulated flag is still false after an insert, the method
                // rolls back and returns false at once.
                if (merchantLocation.PrimaryContact != null)
                {
                    success |= AddCustomerContact(merchantLocation.PrimaryContact, dbTransaction) == 1;
                    if (!success)
                    {
                        dbTransaction.Rollback();
                        dbConnection.Close();
                        return false;
                    }
                }

                if (merchantLocation.PrimaryAddress != null)
                {
                    success |= AddCustomerAddress(merchantLocation.PrimaryAddress, dbTransaction) == 1;
                    if (!success)
                    {
                        dbTransaction.Rollback();
                        dbConnection.Close();
                        return false;
                    }
                }
                // The location insert counts as success on exactly one affected row.
                success |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
                // A Modify entry on the parent merchant records the addition. For example, a
                // location named 'North' gives the text "Merchant Location 'North' added".
                string loggingEntry = "Merchant Location '" + merchantLocation.Name + "' added";
                ConfigurationChangeLogEntry entry =
                    new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant,
                    tempMerchant.MerchantId, tempMerchant.DisplayName,
                    OperationType.Modify, loggingEntry, changeOrigin);
                success |= AddConfigurationChangeLog(entry, dbTransaction);

                // A commit leads to the true returned at the end, and a rollback returns false
                // here. An exception rolls back and is rethrown.
                if (success)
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
        /// Update Merchant Location Data
        /// Stored Procedure Used: UpdateMerchantLocation
        /// </summary>
        /// <param name="merchantLocation">Object type merchant location is an input parameter</param>
        /// <param name="userName">Username for the updating Merchant</param>
        /// <returns>Operation status of the update</returns>
        public static CRUDOperationStatus UpdateMerchantLocation(MerchantLocation merchantLocation, string userName)
        {
            // Passes ChangeOrigin.ConfigAdmin as the change origin and returns the full overload's
            // status.
            return UpdateMerchantLocation(merchantLocation, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Update Merchant Location Data
        /// Stored Procedure Used: UpdateMerchantLocation
        /// </summary>
        /// <param name="merchantLocation">Object type merchant location is an input parameter</param>
        /// <param name="userName">Username for the updating Merchant</param>
        /// <param name="changeOrigin">Origin of change.</param>
        /// <returns>Operation status of the update</returns>
        public static CRUDOperationStatus UpdateMerchantLocation(MerchantLocation merchantLocation, string userName, ChangeOrigin changeOrigin)
        {
            Merchant tempMerchant = GetMerchant(merchantLocation.MerchantId);

            if (tempMerchant == null)
            {
                // A missing parent merchant gives Fail before any check or write.
                return CRUDOperationStatus.Fail;
            }

            // The timestamp check runs before anything else is read or written. Any status other
            // than Success is returned unchanged and nothing is written.
            CRUDOperationStatus checkStatus = CheckMerchantLocationTimeStamp(merchantLocation);

            if (checkStatus != CRUDOperationStatus.Success)
            {
                return checkStatus;
            }

            // Add billing log comment
            var billingComment = new StringBuilder();
            // The stored location, read before the update, is the baseline the billing comment
            // compares against.
            var orgMerchantLocation = GetMerchantLocation(merchantLocation.MerchantLocationId);
            // Merchant location billing account changed
            if (!string.IsNullOrEmpty(merchantLocation.BillingAccount) && merchantLocation.BillingAccount != orgMerchantLocation.BillingAccount)
            {
                // A change is logged only when the new value is non-empty and differs from the
                // stored one, so clearing a value adds no line. Example: a stored BillingAccount
                // of null and a new 'B100' append "\nBilling account changed from 'Inherited' to
                // 'B100'."
                billingComment.Append(string.Format("\nBilling account changed from '{0}' to '{1}'.", orgMerchantLocation.BillingAccount ?? "Inherited", merchantLocation.BillingAccount ?? "Inherited"));
            }
            // Merchant location billing organization changed
            if (!string.IsNullOrEmpty(merchantLocation.BillingOrganization) && merchantLocation.BillingOrganization != orgMerchantLocation.BillingOrganization)
            {
                // Billing organization changes follow the same rule and are appended after the
                // billing account line.
                billingComment.Append(string.Format("\nBilling Organization changed from '{0}' to '{1}'.", orgMerchantLocation.BillingOrganization ?? "Inherited", merchantLocation.BillingOrganization ?? "Inherited"));
            }

            bool success = false;
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateMerchantLocation");

            db.AddInParameter(dbCommand, "@MerchantLocationId", SqlDbType.UniqueIdentifier,
                merchantLocation.MerchantLocationId);
            // Unlike the add path, the name is sent as given, without trimming.
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar,
                merchantLocation.Name);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar,
                merchantLocation.Description);
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                merchantLocation.MerchantId);

            if ((merchantLocation.PrimaryContact != null) && (merchantLocation.PrimaryContact.ObjectState != ObjectState.RemovedObject))
            {
                db.AddInParameter(dbCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier,
                    merchantLocation.PrimaryContact.CustomerContactId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier,
                    System.DBNull.Value);
            }

            if ((merchantLocation.PrimaryAddress != null) && (merchantLocation.PrimaryAddress.ObjectState != ObjectState.RemovedObject))
            {
                db.AddInParameter(dbCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier,
                    merchantLocation.PrimaryAddress.CustomerAddressId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier,
                    System.DBNull.Value);
            }

            // Empty billing strings are passed as null rather than as empty text.
            db.AddInParameter(dbCommand, "@BillingAccount", SqlDbType.VarChar, string.IsNullOrEmpty(merchantLocation.BillingAccount) ? null : merchantLocation.BillingAccount);

            db.AddInParameter(dbCommand, "@BillingOrganization", SqlDbType.VarChar, string.IsNullOrEmpty(merchantLocation.BillingOrganization) ? null : merchantLocation.BillingOrganization);

            // An empty TrackingFieldValue is stored as NULL; any other value is sent as is.
            if (merchantLocation.TrackingFieldValue.Equals(string.Empty))
            {
                db.AddInParameter(dbCommand, "@TrackingFieldValue", SqlDbType.VarChar,
                    System.DBNull.Value);
            }
            else
            {
                db.AddInParameter(dbCommand, "@TrackingFieldValue", SqlDbType.VarChar,
                    merchantLocation.TrackingFieldValue);
            }

            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {

                // Each related object is handled by its ObjectState: NewObject is inserted,
                // ModifiedObject updated and RemovedObject deleted, while any other state leaves
                // it untouched. If the accumulated flag is still false after an insert or update,
                // the method rolls back and returns Fail.
                if (merchantLocation.PrimaryContact != null)
                {
                    if (merchantLocation.PrimaryContact.ObjectState == ObjectState.NewObject)
                    {
                        success |= AddCustomerContact(merchantLocation.PrimaryContact, dbTransaction) == 1;
                        if (!success)
                        {
                            dbTransaction.Rollback();
                            dbConnection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (merchantLocation.PrimaryContact.ObjectState ==
                        ObjectState.ModifiedObject)
                    {
                        success |= UpdateCustomerContact(merchantLocation.PrimaryContact, dbTransaction) == 1;
                        if (!success)
                        {
                            dbTransaction.Rollback();
                            dbConnection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (merchantLocation.PrimaryContact.ObjectState ==
                        ObjectState.RemovedObject)
                    {
                        // The removed contact and the removed address further down are deleted
                        // in the transaction, and their results are ignored.
                        RemoveCustomerContact(merchantLocation.PrimaryContact.CustomerContactId, dbTransaction);
                    }
                }

                // The address follows the same state rules as the contact and runs after it, in
                // the same transaction.
                if (merchantLocation.PrimaryAddress != null)
                {
                    if (merchantLocation.PrimaryAddress.ObjectState == ObjectState.NewObject)
                    {
                        success |= AddCustomerAddress(merchantLocation.PrimaryAddress, dbTransaction) == 1;
                        if (!success)
                        {
                            dbTransaction.Rollback();
                            dbConnection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (merchantLocation.PrimaryAddress.ObjectState ==
                        ObjectState.ModifiedObject)
                    {
                        success |= UpdateCustomerAddress(merchantLocation.PrimaryAddress, dbTransaction) == 1;
                        if (!success)
                        {
                            dbTransaction.Rollback();
                            dbConnection.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (merchantLocation.PrimaryAddress.ObjectState == ObjectState.RemovedObject)
                    {
                        RemoveCustomerAddress(merchantLocation.PrimaryAddress.CustomerAddressId, dbTransaction);
                    }
                }
                // The location update counts as success on exactly one affected row. This runs
                // after the contact and address steps, so a newly added contact or address already
                // exists when the location row refers to it.
                success |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
                string loggingEntry = "Merchant Location '" + merchantLocation.Name + "' modified";
                // Example: renaming nothing but setting a new billing account on 'North' gives
                // "Merchant Location 'North' modified" followed by the billing change line.
                loggingEntry += billingComment.ToString();
                ConfigurationChangeLogEntry entry =
                    new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant,
                    tempMerchant.MerchantId, tempMerchant.DisplayName,
                    OperationType.Modify, loggingEntry, changeOrigin);
                success |= AddConfigurationChangeLog(entry, dbTransaction);

                // A commit leads to the Success returned at the end; a rollback returns Fail here.
                if (success)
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
        /// Remove Merchant Location Data
        /// Stored Procedure Used: RemoveMerchantLocation
        /// </summary>
        /// <param name="merchantLocationId">MerchantLocationId uniqueidentifier for the removing merchant location and delete operation is performed</param>
        /// <param name="userName">Username is the variable passed as param to insert User info in the change log entry</param>
        public static void RemoveMerchantLocation(Guid merchantLocationId, string userName)
        {
            // Passes ChangeOrigin.ConfigAdmin as the change origin to the full overload.
            RemoveMerchantLocation(merchantLocationId, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Remove Merchant Location Data
        /// Stored Procedure Used: RemoveMerchantLocation
        /// </summary>
        /// <param name="merchantLocationId">MerchantLocationId uniqueidentifier for the removing merchant location and delete operation is performed</param>
        /// <param name="userName">Username is the variable passed as param to insert User info in the change log entry</param>
        /// <param name="changeOrigin">Origin of change.</param>
        public static void RemoveMerchantLocation(Guid merchantLocationId, string userName, ChangeOrigin changeOrigin)
        {
            // Both the location and its merchant must exist. If either is missing, the call
            // returns with nothing written.
            MerchantLocation tempMerchantLocation = GetMerchantLocation(merchantLocationId);
            if (tempMerchantLocation == null)
            {
                return;
            }
            Merchant tempMerchant = GetMerchant(tempMerchantLocation.MerchantId);
            if (tempMerchant == null)
            {
                return;
            }
            // The billing comment comes from the location as read before the delete and starts
            // with a newline when present.
            var billingComment = string.Empty;
            // Merchant location billing account deleted.
            if (!string.IsNullOrEmpty(tempMerchantLocation.BillingAccount))
            {
                billingComment = string.Format("\nMerchant '{0}' ({1}) Location '{2}' billing account '{3}' deleted.", tempMerchant.DisplayName, tempMerchant.MerchantId, tempMerchantLocation.Name, tempMerchantLocation.BillingAccount);
            }

            bool success = false;
            var db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveMerchantLocation");
            db.AddInParameter(dbCommand, "@MerchantLocationId", SqlDbType.UniqueIdentifier,
                merchantLocationId);
            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                // Here success is assigned rather than ORed, and the log results are kept in
                // separate flags.
                success = db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
                // The entry text always has two spaces after "removed." and then the billing line,
                // if there is one.
                string loggingEntry = "Merchant Location '" + tempMerchantLocation.Name + "' removed.  " + billingComment;
                ConfigurationChangeLogEntry entry =
                    new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant,
                    tempMerchant.MerchantId, tempMerchant.DisplayName,
                    OperationType.Modify, loggingEntry, changeOrigin);
                bool logSuccess = AddConfigurationChangeLog(entry, dbTransaction);
                // The deletion log records an empty billing account as null, keyed by the location
                // name and the merchant id.
                bool deletionSuccess = AddEntityDeletionLogs(LocationEntity,
                    tempMerchantLocation.Name, tempMerchant.MerchantId.ToString(),
                    tempMerchantLocation.CreatedDate, string.IsNullOrEmpty(tempMerchantLocation.BillingAccount) ? null : tempMerchantLocation.BillingAccount, dbTransaction);
                // The three flags are combined with a non-short-circuit OR. All three steps have
                // already run by this point, and the transaction commits if any of them succeeded.
                if (success | logSuccess | deletionSuccess)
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
                // An exception rolls back the delete and both log writes, then is rethrown.
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                dbConnection.Close();
            }
        }

        #endregion
    }
}
