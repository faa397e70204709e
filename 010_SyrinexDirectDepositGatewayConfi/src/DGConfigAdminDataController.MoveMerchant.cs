/*
 * Private static data-access helpers for moving a merchant between groups, keeping the links
 * between merchant accounts and user names, recording move history, and loading approval profiles
 * and billing export settings. Every helper goes through Enterprise Library `SqlDatabase` and
 * stored procedures. Each helper that writes takes the caller's `DbTransaction`, so its command
 * joins one unit of work. The read helpers take no transaction. Order matters: user names for an
 * account must be read into `MerchantUserAccount.Users` before
 * `RemoveMerchantUserAccountByUserName` deletes those links. `MoveMerchant` checks the merchant's
 * timestamp before it builds or runs any command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Sql;
using Syrinex.Direct.Security;
using Syrinex.Direct;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Security.Cryptography;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Wraps each `MerchantAccount` in a `MerchantUserAccount`, one per input account and in
        /// input order. An empty list gives an empty result. When `fetchUserNames` is true, each
        /// wrapper's `Users` is filled by its own stored-procedure read, so N accounts cost N round
        /// trips. When it is false, `Users` keeps whatever the constructor set.
        /// </summary>
        private static List<MerchantUserAccount> GetMerchantUserAccounts(Guid merchantId, List<MerchantAccount> accounts, bool fetchUserNames)
        {
            List<MerchantUserAccount> merchantAccounts = new List<MerchantUserAccount>();

            foreach (MerchantAccount merchantAccount in accounts)
            {
                MerchantUserAccount merchantUserAccount = new MerchantUserAccount(merchantAccount);

                // The lookup opens its own command and runs without any transaction, so it reads
                // outside whatever unit of work the caller may have open.
                if (fetchUserNames)
                    merchantUserAccount.Users = GetUserNamesforMerchantUserAccount(merchantId, merchantAccount.AccountId);

                merchantAccounts.Add(merchantUserAccount);
            }

            return merchantAccounts;
        }

        /// <summary>
        /// Sends every merchant field through one `UpdateMerchant` call inside the caller's
        /// transaction. It then updates the merchant's accounts in the same transaction and writes
        /// a Modify change-log entry. It throws before touching the database if the timestamp check
        /// reports anything but `Success`. It returns true when the update hit exactly one row or
        /// the change-log insert reports success.
        /// </summary>
        private static bool MoveMerchant(Merchant merchant, string userName, SqlDatabase db, DbTransaction dbTransaction)
        {
            /*
             * check if there was a concurrency check on the object that was loaded on a different instance.
             * in which case CRUD operation will throw a merchant obsolete exception 
             */
            if (CheckMerchantTimeStamp(merchant) != CRUDOperationStatus.Success)
                throw new Exception("Migration of merchant failed since it has been updated by another user.");

            // Results are combined with `|=`, so a single success among the update and the log
            // yields true. Nothing in this method rolls back when a step returns false.
            bool result = false;

            DbCommand updateMerchant = db.GetStoredProcCommand("UpdateMerchant");
            db.AddInParameter(updateMerchant, "@MerchantId", DbType.Guid, merchant.MerchantId);
            db.AddInParameter(updateMerchant, "@DisplayName", DbType.String, merchant.DisplayName);

            // An empty `TaxId` is stored as NULL. `TaxId` must not be null, since `Equals` is
            // called on it directly.
            if (merchant.TaxId.Equals(string.Empty))
            {
                db.AddInParameter(updateMerchant, "@TaxId", DbType.Decimal, DBNull.Value);
            }
            else
            {
                //incase TaxID is non numeric, don't throw an exception break the application, just don't save
                decimal temp;
                // Example: "123456789" parses, so the string is handed to the Decimal parameter.
                // "12-3456789" fails to parse, so NULL is sent and the old value is overwritten
                // rather than an error being raised. The parsed `temp` is never used.
                bool isDecimal = decimal.TryParse(merchant.TaxId, out temp);
                if (isDecimal)
                {
                    db.AddInParameter(updateMerchant, "@TaxId", DbType.Decimal, merchant.TaxId);
                }
                else
                {
                    db.AddInParameter(updateMerchant, "@TaxId", DbType.Decimal, DBNull.Value);
                }
            }

            db.AddInParameter(updateMerchant, "@Description", DbType.String, merchant.Description);
            db.AddInParameter(updateMerchant, "@MerchantGroupId", DbType.Guid, merchant.MerchantGroupId);

            // `Guid.Empty` stands for "no configuration assigned" and is sent as NULL. Every
            // optional id below follows the same rule, whether written with `Equals`, `==` or a
            // reversed `!=` test.
            if (merchant.MerchantIqaConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@MerchantIqaConfigurationId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MerchantIqaConfigurationId", DbType.Guid, merchant.MerchantIqaConfigurationId);
            }

            if (merchant.MerchantWebIqaConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@MerchantWebIqaConfigurationId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MerchantWebIqaConfigurationId", DbType.Guid, merchant.MerchantWebIqaConfigurationId);
            }

            if (merchant.MerchantCaptureConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@MerchantCaptureConfigurationId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MerchantCaptureConfigurationId", DbType.Guid, merchant.MerchantCaptureConfigurationId);
            }

            if (merchant.MerchantWebCaptureConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@MerchantWebCaptureConfigurationId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MerchantWebCaptureConfigurationId", DbType.Guid, merchant.MerchantWebCaptureConfigurationId);
            }

            // Only a positive role value is stored. For example, 0 or -1 becomes NULL, while 3 is
            // sent as 3.
            if (merchant.AccessibleMerchantRoles > 0)
            {
                db.AddInParameter(updateMerchant, "@AccessibleMerchantRoles", DbType.Int32, merchant.AccessibleMerchantRoles);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@AccessibleMerchantRoles", DbType.Int32, DBNull.Value);
            }

            if (merchant.MerchantDisplayConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@MerchantDisplayConfigurationId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MerchantDisplayConfigurationId", DbType.Guid, merchant.MerchantDisplayConfigurationId);
            }

            if (merchant.MerchantWebDisplayConfigurationId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@MerchantWebDisplayConfigurationId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MerchantWebDisplayConfigurationId", DbType.Guid, merchant.MerchantWebDisplayConfigurationId);
            }

            if (merchant.DepositCustomFieldGroupId == Guid.Empty)
            {
                db.AddInParameter(updateMerchant, "@DepositCustomFieldGroupId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@DepositCustomFieldGroupId", DbType.Guid, merchant.DepositCustomFieldGroupId);
            }

            if (merchant.ItemCustomFieldGroupId == Guid.Empty)
            {
                db.AddInParameter(updateMerchant, "@ItemCustomFieldGroupId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@ItemCustomFieldGroupId", DbType.Guid, merchant.ItemCustomFieldGroupId);
            }

            if (merchant.BatchCustomFieldGroupId == Guid.Empty)
            {
                db.AddInParameter(updateMerchant, "@BatchCustomFieldGroupId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@BatchCustomFieldGroupId", DbType.Guid, merchant.BatchCustomFieldGroupId);
            }

            if (merchant.CouponCustomFieldGroupId == Guid.Empty)
            {
                db.AddInParameter(updateMerchant, "@CouponCustomFieldGroupId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@CouponCustomFieldGroupId", DbType.Guid, merchant.CouponCustomFieldGroupId);
            }

            if (merchant.DepositGroupId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@DepositGroupId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@DepositGroupId", DbType.Guid, merchant.DepositGroupId);
            }

            if (merchant.DeploymentGroupId != Guid.Empty)
            {
                db.AddInParameter(updateMerchant, "@DeploymentGroupId", DbType.Guid, merchant.DeploymentGroupId);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@DeploymentGroupId", DbType.Guid, DBNull.Value);
            }

            // A contact that is missing, or marked `ObjectState.Delete`, is not linked.
            // `CustomerContactId` becomes NULL so the merchant does not reference a contact
            // flagged for removal.
            if (merchant.PrimaryContact != null && merchant.PrimaryContact.ObjectState != ObjectState.Delete)
            {
                db.AddInParameter(updateMerchant, "@CustomerContactId", DbType.Guid, merchant.PrimaryContact.CustomerContactId);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@CustomerContactId", DbType.Guid, DBNull.Value);
            }

            db.AddInParameter(updateMerchant, "@Licenses", DbType.Int32, merchant.Licenses);

            // The nullable live date is passed when it has a value, otherwise NULL.
            if (merchant.MerchantLiveDate.HasValue)
            {
                db.AddInParameter(updateMerchant, "@MerchantLiveDate", DbType.DateTime, merchant.MerchantLiveDate);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MerchantLiveDate", DbType.DateTime, DBNull.Value);
            }

            db.AddInParameter(updateMerchant, "@OriginatingTR", DbType.String, merchant.OriginatingTR);

            // Same rule as the primary contact: an absent address, or one marked `Delete`, clears
            // `CustomerAddressId`.
            if (merchant.PrimaryAddress != null && merchant.PrimaryAddress.ObjectState != ObjectState.Delete)
            {
                db.AddInParameter(updateMerchant, "@CustomerAddressId", DbType.Guid, merchant.PrimaryAddress.CustomerAddressId);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@CustomerAddressId", DbType.Guid, DBNull.Value);
            }

            // Null and empty strings both become NULL. The `(object)` cast gives the conditional's
            // two branches a common type.
            db.AddInParameter(updateMerchant, "@BillingAccount", DbType.String, (String.IsNullOrEmpty(merchant.BillingAccount)) ? (object)DBNull.Value : merchant.BillingAccount);
            db.AddInParameter(updateMerchant, "@BillingOrganization", DbType.String, (String.IsNullOrEmpty(merchant.BillingOrganization)) ? (object)DBNull.Value : merchant.BillingOrganization);

            db.AddInParameter(updateMerchant, "@DepositTicketRoutingNumber", DbType.String, merchant.DepositTicketRoutingNumber);
            db.AddInParameter(updateMerchant, "@DepositTicketTranCode", DbType.String, merchant.DepositTicketTranCode);
            db.AddInParameter(updateMerchant, "@DepositTicketSerial", DbType.String, merchant.DepositTicketSerial);
            db.AddInParameter(updateMerchant, "@DepositTicketAccountField", DbType.String, merchant.DepositTicketAccountField);
            db.AddInParameter(updateMerchant, "@DepositTicketItemTypeName", DbType.String, merchant.DepositTicketItemTypeName);
            db.AddInParameter(updateMerchant, "@UserName", DbType.String, userName);

            //write the XML but don't track changes on the properties in this method
            string changeLog = string.Empty;
            // `ChangeLog` is emptied only around `WritePayeeEndorsementToXml` and put back at the
            // restore step. The stored XML is therefore produced with an empty log, and the
            // merchant keeps its accumulated log afterwards. If the XML write throws, the log
            // stays empty, because the restore is not in a `finally`.
            changeLog = merchant.PayeeEndorsementConfig.ChangeLog;
            merchant.PayeeEndorsementConfig.ChangeLog = string.Empty;
            string endorsementXML = merchant.WritePayeeEndorsementToXml();
            db.AddInParameter(updateMerchant, "@PayeeEndorsement", DbType.Xml, endorsementXML);
            // The endorsement type enum is stored as its integer value.
            db.AddInParameter(updateMerchant, "@PayeeEndorsementType", DbType.Int32, (int)merchant.PayeeEndorsement);
            merchant.PayeeEndorsementConfig.ChangeLog = changeLog;

            db.AddInParameter(updateMerchant, "@DisableNotification", DbType.Boolean, merchant.DisableNotification);

            // The batch settings nest. When batching is off, all four batch columns are NULL, and
            // `BatchEnabled` is NULL rather than false. When batching is on but auto-generate is
            // off, only `BatchEnabled` and the item type name are sent. Example: `BatchEnabled`
            // true, `AutoGenerateBatchTickets` false, `AutoGenerateBatchSize` 50 stores size NULL.
            // Only when both flags are true is the size written.
            if (merchant.BatchEnabled == false)
            {
                db.AddInParameter(updateMerchant, "@BatchEnabled", DbType.Boolean, DBNull.Value);
                db.AddInParameter(updateMerchant, "@BatchTicketItemTypeName", DbType.String, DBNull.Value);
                db.AddInParameter(updateMerchant, "@AutoGenerateBatchTickets", DbType.Boolean, DBNull.Value);
                db.AddInParameter(updateMerchant, "@AutoGenerateBatchSize", DbType.Int32, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@BatchEnabled", DbType.Boolean, merchant.BatchEnabled);
                db.AddInParameter(updateMerchant, "@BatchTicketItemTypeName", DbType.String, merchant.BatchTicketItemTypeName);
                if (merchant.AutoGenerateBatchTickets == false)
                {
                    db.AddInParameter(updateMerchant, "@AutoGenerateBatchTickets", DbType.Boolean, DBNull.Value);
                    db.AddInParameter(updateMerchant, "@AutoGenerateBatchSize", DbType.Int32, DBNull.Value);
                }
                else
                {
                    db.AddInParameter(updateMerchant, "@AutoGenerateBatchTickets", DbType.Boolean, merchant.AutoGenerateBatchTickets);
                    db.AddInParameter(updateMerchant, "@AutoGenerateBatchSize", DbType.Int32, merchant.AutoGenerateBatchSize);
                }
            }

            db.AddInParameter(updateMerchant, "@ACHCompanyID", DbType.String, merchant.ACHCompanyID);
            db.AddInParameter(updateMerchant, "@ACHCompanyName", DbType.String, merchant.ACHCompanyName);
            // The `ACHCompanyEntryDescription` property feeds the parameter named
            // `@ACHCompanyEntryData`.
            db.AddInParameter(updateMerchant, "@ACHCompanyEntryData", DbType.String, merchant.ACHCompanyEntryDescription);
            db.AddInParameter(updateMerchant, "@ACHCompanyDiscretionaryData", DbType.String, merchant.ACHCompanyDiscretionaryData);

            db.AddInParameter(updateMerchant, "@EnableCouponCapture", DbType.Boolean, merchant.EnableCouponCapture);
            db.AddInParameter(updateMerchant, "@EnforceCouponReconciliation", DbType.Boolean, merchant.EnforceCouponReconciliation);

            db.AddInParameter(updateMerchant, "@DepositHistoryDayLimit", DbType.Int32, merchant.DepositHistoryDayLimit);

            // An empty tracking field becomes NULL. The property must be non-null for `Equals` to
            // run.
            if (merchant.LocationTrackingField.Equals(string.Empty))
            {
                db.AddInParameter(updateMerchant, "@LocationTrackingField", DbType.String, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@LocationTrackingField", DbType.String, merchant.LocationTrackingField);
            }

            // The three-state flag maps onto a nullable bit: `Inherited` becomes NULL, `Enabled`
            // becomes true, and any other value becomes false.
            if (merchant.InheritableOptions.MemoPostEnabled == InheritableFlag.Inherited) //to represent optional (null)
            {
                db.AddInParameter(updateMerchant, "@MemoPostEnabled", DbType.Boolean, DBNull.Value);
            }
            else if (merchant.InheritableOptions.MemoPostEnabled == InheritableFlag.Enabled)
            {
                db.AddInParameter(updateMerchant, "@MemoPostEnabled", DbType.Boolean, true);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@MemoPostEnabled", DbType.Boolean, false);
            }

            // Three cases. `Guid.Empty` means explicitly disabled: the enabled flag is false and
            // the id is NULL. Null means unset: both are NULL. Any other id means enabled: the
            // flag is true and that id is stored.
            if (merchant.ApprovalProfileId != null && merchant.ApprovalProfileId.Equals(Guid.Empty))
            {
                db.AddInParameter(updateMerchant, "@ApprovalProfileEnabled", DbType.Boolean, false);
                db.AddInParameter(updateMerchant, "@ApprovalProfileId", DbType.Guid, DBNull.Value);
            }
            else if (merchant.ApprovalProfileId == null)
            {
                db.AddInParameter(updateMerchant, "@ApprovalProfileEnabled", DbType.Boolean, DBNull.Value);
                db.AddInParameter(updateMerchant, "@ApprovalProfileId", DbType.Guid, DBNull.Value);
            }
            else
            {
                db.AddInParameter(updateMerchant, "@ApprovalProfileEnabled", DbType.Boolean, true);
                db.AddInParameter(updateMerchant, "@ApprovalProfileId", DbType.Guid, merchant.ApprovalProfileId);
            }

            db.AddInParameter(updateMerchant, "@AmountLimitExceptionReportEnabled", DbType.Boolean, merchant.AmountLimitExceptionReportEnabled);

            db.AddInParameter(updateMerchant, "@MICREditEnabled", DbType.Boolean, merchant.MICREditEnabled);

            // The authentication setting is sent as a 16-bit integer.
            db.AddInParameter(updateMerchant, "@NativeAuthentication", DbType.Int16, merchant.NativeAuthentication);

            db.AddInParameter(updateMerchant, "@HasLockedAccounts", DbType.Boolean, merchant.HasLockedAccounts);
            db.AddInParameter(updateMerchant, "@MfaOutOfBand", DbType.Boolean, merchant.MfaOutOfBand);
            // Both start dates use `DbType.Date`, so only the date portion is meaningful to the
            // parameter.
            db.AddInParameter(updateMerchant, "@SurveyStartDate", DbType.Date, merchant.SurveyStartDate);
            db.AddInParameter(updateMerchant, "@SurveyInterval", DbType.Int32, merchant.SurveyInterval);
            db.AddInParameter(updateMerchant, "@AuditStartDate", DbType.Date, merchant.AuditStartDate);

            db.AddInParameter(updateMerchant, "@FrankingEnabled", DbType.Boolean, merchant.FrankingEnabled);

            // Only a row count of exactly 1 counts as success. A count of 0, for example when no
            // row matches `MerchantId`, leaves `result` unchanged.
            result |= db.ExecuteNonQuery(updateMerchant, dbTransaction) == 1;

            // Runs whatever the merchant update returned. Its own return value is not used.
            UpdateMerchantAccounts(merchant, db, dbTransaction, ChangeOrigin.ConfigAdmin);

            // Records `ModifiedData` as a Modify operation from ConfigAdmin, keyed by merchant id
            // and display name.
            ConfigurationChangeLogEntry log = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant,
                merchant.MerchantId, merchant.DisplayName, OperationType.Modify, merchant.ModifiedData, ChangeOrigin.ConfigAdmin);

            result |= AddConfigurationChangeLog(log, dbTransaction);
            return result;
        }

        /// <summary>
        /// Returns one entry per row of `GetUserNamesForMerchantUserAccount`, in reader order, or
        /// an empty list when no rows come back. It uses a fresh database object and no
        /// transaction. The `(string)` cast throws if a `Username` value is NULL.
        /// </summary>
        private static List<string> GetUserNamesforMerchantUserAccount(Guid merchantId, Guid accountid)
        {
            List<string> userNames = new List<string>();

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetUserNamesForMerchantUserAccount");
            db.AddInParameter(cmd, "@MerchantId", DbType.Guid, merchantId);
            db.AddInParameter(cmd, "@AccountId", DbType.Guid, accountid);
            using (IDataReader dataReader = db.ExecuteReader(cmd))
            {
                while (dataReader.Read())
                {
                    userNames.Add((string)dataReader["Username"]);
                }
            }

            return userNames;
        }

        private static bool UpdateMerchantUserAccounts(Guid merchantId, List<MerchantUserAccount> accounts, DbTransaction dbTransaction)
        {
            bool result = false;
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("AddMerchantUserAccount");
            db.AddInParameter(cmd, "@MerchantId", DbType.Guid, merchantId);
            foreach (MerchantUserAccount account in accounts)
            {
                // The first pass adds the parameter and later passes only change its value, so the
                // command never carries two `@AccountId` entries.
                if (!cmd.Parameters.Contains("@AccountId"))
                    db.AddInParameter(cmd, "@AccountId", DbType.Guid, account.AccountId);
                else
                    db.SetParameterValue(cmd, "@AccountId", account.AccountId);

                // Accounts with a null or empty `Users` list cause no insert, although their id is
                // still bound to the command.
                if (account.Users != null && account.Users.Count > 0)
                {
                    foreach (string username in account.Users)
                    {
                        if (!cmd.Parameters.Contains("@UserName"))
                            db.AddInParameter(cmd, "@UserName", DbType.String, username);
                        else
                            db.SetParameterValue(cmd, "@UserName", username);

                        result |= db.ExecuteNonQuery(cmd, dbTransaction) == 1;
                    }
                }
            }
            return result;
        }

        //note that this needs to be called after ALL operations that require the list of user names for an account - i.e. the transaction
        //should be committed or the user names for that account should have been retrieved.
        private static void RemoveMerchantUserAccountByUserName(Guid merchantId, string userName, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("RemoveMerchantUserAccountsByUserName");
            db.AddInParameter(cmd, "@MerchantId", DbType.Guid, merchantId);
            db.AddInParameter(cmd, "@UserName", DbType.String, userName);
            db.ExecuteNonQuery(cmd, dbTransaction);
        }

        /// <summary>
        /// Produces "&lt;verb&gt; from &lt;source institution&gt;/&lt;source group&gt; to
        /// &lt;destination institution&gt;/&lt;destination group&gt;". The verb is "Moved" or
        /// "Restored". Source and destination keep the same positions for a restore; only the verb
        /// changes.
        /// </summary>
        private static string BuildMoveChangelogMessage(MoveLog moveInfo, bool isRestored)
        {
            string msg = "{0} from {1} to {2}";
            if (!isRestored)
                msg = string.Format(msg, "Moved", moveInfo.SourceInstitutionName + "/" + moveInfo.SourceGroupName,
                                                  moveInfo.DestinationInstitutionName + "/" + moveInfo.DestinationGroupName);
            else
                msg = string.Format(msg, "Restored", moveInfo.SourceInstitutionName + "/" + moveInfo.SourceGroupName,
                                                     moveInfo.DestinationInstitutionName + "/" + moveInfo.DestinationGroupName);

            return msg;
        }

        private static bool MoveListEntryDeposits(MoveLog moveInfo, bool isRestored, DbTransaction dbTransaction)
        {
            Guid institutionId = Guid.Empty;
            string sourceGroupName = string.Empty;
            if (isRestored)
            {
                institutionId = moveInfo.Details.SourceInstitutionId;
                sourceGroupName = moveInfo.SourceGroupName;
            }
            else
            {
                institutionId = moveInfo.Details.DestinationInstitutionId;
                sourceGroupName = moveInfo.DestinationGroupName;
            }

            MoveListEntry listEntry = moveInfo.EntryList[0];

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("MoveListEntryDeposits");
            db.AddInParameter(cmd, "@MerchantId", DbType.Guid, listEntry.ListEntryId);
            db.AddInParameter(cmd, "@InstitutionId", DbType.Guid, institutionId);
            db.AddInParameter(cmd, "@SourceGroup", DbType.AnsiString, sourceGroupName);

            int rowsUpdated = db.ExecuteNonQuery(cmd, dbTransaction);
            // Any count of zero or more counts as success, including no rows moved. Only a
            // negative count, which ADO.NET returns when no row count is reported, yields false.
            return (rowsUpdated >= 0);
        }

        /// <summary>
        /// Inserts one log row for a list entry under `moveId`, and returns true only when exactly
        /// one row is written. `NewName` must be non-null. An empty `NewName` is stored as NULL.
        /// Details XML is written only for a move; a restore stores NULL details.
        /// </summary>
        private static bool AddMoveListEntryLog(int moveId, ConfigObjectType entityType, MoveListEntry log, bool isRestored, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("AddMoveListEntryLog");
            db.AddInParameter(cmd, "@MoveId", DbType.Int32, moveId);
            db.AddInParameter(cmd, "@ListEntryId", DbType.Guid, log.ListEntryId);
            db.AddInParameter(cmd, "@WasRestored", DbType.Boolean, isRestored);
            db.AddInParameter(cmd, "@OldName", DbType.AnsiString, log.OldName);

            if (!log.NewName.Equals(string.Empty))
            {
                db.AddInParameter(cmd, "@NewName", DbType.AnsiString, log.NewName);
            }
            else
            {
                db.AddInParameter(cmd, "@NewName", DbType.AnsiString, DBNull.Value);
            }

            if (!isRestored)
            {
                db.AddInParameter(cmd, "@Details", DbType.Xml, log.WriteDetailsToXml(entityType));
            }
            else
            {
                db.AddInParameter(cmd, "@Details", DbType.Xml, DBNull.Value);
            }

            db.AddInParameter(cmd, "@WasMoved", DbType.Boolean, log.WasMoved);

            // This uses `!=` rather than `Equals`. An empty message becomes NULL, and a non-empty
            // message is stored as given.
            if (log.ErrorMessage != string.Empty)
            {
                db.AddInParameter(cmd, "@ErrorMessage", DbType.AnsiString, log.ErrorMessage);
            }
            else
            {
                db.AddInParameter(cmd, "@ErrorMessage", DbType.AnsiString, DBNull.Value);
            }

            return (db.ExecuteNonQuery(cmd, dbTransaction) == 1);
        }

        /// <summary>
        /// Returns true only when exactly one move row is flagged. An unknown id, which updates
        /// zero rows, returns false.
        /// </summary>
        private static bool FlagMoveLogAsRestored(int moveId, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("FlagMoveLogAsRestored");
            db.AddInParameter(cmd, "@MoveId", DbType.Int32, moveId);
            return (db.ExecuteNonQuery(cmd, dbTransaction) == 1);
        }

        #region ApprovalProfile

        /// <summary>
        /// Reads the reader's current row; the caller must already have called `Read`. A NULL
        /// `ApprovalProfileId` means no profile and returns null. A loaded profile starts
        /// `Unchanged`, so it is not treated as a pending edit. `Enum.Parse` throws
        /// `ArgumentException` when `DepositSchemaName` matches no `DepositSchemaType` name
        /// exactly.
        /// </summary>
        private static ApprovalProfile LoadApprovalProfile(IDataReader dataReader)
        {
            ApprovalProfile profile = null;
            if (dataReader["ApprovalProfileId"] != DBNull.Value)
            {
                profile = new ApprovalProfile(ObjectState.Unchanged);
                profile.ApprovalProfileId = (Guid)dataReader["ApprovalProfileId"];
                profile.Name = (string)dataReader["Name"];
                profile.Description = (string)dataReader["Description"];
                profile.SchemaType = (ApprovalProfile.DepositSchemaType)Enum.Parse(typeof(ApprovalProfile.DepositSchemaType),
                                                                                        (string)dataReader["DepositSchemaName"]);
                profile.LastModifiedDate = (DateTime?)dataReader["LastModifiedDate"];
                // `DBNull.ToString()` yields an empty string, so a NULL criteria column reaches
                // `ReadCriteriaFromXml` as "" rather than failing a cast.
                profile.ReadCriteriaFromXml(dataReader["FIApprovalCriteria"].ToString());  //trap the readonly column.
            }

            return profile;
        }

        #endregion

        #region XAA Billing

        /// <summary>
        /// Loads one billing export configuration by id. It returns null when the procedure yields
        /// no row, and ignores any rows after the first. Each column is checked for NULL first, so
        /// a NULL column leaves that property at its constructor default instead of throwing on the
        /// cast. The result starts `Unchanged`, matching the other loaders.
        /// </summary>
        private static XAABillingExportConfiguration GetXAABillingExportConfiguration(
            Guid xaaBillingExportConfigurationId)
        {
            XAABillingExportConfiguration config = null;

            var db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("[GetXAABillingExportConfiguration]");
            db.AddInParameter(cmd, "@XAABillingExportConfigurationId", DbType.Guid, xaaBillingExportConfigurationId);

            using (var dataReader = db.ExecuteReader(cmd))
            {
                if (dataReader.Read())
                {
                    config = new XAABillingExportConfiguration(ObjectState.Unchanged);

                    if (dataReader["XAABillingExportConfigurationId"] != DBNull.Value)
                    {
                        config.XAABillingExportConfigurationId = (Guid)dataReader["XAABillingExportConfigurationId"];
                    }

                    if (dataReader["BillingOrganization"] != DBNull.Value)
                    {
                        config.BillingOrganization = (string)dataReader["BillingOrganization"];
                    }
      
                    if (dataReader["BillingStartDay"] != DBNull.Value)
                    {
                        config.BillingStartDay = (string)dataReader["BillingStartDay"];
                    }

                    if (dataReader["NewMerchantFeeServiceCode"] != DBNull.Value)
                    {
                        config.NewMerchantFeeServiceCode = (string)dataReader["NewMerchantFeeServiceCode"];
                    }

                    if (dataReader["ActiveMerchantsServiceCode"] != DBNull.Value)
                    {
                        config.ActiveMerchantsServiceCode = (string)dataReader["ActiveMerchantsServiceCode"];
                    }

                    if (dataReader["AccountsServiceCode"] != DBNull.Value)
                    {
                        config.AccountsServiceCode = (string)dataReader["AccountsServiceCode"];
                    }

                    if (dataReader["UsersServiceCode"] != DBNull.Value)
                    {
                        config.UsersServiceCode = (string)dataReader["UsersServiceCode"];
                    }

                    if (dataReader["LocationsServiceCode"] != DBNull.Value)
                    {
                        config.LocationsServiceCode = (string)dataReader["LocationsServiceCode"];
                    }

                    if (dataReader["DepositsServiceCode"] != DBNull.Value)
                    {
                        config.DepositsServiceCode = (string)dataReader["DepositsServiceCode"];
                    }

                    if (dataReader["DebitItemsServiceCode"] != DBNull.Value)
                    {
                        config.DebitItemsServiceCode = (string)dataReader["DebitItemsServiceCode"];
                    }

                    if (dataReader["Source"] != DBNull.Value)
                    {
                        config.Source = (string)dataReader["Source"];
                    }
                }
            }

            return config;
        }

        #endregion
    }
}
