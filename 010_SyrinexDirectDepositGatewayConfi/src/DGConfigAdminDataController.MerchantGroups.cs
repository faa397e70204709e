/*
 * Saves, deletes and reads merchant groups and merchant client devices through stored procedures
 * on the database returned by GetDatabase. UpdateMerchantGroup works in stages. It checks the
 * stored timestamp and the custom-field limits, then fills any custom-field data the caller left
 * unset from the stored group. Inside one transaction it rewrites each custom-field level, runs
 * the update, saves amount limits and export templates, and may log the change.
 * RemoveMerchantGroup deletes and logs inside one transaction. The other methods register clients,
 * record a user's operating-system and web-scan details, and read a device row by client id, which
 * GetMerchantUserDevicesByClientId reshapes into a role record.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Security.Principal;

    using Microsoft.Practices.EnterpriseLibrary.Data;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Overload for callers that don't pass an origin; it records the change as coming from
        /// ChangeOrigin.ConfigAdmin.
        /// </summary>
        public static CRUDOperationStatus UpdateMerchantGroup(MerchantGroup merchantGroup, string userName)
        {
            return UpdateMerchantGroup(merchantGroup, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Returns the timestamp check's status when that check fails, and the first limit-check
        /// status other than Success. It returns Fail when the transaction is rolled back and
        /// Success once it commits. Exceptions raised inside the transaction roll it back and are
        /// rethrown.
        /// </summary>
        public static CRUDOperationStatus UpdateMerchantGroup(MerchantGroup merchantGroup, string userName, ChangeOrigin changeOrigin)
        {
            // This runs before anything is written. If the check returns any status other than
            // Success, that status goes back to the caller unchanged and the database is not
            // touched.
            var entryStatus = CheckMerchantGroupTimeStamp(merchantGroup);

            if (entryStatus != CRUDOperationStatus.Success)
            {
                return entryStatus;
            }

           // This is a substring test, so a ModifiedData value that names several sections still
           // triggers the limit checks. The change-log test further down instead compares the
           // whole trimmed string.
           if (merchantGroup.ModifiedData.Contains("Custom Fields"))
            {
                foreach (var customfield in merchantGroup.AllLevelCustomFields.DepositFields)
                {
                    // The limit check runs once for each field in the New state. It uses the
                    // group's current count for that level, so a save that adds two deposit fields
                    // calls CheckCustomFieldLimits twice with the same count.
                    if (customfield.State == ObjectState.New)
                    {
                        var status = CheckCustomFieldLimits(merchantGroup.MerchantGroupId, "Group", merchantGroup.DepositCustomFieldCount, "Deposit");
                        if (status != CRUDOperationStatus.Success)
                            return status;
                    }
                }
                foreach (var customfield in merchantGroup.AllLevelCustomFields.ItemFields)
                {
                    if (customfield.State == ObjectState.New)
                    {
                        // Item-level fields are checked under the category name "Check", not
                        // "Item".
                        var status = CheckCustomFieldLimits(merchantGroup.MerchantGroupId, "Group", merchantGroup.ItemCustomFieldCount, "Check");
                        if (status != CRUDOperationStatus.Success)
                            return status;
                    }
                }               
                foreach (var customfield in merchantGroup.AllLevelCustomFields.BatchFields)
                {
                    if (customfield.State == ObjectState.New)
                    {
                        var status = CheckCustomFieldLimits(merchantGroup.MerchantGroupId, "Group", merchantGroup.BatchCustomFieldCount, "Batch");
                        if (status != CRUDOperationStatus.Success)
                            return status;
                    }
                }

                foreach (var customfield in merchantGroup.AllLevelCustomFields.CouponFields)
                {
                    if (customfield.State == ObjectState.New)
                    {
                        var status = CheckCustomFieldLimits(merchantGroup.MerchantGroupId, "Group", merchantGroup.CouponCustomFieldCount, "Coupon");
                        if (status != CRUDOperationStatus.Success)
                            return status;
                    }
                }
            }


            merchantGroup.SetListProperties();

            // When IsPropertySet reports false for this combined mask, the stored copy of the
            // group is loaded. It supplies whichever of the individual properties below the caller
            // did not set.
            if (!merchantGroup.IsPropertySet(MerchantGroup.PropertyFlags.BatchCustomFieldGroupId
                                             | MerchantGroup.PropertyFlags.DepositCustomFields
                                             | MerchantGroup.PropertyFlags.ItemCustomFields
                                             | MerchantGroup.PropertyFlags.AllLevelCustomFields))
            {

                var merchantGroup1 = GetMerchantGroup(merchantGroup.MerchantGroupId);
                if (!merchantGroup.IsPropertySet(MerchantGroup.PropertyFlags.BatchCustomFieldGroupId))
                {
                    // The batch group id and the batch field list both come from the stored group,
                    // so the two stay consistent with each other.
                    merchantGroup.BatchCustomFieldGroupId = merchantGroup1.BatchCustomFieldGroupId;
                    merchantGroup.BatchCustomFields = merchantGroup1.BatchCustomFields;
                }

                // FixCustomFieldsData is applied only when the incoming list has entries and its
                // flag is unset. An empty incoming list is left as it is.
                if ((merchantGroup.DepositCustomFields.Count > 0)
                    && !merchantGroup.IsPropertySet(MerchantGroup.PropertyFlags.DepositCustomFields))
                {
                    FixCustomFieldsData(merchantGroup.DepositCustomFields, merchantGroup1.DepositCustomFields);
                }

                if ((merchantGroup.ItemCustomFields.Count > 0)
                    && !merchantGroup.IsPropertySet(MerchantGroup.PropertyFlags.ItemCustomFields))
                {
                    FixCustomFieldsData(merchantGroup.ItemCustomFields, merchantGroup1.ItemCustomFields);
                }

                // Rebuilds the all-level lists by appending the group's own fields first and then
                // the inherited ones. AddRange appends to whatever each list already holds.
                if (!merchantGroup.IsPropertySet(MerchantGroup.PropertyFlags.AllLevelCustomFields))
                {                    
                    merchantGroup.AllLevelCustomFields.DepositFields.AddRange(merchantGroup.DepositCustomFields);
                    merchantGroup.AllLevelCustomFields.DepositFields.AddRange(merchantGroup.CustomFieldsInherited.DepositFields);

                    merchantGroup.AllLevelCustomFields.BatchFields.AddRange(merchantGroup.BatchCustomFields);
                    merchantGroup.AllLevelCustomFields.BatchFields.AddRange(merchantGroup.CustomFieldsInherited.BatchFields);                    

                    merchantGroup.AllLevelCustomFields.ItemFields.AddRange(merchantGroup.ItemCustomFields);
                    merchantGroup.AllLevelCustomFields.ItemFields.AddRange(merchantGroup.CustomFieldsInherited.ItemFields);

                    // Coupon fields are not rebuilt from own and inherited parts. The group id and
                    // the whole coupon list are taken from the stored group instead.
                    merchantGroup.CouponCustomFieldGroupId = merchantGroup1.CouponCustomFieldGroupId;
                    merchantGroup.AllLevelCustomFields.CouponFields = merchantGroup1.AllLevelCustomFields.CouponFields;
                }
            }

            var database = GetDatabase();
            var command = database.GetStoredProcCommand("UpdateMerchantGroup");
            database.AddInParameter(command, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantGroupId);
            database.AddInParameter(command, "@Name", SqlDbType.VarChar, merchantGroup.Name);
            database.AddInParameter(command, "@Description", SqlDbType.VarChar, merchantGroup.Description);
            database.AddInParameter(command, "@InstitutionId", SqlDbType.UniqueIdentifier, merchantGroup.InstitutionId);

            // Guid.Empty means "not assigned" for these optional ids and is sent as NULL. For
            // example, an empty MerchantIqaConfigurationId reaches the procedure as NULL, while
            // any other Guid is passed as is.
            if (merchantGroup.MerchantIqaConfigurationId.Equals(Guid.Empty))
                database.AddInParameter(command, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            else
                database.AddInParameter(command, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantIqaConfigurationId);

            //WebIqaConfiguration - It should be set as DBNull if the value is not assigned and not as empty guid
            if (merchantGroup.MerchantWebIqaConfigurationId.Equals(Guid.Empty))
                database.AddInParameter(command, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            else
                database.AddInParameter(command, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantWebIqaConfigurationId);

            if (merchantGroup.MerchantDisplayConfigurationId.Equals(Guid.Empty))
                database.AddInParameter(command, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            else
                database.AddInParameter(command, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantDisplayConfigurationId);
            //WebCaptureDisplayId
            if (merchantGroup.MerchantWebDisplayConfigurationId.Equals(Guid.Empty))
                database.AddInParameter(command, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            else
                database.AddInParameter(command, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantWebDisplayConfigurationId);

            // -1 marks "no value" for the roles mask and is sent as NULL. Every other integer,
            // including 0, is passed through.
            if (merchantGroup.AccessibleMerchantRoles == -1)
                database.AddInParameter(command, "@AccessibleMerchantRoles", SqlDbType.Int, DBNull.Value);
            else
                database.AddInParameter(command, "@AccessibleMerchantRoles", SqlDbType.Int, merchantGroup.AccessibleMerchantRoles);

            if (merchantGroup.MerchantCaptureConfigurationId.Equals(Guid.Empty))
                database.AddInParameter(command, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            else
                database.AddInParameter(command, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantCaptureConfigurationId);

            if (merchantGroup.MerchantWebCaptureConfigurationId.Equals(Guid.Empty))
                database.AddInParameter(command, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            else
                database.AddInParameter(command, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantWebCaptureConfigurationId);

            if (merchantGroup.DepositGroupId.Equals(Guid.Empty))
                database.AddInParameter(command, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            else
                database.AddInParameter(command, "@DepositGroupId", SqlDbType.UniqueIdentifier, merchantGroup.DepositGroupId);

            database.AddInParameter(command, "@LimitDashboardExposure", SqlDbType.Bit, merchantGroup.LimitDashboardExposure);

            if (merchantGroup.DeploymentGroupId != Guid.Empty)
                database.AddInParameter(command, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, merchantGroup.DeploymentGroupId);
            else
                database.AddInParameter(command, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);



            // The three-state flag maps onto a nullable bit: Inherited becomes NULL, Enabled
            // becomes 1, and every other value becomes 0.
            if (merchantGroup.InheritableOptions.MemoPostEnabled == InheritableFlag.Inherited)
                database.AddInParameter(command, "@MemoPostEnabled", SqlDbType.Bit, DBNull.Value);
            else if (merchantGroup.InheritableOptions.MemoPostEnabled == InheritableFlag.Enabled)
                database.AddInParameter(command, "@MemoPostEnabled", SqlDbType.Bit, true);
            else
                database.AddInParameter(command, "@MemoPostEnabled", SqlDbType.Bit, false);

            // ApprovalProfileId has three cases. A non-empty Guid sends Enabled=1 with the id. A
            // null value sends NULL for both parameters. Guid.Empty sends Enabled=0 with a NULL
            // id.
            if (merchantGroup.ApprovalProfileId.HasValue && !merchantGroup.ApprovalProfileId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@ApprovalProfileEnabled", SqlDbType.Bit, true);
                database.AddInParameter(command, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, merchantGroup.ApprovalProfileId);
            }
            else if (!merchantGroup.ApprovalProfileId.HasValue)
            {
                database.AddInParameter(command, "@ApprovalProfileEnabled", SqlDbType.Bit, DBNull.Value);
                database.AddInParameter(command, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@ApprovalProfileEnabled", SqlDbType.Bit, false);
                database.AddInParameter(command, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // The connection and transaction are opened only after the parameters that don't
            // depend on custom fields are in place. The custom-field group-id parameters are added
            // inside the try block, because each one can be cleared just before it is bound.
            var connection = database.CreateConnection();
            connection.Open();
            var transaction = connection.BeginTransaction();
            try
            {
                // Each level follows the same order. First the field group is rewritten inside the
                // transaction. Then, if GetEntityCustomFields(..., false) finds no fields, the
                // level's group id is reset to Guid.Empty. Only after that is the id bound, and an
                // empty id is sent as NULL.
                UpdateCustomFieldGroup(merchantGroup.AllLevelCustomFields.DepositFields,
                    "Group", merchantGroup.MerchantGroupId, transaction);

                if (GetEntityCustomFields(merchantGroup.AllLevelCustomFields.DepositFields, false).Count.Equals(0))
                    merchantGroup.DepositCustomFieldGroupId = Guid.Empty;

                if (merchantGroup.DepositCustomFieldGroupId.Equals(Guid.Empty))
                    database.AddInParameter(command, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                else
                    database.AddInParameter(command, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.DepositCustomFieldGroupId);

                UpdateCustomFieldGroup(merchantGroup.AllLevelCustomFields.ItemFields,
                    "Group", merchantGroup.MerchantGroupId, transaction);
                if (GetEntityCustomFields(merchantGroup.AllLevelCustomFields.ItemFields, false).Count.Equals(0))
                    merchantGroup.ItemCustomFieldGroupId = Guid.Empty;

                if (merchantGroup.ItemCustomFieldGroupId.Equals(Guid.Empty))
                    database.AddInParameter(command, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                else
                    database.AddInParameter(command, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.ItemCustomFieldGroupId);

                UpdateCustomFieldGroup(merchantGroup.AllLevelCustomFields.BatchFields,
                    "Group", merchantGroup.MerchantGroupId, transaction);
                if (GetEntityCustomFields(merchantGroup.AllLevelCustomFields.BatchFields, false).Count.Equals(0))
                    merchantGroup.BatchCustomFieldGroupId = Guid.Empty;

                if (merchantGroup.BatchCustomFieldGroupId.Equals(Guid.Empty))
                    database.AddInParameter(command, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                else
                    database.AddInParameter(command, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.BatchCustomFieldGroupId);

                var couponCustomFields = new List<CustomField>();
                    // Unlike the other levels, coupon fields are filtered through
                    // GetEntityCustomFields before UpdateCustomFieldGroup. The filtered list is
                    // reused for the empty check and for the label update further down.
                    couponCustomFields = GetEntityCustomFields(merchantGroup.AllLevelCustomFields.CouponFields, false);
                UpdateCustomFieldGroup(couponCustomFields,
                    "Group", merchantGroup.MerchantGroupId, transaction);
                if (couponCustomFields.Count.Equals(0))
                    merchantGroup.CouponCustomFieldGroupId = Guid.Empty;
                if (merchantGroup.CouponCustomFieldGroupId.Equals(Guid.Empty))
                    database.AddInParameter(command, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                else
                    database.AddInParameter(command, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.CouponCustomFieldGroupId);

                // Display orders for all four levels are written inside the transaction, before
                // the group row itself is updated.
                UpdateCustomFieldDisplayOrder(merchantGroup.AllLevelCustomFields.DepositFields, merchantGroup.MerchantGroupId, "Group",
                    "Deposit", transaction);
                    UpdateCustomFieldDisplayOrder(merchantGroup.AllLevelCustomFields.ItemFields, merchantGroup.MerchantGroupId, "Group", "Item", transaction);
                    UpdateCustomFieldDisplayOrder(merchantGroup.AllLevelCustomFields.BatchFields, merchantGroup.MerchantGroupId, "Group", "Batch", transaction);
                    UpdateCustomFieldDisplayOrder(merchantGroup.AllLevelCustomFields.CouponFields, merchantGroup.MerchantGroupId, "Group", "Coupon", transaction);

                // Counts as success only when exactly one row is affected.
                var result = database.ExecuteNonQuery(command, transaction) == 1;
                
                // Save amount limits
                result |= SaveAmountLimits(merchantGroup.MerchantGroupId, 1, merchantGroup.InheritableOptions, transaction);
                result |= SaveClientExportTemplates(merchantGroup.ExportTemplates, merchantGroup.MerchantGroupId,  transaction, merchantGroup.MerchantGroupId);

                // The deposits rename runs only when the name changed, ignoring case. For example,
                // "Acme" to "ACME" does not trigger it.
                if (!string.Equals(merchantGroup.PreviousName, merchantGroup.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    // UpdateDepositsMerchantGroupName uses its own database and connection, not
                    // this transaction. A later rollback here does not undo the rename.
                    result |= UpdateDepositsMerchantGroupName(merchantGroup.PreviousName, merchantGroup.Name);
                }

                // Label ids are refreshed only for levels whose group id survived the empty-list
                // reset above.
                if (merchantGroup.DepositCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchantGroup.AllLevelCustomFields.DepositFields, "Group",
                                             merchantGroup.MerchantGroupId, transaction);
                }
                if (merchantGroup.ItemCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchantGroup.AllLevelCustomFields.ItemFields, "Group",
                                             merchantGroup.MerchantGroupId, transaction);
                }
                if (merchantGroup.BatchCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchantGroup.AllLevelCustomFields.BatchFields, "Group",
                                             merchantGroup.MerchantGroupId, transaction);
                }

                if (merchantGroup.CouponCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(couponCustomFields, "Group",
                                             merchantGroup.MerchantGroupId, transaction);
                }
                var modifiedData = merchantGroup.ModifiedData;
                // The change-log entry is written only when the trimmed ModifiedData is none of
                // these four section names, compared without regard to case. A save tagged with
                // exactly one of them is not logged here.
                if (!string.Equals(merchantGroup.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(merchantGroup.ModifiedData.Trim(), "Inherited Options", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(merchantGroup.ModifiedData.Trim(), "Custom Fields", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(merchantGroup.ModifiedData.Trim(), "Client Export", StringComparison.InvariantCultureIgnoreCase))

                { 
                var changeLogEntry = new ConfigurationChangeLogEntry(userName,
                                                                     ConfigObjectType.MerchantGroup,
                                                                     merchantGroup.MerchantGroupId,
                                                                     merchantGroup.Name,
                                                                     OperationType.Modify,
                                                                     modifiedData,
                                                                     changeOrigin);
                result |= AddConfigurationChangeLog(changeLogEntry, transaction);
                }

                // On a false result the transaction is rolled back and Fail is returned. The
                // finally block still runs after that return.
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
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }

            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Runs on the MerchantCaptureDatabase connection rather than GetDatabase. Returns true
        /// only when exactly one row is affected. A rename that touches no deposit rows, or
        /// several, returns false.
        /// </summary>
        public static bool UpdateDepositsMerchantGroupName(string previousName, string newName)
        {
            var database = DatabaseFactory.CreateDatabase(MerchantCaptureDatabase) as SqlDatabase;
            var command = database.GetStoredProcCommand("UpdateDepositsMerchantGroupName");

            database.AddInParameter(command, "@PreviousName", SqlDbType.VarChar, previousName);
            database.AddInParameter(command, "@NewName", SqlDbType.VarChar, newName);

            return database.ExecuteNonQuery(command) == 1;
        }

        /// <summary>
        /// Overload that records the removal as coming from ChangeOrigin.ConfigAdmin.
        /// </summary>
        public static void RemoveMerchantGroup(Guid merchantGroupId, string userName)
        {
            RemoveMerchantGroup(merchantGroupId, userName, ChangeOrigin.ConfigAdmin);
        }

        public static void RemoveMerchantGroup(Guid merchantGroupId, string userName, ChangeOrigin changeOrigin)
        {
            // The group is read before the delete so its name is still available for the
            // change-log entry. When GetMerchantGroup returns null, the method returns without
            // touching the database.
            var merchantGroup = GetMerchantGroup(merchantGroupId);

            if (merchantGroup == null)
            {
                return;
            }

            var database = GetDatabase();
            var command = database.GetStoredProcCommand("RemoveMerchantGroup");
            database.AddInParameter(command, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroupId);

            var connection = database.CreateConnection();
            connection.Open();
            var transaction = connection.BeginTransaction();
            try
            {
                // The delete result and the log result are OR-ed, so the transaction commits if
                // either one reports true. When both are false the method rolls back and returns
                // without reporting anything to the caller.
                bool result = database.ExecuteNonQuery(command, transaction) == 1;

                var changeLogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.MerchantGroup, merchantGroup.MerchantGroupId, merchantGroup.Name,
                    OperationType.Remove, string.Empty, changeOrigin);

                result |= AddConfigurationChangeLog(changeLogEntry, transaction);

                if (result)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    connection.Close();
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sends the group's LastModifiedDate to the procedure and casts its integer output
        /// parameter straight to CRUDOperationStatus. The procedure decides which status value
        /// comes back.
        /// </summary>
        public static CRUDOperationStatus CheckMerchantGroupTimeStamp(MerchantGroup merchantGroup)
        {
            var database = GetDatabase();
            var command = database.GetStoredProcCommand("CheckMerchantGroupTimeStamp");

            database.AddInParameter(command, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantGroupId);
            database.AddInParameter(command, "@LastModifiedDate", SqlDbType.DateTime, merchantGroup.LastModifiedDate);
            database.AddOutParameter(command, "@ReturnValue", SqlDbType.Int, 8);

            database.ExecuteNonQuery(command);

            return (CRUDOperationStatus)database.GetParameterValue(command, "@ReturnValue");
        }

        /// <summary>
        /// Returns the integer in the first column of the first row the procedure produces, or -1
        /// when it returns no rows.
        /// </summary>
        public static int RegisterMerchantClient(Guid clientId, string name, Guid merchantLocationId, Guid scannerId)
        {
            var database = GetDatabase();
            var command = database.GetStoredProcCommand("RegisterMerchantClient");
            database.AddInParameter(command, "ClientID", DbType.Guid, clientId);
            database.AddInParameter(command, "Name", DbType.String, name);
            database.AddInParameter(command, "MerchantLocationId", DbType.Guid, merchantLocationId);
            database.AddInParameter(command, "ScannerId", DbType.Guid, scannerId);

            var result = -1;

            using (var dataReader = database.ExecuteReader(command))
            {
                if (dataReader.Read())
                {
                    result = dataReader.GetInt32(0);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true and commits when at least one row is affected, and otherwise rolls back and
        /// returns false.
        /// </summary>
        public static bool AddUpdateMerchantUserOperatingSystemDetails(string userName, string machineName, Guid merchantId, string osName, string browser, string application)
        {

            bool operationStatus = false;
            var database = GetDatabase();
            var command = database.GetStoredProcCommand("AddUpdateMerchantUsersOperatingSystemDetails");
            // The user name is lower-cased before it is sent, so it must not be null; calling
            // ToLower on null throws.
            database.AddInParameter(command, "UserName", DbType.String, userName.ToLower());
            database.AddInParameter(command, "MachineName", DbType.String, machineName);
            database.AddInParameter(command, "MerchantId", DbType.Guid, merchantId);
            database.AddInParameter(command, "OSName", DbType.String, osName);
            database.AddInParameter(command, "Browser", DbType.String, browser);
            database.AddInParameter(command, "Application", DbType.String, application);
            // The timestamp is the server's local time from DateTime.Now, not UTC.
            database.AddInParameter(command, "Date", DbType.DateTime, System.DateTime.Now);

            var connection = database.CreateConnection();
            connection.Open();
            var transaction = connection.BeginTransaction();
            try
            {
                if (database.ExecuteNonQuery(command, transaction) > 0)
                {
                    operationStatus = true;
                }
                if (operationStatus)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    connection.Close();
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }

            return operationStatus;

        }

        /// <summary>
        /// Writes the scanner's model, make, serial and version under the user and merchant. It
        /// commits when at least one row changes and otherwise rolls back. Callers get no result
        /// either way. Unlike the operating-system method, this one sends the user name without
        /// lower-casing it.
        /// </summary>
        public static void UpdateMerchantUserWebScanDetail(Utility.WebScanData webScanData, Guid merchantId, string userName)
        {
            bool operationStatus = false;
            var database = GetDatabase();
            var command = database.GetStoredProcCommand("UpdateMerchantUsersWebScanDetail");
            database.AddInParameter(command, "UserName", DbType.String, userName);
            database.AddInParameter(command, "MerchantId", DbType.Guid, merchantId);
            database.AddInParameter(command, "WebScanModelNo", DbType.String, webScanData.model);
            database.AddInParameter(command, "WebScanVendor", DbType.String, webScanData.make);
            database.AddInParameter(command, "WebScanSrNo", DbType.String, webScanData.serial);
            database.AddInParameter(command, "WebScanVersion", DbType.String, webScanData.version);

            var connection = database.CreateConnection();
            connection.Open();
            var transaction = connection.BeginTransaction();
            try
            {
                if (database.ExecuteNonQuery(command, transaction) > 0)
                {
                    operationStatus = true;
                }
                if (operationStatus)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    connection.Close();
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }

        }


        /// <summary>
        /// Only the first row is read. When no row matches, a new MerchantUserDevice with default
        /// values comes back rather than null.
        /// </summary>
        public static MerchantUserDevice GetMerchantUserDeviceByClientId(Guid clientId)
        {
            MerchantUserDevice merchantUserDevices = new MerchantUserDevice();
            var database = GetDatabase();
            var command = database.GetStoredProcCommand("GetMerchantUserDevicesByClientId");
            database.AddInParameter(command, "@ClientId", SqlDbType.UniqueIdentifier, clientId);
            

            using (var dataReader = database.ExecuteReader(command))
            {
                if (dataReader.Read())
                {
                    // Null columns map to defaults: Guid.Empty for ids, null for
                    // DateUpdateFlagged, and false for the two upgrade flags.
                    merchantUserDevices.ClientId = dataReader["ClientId"] == DBNull.Value ? Guid.Empty : (Guid)dataReader["ClientId"];
                    merchantUserDevices.LocationId = dataReader["MerchantLocationId"] == DBNull.Value ? Guid.Empty : (Guid)dataReader["MerchantLocationId"];
                    merchantUserDevices.ScannerId = dataReader["ScannerId"] == DBNull.Value ? Guid.Empty : (Guid)dataReader["ScannerId"];
                    // A NULL ScannerHost leaves the host name null.
                    merchantUserDevices.ScannerHostName = dataReader["ScannerHost"] == DBNull.Value ? null : (string)(dataReader["ScannerHost"]);
                    merchantUserDevices.DateUpdateFlagged = (dataReader["DateUpdateFlagged"] != DBNull.Value) ? (DateTime?)dataReader["DateUpdateFlagged"] : default(DateTime?);
                    merchantUserDevices.UpgradeOverride = dataReader["UpgradeOverride"] != DBNull.Value && (bool)dataReader["UpgradeOverride"];
                    merchantUserDevices.UpgradeRequired = dataReader["UpgradeRequired"] != DBNull.Value && (bool)dataReader["UpgradeRequired"];
                }
            }

            return merchantUserDevices;

        }

        

        /// <summary>
        /// Copies only the client id, location id, scanner id and scanner host from the device
        /// record. The update-date and upgrade flags are not carried over. When no device row
        /// exists, the result holds the same default values as the empty device record.
        /// </summary>
        public static MembershipUserRolesDataDirect GetMerchantUserDevicesByClientId(Guid clientId)
        {
            MembershipUserRolesDataDirect merchantUserDevices = new MembershipUserRolesDataDirect();
            var mud = GetMerchantUserDeviceByClientId(clientId);
            merchantUserDevices.ClientId = mud.ClientId;
            merchantUserDevices.MerchantLocationId = mud.LocationId;
            merchantUserDevices.MerchantScannerId = mud.ScannerId;
            merchantUserDevices.MerchantScannerHost = mud.ScannerHostName;
            return merchantUserDevices;
        }

    }
}
