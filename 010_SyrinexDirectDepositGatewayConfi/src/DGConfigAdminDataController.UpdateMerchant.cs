/*
 * Saves an edited merchant by checking it, filling in property groups the caller did not set from
 * the stored copy, and writing everything through one database transaction. UpdateMerchant checks
 * the timestamp and the custom field limits first and returns early on any non-success status,
 * before a connection is opened. It then builds the parameters for the UpdateMerchant stored
 * procedure on the passed object. After that it opens a connection and runs the contact, address,
 * custom field, merchant row, account, scanner, subscription and change log writes in a fixed
 * order on one transaction. The results of several writes are ORed into one flag that decides
 * between commit and rollback, and the passed merchant is changed in place along the way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml;
using Syrinex.Membership.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// The result is the first failing status from the timestamp or limit checks, or Fail when
        /// a new or modified contact or address is not reported as one affected row, or Fail when
        /// no tracked write succeeded, or Success after commit. An exception thrown inside the
        /// transaction is rethrown after rollback. The passed merchant is mutated: unset property
        /// groups are copied from the stored merchant, AllLevelCustomFields may be rebuilt, and
        /// levels left without custom fields get their group id reset to Guid.Empty.
        /// </summary>
        public static CRUDOperationStatus UpdateMerchant(Merchant merchant, string userName, ChangeOrigin changeOrigin)
        {
            // The timestamp check runs before anything else, so a stale merchant is turned away
            // before any database write. Any status other than Success is returned to the caller
            // unchanged.
            CRUDOperationStatus updateStatus = CheckMerchantTimeStamp(merchant);
            if (updateStatus != CRUDOperationStatus.Success)
            {
                return updateStatus;
            }

            // Check the limit for new custom fields
            if (merchant.ModifiedData.Contains("Custom Fields"))
            {
                // This block runs only when ModifiedData contains "Custom Fields" as an ordinal,
                // case-sensitive substring. Each deposit field still in the NewDefault state
                // triggers one limit check with the merchant's current deposit count. Three new
                // fields therefore run that check three times with the same arguments, and the
                // first non-success status ends the update.
                foreach (CustomField deposit in merchant.AllLevelCustomFields.DepositFields)
                {
                    if (deposit.State == ObjectState.NewDefault)
                    {
                        updateStatus = CheckCustomFieldLimits(merchant.MerchantId, MerchantEntity, merchant.DepositCustomFieldCount, "Deposit");
                        if (updateStatus != CRUDOperationStatus.Success)
                        {
                            return updateStatus;
                        }
                    }
                }
                // Item-level fields are checked with the level name "Check" and
                // ItemCustomFieldCount. The display order sync further down uses the name "Item"
                // for the same list.
                foreach (CustomField check in merchant.AllLevelCustomFields.ItemFields)
                {
                    if (check.State == ObjectState.NewDefault)
                    {
                        updateStatus = CheckCustomFieldLimits(merchant.MerchantId, MerchantEntity, merchant.ItemCustomFieldCount, "Check");
                        if (updateStatus != CRUDOperationStatus.Success)
                        {
                            return updateStatus;
                        }
                    }
                }
                // Batch fields follow the same rule: one check per NewDefault field, with
                // BatchCustomFieldCount.
                foreach (CustomField batch in merchant.AllLevelCustomFields.BatchFields)
                {
                    if (batch.State == ObjectState.NewDefault)
                    {
                        updateStatus = CheckCustomFieldLimits(merchant.MerchantId, MerchantEntity, merchant.BatchCustomFieldCount, "Batch");
                        if (updateStatus != CRUDOperationStatus.Success)
                        {
                            return updateStatus;
                        }
                    }
                }
                // Coupon fields are checked against CouponCustomFieldCount. Note that
                // AllLevelCustomFields must be non-null here, because its lists are read directly.
                foreach (CustomField coupon in merchant.AllLevelCustomFields.CouponFields)
                {
                    if (coupon.State == ObjectState.NewDefault)
                    {
                        updateStatus = CheckCustomFieldLimits(merchant.MerchantId, MerchantEntity, merchant.CouponCustomFieldCount, "Coupon");
                        if (updateStatus != CRUDOperationStatus.Success)
                        {
                            return updateStatus;
                        }
                    }
                }
            }

            // This call runs before any IsPropertySet test below, so anything it sets on the
            // merchant is already in place when those flags are read.
            merchant.SetListProperties();

            // This is the stored copy of the merchant, loaded by id. It is the source for every
            // property group the caller did not set, and the "from" side of the billing change
            // lines.
            Merchant currentMerchant = GetMerchant(merchant.MerchantId);

            // The union of every flag tested inside is passed here. When IsPropertySet reports
            // that combination as set, none of the filling-in below runs, and the caller's values
            // go to the procedure unchanged.
            if (!merchant.IsPropertySet(Merchant.PropertyFlags.PayeeEndorsement | Merchant.PropertyFlags.DisableNotification | Merchant.PropertyFlags.Billing
                | Merchant.PropertyFlags.BatchCustomFieldGroupId | Merchant.PropertyFlags.Batching | Merchant.PropertyFlags.ACH
                | Merchant.PropertyFlags.DepositCustomFields | Merchant.PropertyFlags.ItemCustomFields | Merchant.PropertyFlags.MerchantAccounts
                | Merchant.PropertyFlags.AllLevelCustomFields))
            {
                // The stored procedure receives every column. Copying each unset group from the
                // stored merchant makes it write back the values already saved, not whatever the
                // passed object holds for that group.
                if (!merchant.IsPropertySet(Merchant.PropertyFlags.PayeeEndorsement))
                {
                    merchant.PayeeEndorsementConfig = currentMerchant.PayeeEndorsementConfig;
                    merchant.PayeeEndorsement = currentMerchant.PayeeEndorsement;
                }
                if (!merchant.IsPropertySet(Merchant.PropertyFlags.DisableNotification))
                {
                    merchant.DisableNotification = currentMerchant.DisableNotification;
                }
                if (!merchant.IsPropertySet(Merchant.PropertyFlags.Billing))
                {
                    merchant.BillingAccount = currentMerchant.BillingAccount;
                    merchant.BillingOrganization = currentMerchant.BillingOrganization;
                }
                // The group id and its field list are copied together, so the batch group id
                // always belongs with the batch fields beside it.
                if (!merchant.IsPropertySet(Merchant.PropertyFlags.BatchCustomFieldGroupId))
                {
                    merchant.BatchCustomFieldGroupId = currentMerchant.BatchCustomFieldGroupId;
                    merchant.BatchCustomFields = currentMerchant.BatchCustomFields;
                }
                // All four batching values are copied as a unit. The parameter code further down
                // then sends them as NULL if BatchEnabled turns out false.
                if (!merchant.IsPropertySet(Merchant.PropertyFlags.Batching))
                {
                    merchant.BatchEnabled = currentMerchant.BatchEnabled;
                    merchant.BatchTicketItemTypeName = currentMerchant.BatchTicketItemTypeName;
                    merchant.AutoGenerateBatchTickets = currentMerchant.AutoGenerateBatchTickets;
                    merchant.AutoGenerateBatchSize = currentMerchant.AutoGenerateBatchSize;
                }
                if (!merchant.IsPropertySet(Merchant.PropertyFlags.ACH))
                {
                    merchant.ACHCompanyName = currentMerchant.ACHCompanyName;
                    merchant.ACHCompanyID = currentMerchant.ACHCompanyID;
                    merchant.ACHCompanyEntryDescription = currentMerchant.ACHCompanyEntryDescription;
                    merchant.ACHCompanyDiscretionaryData = currentMerchant.ACHCompanyDiscretionaryData;
                }
                // This runs only when the caller supplied deposit fields but did not flag them as
                // set. An empty list skips the call, so there is nothing to reconcile against the
                // stored deposit fields.
                if (merchant.DepositCustomFields.Count > 0 && !merchant.IsPropertySet(Merchant.PropertyFlags.DepositCustomFields))
                {
                    // Fix custom field group id, state and custom field label ids.
                    FixCustomFieldsData(merchant.DepositCustomFields, currentMerchant.DepositCustomFields);
                }
                if (merchant.ItemCustomFields.Count > 0 && !merchant.IsPropertySet(Merchant.PropertyFlags.ItemCustomFields))
                {
                    // Fix custom field group id, state and custom field label ids.
                    FixCustomFieldsData(merchant.ItemCustomFields, currentMerchant.ItemCustomFields);
                }
                // The passed merchant's deposit ticket serial and tran code are handed in
                // alongside both account lists, so those two values come from the caller, not from
                // the stored copy.
                if (merchant.Accounts.Count > 0 && !merchant.IsPropertySet(Merchant.PropertyFlags.MerchantAccounts))
                {
                    // merchant.Accounts is valid but they don't want to update accounts.
                    // We need copy the fields in the server to the passed merchant's accounts.
                    FixMerchantAccountsData(merchant.Accounts, currentMerchant.Accounts
                        , merchant.DepositTicketSerial, merchant.DepositTicketTranCode);
                }
                // This rebuilds the all-level view for deposit, batch and item fields. It appends
                // the merchant's own fields first and then the inherited fields; AddRange appends
                // to whatever the lists already hold. Coupon settings are not merged. The coupon
                // group id and list and the coupon and deposit options are taken from the stored
                // merchant.
                if (!merchant.IsPropertySet(Merchant.PropertyFlags.AllLevelCustomFields))
                {
                    // A null group is replaced with a new instance, so the AddRange calls below
                    // have an object to append to.
                    if (merchant.AllLevelCustomFields == null)
                    {
                        merchant.AllLevelCustomFields = new CustomFieldGroupEx();
                    }

                    // The order matters for the saves below: the own fields come first and the
                    // inherited ones after, in each of the three lists.
                    merchant.AllLevelCustomFields.DepositFields.AddRange(merchant.DepositCustomFields);
                    merchant.AllLevelCustomFields.DepositFields.AddRange(merchant.CustomFieldsInherited.DepositFields);

                    merchant.AllLevelCustomFields.BatchFields.AddRange(merchant.BatchCustomFields);
                    merchant.AllLevelCustomFields.BatchFields.AddRange(merchant.CustomFieldsInherited.BatchFields);

                    merchant.AllLevelCustomFields.ItemFields.AddRange(merchant.ItemCustomFields);
                    merchant.AllLevelCustomFields.ItemFields.AddRange(merchant.CustomFieldsInherited.ItemFields);

                    merchant.CouponCustomFieldGroupId = currentMerchant.CouponCustomFieldGroupId;
                    // This is a reference assignment, so the merchant's coupon list becomes the
                    // same list object as the stored merchant's, not a copy of it.
                    merchant.AllLevelCustomFields.CouponFields = currentMerchant.AllLevelCustomFields.CouponFields;

                    // These four options also fall back to the stored values whenever
                    // AllLevelCustomFields was not flagged, even though they are not custom
                    // fields.
                    merchant.EnableCouponCapture = currentMerchant.EnableCouponCapture;
                    merchant.EnforceCouponReconciliation = currentMerchant.EnforceCouponReconciliation;
                    merchant.DepositHistoryDayLimit = currentMerchant.DepositHistoryDayLimit;
                    merchant.DepositApprovalEnabled = currentMerchant.DepositApprovalEnabled;
                }
            }
            // Billing lines are built only when ModifiedData is exactly "Billing" (ordinal,
            // case-sensitive). They are compared against the stored copy taken before any
            // filling-in, so a change the caller actually made is what shows here.
            StringBuilder billingChangeLog = new StringBuilder();
            if (merchant.ModifiedData == "Billing")
            {
                if (currentMerchant.BillingAccount != merchant.BillingAccount)
                {
                    // Example: when the account changes from "A1" to "B2", this appends "\n -
                    // Billing account changed from 'A1' to 'B2'." That makes the final change text
                    // longer than the bare word "Billing", so it gets logged.
                    billingChangeLog.Append(String.Format("\n - Billing account changed from '{0}' to '{1}'.", currentMerchant.BillingAccount, merchant.BillingAccount));
                }

                if (currentMerchant.BillingOrganization != merchant.BillingOrganization)
                {
                    billingChangeLog.Append(String.Format("\n - Billing Organization changed from '{0}' to '{1}'", currentMerchant.BillingOrganization, merchant.BillingOrganization));
                }
            }

            // This flag collects, through |=, whether any tracked write succeeded. It starts
            // false, and the commit at the end requires it to be true.
            bool updated = false;
            SqlDatabase db = GetDatabase();
            // Parameters are added step by step. The four custom field group id parameters are
            // added only inside the transaction, after the groups are saved, so this command must
            // not run before that point.
            DbCommand merchantCommand = db.GetStoredProcCommand("UpdateMerchant");

            db.AddInParameter(merchantCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchant.MerchantId);
            db.AddInParameter(merchantCommand, "@DisplayName", SqlDbType.VarChar, merchant.DisplayName);

            // TaxId must be non-null, since Equals is called on it. An empty string sends NULL;
            // any other string is passed as is under the Decimal type.
            if (merchant.TaxId.Equals(String.Empty))
            {
                db.AddInParameter(merchantCommand, "@TaxId", SqlDbType.Decimal, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@TaxId", SqlDbType.Decimal, merchant.TaxId);
            }

            db.AddInParameter(merchantCommand, "@Description", SqlDbType.VarChar, merchant.Description);
            db.AddInParameter(merchantCommand, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchant.MerchantGroupId);

            // Guid.Empty stands for "no value" here. Each of the six configuration ids below maps
            // Guid.Empty to NULL and passes any other Guid through unchanged.
            if (merchant.MerchantIqaConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantIqaConfigurationId);
            }
            if (merchant.MerchantWebIqaConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantWebIqaConfigurationId);
            }
            if (merchant.MerchantCaptureConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantCaptureConfigurationId);
            }
            if (merchant.MerchantWebCaptureConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantWebCaptureConfigurationId);
            }
            if (merchant.MerchantDisplayConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantDisplayConfigurationId);
            }
            if (merchant.MerchantWebDisplayConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantWebDisplayConfigurationId);
            }

            // -1 is sent as NULL. Any other integer, including 0, is passed as is.
            if (merchant.AccessibleMerchantRoles == -1)
            {
                db.AddInParameter(merchantCommand, "@AccessibleMerchantRoles", SqlDbType.Int, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@AccessibleMerchantRoles", SqlDbType.Int, merchant.AccessibleMerchantRoles);
            }
            if (merchant.DepositGroupId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, merchant.DepositGroupId);
            }
            // This is the same mapping of Guid.Empty to NULL, written with the test inverted.
            if (merchant.DeploymentGroupId != Guid.Empty)
            {
                db.AddInParameter(merchantCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, merchant.DeploymentGroupId);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // A contact that is missing or marked Deleted leaves the merchant's contact id NULL.
            // This matches the RemoveCustomerContact call made for a Deleted contact inside the
            // transaction.
            if (merchant.PrimaryContact != null && merchant.PrimaryContact.ObjectState != ObjectState.Deleted)
            {
                db.AddInParameter(merchantCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier, merchant.PrimaryContact.CustomerContactId);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@CustomerContactId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            db.AddInParameter(merchantCommand, "@Licenses", SqlDbType.Int, merchant.Licenses);

            // A nullable live date with no value is sent as NULL, not as a default date.
            if (merchant.MerchantLiveDate.HasValue)
            {
                db.AddInParameter(merchantCommand, "@MerchantLiveDate", SqlDbType.DateTime, merchant.MerchantLiveDate);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MerchantLiveDate", SqlDbType.DateTime, DBNull.Value);
            }

            db.AddInParameter(merchantCommand, "@OriginatingTR", SqlDbType.Char, merchant.OriginatingTR);

            // The address reference follows the contact rule: null or Deleted sends NULL, paired
            // with RemoveCustomerAddress in the transaction.
            if (merchant.PrimaryAddress != null && merchant.PrimaryAddress.ObjectState != ObjectState.Deleted)
            {
                db.AddInParameter(merchantCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier, merchant.PrimaryAddress.CustomerAddressId);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@CustomerAddressId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // Both null and empty strings reach the procedure as null.
            db.AddInParameter(merchantCommand, "@BillingAccount", SqlDbType.VarChar, string.IsNullOrEmpty(merchant.BillingAccount) ? null : merchant.BillingAccount);
            db.AddInParameter(merchantCommand, "@BillingOrganization", SqlDbType.VarChar, string.IsNullOrEmpty(merchant.BillingOrganization) ? null : merchant.BillingOrganization);

            db.AddInParameter(merchantCommand, "@DepositTicketRoutingNumber", SqlDbType.VarChar, merchant.DepositTicketRoutingNumber);
            db.AddInParameter(merchantCommand, "@DepositTicketTranCode", SqlDbType.VarChar, merchant.DepositTicketTranCode);
            db.AddInParameter(merchantCommand, "@DepositTicketSerial", SqlDbType.VarChar, merchant.DepositTicketSerial);
            db.AddInParameter(merchantCommand, "@DepositTicketAccountField", SqlDbType.VarChar, merchant.DepositTicketAccountField);
            db.AddInParameter(merchantCommand, "@DepositTicketItemTypeName", SqlDbType.VarChar, merchant.DepositTicketItemTypeName);

            db.AddInParameter(merchantCommand, "@UserName", SqlDbType.VarChar, userName);

            // ChangeLog is saved, cleared while the XML is written, and then restored. This keeps
            // the change log out of the PayeeEndorsement XML while the caller's object still holds
            // it afterwards. PayeeEndorsementConfig must be non-null here.
            string previousChangeLogData = string.Empty;
            previousChangeLogData = merchant.PayeeEndorsementConfig.ChangeLog;
            // XmlFormatter currently has no options to skip fields, so we will have to empty them manually
            merchant.PayeeEndorsementConfig.ChangeLog = string.Empty;
            string payeeEndorsementConfigXML = merchant.WritePayeeEndorsementToXml();
            db.AddInParameter(merchantCommand, "@PayeeEndorsement", SqlDbType.Xml, payeeEndorsementConfigXML);
            // The enum is sent as its underlying integer value.
            db.AddInParameter(merchantCommand, "@PayeeEndorsementType", SqlDbType.Int, (Int32)merchant.PayeeEndorsement);
            merchant.PayeeEndorsementConfig.ChangeLog = previousChangeLogData;

            db.AddInParameter(merchantCommand, "@DisableNotification", SqlDbType.Bit, merchant.DisableNotification);

            // With batching off, all four batch parameters are sent as NULL, including
            // BatchEnabled itself, so false is never sent for it. With batching on but
            // auto-generation off, only the two auto-generate parameters are NULL.
            if (!merchant.BatchEnabled)
            {
                db.AddInParameter(merchantCommand, "@BatchEnabled", SqlDbType.Bit, DBNull.Value);
                db.AddInParameter(merchantCommand, "@BatchTicketItemTypeName", SqlDbType.VarChar, DBNull.Value);
                db.AddInParameter(merchantCommand, "@AutoGenerateBatchTickets", SqlDbType.Bit, DBNull.Value);
                db.AddInParameter(merchantCommand, "@AutoGenerateBatchSize", SqlDbType.Int, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@BatchEnabled", SqlDbType.Bit, merchant.BatchEnabled);
                db.AddInParameter(merchantCommand, "@BatchTicketItemTypeName", SqlDbType.VarChar, merchant.BatchTicketItemTypeName);
                if (!merchant.AutoGenerateBatchTickets)
                {
                    db.AddInParameter(merchantCommand, "@AutoGenerateBatchTickets", SqlDbType.Bit, DBNull.Value);
                    db.AddInParameter(merchantCommand, "@AutoGenerateBatchSize", SqlDbType.Int, DBNull.Value);
                }
                else
                {
                    db.AddInParameter(merchantCommand, "@AutoGenerateBatchTickets", SqlDbType.Bit, merchant.AutoGenerateBatchTickets);
                    db.AddInParameter(merchantCommand, "@AutoGenerateBatchSize", SqlDbType.Int, merchant.AutoGenerateBatchSize);
                }
            }
            db.AddInParameter(merchantCommand, "@ACHCompanyID", SqlDbType.VarChar, merchant.ACHCompanyID);
            db.AddInParameter(merchantCommand, "@ACHCompanyName", SqlDbType.VarChar, merchant.ACHCompanyName);
            // The entry description property feeds the parameter named @ACHCompanyEntryData.
            db.AddInParameter(merchantCommand, "@ACHCompanyEntryData", SqlDbType.VarChar, merchant.ACHCompanyEntryDescription);
            db.AddInParameter(merchantCommand, "@ACHCompanyDiscretionaryData", SqlDbType.VarChar, merchant.ACHCompanyDiscretionaryData);
            db.AddInParameter(merchantCommand, "@EnableCouponCapture", SqlDbType.Bit, merchant.EnableCouponCapture);
            db.AddInParameter(merchantCommand, "@EnforceCouponReconciliation", SqlDbType.Bit, merchant.EnforceCouponReconciliation);
            db.AddInParameter(merchantCommand, "@DepositHistoryDayLimit", SqlDbType.Int, merchant.DepositHistoryDayLimit);

            // LocationTrackingField must be non-null. An empty string is stored as NULL.
            if (merchant.LocationTrackingField.Equals(string.Empty))
            {
                db.AddInParameter(merchantCommand, "@LocationTrackingField", SqlDbType.VarChar, DBNull.Value);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@LocationTrackingField", SqlDbType.VarChar, merchant.LocationTrackingField);
            }
            // When memo post enabled is set to disabled the conflict option to "don't care" isn't available so it should never be "Don't Care" since it's not an option
            // F077 - Memo Post
            if (merchant.InheritableOptions.MemoPostEnabled == InheritableFlag.DontCare)
            {
                // This is a three-way mapping: DontCare sends NULL, Enabled sends true, and every
                // other flag value falls through to false.
                db.AddInParameter(merchantCommand, "@MemoPostEnabled", SqlDbType.Bit, DBNull.Value);
            }
            else if (merchant.InheritableOptions.MemoPostEnabled == InheritableFlag.Enabled)
            {
                db.AddInParameter(merchantCommand, "@MemoPostEnabled", SqlDbType.Bit, true);
            }
            else
            {
                db.AddInParameter(merchantCommand, "@MemoPostEnabled", SqlDbType.Bit, false);
            }

            // ApprovalProfileId is a nullable Guid with three outcomes. A non-empty value sends
            // enabled true plus the id. Null sends enabled NULL. Guid.Empty sends enabled false.
            // The id parameter is NULL in both of the latter two cases.
            if (merchant.ApprovalProfileId != null && !merchant.ApprovalProfileId.Equals(Guid.Empty))
            {
                db.AddInParameter(merchantCommand, "@ApprovalProfileEnabled", SqlDbType.Bit, true);
                db.AddInParameter(merchantCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, merchant.ApprovalProfileId.Value);
            }
            else
            {
                if (!merchant.ApprovalProfileId.HasValue)
                {
                    db.AddInParameter(merchantCommand, "@ApprovalProfileEnabled", SqlDbType.Bit, DBNull.Value);
                }
                else
                {
                    db.AddInParameter(merchantCommand, "@ApprovalProfileEnabled", SqlDbType.Bit, false);
                }
                db.AddInParameter(merchantCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            db.AddInParameter(merchantCommand, "@MICREditEnabled", SqlDbType.Bit, merchant.MICREditEnabled);
            db.AddInParameter(merchantCommand, "@AmountLimitExceptionReportEnabled", SqlDbType.Bit, merchant.AmountLimitExceptionReportEnabled);

            db.AddInParameter(merchantCommand, "@NativeAuthentication", SqlDbType.SmallInt, merchant.NativeAuthentication);
            db.AddInParameter(merchantCommand, "@HasLockedAccounts", SqlDbType.Bit, merchant.HasLockedAccounts);
            db.AddInParameter(merchantCommand, "@MfaOutOfBand", SqlDbType.Bit, merchant.MfaOutOfBand);
            db.AddInParameter(merchantCommand, "@SurveyStartDate", SqlDbType.Date, merchant.SurveyStartDate);
            db.AddInParameter(merchantCommand, "@SurveyInterval", SqlDbType.Int, merchant.SurveyInterval);
            db.AddInParameter(merchantCommand, "@AuditStartDate", SqlDbType.DateTime, merchant.AuditStartDate);

            db.AddInParameter(merchantCommand, "@FrankingEnabled", SqlDbType.Bit, merchant.FrankingEnabled);

            // The connection is opened before the transaction begins. It is closed on every exit:
            // by explicit Close calls on the Fail returns and again by the finally block.
            DbConnection conn = db.CreateConnection();
            conn.Open();

            // This snapshot of the accounts, ordered by DisplayOrder, is taken before any write in
            // this method. It is used only to produce the account difference text for the change
            // log.
            List<MerchantAccount> priorAccounts = GetMerchantAccounts(merchant.MerchantId).OrderBy(x => x.DisplayOrder).ToList();

            // All writes below share txn. An exception rolls back and rethrows, a Fail result
            // rolls back and returns, and only a true updated flag at the end commits.
            DbTransaction txn = conn.BeginTransaction();
            try
            {
                //--------------
                // Insert Customer Contact 
                //--------------
                if (merchant.PrimaryContact != null)
                {
                    // A new contact must be inserted with exactly one row affected. updated is
                    // still false at this point, so it becomes the insert result, and a failure
                    // rolls back and returns Fail before the merchant row is touched.
                    if (merchant.PrimaryContact.ObjectState == ObjectState.New)
                    {
                        updated |= (1 == AddCustomerContact(merchant.PrimaryContact, txn));
                        if (!updated)
                        {
                            txn.Rollback();
                            conn.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                        //--------------
                        //Update Customer Contact
                        //-------------
                    else if (merchant.PrimaryContact.ObjectState == ObjectState.Modified)
                    {
                        // A modified contact is updated on the same transaction and must also
                        // report exactly one affected row.
                        updated |= (1 == UpdateCustomerContact(merchant.PrimaryContact, txn));
                        if (!updated)
                        {
                            txn.Rollback();
                            conn.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                        //-------------	
                        // Delete CustomerContact
                        //-------------
                    else if (merchant.PrimaryContact.ObjectState == ObjectState.Deleted)
                    {
                        // The return value of the delete is not read and does not feed updated.
                        // The merchant row already sends a NULL contact id in this case.
                        RemoveCustomerContact(merchant.PrimaryContact.CustomerContactId, txn);
                    }
                }

                //-------------
                // Insert Customer Address 
                //-------------
                if (merchant.PrimaryAddress != null)
                {
                    if (merchant.PrimaryAddress.ObjectState == ObjectState.New)
                    {
                        // The address follows the same New, Modified and Deleted handling as the
                        // contact, using the same accumulated flag.
                        updated |= (1 == AddCustomerAddress(merchant.PrimaryAddress, txn));
                        if (!updated)
                        {
                            txn.Rollback();
                            conn.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                        //----------------
                        //Update Customer Address
                        //----------------
                    else if (merchant.PrimaryAddress.ObjectState == ObjectState.Modified)
                    {
                        updated |= (1 == UpdateCustomerAddress(merchant.PrimaryAddress, txn));
                        if (!updated)
                        {
                            txn.Rollback();
                            conn.Close();
                            return CRUDOperationStatus.Fail;
                        }
                    }
                        //-------------
                        // Delete CustomerAddress 
                        //-------------
                    else if (merchant.PrimaryAddress.ObjectState == ObjectState.Deleted)
                    {
                        // As with the contact, the delete result is ignored, and the merchant row
                        // sends a NULL address id.
                        RemoveCustomerAddress(merchant.PrimaryAddress.CustomerAddressId, txn);
                    }
                }

                //-------------
                //update Custom Fields 
                //-------------
                UpdateCustomFieldGroup(merchant.AllLevelCustomFields.DepositFields, MerchantEntity, merchant.MerchantId, txn);
                // After each level's group is saved, a level for which GetEntityCustomFields(list,
                // false) returns nothing gets its group id reset to Guid.Empty on the merchant and
                // NULL in the procedure. Otherwise the merchant's current group id is sent. The
                // reset matters later too, because label ids are only updated for levels whose id
                // is not Guid.Empty.
                if (GetEntityCustomFields(merchant.AllLevelCustomFields.DepositFields, false).Count.Equals(0))
                {
                    merchant.DepositCustomFieldGroupId = Guid.Empty;
                    db.AddInParameter(merchantCommand, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }
                else
                {
                    db.AddInParameter(merchantCommand, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.DepositCustomFieldGroupId);
                }

                // The item level uses the same rule: if no fields are returned, the group id
                // becomes Guid.Empty and NULL is sent.
                UpdateCustomFieldGroup(merchant.AllLevelCustomFields.ItemFields, MerchantEntity, merchant.MerchantId, txn);
                if (GetEntityCustomFields(merchant.AllLevelCustomFields.ItemFields, false).Count.Equals(0))
                {
                    merchant.ItemCustomFieldGroupId = Guid.Empty;
                    db.AddInParameter(merchantCommand, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }
                else
                {
                    db.AddInParameter(merchantCommand, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.ItemCustomFieldGroupId);
                }

                // The batch level uses the same rule. This can override a batch group id that was
                // copied from the stored merchant earlier.
                UpdateCustomFieldGroup(merchant.AllLevelCustomFields.BatchFields, MerchantEntity, merchant.MerchantId, txn);
                if (GetEntityCustomFields(merchant.AllLevelCustomFields.BatchFields, false).Count.Equals(0))
                {
                    merchant.BatchCustomFieldGroupId = Guid.Empty;
                    db.AddInParameter(merchantCommand, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }
                else
                {
                    db.AddInParameter(merchantCommand, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.BatchCustomFieldGroupId);
                }

                // Coupon fields reach this point either as sent by the caller or as the stored
                // merchant's list, depending on the AllLevelCustomFields flag.
                UpdateCustomFieldGroup(merchant.AllLevelCustomFields.CouponFields, MerchantEntity, merchant.MerchantId, txn);
                if (GetEntityCustomFields(merchant.AllLevelCustomFields.CouponFields, false).Count.Equals(0))
                {
                    merchant.CouponCustomFieldGroupId = Guid.Empty;
                    db.AddInParameter(merchantCommand, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }
                else
                {
                    db.AddInParameter(merchantCommand, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.CouponCustomFieldGroupId);
                }

                // Need to sync the display orders in case the settings have changed between the local and server copies.
                UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.DepositFields, merchant.MerchantId, MerchantEntity, "Deposit", txn);
                // Each level's display order is synced under its own level name. The item level
                // uses "Item" here.
                UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.ItemFields, merchant.MerchantId, MerchantEntity, "Item", txn);
                UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.BatchFields, merchant.MerchantId, MerchantEntity, "Batch", txn);
                UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.CouponFields, merchant.MerchantId, MerchantEntity, "Coupon", txn);
                //-------------
                // Update Merchant
                //-------------
                updated |= (1 == db.ExecuteNonQuery(merchantCommand, txn));
                // Amount limits are saved with 0 as the second argument. Like the export templates
                // on the next line, any true result from these helpers is enough on its own to
                // allow the commit.
                updated |= SaveAmountLimits(merchant.MerchantId, 0, merchant.InheritableOptions, txn);
                updated |= SaveClientExportTemplates(merchant.ExportTemplates, merchant.MerchantId, txn, merchant.MerchantGroupId);

                // Label ids are written only after the merchant row update, and only for levels
                // whose group id survived the empty-group reset above.
                if (merchant.DepositCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.DepositFields, MerchantEntity, merchant.MerchantId, txn);
                }
                if (merchant.ItemCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.ItemFields, MerchantEntity, merchant.MerchantId, txn);
                }
                if (merchant.BatchCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.BatchFields, MerchantEntity, merchant.MerchantId, txn);
                }
                if (merchant.CouponCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.CouponFields, MerchantEntity, merchant.MerchantId, txn);
                }

                //---------------
                // Handle Merchant Accounts
                //---------------
                UpdateMerchantAccounts(merchant, db, txn, changeOrigin);
                // No return value is read from the account, audit history or scanner updates, so
                // they affect the commit decision only by throwing.
                UpdateMerchantAuditHistories(merchant.MerchantAuditHistories, txn);
                UpdateMerchantScanners(merchant, txn);

                //---------------
                // Handle Merchant Subscriptions
                //---------------
                if (merchant.MerchantSubscriptions != null && merchant.MerchantSubscriptions.Count > 0)
                {
                    // Subscriptions are processed only when the list exists and has at least one
                    // entry.
                    PerformSubscriptionCRUDOperations(merchant, changeOrigin, userName, txn);
                }

                updated |= SaveScannerOrders(merchant.ScannerOrders, txn, userName);

                // The change text starts with ModifiedData and then appends, in order, the account
                // differences against priorAccounts, the billing lines and the audit history text.
                StringBuilder changelogBuilder = new StringBuilder(merchant.ModifiedData);
                // Iterate through merchant accounts.
                // This makes the check easy
                changelogBuilder.Append(
                    GetMerchantAccountsModifiedDataText(merchant.Accounts, priorAccounts));
                changelogBuilder.Append(billingChangeLog.ToString());
                changelogBuilder.Append(
                    GetMerchantAuditHistoryModifiedDataText(merchant));

                string savedChange = changelogBuilder.ToString().Trim();
                // A bare section name with nothing appended is not logged; the comparison is made
                // after trimming and ignores case. For example, ModifiedData "Accounts" with no
                // account differences gives "Accounts" and is skipped, while "Billing" followed by
                // a billing account line is logged. Any other text, including an empty string,
                // creates a Modify entry.
                if (!string.Equals(savedChange, "general information", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "inherited options", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "accounts", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "billing", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "users", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "locations", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "custom fields", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "address", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "scanners", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "contacts", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(savedChange, "scheduled audits", StringComparison.InvariantCultureIgnoreCase))
                {
                    ConfigurationChangeLogEntry entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant,
                                    merchant.MerchantId, merchant.DisplayName,
                                    OperationType.Modify, savedChange, changeOrigin);

                    // A successful change log write alone can turn updated true and so lead to a
                    // commit.
                    updated |= AddConfigurationChangeLog(entry, txn);
                }

                // Commit requires at least one tracked write to have succeeded. Otherwise nothing
                // done in the transaction is kept, and Fail is returned.
                if (updated)
                    txn.Commit();
                else
                {
                    txn.Rollback();
                    conn.Close();
                    return CRUDOperationStatus.Fail;
                }
            }
            catch
            {
                // The transaction is rolled back and the original exception is rethrown with its
                // stack trace. The finally block still closes the connection.
                txn.Rollback();
                throw;
            }
            finally
            {
                conn.Close();
            }

            // This line is reached only after a commit.
            return CRUDOperationStatus.Success;
        }
    }
}
