/*
 * Reads and writes merchant configuration through stored procedures on the SqlDatabase returned by
 * GetDatabase. The lookups build a command, add only the parameters they need, and map each reader
 * row onto Merchant or MerchantLocation objects. GetMerchant and GetMerchantByName then load
 * further data through ReadMerchantDataExtra and copy the amount limits up from
 * InheritableOptions. AddMerchant fills the AddMerchant command first, then opens its own
 * connection and transaction. Inside that transaction it writes the contact, address,
 * subscriptions and custom field data, executes the insert, and then saves the limits, templates,
 * labels, scanners and a change log entry. It commits only when every checked step reports
 * success, and it returns the merchant number from an output parameter, or 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Xml.Serialization;

using Syrinex.Direct.DepositGateway;
using Syrinex.Direct.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    #region DGConfigAdminDataController

    public partial class DGConfigAdminDataController
    {
        #region Merchant Methods

        /// <summary>
        /// Searches merchants by any mix of id, name and display name. Each filter is added to the
        /// command only when it holds a value. A parameter that is left out is handled by the
        /// stored procedure itself.
        /// </summary>
        public static List<Merchant> GetMerchantsByNameId(Guid merchantId, string merchantName, string displayName)
        {
            List<Merchant> merchants = new List<Merchant>();
            SqlDatabase database = GetDatabase();
            DbCommand command = database.GetStoredProcCommand("GetMerchantsByNameId");
            // Guid.Empty means the caller gave no id, so no @MerchantId parameter is sent.
            if (merchantId != Guid.Empty)
            {
                database.AddInParameter(command, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);
            }
            if (!string.IsNullOrEmpty(merchantName))
            {
                database.AddInParameter(command, "@MerchantName", SqlDbType.VarChar, merchantName);
            }
            if (!string.IsNullOrEmpty(displayName))
            {
                database.AddInParameter(command, "@DisplayName", SqlDbType.VarChar, displayName);
            }
            // The using block disposes the reader even if mapping a row throws part way through
            // the loop.
            using (IDataReader reader = database.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    Merchant m = new Merchant();
                    // MerchantId is cast directly, so this column must hold a value in every row
                    // the procedure returns.
                    m.MerchantId = (Guid)reader["MerchantId"];
                    // ToString on a DBNull column gives an empty string, so Name and DisplayName
                    // are never null here.
                    m.Name = reader["Name"].ToString();
                    m.DisplayName = reader["DisplayName"].ToString();
                    // A NULL DepositApprovalEnabled is read as Disabled. This method therefore
                    // only ever sets Enabled or Disabled on the returned merchants.
                    if (reader["DepositApprovalEnabled"] != DBNull.Value)
                    {
                        m.InheritableOptions.DepositApprovalEnabled = (bool)reader["DepositApprovalEnabled"] ? InheritableFlag.Enabled : InheritableFlag.Disabled;
                    }
                    else
                    {
                        m.InheritableOptions.DepositApprovalEnabled = InheritableFlag.Disabled;
                    }

                    merchants.Add(m);
                }
            }
            // If the procedure returns no rows, the result is an empty list, never null.
            return merchants;
        }

        /// <summary>
        /// Gets the merchant with the specified merchant id
        /// </summary>
        public static Merchant GetMerchant(Guid merchantId)
        {

            // Stays null when the procedure returns no row, and null is what the caller then
            // receives.
            Merchant merchant = null;

            SqlDatabase database = GetDatabase();
            DbCommand command = database.GetStoredProcCommand("GetMerchant");
            database.AddInParameter(command, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

            // ReadMerchantData is called with inherited and inheritedOnly both true and an empty
            // user name. The reader is disposed before the extra data is loaded below.
            using (IDataReader reader = database.ExecuteReader(command))
            {
                // merchant table columns
                merchant = ReadMerchantData(reader, true, true, string.Empty);
            }

            // Extra data and limits are loaded only for a merchant that was found, so a missing id
            // returns null without further calls.
            if (merchant != null)
            {
                ReadMerchantDataExtra(merchant, true, true, string.Empty);
                // Copies the limits from InheritableOptions onto the merchant's own properties, so
                // callers see them in both places after the load.
                merchant.AmountLimits = merchant.InheritableOptions.AmountLimits;
                merchant.InheritedAmountLimits = merchant.InheritableOptions.InheritedAmountLimits;
            }

            return merchant;
        }

        /// <summary>
        /// Get data for the merchant with the specified name
        /// </summary>
        public static Merchant GetMerchantByName(string merchantName, bool inherited, bool inheritedOnly, string userName)
        {
            // Works like GetMerchant, but the caller chooses the inheritance flags and user name
            // passed on to both read helpers.
            Merchant merchant = null;

            SqlDatabase database = GetDatabase();
            DbCommand command = database.GetStoredProcCommand("GetMerchantByName");
            // The lookup key is the merchant Name, sent as VarChar.
            database.AddInParameter(command, "@Name", SqlDbType.VarChar, merchantName);

            // The reader is closed when this block ends, before ReadMerchantDataExtra runs for the
            // found merchant.
            using (IDataReader reader = database.ExecuteReader(command))
            {
                // merchant table columns
                merchant = ReadMerchantData(reader, inherited, inheritedOnly, userName);
            }

            // No row means null is returned and no extra data is read.
            if (merchant != null)
            {
                ReadMerchantDataExtra(merchant, inherited, inheritedOnly, userName);
                merchant.AmountLimits = merchant.InheritableOptions.AmountLimits;
                merchant.InheritedAmountLimits = merchant.InheritableOptions.InheritedAmountLimits;
            }

            return merchant;
        }

        /// <summary>
        /// Get all merchant locations by merchant
        /// </summary>
        /// <param name="merchantId">Selected merchant id</param>
        /// <returns>MerchantLocation collection</returns>
        public static List<MerchantLocation> GetMerchantLocations(Guid merchantId, DbTransaction transaction = null)
        {
            // Returns an empty list when the merchant has no locations.
            List<MerchantLocation> merchantLocations = new List<MerchantLocation>();

            SqlDatabase database = GetDatabase();
            DbCommand command = database.GetStoredProcCommand("GetMerchantLocations");
            database.AddInParameter(command, "MerchantId", SqlDbType.UniqueIdentifier, merchantId);
            
            // When a transaction is passed, the reader runs inside it, so it can see rows written
            // earlier in that same uncommitted transaction.
            using (IDataReader reader = (transaction == null)
                                            ? database.ExecuteReader(command)
                                            : database.ExecuteReader(command, transaction))
            {
                while (reader.Read())
                {
                    MerchantLocation merchantLocation = new MerchantLocation();
                    merchantLocation.MerchantLocationId = (Guid)reader["MerchantLocationId"];
                    merchantLocation.MerchantId = (Guid)reader["MerchantId"];
                    // Name is cast straight to string, so it must be non-null in every row. The
                    // billing and tracking columns below may be NULL.
                    merchantLocation.Name = (string)reader["Name"];

                    // Optional text columns are set only when present, so a NULL column leaves the
                    // property at its default.
                    if (reader["BillingAccount"] != DBNull.Value)
                    {
                        merchantLocation.BillingAccount = (string)reader["BillingAccount"];
                    }

                    if (reader["BillingOrganization"] != DBNull.Value)
                    {
                        merchantLocation.BillingOrganization = (string)reader["BillingOrganization"];
                    }

                    if (reader["TrackingFieldValue"] != DBNull.Value)
                    {
                        merchantLocation.TrackingFieldValue = (string)reader["TrackingFieldValue"];
                    }

                    // Creates a placeholder contact that holds only its id. The placeholder is
                    // replaced with the full record further down.
                    if (reader["CustomerContactId"] != DBNull.Value)
                    {
                        merchantLocation.PrimaryContact = new CustomerContact();
                        merchantLocation.PrimaryContact.CustomerContactId = (Guid)reader["CustomerContactId"];
                    }

                    // Works like the contact: a placeholder that holds only the address id,
                    // expanded after the row is mapped.
                    if (reader["CustomerAddressId"] != DBNull.Value)
                    {
                        merchantLocation.PrimaryAddress = new CustomerAddress();
                        merchantLocation.PrimaryAddress.CustomerAddressId = (Guid)reader["CustomerAddressId"];
                    }

                    // CreatedDate is required, while a NULL LastModifiedDate becomes a null
                    // DateTime?.
                    merchantLocation.CreatedDate = (DateTime)reader["CreatedDate"];
                    merchantLocation.LastModifiedDate = reader["LastModifiedDate"] == DBNull.Value
                                                            ? (DateTime?)null
                                                            : (DateTime)reader["LastModifiedDate"];

                    if (merchantLocation != null)
                    {
                        if (merchantLocation.PrimaryContact != null)
                        {
                            // Replaces the id-only placeholder with the full contact from
                            // GetCustomerContact. This adds one lookup per location while the
                            // reader is still open.
                            merchantLocation.PrimaryContact = GetCustomerContact(merchantLocation.PrimaryContact.CustomerContactId);
                        }
                        if (merchantLocation.PrimaryAddress != null)
                        {
                            // Same expansion for the address, through GetCustomerAddress.
                            merchantLocation.PrimaryAddress = GetCustomerAddress(merchantLocation.PrimaryAddress.CustomerAddressId);
                        }
                    }

                    merchantLocations.Add(merchantLocation);
                }
            }

            return merchantLocations;
        }



        /// <summary>
        /// Create data for a new merchant.
        /// </summary>
        public static int AddMerchant(Merchant merchant, string userName)
        {
            // Defaults the change origin to ConfigAdmin. That origin also decides that
            // @DepositHistoryDayLimit is not sent.
            return AddMerchant(merchant, userName, ChangeOrigin.ConfigAdmin);
        }


        /// <summary>
        /// Create data for a new merchant.
        /// </summary>
        public static int AddMerchant(Merchant merchant, string userName, ChangeOrigin changeOrigin)
        {
            // Every checked step is combined with &=, so once one of them returns false, success
            // stays false and the transaction is rolled back.
            bool success = true;
            // Stays 0 unless the commit succeeds, so 0 is the value callers see on every
            // non-exception failure.
            int merchantNumber = 0;
            SqlDatabase database = GetDatabase();
            DbCommand command = database.GetStoredProcCommand("AddMerchant");
            database.AddInParameter(command, "@MerchantId", SqlDbType.UniqueIdentifier, merchant.MerchantId);
            database.AddInParameter(command, "@Name", SqlDbType.VarChar, merchant.Name);
            database.AddInParameter(command, "@DisplayName", SqlDbType.VarChar, merchant.DisplayName);
            // TaxId must be non-null here because Equals is called on it. An empty string is
            // stored as NULL, and any other text is sent typed as Decimal.
            if (merchant.TaxId.Equals(string.Empty))
            {
                database.AddInParameter(command, "@TaxId", SqlDbType.Decimal, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@TaxId", SqlDbType.Decimal, merchant.TaxId);
            }
            database.AddInParameter(command, "@Description", SqlDbType.VarChar, merchant.Description);
            database.AddInParameter(command, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchant.MerchantGroupId);
            // Optional configuration references use Guid.Empty to mean none and are stored as
            // NULL. The same rule applies to each Guid parameter that follows.
            if (merchant.MerchantIqaConfigurationId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantIqaConfigurationId);
            }
            if (merchant.MerchantWebIqaConfigurationId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantWebIqaConfigurationId);
            }
            // -1 marks no role restriction and is sent as NULL, while any other value, for example
            // 3, is sent as the integer 3.
            if (merchant.AccessibleMerchantRoles == -1)
            {
                database.AddInParameter(command, "@AccessibleMerchantRoles", SqlDbType.Int, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@AccessibleMerchantRoles", SqlDbType.Int, merchant.AccessibleMerchantRoles);
            }
            if (merchant.MerchantCaptureConfigurationId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantCaptureConfigurationId);
            }
            if (merchant.MerchantWebCaptureConfigurationId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantWebCaptureConfigurationId);
            }
            if (merchant.MerchantDisplayConfigurationId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantDisplayConfigurationId);
            }
            if (merchant.MerchantWebDisplayConfigurationId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchant.MerchantWebDisplayConfigurationId);
            }
           

            // The four custom field group ids also decide, inside the transaction, which field
            // sets get groups, display orders and label ids written.
            if (merchant.DepositCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.DepositCustomFieldGroupId);
            }
            if (merchant.ItemCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.ItemCustomFieldGroupId);
            }
            if (merchant.BatchCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.BatchCustomFieldGroupId);
            }
            if (merchant.CouponCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchant.CouponCustomFieldGroupId);
            }
            if (merchant.DepositGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(command, "@DepositGroupId", SqlDbType.UniqueIdentifier, merchant.DepositGroupId);
            }
            // Same Guid.Empty-to-NULL rule, written with the test reversed.
            if (merchant.DeploymentGroupId != Guid.Empty)
            {
                database.AddInParameter(command, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, merchant.DeploymentGroupId);
            }
            else
            {
                database.AddInParameter(command, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // The merchant is linked to the contact only if one exists and is not marked Delete.
            // The contact write inside the transaction checks only for null.
            if (merchant.PrimaryContact != null && merchant.PrimaryContact.ObjectState != ObjectState.Delete)
            {
                database.AddInParameter(command, "@CustomerContactId", SqlDbType.UniqueIdentifier, merchant.PrimaryContact.CustomerContactId);
            }
            else
            {
                database.AddInParameter(command, "@CustomerContactId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            database.AddInParameter(command, "@Licenses", SqlDbType.Int, merchant.Licenses);

            // A missing live date is sent as NULL instead of a default date.
            if (merchant.MerchantLiveDate.HasValue)
            {
                database.AddInParameter(command, "@MerchantLiveDate", SqlDbType.DateTime, merchant.MerchantLiveDate);
            }
            else
            {
                database.AddInParameter(command, "@MerchantLiveDate", SqlDbType.DateTime, DBNull.Value);
            }

            // OriginatingTR is passed through as given, typed as Char.
            database.AddInParameter(command, "@OriginatingTR", SqlDbType.Char, merchant.OriginatingTR);


            // Same rule as for the contact: an address marked Delete or absent gives a NULL
            // @CustomerAddressId.
            if (merchant.PrimaryAddress != null && merchant.PrimaryAddress.ObjectState != ObjectState.Delete)
            {
                database.AddInParameter(command, "@CustomerAddressId", SqlDbType.UniqueIdentifier, merchant.PrimaryAddress.CustomerAddressId);
            }
            else
            {
                database.AddInParameter(command, "@CustomerAddressId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // Empty billing account and organization strings are passed as null, so they are not
            // stored as empty text.
            database.AddInParameter(command, "@BillingAccount", SqlDbType.VarChar,
                                    String.IsNullOrEmpty(merchant.BillingAccount)
                                        ? null : merchant.BillingAccount);

            database.AddInParameter(command, "@BillingOrganization", SqlDbType.VarChar,
                                    String.IsNullOrEmpty(merchant.BillingOrganization)
                                        ? null : merchant.BillingOrganization);

            database.AddInParameter(command, "@DepositTicketRoutingNumber", SqlDbType.VarChar, merchant.DepositTicketRoutingNumber);
            database.AddInParameter(command, "@DepositTicketTranCode", SqlDbType.VarChar, merchant.DepositTicketTranCode);
            database.AddInParameter(command, "@DepositTicketSerial", SqlDbType.VarChar, merchant.DepositTicketSerial);
            database.AddInParameter(command, "@DepositTicketAccountField", SqlDbType.VarChar, merchant.DepositTicketAccountField);
            database.AddInParameter(command, "@DepositTicketItemTypeName", SqlDbType.VarChar, merchant.DepositTicketItemTypeName);

            // The user name goes both to the procedure and to the change log entry written later.
            database.AddInParameter(command, "@UserName", SqlDbType.VarChar, userName);

            // @DepositHistoryDayLimit is added only for Dashboard changes. For any other origin
            // the procedure receives no value for it.
            if (changeOrigin == ChangeOrigin.Dashboard)
                database.AddInParameter(command, "@DepositHistoryDayLimit", SqlDbType.Int, merchant.DepositHistoryDayLimit);

            // The payee endorsement goes in twice: serialized to XML by the merchant, and as its
            // enum value cast to int.
            string payeeEndorsementXml = merchant.WritePayeeEndorsementToXml();
            database.AddInParameter(command, "@PayeeEndorsement", SqlDbType.Xml, payeeEndorsementXml);
            database.AddInParameter(command, "@PayeeEndorsementType", SqlDbType.Int, (int)merchant.PayeeEndorsement);

            database.AddInParameter(command, "@BatchEnabled", SqlDbType.Bit, merchant.BatchEnabled);
            database.AddInParameter(command, "@BatchTicketItemTypeName", SqlDbType.VarChar, merchant.BatchTicketItemTypeName);
            database.AddInParameter(command, "@AutoGenerateBatchTickets", SqlDbType.Bit, merchant.AutoGenerateBatchTickets);
            database.AddInParameter(command, "@AutoGenerateBatchSize", SqlDbType.Int, merchant.AutoGenerateBatchSize);
            database.AddInParameter(command, "@ACHCompanyName", SqlDbType.VarChar, merchant.ACHCompanyName);
            database.AddInParameter(command, "@ACHCompanyID", SqlDbType.VarChar, merchant.ACHCompanyID);
            database.AddInParameter(command, "@ACHCompanyEntryData", SqlDbType.VarChar, merchant.ACHCompanyEntryDescription);
            database.AddInParameter(command, "@ACHCompanyDiscretionaryData", SqlDbType.VarChar, merchant.ACHCompanyDiscretionaryData);
            database.AddInParameter(command, "@EnableCouponCapture", SqlDbType.Bit, merchant.EnableCouponCapture);
            database.AddInParameter(command, "@EnforceCouponReconciliation", SqlDbType.Bit, merchant.EnforceCouponReconciliation);
            // ApprovalProfileId is nullable, and there are three cases. A non-empty Guid gives
            // enabled=true plus the id. Guid.Empty gives enabled=false with a NULL id. Null gives
            // NULL for both parameters.
            if (merchant.ApprovalProfileId != null &&
                !merchant.ApprovalProfileId.Equals(Guid.Empty))
            {
                database.AddInParameter(command, "@ApprovalProfileEnabled", SqlDbType.Bit, true);
                database.AddInParameter(command, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, merchant.ApprovalProfileId);
            }
            else
            {
                database.AddInParameter(command, "@ApprovalProfileEnabled", SqlDbType.Bit, merchant.ApprovalProfileId == null
                    ? DBNull.Value
                    : (object)false);
                database.AddInParameter(command, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            // @LocationTrackingField is sent only when it has text. Otherwise the parameter is
            // left out entirely instead of being sent as NULL.
            if (!string.IsNullOrEmpty(merchant.LocationTrackingField))
            {
                database.AddInParameter(command, "@LocationTrackingField", SqlDbType.VarChar, merchant.LocationTrackingField);
            }
            database.AddInParameter(command, "@MICREditEnabled", SqlDbType.Bit, merchant.MICREditEnabled);
            database.AddInParameter(command, "@AmountLimitExceptionReportEnabled", SqlDbType.Bit, merchant.AmountLimitExceptionReportEnabled);
            database.AddInParameter(command, "@NativeAuthentication", SqlDbType.SmallInt, merchant.NativeAuthentication);
            database.AddInParameter(command, "@HasLockedAccounts", SqlDbType.Bit, merchant.HasLockedAccounts);
            database.AddInParameter(command, "@MfaOutOfBand", SqlDbType.Bit, merchant.MfaOutOfBand);
            database.AddInParameter(command, "@SurveyStartDate", SqlDbType.Date, merchant.SurveyStartDate);
            database.AddInParameter(command, "@SurveyInterval", SqlDbType.Int, merchant.SurveyInterval);
            database.AddInParameter(command, "@FrankingEnabled", SqlDbType.Bit, merchant.FrankingEnabled);
            // An output parameter of 4 bytes. Its value is read only after the commit succeeds.
            database.AddOutParameter(command, "@MerchantNumber", SqlDbType.Int, 4);

            // Get a database connection
            DbConnection connection = database.CreateConnection();
            // The method opens its own connection. Every write below, including the helper calls,
            // takes this one transaction, so they commit or roll back together.
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // write customer contact data
                if (merchant.PrimaryContact != null)
                {
                    // AddCustomerContact must report exactly 1. Any other result rolls back and
                    // returns 0, and the finally block still runs after this early return.
                    success &= AddCustomerContact(merchant.PrimaryContact, transaction) == 1;
                    if (!success)
                    {
                        transaction.Rollback();
                        connection.Close();
                        return 0;
                    }
                }

                // write customer address data
                if (merchant.PrimaryAddress != null)
                {
                    // The address check works the same way: anything other than 1 aborts the whole
                    // add.
                    success &= AddCustomerAddress(merchant.PrimaryAddress, transaction) == 1;
                    if (!success)
                    {
                        transaction.Rollback();
                        connection.Close();
                        return 0;
                    }
                }

                // write MerchantSubscription data
                if (merchant.MerchantSubscriptions != null)
                {
                    // Subscriptions are processed only when the list is non-null, using the same
                    // origin and user as the insert.
                    success &= PerformSubscriptionCRUDOperations(merchant, changeOrigin, userName, transaction);
                    if (!success)
                    {
                        transaction.Rollback();
                        connection.Close();
                        return 0;
                    }
                }

                // save Merchant custom fields and custom field group fields
                if (!merchant.DepositCustomFieldGroupId.Equals(Guid.Empty))
                {
                    // Custom field groups are written before the merchant row is inserted. Their
                    // results are not checked, so only an exception from them aborts the add.
                    UpdateCustomFieldGroup(GetEntityCustomFields(merchant.AllLevelCustomFields.DepositFields, false),
                        MerchantEntity, merchant.MerchantId, transaction);
                }
                if (!merchant.ItemCustomFieldGroupId.Equals(Guid.Empty))
                {
                    UpdateCustomFieldGroup(GetEntityCustomFields(merchant.AllLevelCustomFields.ItemFields, false),
                        MerchantEntity, merchant.MerchantId, transaction);
                }
                if (!merchant.BatchCustomFieldGroupId.Equals(Guid.Empty))
                {
                    UpdateCustomFieldGroup(GetEntityCustomFields(merchant.AllLevelCustomFields.BatchFields, false),
                        MerchantEntity, merchant.MerchantId, transaction);
                }
                if (!merchant.CouponCustomFieldGroupId.Equals(Guid.Empty))
                {
                    UpdateCustomFieldGroup(GetEntityCustomFields(merchant.AllLevelCustomFields.CouponFields, false),
                        MerchantEntity, merchant.MerchantId, transaction);
                }
                //Update customfields display order
                if (!merchant.DepositCustomFieldGroupId.Equals(Guid.Empty))
                {
                    // Display orders are saved per group, named by the literal section strings
                    // Deposit, Item, Batch and Coupon.
                    UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.DepositFields, merchant.MerchantId
                        , MerchantEntity, "Deposit", transaction);
                }
                if (!merchant.ItemCustomFieldGroupId.Equals(Guid.Empty))
                {
                    UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.ItemFields, merchant.MerchantId
                        , MerchantEntity, "Item", transaction);
                }
                if (!merchant.BatchCustomFieldGroupId.Equals(Guid.Empty))
                {
                    UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.BatchFields, merchant.MerchantId
                        , MerchantEntity, "Batch", transaction);
                }
                if (!merchant.CouponCustomFieldGroupId.Equals(Guid.Empty))
                {
                    UpdateCustomFieldDisplayOrder(merchant.AllLevelCustomFields.CouponFields, merchant.MerchantId
                        , MerchantEntity, "Coupon", transaction);
                }

                //Add the Merchant
                success &= database.ExecuteNonQuery(command, transaction) == 1;
                // Amount limits come from InheritableOptions and are saved after the insert. They
                // are keyed by the caller-supplied MerchantId.
                success &= SaveAmountLimits(merchant.MerchantId, 0, merchant.InheritableOptions, transaction);

                // Export templates are saved with both the merchant and its group id, and their
                // result also feeds success.
                success &= SaveClientExportTemplates(merchant.ExportTemplates, merchant.MerchantId, transaction, merchant.MerchantGroupId);

                if (merchant.DepositCustomFieldGroupId != Guid.Empty)
                {
                    // Label ids are updated only after the merchant row exists, one call per
                    // configured custom field group.
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.DepositFields, MerchantEntity, merchant.MerchantId, transaction);
                }
                if (merchant.ItemCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.ItemFields, MerchantEntity, merchant.MerchantId, transaction);
                }
                if (merchant.BatchCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.BatchFields, MerchantEntity, merchant.MerchantId, transaction);
                }
                if (merchant.CouponCustomFieldGroupId != Guid.Empty)
                {
                    UpdateCustomFieldLabelId(merchant.AllLevelCustomFields.CouponFields, MerchantEntity, merchant.MerchantId, transaction);
                }

                // The scanner update's result is not checked; only an exception from it causes a
                // rollback.
                UpdateMerchantScanners(merchant, transaction);

                // The log entry records an Add of this merchant with an empty detail string and
                // the given origin.
                ConfigurationChangeLogEntry logEntry = new ConfigurationChangeLogEntry(
                            userName,
                            ConfigObjectType.Merchant,
                            merchant.MerchantId,
                            merchant.DisplayName,
                            OperationType.Add,
                            string.Empty,
                            changeOrigin);
                success &= AddConfigurationChangeLog(logEntry, transaction);

                // Commits only when the contact, address, subscriptions, insert, limits, templates
                // and log entry all succeeded.
                if (success)
                {
                    transaction.Commit();

                    // The output value is read after the commit, once the procedure has set
                    // @MerchantNumber.
                    merchantNumber = (int)command.Parameters["@MerchantNumber"].Value;
                }
                else
                {
                    // A failed check after the insert undoes everything, including the contact and
                    // address rows written earlier.
                    transaction.Rollback();
                    connection.Close();
                    return 0;
                }
            }
            catch
            {
                // Any exception rolls back and is rethrown, so callers get the exception instead
                // of 0.
                transaction.Rollback();
                throw;
            }
            finally
            {
                // Release the connection
                connection.Close();
            }

            // Holds the new merchant number on success; every other path has returned 0 or thrown.
            return merchantNumber;
        }

        /// <summary>
        /// Update data for an existing merchant.
        /// </summary>
        public static CRUDOperationStatus UpdateMerchant(Merchant merchant, string userName)
        {
            // Uses ConfigAdmin as the change origin, matching the two-argument AddMerchant.
            return UpdateMerchant(merchant, userName, ChangeOrigin.ConfigAdmin);
        }

        #endregion
    }

    #endregion
}
