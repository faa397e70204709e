/*
 * Loads a merchant's full configuration for the DepositGateway admin. ReadMerchantDataExtra takes
 * a Merchant that has already been read and fills in its contact, address, custom fields,
 * accounts, child locations, scanners, export templates, limits, audit history and subscriptions
 * through helper reads. Accounts come from GetMerchantAccountsByMerchant, which turns each
 * stored-procedure row into a MerchantAccount and fills missing inherited amount limits from
 * AmountLimits.Max. When inherited data is requested, GetInheritedMerchantInfo runs first and
 * writes either the Inherited* fields or the merchant's own fields, depending on inheritedOnly.
 * DepositApprovalEnabled is computed after that step because it reads flags that step may set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Data.SqlTypes;
using System.Transactions;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;
using Syrinex.Membership.Common;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Data Controller for DepositGateway configuration
    /// </summary>
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Fills a merchant in place; nothing is returned. The inherited flag decides whether
        /// GetInheritedMerchantInfo runs, with inheritedOnly passed through to it. userName is
        /// looked at only when inherited is true: an empty string loads every account, and any
        /// other value loads the accounts filtered by that user name.
        /// </summary>
        private static void ReadMerchantDataExtra(Merchant merchant, bool inherited, bool inheritedOnly, String userName)
        {
            // A null merchant is ignored, so callers can pass the result of a lookup that found
            // nothing.
            if (merchant != null)
            {
                // The contact and address on the merchant carry only an id here. Each one is
                // replaced by a full reload keyed on that id, and only when it is not null.
                if (merchant.PrimaryContact != null)
                    merchant.PrimaryContact = GetCustomerContact(merchant.PrimaryContact.CustomerContactId);

                if (merchant.PrimaryAddress != null)
                    merchant.PrimaryAddress = GetCustomerAddress(merchant.PrimaryAddress.CustomerAddressId);

                // All custom field levels are fetched once. The six assignments below then split
                // that one result, so nothing is read from the database again.
                merchant.AllLevelCustomFields = GetAllLevelCustomFieldGroup(merchant.MerchantId, MerchantEntity);

                // A fresh CustomFieldGroupEx is created before its three inherited groups are set.
                // Any group the merchant held before is discarded.
                merchant.CustomFieldsInherited = new CustomFieldGroupEx();
                // The second argument picks the subset: false gives the merchant's own fields and
                // true gives the inherited ones. Deposit, item and batch fields each follow the
                // same pattern.
                merchant.DepositCustomFields = GetEntityCustomFields(merchant.AllLevelCustomFields.DepositFields, false);
                merchant.CustomFieldsInherited.DepositFields = GetEntityCustomFields(merchant.AllLevelCustomFields.DepositFields, true);
                merchant.ItemCustomFields = GetEntityCustomFields(merchant.AllLevelCustomFields.ItemFields, false);
                merchant.CustomFieldsInherited.ItemFields = GetEntityCustomFields(merchant.AllLevelCustomFields.ItemFields, true);
                merchant.BatchCustomFields = GetEntityCustomFields(merchant.AllLevelCustomFields.BatchFields, false);
                merchant.CustomFieldsInherited.BatchFields = GetEntityCustomFields(merchant.AllLevelCustomFields.BatchFields, true);
                
                if (inherited == true)
                {
                    GetInheritedMerchantInfo(merchant, inheritedOnly);
                    // An empty user name means no per-user filtering, the same as the
                    // non-inherited path.
                    if (userName.Equals(string.Empty))
                    {
                        merchant.Accounts = GetMerchantAccountsByMerchant(merchant.MerchantId);
                    }
                    else
                    {
                        merchant.Accounts = GetMerchantAccountsByMerchantUserName(merchant.MerchantId, userName);
                    }
                }
                else
                {
                    // Without inheritance the accounts are never filtered by user.
                    merchant.Accounts = GetMerchantAccountsByMerchant(merchant.MerchantId);
                }

                // The effective approval flag is true when it is Enabled directly, or when it is
                // Inherited and the inherited value is Enabled. For example, Inherited with an
                // inherited value of Disabled gives false. This line must stay after
                // GetInheritedMerchantInfo, which is where the inherited flag can be filled.
                merchant.DepositApprovalEnabled = merchant.InheritableOptions.DepositApprovalEnabled == InheritableFlag.Enabled || (merchant.InheritableOptions.DepositApprovalEnabled == InheritableFlag.Inherited && merchant.InheritableOptions.InheritedDepositApprovalEnabled == InheritableFlag.Enabled);

                merchant.Children = GetMerchantLocationsByMerchant(merchant.MerchantId);

                merchant.Scanners = GetScannersByMerchant(merchant.MerchantId);
                merchant.ScannerOrders = GetScannerOrdersByMerchant(merchant.MerchantId);

                // Each deposit ticket field is defaulted on its own from the first account, in the
                // order the procedure returned the accounts, and only when that field is null or
                // empty. For example, if the serial is set but the routing number is empty, only
                // the routing number is copied from Accounts[0]. The Count check keeps an empty
                // account list from throwing.
                if (String.IsNullOrEmpty(merchant.DepositTicketRoutingNumber) && merchant.Accounts.Count > 0)
                    merchant.DepositTicketRoutingNumber = merchant.Accounts[0].RoutingNumber;
                if (String.IsNullOrEmpty(merchant.DepositTicketSerial) && merchant.Accounts.Count > 0)
                    merchant.DepositTicketSerial = merchant.Accounts[0].Serial;
                if (String.IsNullOrEmpty(merchant.DepositTicketTranCode) && merchant.Accounts.Count > 0)
                    merchant.DepositTicketTranCode = merchant.Accounts[0].TranCode;

                // Export templates are looked up by both the merchant id and its group id.
                merchant.ExportTemplates = GetClientExportTemplates(merchant.MerchantId, merchant.MerchantGroupId);
                // The deposit and item custom field limits are stored as strings, so the looked-up
                // values are converted with ToString.
                merchant.CustomFieldLimits.MerchantDepositLimit = GetCustomFieldLimits(merchant.MerchantId, MerchantEntity, "Deposit").ToString();
                merchant.CustomFieldLimits.MerchantItemLimit = GetCustomFieldLimits(merchant.MerchantId, MerchantEntity, "Item").ToString();
                merchant.MerchantAuditHistories = GetMerchantAuditHistoryByMerchantID(merchant.MerchantId);
                merchant.MerchantSubscriptions = GetSubscriptionsByMerchantId(merchant.MerchantId);
            }
        }

        /// <summary>
        /// Runs GetMerchantAccountListByMerchant and maps each row to a MerchantAccount in the
        /// order the rows are read. It returns an empty list when there are no rows. The reader is
        /// disposed by the using block even if a cast in the loop throws.
        /// </summary>
        private static List<MerchantAccount> GetMerchantAccountsByMerchant(Guid merchantId)
        {
            List<MerchantAccount> result = new List<MerchantAccount>();

            Database db = GetDatabase();
            DbCommand comm = db.GetStoredProcCommand("GetMerchantAccountListByMerchant");
            db.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);
            // This counter is used only for rows whose DisplayOrder is null, and it numbers those
            // rows 0, 1, 2 in read order. For example, rows with null, 5 and null get 0, 5 and 1.
            int displayOrder = 0;
            using (IDataReader reader = db.ExecuteReader(comm))
            {
                while (reader.Read())
                {
                    MerchantAccount account = new MerchantAccount();
                    // These columns are cast directly with no DBNull check, so a null in any of
                    // them throws InvalidCastException and stops the whole read.
                    account.AccountId = (Guid)reader["AccountId"];
                    account.Account = (string)reader[AccountEntity];
                    account.Name = (string)reader["Name"];
                    account.RoutingNumber = (string)reader["RoutingNumber"];
                    account.InstitutionRoutingNumberId = (Guid)reader["InstitutionRoutingNumberId"];
                    account.Serial = (string)reader["Serial"];
                    account.TranCode = (string)reader["TranCode"];
                    // The currency type text must match a CurrencyTypeDesc member name,
                    // case-sensitive. Any other text makes Enum.Parse throw ArgumentException.
                    account.CurrencyType = (CurrencyTypeDesc)Enum.Parse(typeof(CurrencyTypeDesc), (string)reader["CurrencyType"]);
                    // Both dates are reset to null first, so a DBNull column leaves them null
                    // instead of a default DateTime.
                    account.FirstTransmissionDate = null;
                    if (reader["FirstTransmissionDate"] != DBNull.Value)
                        account.FirstTransmissionDate = (DateTime)reader["FirstTransmissionDate"];
                    account.CreatedDate = null;
                    if (reader["CreatedDate"] != DBNull.Value)
                        account.CreatedDate = (DateTime)reader["CreatedDate"];

                    // When ApprovalOptions holds XML it is deserialized into
                    // FIApprovalCodesCriteria. A null column leaves the property at whatever the
                    // new MerchantAccount set.
                    if (reader["ApprovalOptions"] != DBNull.Value)
                        account.ApprovalOptions = XmlFactory.FromXmlString<FIApprovalCodesCriteria>((string)reader["ApprovalOptions"]);

                    if (reader["DisplayOrder"] != DBNull.Value)
                        account.DisplayOrder = (int)reader["DisplayOrder"];
                    else
                        account.DisplayOrder = displayOrder++;

                    // The email columns hold semicolon-separated lists, so "a;b" is split into two
                    // entries before GetStringList. A null or empty column leaves the
                    // AccountContact list untouched.
                    if (reader["EmailTo"] != DBNull.Value)
                    {
                        string stringValue = (string)reader["EmailTo"];
                        if (stringValue.Length > 0)
                            account.AccountContact.EmailTo = GetStringList(stringValue.Split(';'));
                    }

                    if (reader["EmailCc"] != DBNull.Value)
                    {
                        string stringValue = (string)reader["EmailCc"];
                        if (stringValue.Length > 0)
                            account.AccountContact.EmailCc = GetStringList(stringValue.Split(';'));
                    }

                    if (reader["EmailBcc"] != DBNull.Value)
                    {
                        string stringValue = (string)reader["EmailBcc"];
                        if (stringValue.Length > 0)
                            account.AccountContact.EmailBcc = GetStringList(stringValue.Split(';'));
                    }

                    // The account's own amount limits are read by the shared ReadAmountLimits
                    // helper from the same row.
                    account.AccountInheritableOptions.AmountLimits = ReadAmountLimits(reader);

                    // Each own count limit is set only when its column is not null. Otherwise the
                    // value set by the new MerchantAccount is kept.
                    if (reader["SoftDepositCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.SoftDepositCountLimit = (int)reader["SoftDepositCountLimit"];
                    if (reader["HardDepositCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.HardDepositCountLimit = (int)reader["HardDepositCountLimit"];

                    if (reader["SoftItemCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.SoftItemCountLimit = (int)reader["SoftItemCountLimit"];
                    if (reader["HardItemCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.HardItemCountLimit = (int)reader["HardItemCountLimit"];

                    // The inherited count limits come from the Inherited-prefixed columns and
                    // follow the same null rule.
                    if (reader["InheritedSoftDepositCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.InheritedSoftDepositCountLimit = (int)reader["InheritedSoftDepositCountLimit"];
                    if (reader["InheritedHardDepositCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.InheritedHardDepositCountLimit = (int)reader["InheritedHardDepositCountLimit"];

                    if (reader["InheritedSoftItemCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.InheritedSoftItemCountLimit = (int)reader["InheritedSoftItemCountLimit"];
                    if (reader["InheritedHardItemCountLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.InheritedHardItemCountLimit = (int)reader["InheritedHardItemCountLimit"];

                    // ReadLimit is given the precision of the matching maximum limit. A null
                    // result falls back to AmountLimits.Max, so a missing inherited amount limit
                    // becomes the maximum for that slot.
                    account.AccountInheritableOptions.InheritedAmountLimits.DepositLimit.Hard = ReadLimit(reader, "InheritedHardDepositLimit", AmountLimits.Max.DepositLimit.Hard.Precision) ?? AmountLimits.Max.DepositLimit.Hard;
                    account.AccountInheritableOptions.InheritedAmountLimits.DepositLimit.Soft = ReadLimit(reader, "InheritedSoftDepositLimit", AmountLimits.Max.DepositLimit.Soft.Precision) ?? AmountLimits.Max.DepositLimit.Soft;
                    account.AccountInheritableOptions.InheritedAmountLimits.ItemLimit.Hard = ReadLimit(reader, "InheritedHardItemLimit", AmountLimits.Max.ItemLimit.Hard.Precision) ?? AmountLimits.Max.ItemLimit.Hard;
                    account.AccountInheritableOptions.InheritedAmountLimits.ItemLimit.Soft = ReadLimit(reader, "InheritedSoftItemLimit", AmountLimits.Max.ItemLimit.Soft.Precision) ?? AmountLimits.Max.ItemLimit.Soft;

                    account.AccountInheritableOptions.InheritedAmountLimits.DailyLimit.Hard = ReadLimit(reader, "InheritedHardDailyLimit", AmountLimits.Max.DailyLimit.Hard.Precision) ?? AmountLimits.Max.DailyLimit.Hard;
                    account.AccountInheritableOptions.InheritedAmountLimits.DailyLimit.Soft = ReadLimit(reader, "InheritedSoftDailyLimit", AmountLimits.Max.DailyLimit.Soft.Precision) ?? AmountLimits.Max.DailyLimit.Soft;

                    account.AccountInheritableOptions.InheritedAmountLimits.MultiDayAmountLimit.Hard = ReadLimit(reader, "InheritedHardMultiDayLimit", AmountLimits.Max.MultiDayAmountLimit.Hard.Precision) ?? AmountLimits.Max.MultiDayAmountLimit.Hard;
                    account.AccountInheritableOptions.InheritedAmountLimits.MultiDayAmountLimit.Soft = ReadLimit(reader, "InheritedSoftMultiDayLimit", AmountLimits.Max.MultiDayAmountLimit.Soft.Precision) ?? AmountLimits.Max.MultiDayAmountLimit.Soft;
                    // The inherited multi-day window in days is set only when present; otherwise
                    // the existing Days value stays.
                    if (reader["InheritedDaysMultiDayLimit"] != DBNull.Value)
                        account.AccountInheritableOptions.InheritedAmountLimits.MultiDayAmountLimit.Days = (int)reader["InheritedDaysMultiDayLimit"];

                    // SetZeroAsMax runs after every inherited limit above has been assigned, so it
                    // sees the complete set.
                    account.AccountInheritableOptions.InheritedAmountLimits.SetZeroAsMax();

                    result.Add(account);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads at most one row from GetInheritedMerchantConfiguration. inheritedOnly is sent to
        /// the procedure and also chooses the target: true fills the merchant's Inherited* fields,
        /// and false fills its own fields. If no row comes back, the merchant is left unchanged.
        /// </summary>
        private static void GetInheritedMerchantInfo(Merchant merchant, Boolean inheritedOnly)
        {
            Database db = GetDatabase();
            DbCommand comm = db.GetStoredProcCommand("GetInheritedMerchantConfiguration");
            db.AddInParameter(comm, "@MerchantID", SqlDbType.UniqueIdentifier, merchant.MerchantId);
            // To get inherited values only
            db.AddInParameter(comm, "@InheritedOnly", SqlDbType.Bit, inheritedOnly);
            using (IDataReader reader = db.ExecuteReader(comm))
            {
                // Only the first row is used; any further rows are ignored.
                if (reader.Read())
                {
                    if (inheritedOnly)
                    {
                        // Each configuration id is copied only when not null, so an earlier value
                        // survives a null column.
                        if (reader["MerchantIqaConfigurationId"] != DBNull.Value)
                            merchant.InheritedMerchantIqaConfigurationId = (Guid)reader["MerchantIqaConfigurationId"];
                        if (reader["MerchantWebIqaConfigurationId"] != DBNull.Value)
                            merchant.InheritedMerchantWebIqaConfigurationId = (Guid)reader["MerchantWebIqaConfigurationId"];
                        if (reader["MerchantCaptureConfigurationId"] != DBNull.Value)
                            merchant.InheritedMerchantCaptureConfigurationId = (Guid)reader["MerchantCaptureConfigurationId"];
                        if (reader["MerchantWebCaptureConfigurationId"] != DBNull.Value)
                            merchant.InheritedMerchantWebCaptureConfigurationId = (Guid)reader["MerchantWebCaptureConfigurationId"];
                        // AccessibleMerchantRoles is read only in the inherited branch; the
                        // own-values branch never touches it.
                        if (reader["AccessibleMerchantRoles"] != DBNull.Value)
                            merchant.InheritedAccessibleMerchantRoles = (int)reader["AccessibleMerchantRoles"];
                        if (reader["MerchantDisplayConfigurationId"] != DBNull.Value)
                            merchant.InheritedMerchantDisplayConfigurationId = (Guid)reader["MerchantDisplayConfigurationId"];
                        if (reader["MerchantWebDisplayConfigurationId"] != DBNull.Value)
                            merchant.InheritedMerchantWebDisplayConfigurationId = (Guid)reader["MerchantWebDisplayConfigurationId"];

                        if (reader["DepositGroupId"] != DBNull.Value)
                            merchant.InheritedDepositGroupId = (Guid)reader["DepositGroupId"];
                        // ApprovalProfileEnabled is cast with no DBNull check, so that column must
                        // be non-null. The profile id is taken only when the profile is enabled
                        // and the id is present.
                        if ((Boolean)reader["ApprovalProfileEnabled"] == true && reader["ApprovalProfileId"] != DBNull.Value)
                            merchant.InheritedApprovalProfileId = (Guid)reader["ApprovalProfileId"];

                        // The MemoPostEnabled column is searched by name, ignoring case, before it
                        // is read, so a result set without that column is skipped instead of
                        // failing on the indexer. Convert.ToBoolean accepts a bit or numeric
                        // value.
                        for (Int32 index = 0; index < reader.FieldCount; index++)
                        {
                            if (string.Compare("MemoPostEnabled", reader.GetName(index), true) == 0)
                            {
                                if (reader["MemoPostEnabled"] != DBNull.Value)
                                    merchant.InheritableOptions.InheritedMemoPostEnabled = Convert.ToBoolean(reader["MemoPostEnabled"]) ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                            }
                        }

                        if (reader["DeploymentGroupId"] != DBNull.Value)
                            merchant.InheritedDeploymentGroupId = (Guid)reader["DeploymentGroupId"];
                        if (reader["MultipleDepositAccountsEnabled"] != DBNull.Value)
                            merchant.InheritableOptions.InheritedMultipleDepositAccounts = (bool)reader["MultipleDepositAccountsEnabled"] ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                        if (reader["DepositApprovalEnabled"] != DBNull.Value)
                            merchant.InheritableOptions.InheritedDepositApprovalEnabled = (bool)reader["DepositApprovalEnabled"] ? InheritableFlag.Enabled : InheritableFlag.Disabled;

                        // The amount limits read from this row are copied into the existing
                        // InheritedAmountLimits object. The own-values branch, by contrast,
                        // replaces its AmountLimits object outright.
                        merchant.InheritableOptions.InheritedAmountLimits.Copy(ReadAmountLimits(reader), false);
                        if (reader["SoftDepositCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.InheritedSoftDepositCountLimit = (int)reader["SoftDepositCountLimit"];
                        if (reader["HardDepositCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.InheritedHardDepositCountLimit = (int)reader["HardDepositCountLimit"];
                        if (reader["SoftItemCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.InheritedSoftItemCountLimit = (int)reader["SoftItemCountLimit"];
                        if (reader["HardItemCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.InheritedHardItemCountLimit = (int)reader["HardItemCountLimit"];

                        // The multi-day amount limits are read again after the Copy, with a
                        // fallback to AmountLimits.Max. These values therefore override whatever
                        // the copy placed in MultiDayAmountLimit.Soft and Hard.
                        merchant.InheritableOptions.InheritedAmountLimits.MultiDayAmountLimit.Soft = ReadLimit(reader, "SoftMultiDayLimit", AmountLimits.Max.MultiDayAmountLimit.Soft.Precision) ?? AmountLimits.Max.MultiDayAmountLimit.Soft;
                        merchant.InheritableOptions.InheritedAmountLimits.MultiDayAmountLimit.Hard = ReadLimit(reader, "HardMultiDayLimit", AmountLimits.Max.MultiDayAmountLimit.Hard.Precision) ?? AmountLimits.Max.MultiDayAmountLimit.Hard;
                        if (reader["DaysMultiDayLimit"] != DBNull.Value)
                            merchant.InheritableOptions.InheritedAmountLimits.MultiDayAmountLimit.Days = (int)reader["DaysMultiDayLimit"];

                    }
                    else
                    {
                        // The own-values branch reads the same id columns as the inherited branch
                        // but writes them to the merchant's own properties.
                        if (reader["MerchantIqaConfigurationId"] != DBNull.Value)
                            merchant.MerchantIqaConfigurationId = (Guid)reader["MerchantIqaConfigurationId"];
                        if (reader["MerchantWebIqaConfigurationId"] != DBNull.Value)
                            merchant.MerchantWebIqaConfigurationId = (Guid)reader["MerchantWebIqaConfigurationId"];
                        if (reader["MerchantCaptureConfigurationId"] != DBNull.Value)
                            merchant.MerchantCaptureConfigurationId = (Guid)reader["MerchantCaptureConfigurationId"];
                        if (reader["MerchantWebCaptureConfigurationId"] != DBNull.Value)
                            merchant.MerchantWebCaptureConfigurationId = (Guid)reader["MerchantWebCaptureConfigurationId"];
                        if (reader["MerchantDisplayConfigurationId"] != DBNull.Value)
                            merchant.MerchantDisplayConfigurationId = (Guid)reader["MerchantDisplayConfigurationId"];
                        if (reader["MerchantWebDisplayConfigurationId"] != DBNull.Value)
                            merchant.MerchantWebDisplayConfigurationId = (Guid)reader["MerchantWebDisplayConfigurationId"];

                        if (reader["DepositGroupId"] != DBNull.Value)
                            merchant.DepositGroupId = (Guid)reader["DepositGroupId"];
                        if ((Boolean)reader["ApprovalProfileEnabled"] == true && reader["ApprovalProfileId"] != DBNull.Value)
                            merchant.ApprovalProfileId = (Guid)reader["ApprovalProfileId"];

                        if (reader["DeploymentGroupId"] != DBNull.Value)
                            merchant.DeploymentGroupId = (Guid)reader["DeploymentGroupId"];
                        if (reader["MultipleDepositAccountsEnabled"] != DBNull.Value)
                            merchant.InheritableOptions.MultipleDepositAccounts = (bool)reader["MultipleDepositAccountsEnabled"] ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                        if (reader["DepositApprovalEnabled"] != DBNull.Value)
                            merchant.InheritableOptions.DepositApprovalEnabled = (bool)reader["DepositApprovalEnabled"] ? InheritableFlag.Enabled : InheritableFlag.Disabled;

                        // The merchant's own AmountLimits are replaced entirely by a new object
                        // read from this row.
                        merchant.InheritableOptions.AmountLimits = ReadAmountLimits(reader);
                        if (reader["SoftDepositCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.SoftDepositCountLimit = (int)reader["SoftDepositCountLimit"];
                        if (reader["HardDepositCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.HardDepositCountLimit = (int)reader["HardDepositCountLimit"];
                        if (reader["SoftItemCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.SoftItemCountLimit = (int)reader["SoftItemCountLimit"];
                        if (reader["HardItemCountLimit"] != DBNull.Value)
                            merchant.InheritableOptions.HardItemCountLimit = (int)reader["HardItemCountLimit"];

                        // The same name search as in the inherited branch guards the optional
                        // MemoPostEnabled column. Here it writes to MemoPostEnabled instead of
                        // InheritedMemoPostEnabled.
                        for (Int32 index = 0; index < reader.FieldCount; index++)
                        {
                            if (string.Compare("MemoPostEnabled", reader.GetName(index), true) == 0)
                            {
                                if (reader["MemoPostEnabled"] != DBNull.Value)
                                    merchant.InheritableOptions.MemoPostEnabled = Convert.ToBoolean(reader["MemoPostEnabled"]) ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                            }
                        }
                    }
                }
            }
        }
    }
}
