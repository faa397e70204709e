/*
 * Reads deposit-gateway configuration rows from SQL Server stored procedures into in-memory
 * objects, and writes one entity's inheritable amount and count limits back.
 * GetAllUsersInUpgradeState and ReadMerchantData fill objects column by column from a data reader.
 * ReadAmountLimits and ReadLimit are helpers that ReadMerchantData uses for the limit columns.
 * SaveAmountLimits does the reverse, turning each limit into a stored-procedure parameter and
 * running inside a transaction the caller supplies. On save, money limits are written as Value
 * times 100. On read, the raw column is truncated to a long and handed with a precision to
 * Currency.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Syrinex.Direct;
using Syrinex.Membership.Common;
using Syrinex.EvvaDex;

using MemberShipData = Syrinex.Membership.Common;

namespace Syrinex.Direct.DepositGateway.Configuration {
    public partial class DGConfigAdminDataController {
        /// <summary>
        /// Builds one WebScanUpgradeUser per row that the GetAllUsersInUpgradeState procedure
        /// returns for the given merchant. The result is an empty list when no rows come back.
        /// </summary>
        public static List<WebScanUpgradeUser> GetAllUsersInUpgradeState(Guid merchantId)
        {
            // CreateDatabase with no name resolves the default database from the Enterprise
            // Library configuration, and the result is used through its SqlDatabase type.
            SqlDatabase dataBase = DatabaseFactory.CreateDatabase() as SqlDatabase;
            // The merchant id is bound as a uniqueidentifier parameter before any connection
            // exists, so the command is fully prepared before it is executed.
            DbCommand command = dataBase.GetStoredProcCommand("GetAllUsersInUpgradeState");
            dataBase.AddInParameter(command, "merchantId", SqlDbType.UniqueIdentifier , merchantId);

            List<WebScanUpgradeUser> users = new List<WebScanUpgradeUser>();

            // The connection is opened and attached to the command by hand rather than through
            // dataBase.ExecuteReader. The using blocks dispose the reader first and then the
            // connection, even when an exception escapes.
            using (DbConnection dbConnect = dataBase.CreateConnection()){
                dbConnect.Open();
                command.Connection = dbConnect;
                using (DbDataReader dataReader = command.ExecuteReader()) {
                    while (dataReader.Read()) {
                        // Each row is cast column by column. A DBNull or a type mismatch in any of
                        // the six columns throws InvalidCastException, and the empty catch then
                        // drops only that row while the loop goes on to the next. With three rows
                        // and a NULL DateUpdateFlagged in the second, the list holds two users.
                        try {
                            users.Add(new WebScanUpgradeUser
                            {
                                ClientId = (Guid)dataReader["ClientId"],
                                MerchantName = (string)dataReader["MerchantName"],
                                MerchantLocation = (string)dataReader["MerchantLocationName"],
                                ScannerLibrary = (string)dataReader["DeviceLibrary"],
                                DateUpdateFlagged = (DateTime)dataReader["DateUpdateFlagged"],
                                UpgradeOverridden= (bool)dataReader["UpgradeOverride"] 
                            });
                        }catch(Exception) { 
                        }
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// Returns null when the column is DBNull, so a limit that is not set in the database stays
        /// distinguishable from a zero limit.
        /// </summary>
        private static Currency ReadLimit(IDataReader dataReader, string colName, int precision) {
            if (dataReader[colName] != DBNull.Value) {
                // The column is unboxed as decimal and then cast to long, which truncates any
                // fractional part. For example, 1250.75 becomes 1250 before it is passed with the
                // precision to the Currency constructor.
                return new Currency((long)(decimal)dataReader[colName], precision);
            }
            return null;
        }

        /// <summary>
        /// Fills a new DepositAmountLimits from the Hard*, Soft* and DaysMultiDayLimit columns of
        /// the reader's current row. It does not call Read itself, so the caller must already have
        /// positioned the reader on a row, as ReadMerchantData does.
        /// </summary>
        private static DepositAmountLimits ReadAmountLimits(IDataReader dataReader) {
            var result = new DepositAmountLimits() ;
            // Each limit is read with the precision of the matching limit in AmountLimits.Max, so
            // a value loaded from the database carries the same precision as that maximum.
            result.DepositLimit.Hard = ReadLimit(dataReader, "HardDepositLimit", AmountLimits.Max.DepositLimit.Hard.Precision);
            result.ItemLimit.Hard = ReadLimit(dataReader, "HardItemLimit", AmountLimits.Max.ItemLimit.Hard.Precision);
            result.DailyLimit.Hard = ReadLimit(dataReader, "HardDailyLimit", AmountLimits.Max.DailyLimit.Hard.Precision);
            ((AmountLimit)result.MultiDayAmountLimit).Hard = ReadLimit(dataReader, "HardMultiDayLimit", ((AmountLimit)AmountLimits.Max.MultiDayAmountLimit).Hard.Precision);
            result.DepositLimit.Soft = ReadLimit(dataReader, "SoftDepositLimit", AmountLimits.Max.DepositLimit.Soft.Precision);
            result.ItemLimit.Soft = ReadLimit(dataReader, "SoftItemLimit", AmountLimits.Max.ItemLimit.Soft.Precision);
            result.DailyLimit.Soft = ReadLimit(dataReader, "SoftDailyLimit", AmountLimits.Max.DailyLimit.Soft.Precision);
            ((AmountLimit)result.MultiDayAmountLimit).Soft = ReadLimit(dataReader, "SoftMultiDayLimit", ((AmountLimit)AmountLimits.Max.MultiDayAmountLimit).Soft.Precision);
            // A NULL day count leaves Days as the new DepositAmountLimits holds it, matching the
            // way NULL money limits become null.
            if (dataReader["DaysMultiDayLimit"] != DBNull.Value)
            {
                // Days is parsed from the column's string form, so any integer column type that
                // prints as digits is accepted. A value that does not fit in an int makes
                // int.Parse throw.
                result.MultiDayAmountLimit.Days = int.Parse(dataReader["DaysMultiDayLimit"].ToString());
            }
            return result;
        }
        /// <summary>
        /// Writes an entity's inheritable options through AddInheritableOptions or
        /// UpdateInheritableOptions, chosen by the options' State. The command runs on the caller's
        /// transaction, so it commits or rolls back together with the caller's other writes. It
        /// returns true on every path that finishes; a database failure surfaces as an exception
        /// from ExecuteNonQuery.
        /// </summary>
        private static bool SaveAmountLimits(Guid entityId, int level, InheritableOptions inheritableOptions, DbTransaction dbTransaction) {
            // Options in the GettingData state return true at once, without building or running a
            // command.
            if (inheritableOptions.State == ObjectState.GettingData )
            {
                return true;
            }
            SqlDatabase db = GetDatabase();
            DbCommand cmd = null;
            if (inheritableOptions.State == ObjectState.Adding)
            {
                cmd = db.GetStoredProcCommand("AddInheritableOptions");
            }
            else if (inheritableOptions.State == ObjectState.Updating) {
                cmd = db.GetStoredProcCommand("UpdateInheritableOptions");
            }

            db.AddInParameter(cmd, "@EntityId", SqlDbType.UniqueIdentifier, entityId);
            // The hierarchy level is bound as TinyInt, which on SQL Server holds 0 to 255.
            db.AddInParameter(cmd, "@HierarchyLevel", SqlDbType.TinyInt, level);

            // Each money limit is sent as Value times 100, or as NULL when the limit object is
            // null. A Hard deposit limit whose Value is 250 is stored as 25000, which is the
            // figure ReadLimit later truncates to a long on load.
            db.AddInParameter(cmd, "@HardDepositLimit", SqlDbType.Decimal, inheritableOptions.AmountLimits.DepositLimit.Hard != null ? (object)(inheritableOptions.AmountLimits.DepositLimit.Hard.Value * 100) : DBNull.Value );
            db.AddInParameter(cmd, "@SoftDepositLimit", SqlDbType.Decimal, inheritableOptions.AmountLimits.DepositLimit.Soft != null ? (object)(inheritableOptions.AmountLimits.DepositLimit.Soft.Value * 100) : DBNull.Value);
            db.AddInParameter(cmd, "@HardItemLimit", SqlDbType.Decimal, inheritableOptions.AmountLimits.ItemLimit.Hard != null ? (object)(inheritableOptions.AmountLimits.ItemLimit.Hard.Value * 100) : DBNull.Value);
            db.AddInParameter(cmd, "@SoftItemLimit", SqlDbType.Decimal, inheritableOptions.AmountLimits.ItemLimit.Soft != null ? (object)(inheritableOptions.AmountLimits.ItemLimit.Soft.Value * 100) : DBNull.Value);
            db.AddInParameter(cmd, "@HardDailyLimit", SqlDbType.Decimal, inheritableOptions.AmountLimits.DailyLimit.Hard != null ? (object)(inheritableOptions.AmountLimits.DailyLimit.Hard.Value * 100) : DBNull.Value);
            db.AddInParameter(cmd, "@SoftDailyLimit", SqlDbType.Decimal, inheritableOptions.AmountLimits.DailyLimit.Soft != null ? (object)(inheritableOptions.AmountLimits.DailyLimit.Soft.Value * 100) : DBNull.Value);
            
            // The multi-day Hard and Soft limits go through the AmountLimit cast, as in
            // ReadAmountLimits. Days is read on the declared type and sent as NULL when it has no
            // value.
            db.AddInParameter(cmd, "@HardMultiDayLimit", SqlDbType.Decimal, ((AmountLimit)inheritableOptions.AmountLimits.MultiDayAmountLimit).Hard != null ? (object)(((AmountLimit)inheritableOptions.AmountLimits.MultiDayAmountLimit).Hard.Value * 100) : DBNull.Value);
            db.AddInParameter(cmd, "@SoftMultiDayLimit", SqlDbType.Decimal, ((AmountLimit)inheritableOptions.AmountLimits.MultiDayAmountLimit).Soft != null ? (object)(((AmountLimit)inheritableOptions.AmountLimits.MultiDayAmountLimit).Soft.Value * 100) : DBNull.Value);
            db.AddInParameter(cmd, "@DaysMultiDayLimit", SqlDbType.Int, inheritableOptions.AmountLimits.MultiDayAmountLimit.Days.HasValue ? (object)inheritableOptions.AmountLimits.MultiDayAmountLimit.Days : DBNull.Value);
            

            // The three-state InheritableFlag maps to a nullable bit: NotSet becomes NULL, Enabled
            // becomes 1 and Disabled becomes 0. ReadMerchantData maps these columns back the same
            // way, so NULL round-trips as an unset flag.
            db.AddInParameter(cmd, "@MultipleDepositAccountsEnabled", SqlDbType.Bit, inheritableOptions.MultipleDepositAccounts != InheritableFlag.NotSet ? (object)(inheritableOptions.MultipleDepositAccounts == InheritableFlag.Enabled) : DBNull.Value);
            db.AddInParameter(cmd, "@DepositApprovalEnabled", SqlDbType.Bit, inheritableOptions.DepositApprovalEnabled != InheritableFlag.NotSet ? (object)(inheritableOptions.DepositApprovalEnabled == InheritableFlag.Enabled) : DBNull.Value);

            // The count limits are nullable ints, and an unset count is written as NULL rather
            // than zero. This mirrors the DBNull checks that ReadMerchantData uses for the same
            // columns.
            db.AddInParameter(cmd, "@SoftDepositCountLimit", SqlDbType.Int, inheritableOptions.SoftDepositCountLimit.HasValue ? (object)inheritableOptions.SoftDepositCountLimit : DBNull.Value);
            db.AddInParameter(cmd, "@HardDepositCountLimit", SqlDbType.Int, inheritableOptions.HardDepositCountLimit.HasValue ? (object)inheritableOptions.HardDepositCountLimit : DBNull.Value);

            db.AddInParameter(cmd, "@SoftItemCountLimit", SqlDbType.Int, inheritableOptions.SoftItemCountLimit.HasValue ? (object)inheritableOptions.SoftItemCountLimit : DBNull.Value);
            db.AddInParameter(cmd, "@HardItemCountLimit", SqlDbType.Int, inheritableOptions.HardItemCountLimit.HasValue ? (object)inheritableOptions.HardItemCountLimit : DBNull.Value);
            
            // Passing dbTransaction makes ExecuteNonQuery run on that transaction's connection, so
            // no separate connection is opened here.
            db.ExecuteNonQuery(cmd, dbTransaction);
            return true;
        }
        /// <summary>
        /// Reads at most one row, advancing the reader once. It returns null when the reader has no
        /// row; otherwise it returns a Merchant created in the GettingData state.
        /// </summary>
        private static Merchant ReadMerchantData(IDataReader dataReader, bool inherited, bool inheritedOnly, string userName ) {
            Merchant result = null;
            string data = string.Empty;
            // Only the first row is consumed, and any further rows in the reader stay unread.
            if (dataReader.Read()) {
                result = new Merchant(ObjectState.GettingData);
                // Columns that are cast directly, without a DBNull check, must be non-NULL. A NULL
                // in any of them, such as MerchantId, Name or Licenses, throws
                // InvalidCastException and no Merchant is returned.
                result.MerchantId = (Guid)dataReader["MerchantId"];
                result.MerchantNumber = (int)dataReader["MerchantNumber"];
                result.Name = (string)dataReader["Name"];
                result.DisplayName = (string)dataReader["DisplayName"];
                if (dataReader["TaxId"] != DBNull.Value) {
                    result.TaxId = dataReader["TaxId"].ToString();
                }
                // ColumnExists is checked first because DecryptTaxId is optional in the result
                // set. When it is present and non-NULL it overwrites the TaxId read just above.
                if (ColumnExists(dataReader, "DecryptTaxId") && dataReader["DecryptTaxId"] != System.DBNull.Value)
                {
                    result.TaxId = dataReader["DecryptTaxId"].ToString();
                }                        result.Description = (string)dataReader["Description"];
                // MerchantGroupId, Disabled and Description are required columns; LogicallyDeleted
                // below is optional and keeps its default when NULL.
                result.MerchantGroupId = (Guid)dataReader["MerchantGroupId"];
                result.Disabled = (bool)dataReader["Disabled"];
                if (dataReader["LogicallyDeleted"] != DBNull.Value)
                {
                    result.LogicallyDeleted = (bool)dataReader["LogicallyDeleted"];
                }
                // Each of these six configuration ids stays at the Merchant's default when its
                // column is NULL.
                if (dataReader["MerchantIqaConfigurationId"] != DBNull.Value) {
                    result.MerchantIqaConfigurationId = (Guid)dataReader["MerchantIqaConfigurationId"];
                }
                if (dataReader["MerchantWebIqaConfigurationId"] != DBNull.Value) {
                    result.MerchantWebIqaConfigurationId = (Guid)dataReader["MerchantWebIqaConfigurationId"];
                }
                if (dataReader["MerchantCaptureConfigurationId"] != DBNull.Value) {
                    result.MerchantCaptureConfigurationId = (Guid)dataReader["MerchantCaptureConfigurationId"];
                }
                if (dataReader["MerchantWebCaptureConfigurationId"] != DBNull.Value) {
                    result.MerchantWebCaptureConfigurationId = (Guid)dataReader["MerchantWebCaptureConfigurationId"];
                }
                if (dataReader["MerchantDisplayConfigurationId"] != DBNull.Value) {
                    result.MerchantDisplayConfigurationId= (Guid)dataReader["MerchantDisplayConfigurationId"];
                }
                if (dataReader["MerchantWebDisplayConfigurationId"] != DBNull.Value) {
                    result.MerchantWebDisplayConfigurationId= (Guid)dataReader["MerchantWebDisplayConfigurationId"];
                }
                // A NULL AccessibleMerchantRoles is turned into -1, so callers get a number in
                // every case.
                if (dataReader["AccessibleMerchantRoles"] != DBNull.Value) {
                    result.AccessibleMerchantRoles = (int) dataReader["AccessibleMerchantRoles"];
                    
                }else {
                    result.AccessibleMerchantRoles = -1;
                }

                // A custom field list is created, empty, only for groups whose id is present. This
                // reader never adds fields to it. Coupon fields get a group id but no list.
                if (dataReader["DepositCustomFieldGroupId"] != DBNull.Value) {
                    result.DepositCustomFieldGroupId = (Guid)dataReader["DepositCustomFieldGroupId"];
                    result.DepositCustomFields = new List<CustomField>();
                }
                if (dataReader["ItemCustomFieldGroupId"] != DBNull.Value) {
                    result.ItemCustomFieldGroupId = (Guid)dataReader["ItemCustomFieldGroupId"];
                    result.ItemCustomFields = new List<CustomField>();
                }
                if (dataReader["BatchCustomFieldGroupId"] != DBNull.Value) {
                    result.BatchCustomFieldGroupId = (Guid)dataReader["BatchCustomFieldGroupId"];
                    result.BatchCustomFields = new List<CustomField>();
                }
                if (dataReader["CouponCustomFieldGroupId"] != DBNull.Value)
                {
                    result.CouponCustomFieldGroupId = (Guid)dataReader["CouponCustomFieldGroupId"];                    
                }

                if (dataReader["DepositGroupId"] != DBNull.Value) {
                    result.DepositGroupId = (Guid)dataReader["DepositGroupId"];
                }
                if (dataReader["DeploymentGroupId"] != DBNull.Value) {
                    result.DeploymentGroupId = (Guid)dataReader["DeploymentGroupId"];
                }

                // Only the contact id is set on a new CustomerContact when the column is non-NULL.
                // PrimaryContact is left as the Merchant holds it when the column is NULL.
                if (dataReader["CustomerContactId"] != DBNull.Value) {
                    result.PrimaryContact = new CustomerContact();
                    result.PrimaryContact.CustomerContactId = (Guid)dataReader["CustomerContactId"];
                }

                result.Licenses= (int)dataReader["Licenses"];
                if (dataReader["MerchantLiveDate"] != DBNull.Value) {
                    result.MerchantLiveDate = (DateTime)dataReader["MerchantLiveDate"];
                }
                if (dataReader["OriginatingTR"] != DBNull.Value) {
                    result.OriginatingTR = (string)dataReader["OriginatingTR"];
                }

                // The address works the same way: only CustomerAddressId is read into a new
                // CustomerAddress.
                if (dataReader["CustomerAddressId"] != DBNull.Value) {
                    result.PrimaryAddress = new CustomerAddress();
                    result.PrimaryAddress.CustomerAddressId = (Guid)dataReader["CustomerAddressId"];
                }
                // Billing
                if (dataReader["BillingAccount"] != DBNull.Value) {
                    result.BillingAccount = (string)dataReader["BillingAccount"];
                }
                if (dataReader["BillingOrganization"] != DBNull.Value) {
                    result.BillingOrganization = (string)dataReader["BillingOrganization"];
                }
                // Data Process
                result.DepositTicketItemTypeName= (string)dataReader["DepositTicketItemTypeName"];
                // The deposit ticket columns are all required strings, cast without a DBNull
                // check.
                result.DepositTicketRoutingNumber= (string)dataReader["DepositTicketRoutingNumber"];
                result.DepositTicketTranCode= (string)dataReader["DepositTicketTranCode"];
                result.DepositTicketSerial= (string)dataReader["DepositTicketSerial"];
                result.DepositTicketAccountField= (string)dataReader["DepositTicketAccountField"];
                if (dataReader["LocationTrackingField"] != DBNull.Value) {
                    result.LocationTrackingField= (string)dataReader["LocationTrackingField"];
                }
                if (dataReader["BatchEnabled"] != DBNull.Value) {
                    result.BatchEnabled = (bool)dataReader["BatchEnabled"];
                }
                if (dataReader["BatchTicketItemTypeName"] != DBNull.Value) {
                    result.BatchTicketItemTypeName = (string)dataReader["BatchTicketItemTypeName"];
                }
                if (dataReader["AutoGenerateBatchTickets"] != DBNull.Value) {
                    result.AutoGenerateBatchTickets = (bool)dataReader["AutoGenerateBatchTickets"];
                }
                // AutoGenerateBatchSize is read apart from AutoGenerateBatchTickets, so a size can
                // be loaded even when the flag column is NULL.
                if (dataReader["AutoGenerateBatchSize"] != DBNull.Value) {
                    result.AutoGenerateBatchSize = (int)dataReader["AutoGenerateBatchSize"];
                }
                if (dataReader["ACHCompanyName"] != DBNull.Value) {
                    result.ACHCompanyName= (string)dataReader["ACHCompanyName"];
                }
                if (dataReader["ACHCompanyID"] != DBNull.Value) {
                    result.ACHCompanyID= (string)dataReader["ACHCompanyID"];
                }
                if (dataReader["ACHCompanyEntryData"] != DBNull.Value) {
                    // The ACHCompanyEntryData column fills the ACHCompanyEntryDescription
                    // property.
                    result.ACHCompanyEntryDescription= (string)dataReader["ACHCompanyEntryData"];
                }
                if (dataReader["ACHCompanyDiscretionaryData"] != DBNull.Value) {
                    result.ACHCompanyDiscretionaryData= (string)dataReader["ACHCompanyDiscretionaryData"];
                }
                if (dataReader["EnableCouponCapture"] != DBNull.Value) {
                    result.EnableCouponCapture = (bool)dataReader["EnableCouponCapture"];
                }
                if (dataReader["EnforceCouponReconciliation"] != DBNull.Value)
                {
                    result.EnforceCouponReconciliation = (bool)dataReader["EnforceCouponReconciliation"];
                }
                if (dataReader["CreatedBy"] != DBNull.Value) {
                    result.CreatedBy = (string)dataReader["CreatedBy"];
                }
                if (dataReader["CreatedDate"] != DBNull.Value) {
                    result.CreatedDate = (DateTime) dataReader["CreatedDate"];
                }
                if (dataReader["ModifiedBy"] != DBNull.Value) {
                    // ModifiedBy is read into LastModifiedBy.
                    result.LastModifiedBy = (string)dataReader["ModifiedBy"];
                }
                if (dataReader["LastModifiedDate"] != DBNull.Value) {
                    result.LastModifiedDate = (DateTime) dataReader["LastModifiedDate"];
                }

                // The endorsement XML is parsed only when the column is non-NULL and non-empty, so
                // an empty string never reaches ReadPayeeEndorsementFromXml.
                if (dataReader["PayeeEndorsement"] != DBNull.Value) {
                    data = (string)dataReader["PayeeEndorsement"];
                    if (data != string.Empty) 
                        result.ReadPayeeEndorsementFromXml(data);
                }
                if (dataReader["PayeeEndorsementType"] != DBNull.Value)
                {
                    // Enum.Parse accepts either a member name or a numeric string from the column,
                    // and throws ArgumentException for a name that is not defined. A NULL column
                    // falls back to Standard.
                    result.PayeeEndorsement = (PayeeEndorsementType) Enum.Parse(typeof(PayeeEndorsementType), dataReader["PayeeEndorsementType"].ToString());
                } else
                {
                    result.PayeeEndorsement = PayeeEndorsementType.Standard;
                }
                if (dataReader["DisableNotification"] != DBNull.Value) {
                    result.DisableNotification= (bool)dataReader["DisableNotification"];
                }

                if (dataReader["MultipleDepositAccountsEnabled"] != DBNull.Value) {
                    // A non-NULL bit becomes Enabled or Disabled. A NULL leaves the flag as
                    // InheritableOptions holds it, which SaveAmountLimits writes back as NULL if
                    // it is NotSet.
                    result.InheritableOptions.MultipleDepositAccounts = (bool)dataReader["MultipleDepositAccountsEnabled"] ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                }

                if (dataReader["DepositApprovalEnabled"] != DBNull.Value)
                {
                    result.InheritableOptions.DepositApprovalEnabled = (bool)dataReader["DepositApprovalEnabled"] ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                }
                // ApprovalProfileId is touched only when ApprovalProfileEnabled is non-NULL,
                // whatever its true or false value. In that case a NULL profile id becomes
                // Guid.Empty; otherwise the property keeps its prior value.
                if (dataReader["ApprovalProfileEnabled"] != DBNull.Value)
                {
                    if (dataReader["ApprovalProfileId"] != DBNull.Value)
                    {
                        result.ApprovalProfileId = (Guid?)dataReader["ApprovalProfileId"];
                    } else
                    {
                        result.ApprovalProfileId = Guid.Empty;
                    }
                }


                // DepositHistoryDayLimit is required and is cast without a DBNull check.
                result.DepositHistoryDayLimit = (int)dataReader["DepositHistoryDayLimit"];


                // The reader is still on the same row, so ReadAmountLimits reads the limit columns
                // of this merchant.
                result.InheritableOptions.AmountLimits = ReadAmountLimits(dataReader);


                // The four count limits stay unset on NULL, matching the NULL that
                // SaveAmountLimits writes for an empty count.
                if (dataReader["SoftDepositCountLimit"] != DBNull.Value)
                {
                    result.InheritableOptions.SoftDepositCountLimit = (int)dataReader["SoftDepositCountLimit"];
                }
                if (dataReader["HardDepositCountLimit"] != DBNull.Value)
                {
                    result.InheritableOptions.HardDepositCountLimit = (int)dataReader["HardDepositCountLimit"];
                }

                if (dataReader["SoftItemCountLimit"] != DBNull.Value)
                {
                    result.InheritableOptions.SoftItemCountLimit = (int)dataReader["SoftItemCountLimit"];
                }
                if (dataReader["HardItemCountLimit"] != DBNull.Value)
                {
                    result.InheritableOptions.HardItemCountLimit = (int)dataReader["HardItemCountLimit"];
                }
                

                // MemoPostEnabled may be absent from the result set. The column names are scanned
                // case-insensitively before the value is read, and the loop stops at the first
                // match. Convert.ToBoolean accepts a bit or a numeric value, where zero means
                // Disabled.
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    if (string.Compare("MemoPostEnabled", dataReader.GetName(i), true) == 0)
                    {
                        if (dataReader["MemoPostEnabled"] != DBNull.Value)
                        {
                            result.InheritableOptions.MemoPostEnabled = Convert.ToBoolean(dataReader["MemoPostEnabled"]) ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                        }
                        break;
                    }
                }

                if (dataReader["MICREditEnabled"] != DBNull.Value) {
                    result.MICREditEnabled = (bool)dataReader["MICREditEnabled"];
                }

              
                if (dataReader["AmountLimitExceptionReportEnabled"] != DBNull.Value) {
                    result.AmountLimitExceptionReportEnabled= (bool)dataReader["AmountLimitExceptionReportEnabled"];
                }

                if (dataReader["FirstTransmissionDate"] != DBNull.Value) {
                    result.FirstTransmissionDate = (DateTime)dataReader["FirstTransmissionDate"];
                }

                if (dataReader["NativeAuthentication"] != DBNull.Value) {
                    // Like the endorsement type, NativeAuthentication and SurveyInterval are
                    // parsed from the column's string form with Enum.Parse.
                    result.NativeAuthentication = (NativeAuthentication) Enum.Parse(typeof (NativeAuthentication), dataReader["NativeAuthentication"].ToString());
                }

				if (dataReader["HasLockedAccounts"] != DBNull.Value) {
					result.HasLockedAccounts = (bool)dataReader["HasLockedAccounts"];
				}

                if (dataReader["MfaOutOfBand"] != DBNull.Value)
                {
                    result.MfaOutOfBand = (bool)dataReader["MfaOutOfBand"];
                }

                if (dataReader["SurveyStartDate"] != DBNull.Value)
                {
                    result.SurveyStartDate = (DateTime)dataReader["SurveyStartDate"];
                }

                if (dataReader["SurveyInterval"] != DBNull.Value)
                {
                    result.SurveyInterval = (IntervalType)Enum.Parse(typeof(IntervalType), dataReader["SurveyInterval"].ToString());
                }

                if (dataReader["AuditStartDate"] != DBNull.Value)
                {
                    result.AuditStartDate = (DateTime)dataReader["AuditStartDate"];
                }

                if (dataReader["FrankingEnabled"] != DBNull.Value) {
                    result.FrankingEnabled= (bool)dataReader["FrankingEnabled"];
                }

                // Inherited settings are merged only after every own column has been read, so
                // GetInheritedMerchantInfo works on a fully loaded Merchant.
                if (inherited) {
                    GetInheritedMerchantInfo(result, inherited);
                }
            }

            // The result is null only when the reader had no row to read.
            return result;
        }    
    }
}
