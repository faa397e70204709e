/*
 * Loads and saves institution configuration through Enterprise Library's SqlDatabase and stored
 * procedures. ReadInstitutionData maps one reader row into an Institution. It leaves some
 * sub-objects as placeholders: the contact, the address, the item configurations and the custom
 * field lists hold only an id or an empty list. ReadInstitutionDataExtra must run afterwards; it
 * replaces each placeholder with a full object fetched by id and loads lists that come only from
 * separate queries. GetMemoPostConfigs and UpdateMemoPostConfig read and write memo post provider
 * settings, and the update first refreshes a Connectware password-change timestamp inside the
 * provider XML before sending that XML.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Syrinex.Direct;
using Syrinex.Direct.DepositGateway;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;

#endregion

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Advances the reader by one row and maps it. Callers get null when the reader has no row.
        /// Every column named here is read by name, so the result set has to supply all of them
        /// except MemoPostEnabled, which is found by scanning.
        /// </summary>
        private static Institution ReadInstitutionData(IDataReader dataReader)
        {
            Institution item = null;

            // Only one row is consumed; any further rows stay unread in the reader.
            if (dataReader.Read())
            {
                item = new Institution(ObjectState.Existing);
                // These four columns have no DBNull check, and neither do CreditsFirst,
                // LastModifiedDate and the three Mfa columns below. A null in any of them throws
                // InvalidCastException, so no institution is returned.
                item.InstitutionId = (Guid)dataReader["InstitutionId"];
                item.Name = (string)dataReader["Name"];
                item.Description = (string)dataReader["Description"];
                item.PrimaryTR = (string)dataReader["PrimaryRoutingNumber"];

                // Nullable id columns are copied only when present; a null leaves the property at
                // whatever the Institution constructor set. DeploymentGroupId feeds
                // BranchDeploymentGroupId.
                if (dataReader["MerchantDepositGroupId"] != DBNull.Value)
                    item.MerchantDepositGroupId = (Guid)dataReader["MerchantDepositGroupId"];

                if (dataReader["BranchDepositGroupId"] != DBNull.Value)
                    item.BranchDepositGroupId = (Guid)dataReader["BranchDepositGroupId"];

                if (dataReader["DeploymentGroupId"] != DBNull.Value)
                    item.BranchDeploymentGroupId = (Guid)dataReader["DeploymentGroupId"];

                if (dataReader["MerchantDeploymentGroupId"] != DBNull.Value)
                    item.MerchantDeploymentGroupId = (Guid)dataReader["MerchantDeploymentGroupId"];

                // A non-null id produces a stub CustomerContact that holds only its id, and
                // ReadInstitutionDataExtra later swaps it for the full contact loaded by that id.
                // A null leaves PrimaryContact unset, so no load is attempted. Address, item type,
                // item constraint and XAA billing export follow the same pattern.
                if (dataReader["CustomerContactId"] != DBNull.Value)
                {
                    item.PrimaryContact = new CustomerContact();
                    item.PrimaryContact.CustomerContactId = (Guid)dataReader["CustomerContactId"];
                }

                if (dataReader["CustomerAddressId"] != DBNull.Value)
                {
                    item.PrimaryAddress = new CustomerAddress();
                    item.PrimaryAddress.CustomerAddressId = (Guid)dataReader["CustomerAddressId"];
                }

                if (dataReader["ItemTypeConfigurationId"] != DBNull.Value)
                {
                    item.ItemTypeConfiguration = new ItemTypeConfiguration();
                    item.ItemTypeConfiguration.ItemTypeConfigurationId = (Guid)dataReader["ItemTypeConfigurationId"];
                }

                if (dataReader["ItemConstraintConfigurationId"] != DBNull.Value)
                {
                    item.ItemConstraintConfiguration = new ItemConstraintConfiguration();
                    item.ItemConstraintConfiguration.ItemConstraintConfigurationId = (Guid)dataReader["ItemConstraintConfigurationId"];
                }

                if (dataReader["MerchantIqaConfigurationId"] != DBNull.Value)
                    item.MerchantIqaConfigurationId = (Guid)dataReader["MerchantIqaConfigurationId"];

                if (dataReader["MerchantWebIqaConfigurationId"] != DBNull.Value)
                    item.MerchantWebIqaConfigurationId = (Guid)dataReader["MerchantWebIqaConfigurationId"];

                if (dataReader["BranchIqaConfigurationId"] != DBNull.Value)
                    item.BranchIqaConfigurationId = (Guid)dataReader["BranchIqaConfigurationId"];

                if (dataReader["ApiIqaConfigurationId"] != DBNull.Value)
                    item.ApiIqaConfigurationId = (Guid)dataReader["ApiIqaConfigurationId"];

                if (dataReader["MerchantDisplayConfigurationId"] != DBNull.Value)
                    item.MerchantDisplayConfigurationId = (Guid)dataReader["MerchantDisplayConfigurationId"];

                if (dataReader["MerchantWebDisplayConfigurationId"] != DBNull.Value)
                    item.MerchantWebDisplayConfigurationId = (Guid)dataReader["MerchantWebDisplayConfigurationId"];

                // AccessibleMerchantRoles is read as an int, not a Guid; a null leaves the
                // property unchanged.
                if (dataReader["AccessibleMerchantRoles"] != DBNull.Value)
                    item.AccessibleMerchantRoles = (int)dataReader["AccessibleMerchantRoles"];

                if (dataReader["BranchDisplayConfigurationId"] != DBNull.Value)
                    item.BranchDisplayConfigurationId = (Guid)dataReader["BranchDisplayConfigurationId"];

                if (dataReader["ApiDisplayConfigurationId"] != DBNull.Value)
                    item.ApiDisplayConfigurationId = (Guid)dataReader["ApiDisplayConfigurationId"];

                if (dataReader["MerchantCaptureConfigurationId"] != DBNull.Value)
                    item.MerchantCaptureConfigurationId = (Guid)dataReader["MerchantCaptureConfigurationId"];

                if (dataReader["MerchantWebCaptureConfigurationId"] != DBNull.Value)
                    item.MerchantWebCaptureConfigurationId = (Guid)dataReader["MerchantWebCaptureConfigurationId"];

                if (dataReader["BranchCaptureConfigurationId"] != DBNull.Value)
                    item.BranchCaptureConfigurationId = (Guid)dataReader["BranchCaptureConfigurationId"];

                if (dataReader["ApiCaptureConfigurationId"] != DBNull.Value)
                    item.ApiCaptureConfigurationId = (Guid)dataReader["ApiCaptureConfigurationId"];

                if (dataReader["ClientBranchProfileId"] != DBNull.Value)
                    item.ClientBranchProfileId = (Guid)dataReader["ClientBranchProfileId"];

                if (dataReader["ApiBranchProfileId"] != DBNull.Value)
                    item.ApiBranchProfileId = (Guid)dataReader["ApiBranchProfileId"];

                item.CreditsFirst = (bool)dataReader["CreditsFirst"];

                // On null, Geolocation, EnableEmailAlert, IsSurveyEnabled and
                // AllowSingleUserToFinishSurvey are explicitly set to false. PasswordGracePeriod
                // and GracePeriod are simply left unchanged.
                if (dataReader["Geolocation"] != DBNull.Value)
                    item.Geolocation = (bool)dataReader["Geolocation"];
                else
                    item.Geolocation = false;

                if (dataReader["PasswordGracePeriod"] != DBNull.Value)
                {
                    item.PasswordGracePeriod = (int)dataReader["PasswordGracePeriod"];
                }

                if (dataReader["EnableEmailAlert"] != DBNull.Value)
                {
                    item.EnableEmailAlert = (bool)dataReader["EnableEmailAlert"];
                }
                else
                    item.EnableEmailAlert = false;

                // A fresh SurveySettings is built for every row. The later survey columns and the
                // survey questions in ReadInstitutionDataExtra are written into this same object,
                // so it must be created before them.
                item.SurveySettings =  new SurveySettings();

                if (dataReader["IsSurveyEnabled"] != DBNull.Value)
                    item.SurveySettings.IsSurveyEnabled = (bool)dataReader["IsSurveyEnabled"];
                else
                    item.SurveySettings.IsSurveyEnabled = false;

                if (dataReader["GracePeriod"] != DBNull.Value)
                    item.SurveySettings.GracePeriod = (int)dataReader["GracePeriod"];

                if (dataReader["AllowSingleUserToFinishSurvey"] != DBNull.Value)
                    item.SurveySettings.AllowSingleUserToFinishSurvey = (bool)dataReader["AllowSingleUserToFinishSurvey"];
                else
                    item.SurveySettings.AllowSingleUserToFinishSurvey = false;

                // For each custom field group that has an id, an empty list is set as a marker.
                // ReadInstitutionDataExtra fetches fields only into lists that are non-null, so
                // dropping this assignment would stop those fields from ever loading.
                if (dataReader["MerchantDepositCustomFieldGroupId"] != DBNull.Value)
                {
                    item.MerchantDepositCustomFieldGroupId = (Guid)dataReader["MerchantDepositCustomFieldGroupId"];
                    item.MerchantDepositCustomFields = new List<CustomField>();
                }

                if (dataReader["MerchantItemCustomFieldGroupId"] != DBNull.Value)
                {
                    item.MerchantItemCustomFieldGroupId = (Guid)dataReader["MerchantItemCustomFieldGroupId"];
                    item.MerchantItemCustomFields = new List<CustomField>();
                }

                if (dataReader["MerchantBatchCustomFieldGroupId"] != DBNull.Value)
                {
                    item.MerchantBatchCustomFieldGroupId = (Guid)dataReader["MerchantBatchCustomFieldGroupId"];
                    item.MerchantBatchCustomFields = new List<CustomField>();
                }

                if (dataReader["MerchantCouponCustomFieldGroupId"] != DBNull.Value)
                {
                    item.MerchantCouponCustomFieldGroupId = (Guid)dataReader["MerchantCouponCustomFieldGroupId"];
                    item.MerchantCouponCustomFields = new List<CustomField>();
                }

                if (dataReader["BranchDepositCustomFieldGroupId"] != DBNull.Value)
                {
                    item.BranchDepositCustomFieldGroupId = (Guid)dataReader["BranchDepositCustomFieldGroupId"];
                    item.BranchDepositCustomFields = new List<CustomField>();
                }

                if (dataReader["BranchItemCustomFieldGroupId"] != DBNull.Value)
                {
                    item.BranchItemCustomFieldGroupId = (Guid)dataReader["BranchItemCustomFieldGroupId"];
                    item.BranchItemCustomFields = new List<CustomField>();
                }

                // The XML is parsed only when the column is neither null nor an empty string; an
                // empty value leaves the limits untouched instead of handing empty text to the
                // parser.
                if (dataReader["CustomFieldLimits"] != DBNull.Value)
                {
                    string strXml = (string)dataReader["CustomFieldLimits"];
                    if (strXml != string.Empty)
                        item.ReadCustomFieldLimitsFromXml(strXml);
                }

                if (dataReader["BranchEndOfDay"] != DBNull.Value)
                    item.BranchEndOfDay = (DateTime)dataReader["BranchEndOfDay"];

                if (dataReader["PayeeEndorsement"] != DBNull.Value)
                {
                    string strXml = (string)dataReader["PayeeEndorsement"];
                    if (strXml != string.Empty)
                        item.ReadPayeeEndorsementFromXml(strXml);
                }

                // A missing notification profile is stored as Guid.Empty rather than left
                // unchanged, so consumers can test against Guid.Empty.
                if (dataReader["NotifyProfileId"] != DBNull.Value)
                    item.NotificationProfileId = (Guid)dataReader["NotifyProfileId"];
                else
                    item.NotificationProfileId = Guid.Empty;

                item.LastModifiedDate = (DateTime)dataReader["LastModifiedDate"];

                // MfaOptions is not created here, so the Institution constructor has to supply it.
                // These three columns have no null check.
                item.MfaOptions.OutOfBand = (Boolean)dataReader["MfaOutOfBand"];
                item.MfaOptions.UserContactPrompt = (Boolean)dataReader["MfaUserContactPrompt"];
                item.MfaOptions.ThreatMetrix = (Boolean)dataReader["ThreatMetrix"];

                // Both currency limits go through ReadLimit, which receives the hard item-limit
                // precision from AmountLimits.Max as its precision argument.
                item.UsdItemAmountLimit = ReadLimit(dataReader, "UsdItemAmountLimit", AmountLimits.Max.ItemLimit.Hard.Precision);
                item.CadItemAmountLimit = ReadLimit(dataReader, "CadItemAmountLimit", AmountLimits.Max.ItemLimit.Hard.Precision);

                if (dataReader["MerchantApprovalProfileId"] != DBNull.Value)
                    item.MerchantApprovalProfileId = (Guid)dataReader["MerchantApprovalProfileId"];

                // ApprovalOptions is stored as XML text and deserialized into
                // FIApprovalCodesCriteria. ItemLevelRejectOverride below is handled the same way
                // with FIMerchantApprovalCriteria.
                if (dataReader["ApprovalOptions"] != DBNull.Value)
                    item.ApprovalOptions = XmlFactory.FromXmlString<FIApprovalCodesCriteria>((string)dataReader["ApprovalOptions"]);

                // A stored bit maps to InheritableFlag.Yes for true and No for false. A null
                // leaves the flag at the value InheritableOptions already holds.
                if (dataReader["MultipleDepositAccountsEnabled"] != DBNull.Value)
                    item.InheritableOptions.MultipleDepositAccounts = ((bool)dataReader["MultipleDepositAccountsEnabled"] == true ? InheritableFlag.Yes : InheritableFlag.No);

                if (dataReader["DepositApprovalEnabled"] != DBNull.Value)
                    item.InheritableOptions.DepositApprovalEnabled = ((bool)dataReader["DepositApprovalEnabled"] == true ? InheritableFlag.Yes : InheritableFlag.No);

                item.InheritableOptions.AmountLimits = ReadAmountLimits(dataReader);

                // The count limits are nullable ints; a null column leaves each limit unassigned.
                if (dataReader["SoftDepositCountLimit"] != DBNull.Value)
                    item.InheritableOptions.SoftDepositCountLimit = (int?)dataReader["SoftDepositCountLimit"];

                if (dataReader["HardDepositCountLimit"] != DBNull.Value)
                    item.InheritableOptions.HardDepositCountLimit = (int?)dataReader["HardDepositCountLimit"];

                if (dataReader["SoftItemCountLimit"] != DBNull.Value)
                    item.InheritableOptions.SoftItemCountLimit = (int?)dataReader["SoftItemCountLimit"];

                if (dataReader["HardItemCountLimit"] != DBNull.Value)
                    item.InheritableOptions.HardItemCountLimit = (int?)dataReader["HardItemCountLimit"];

                #region Deprecated
                // The older AmountLimits property takes the value just read into
                // InheritableOptions, so this line must stay after the ReadAmountLimits call.
                item.AmountLimits = item.InheritableOptions.AmountLimits;
                #endregion

                // MemoPostEnabled is found by comparing column names case-insensitively instead of
                // indexing by name, so a result set without that column is accepted and the flag
                // stays unchanged. Convert.ToBoolean also accepts numeric values: 1 becomes Yes
                // and 0 becomes No.
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    if (string.Compare("MemoPostEnabled", dataReader.GetName(i), true) == 0 && dataReader["MemoPostEnabled"] != DBNull.Value)
                    {
                        item.InheritableOptions.MemoPostEnabled = (Convert.ToBoolean(dataReader["MemoPostEnabled"]) == true ? InheritableFlag.Yes : InheritableFlag.No);
                    }
                }

                if (dataReader["XAABillingExportConfigurationId"] != DBNull.Value)
                {
                    item.XAABillingExportConfiguration = new XAABillingExportConfiguration();
                    item.XAABillingExportConfiguration.XAABillingExportConfigurationId = (Guid)dataReader["XAABillingExportConfigurationId"];
                }

                if (dataReader["ItemLevelRejectOverride"] != DBNull.Value)
                    item.ItemLevelRejectOverride = XmlFactory.FromXmlString<FIMerchantApprovalCriteria>((string)dataReader["ItemLevelRejectOverride"]);

                if (dataReader["SendRescanRequestEmail"] != DBNull.Value)
                    item.SendRescanRequestEmail = (bool)dataReader["SendRescanRequestEmail"];

                if (dataReader["IncludeCCBranchContact"] != DBNull.Value)
                    item.IncludeCCBranchContact = (bool)dataReader["IncludeCCBranchContact"];

                if (dataReader["ShowDepositGroupInDashboard"] != DBNull.Value)
                    item.ShowDepositGroupInDashboard = (bool)dataReader["ShowDepositGroupInDashboard"];

                // The reminder columns go into the SurveySettings created earlier in this method.
                if (dataReader["SurveyReminder"] != DBNull.Value)
                    item.SurveySettings.SurveyReminder = (bool)dataReader["SurveyReminder"];

                if (dataReader["ReminderBeforeDays"] != DBNull.Value)
                    item.SurveySettings.ReminderBeforeDays = (int)dataReader["ReminderBeforeDays"];

                // TimeZone, CultureInfo and DateTimeFormat are kept as raw strings; nothing here
                // validates them.
                if (dataReader["TimeZone"] != DBNull.Value)
                    item.TimeZone = (string)dataReader["TimeZone"];

                if (dataReader["CultureInfo"] != DBNull.Value)
                    item.CultureInfo = (string)dataReader["CultureInfo"];

                if (dataReader["DateTimeFormat"] != DBNull.Value)
                    item.DateTimeFormat = (string)dataReader["DateTimeFormat"];
            }

            // Still null when the reader had no row to read.
            return item;
        }

        /// <summary>
        /// Reads Institution sub-data (like scanner list, primary contact, etc.).
        /// </summary>
        private static void ReadInstitutionDataExtra(Institution institution)
        {
            // A null institution, such as the result of an empty reader, is ignored. Each step
            // below runs its own query, so loading one institution takes many database round
            // trips.
            if (institution != null)
            {
                #region 4.0/4.5
                // Memo post configs and roles are always reloaded by institution id, whatever the
                // row held.
                institution.MemoPostConfigs = GetMemoPostConfigs(institution.InstitutionId);

                institution.InstitutionRoles = GetAllRolesByInstitution(institution.InstitutionId);

                // Only stubs left by ReadInstitutionData are expanded; null means the row had no
                // id, so nothing is fetched.
                if (institution.PrimaryContact != null)
                {
                    institution.PrimaryContact = GetCustomerContact(institution.PrimaryContact.CustomerContactId);
                }

                if (institution.PrimaryAddress != null)
                {
                    institution.PrimaryAddress = GetCustomerAddress(institution.PrimaryAddress.CustomerAddressId);
                }

                // Routing numbers, and the scanners below, are loaded by institution id for every
                // institution.
                institution.RoutingNumbers = GetInstitutionRoutingNumbers(institution.InstitutionId);

                if (institution.ItemTypeConfiguration != null)
                {
                    institution.ItemTypeConfiguration = GetItemTypeConfiguration(institution.ItemTypeConfiguration.ItemTypeConfigurationId);
                }

                if (institution.ItemConstraintConfiguration != null)
                {
                    institution.ItemConstraintConfiguration = GetItemConstraintConfiguration(institution.ItemConstraintConfiguration.ItemConstraintConfigurationId);
                }

                institution.Scanners = GetScannersByInstitution(institution.InstitutionId);

                if (institution.MerchantDepositCustomFields != null)
                {
                    // Merchant-level fields are fetched by institution id and a level name
                    // ("Deposit", "Item", "Batch" or "Coupon"), with the other two ids left as
                    // Guid.Empty. The group ids read from the row are not used; the non-null list
                    // only decides whether to fetch.
                    institution.MerchantDepositCustomFields = GetAllLevelCustomFields(Guid.Empty, Guid.Empty, institution.InstitutionId, "Deposit");
                }

                if (institution.MerchantItemCustomFields != null)
                {
                    institution.MerchantItemCustomFields = GetAllLevelCustomFields(Guid.Empty, Guid.Empty, institution.InstitutionId, "Item");
                }

                if (institution.MerchantBatchCustomFields != null)
                {
                    institution.MerchantBatchCustomFields = GetAllLevelCustomFields(Guid.Empty, Guid.Empty, institution.InstitutionId, "Batch");
                }

                if (institution.MerchantCouponCustomFields != null)
                {
                    institution.MerchantCouponCustomFields = GetAllLevelCustomFields(Guid.Empty, Guid.Empty, institution.InstitutionId, "Coupon");
                }

                if (institution.BranchDepositCustomFields != null)
                {
                    // Branch-level fields are fetched directly by the group id read from the row.
                    institution.BranchDepositCustomFields = GetCustomFieldGroup(institution.BranchDepositCustomFieldGroupId, Guid.Empty);
                }

                if (institution.BranchItemCustomFields != null)
                {
                    institution.BranchItemCustomFields = GetCustomFieldGroup(institution.BranchItemCustomFieldGroupId, Guid.Empty);
                }

                #region 4.0
                if (institution.XAABillingExportConfiguration != null)
                {
                    institution.XAABillingExportConfiguration = GetXAABillingExportConfiguration(institution.XAABillingExportConfiguration.XAABillingExportConfigurationId);
                }
                #endregion

                #region 4.4
                // This needs SurveySettings to be non-null, which ReadInstitutionData ensures by
                // creating it for every row.
                institution.SurveySettings.SurveyQuestions = new List<SurveyQuestions>();
                // for global use default language
                institution.SurveySettings.SurveyQuestions = GetSurveyQuestions(institution.InstitutionId, DefaultLanguage);
                #endregion


                #region CR6
                // Risk review configurations are loaded by institution id as the last step.
                institution.RiskReviewConfigs = GetRiskReviewConfigurations(institution.InstitutionId);
                #endregion
                #endregion
            }
        }

        #region 4.0/4.5

        #region MemoPost
        /// <summary>
        /// Return the collection of MemoPostConfigurations
        /// </summary>
        public static List<MemoPostConfigBase> GetMemoPostConfigs(Guid guidInstitution)
        {
            // The list is created before the try, so the method returns a list rather than null
            // even when the query fails.
            List<MemoPostConfigBase> lstMpcb = new List<MemoPostConfigBase>();
            try
            {
                SqlDatabase db = GetDatabase();
                System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("GetMemoPostConfigs");
                db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, guidInstitution);

                // The using block disposes the reader even when mapping a row throws.
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        // memoPostName holds the name of the column being mapped and is reused for
                        // each check.
                        string memoPostName;
                        MemoPostConfigBase mpcb = new MemoPostConfigBase();

                        #region Map the Column values
                        memoPostName = "ProviderId";
                        if (reader[memoPostName] != DBNull.Value)
                        {
                            mpcb.ProviderId = (Guid)reader[memoPostName];
                        }

                        memoPostName = "ProviderName";
                        if (reader[memoPostName] != DBNull.Value)
                        {
                            mpcb.ProviderName = Convert.ToString(reader[memoPostName]);
                        }

                        memoPostName = "Description";
                        if (reader[memoPostName] != DBNull.Value)
                        {
                            mpcb.Description = Convert.ToString(reader[memoPostName]);
                        }

                        memoPostName = "ProviderType";
                        if (reader[memoPostName] != DBNull.Value)
                        {
                            // ProviderType is cast to MemoPostProviderType after Convert.ToInt32,
                            // which accepts any numeric column type.
                            mpcb.ProviderType = (MemoPostProviderType)Convert.ToInt32(reader[memoPostName]);
                        }

                        memoPostName = "InstitutionId";
                        if (reader[memoPostName] != DBNull.Value)
                        {
                            mpcb.InstitutionId = (Guid)reader[memoPostName];
                        }

                        memoPostName = "Active";
                        if (reader[memoPostName] != DBNull.Value)
                        {
                            mpcb.Active = Convert.ToBoolean(reader[memoPostName]);
                        }

                        memoPostName = "ProviderConfigXml";
                        if (reader[memoPostName] != DBNull.Value)
                        {
                            mpcb.XmlConfigData = Convert.ToString(reader[memoPostName]);
                        }
                        #endregion

                        lstMpcb.Add(mpcb);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced under the "Debug" category. Callers then get the rows
                // added before the failure, or an empty list, and cannot tell a failure from
                // having no configs.
                System.Diagnostics.Trace.WriteLine(ex.ToString(), "Debug");
            }

            return lstMpcb;
        }

        /// <summary>
        /// Updates the MemoPostConfiguration. 
        /// </summary>
        public static bool UpdateMemoPostConfig(MemoPostConfigBase mpcb, string strUserId, System.Data.Common.DbTransaction dbTransaction)
        {
                // Returns true when at least one row was updated and false when none was. Any
                // exception is traced and also reported as false.
                try
                {
                    // dbConnection stays null when the caller supplies a transaction; the finally
                    // block uses that to decide whether this method owns the commit.
                    System.Data.Common.DbConnection dbConnection = null;

                    // For Connectware providers the password-change date is refreshed inside
                    // mpcb.XmlConfigData first. This must run before GetXmlConfiguration builds
                    // the @ProviderConfigXml value, or the new date would not be saved.
                    if (mpcb.ProviderType == MemoPostProviderType.Connectware)
                        UpdateLastPasswordChangeDate(mpcb);

                    SqlDatabase db = GetDatabase();
                    System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("UpdateMemoPostConfig");
                    db.AddInParameter(dbCommand, "@ProviderId", SqlDbType.UniqueIdentifier, mpcb.ProviderId);
                    db.AddInParameter(dbCommand, "@ProviderName", SqlDbType.VarChar, mpcb.ProviderName);
                    db.AddInParameter(dbCommand, "@ProviderType", SqlDbType.Int, (int)mpcb.ProviderType);
                    db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, mpcb.Description);
                    db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, mpcb.InstitutionId);
                    db.AddInParameter(dbCommand, "@Active", SqlDbType.Bit, mpcb.Active);
                    db.AddInParameter(dbCommand, "@ProviderConfigXml", SqlDbType.Xml, mpcb.GetXmlConfiguration());

                    // @UserId carries the strUserId argument as VarChar alongside the config
                    // fields.
                    db.AddInParameter(dbCommand, "@UserId", System.Data.SqlDbType.VarChar, strUserId);

                    try
                    {
                        // Either connection AND dbTranasction should be null or be both not null.
                        if (dbTransaction == null)
                        {
                            // With no caller transaction, a new connection and transaction are
                            // opened here and owned by this method.
                            dbConnection = db.CreateConnection();
                            dbConnection.Open();
                            dbTransaction = dbConnection.BeginTransaction();
                        }

                        // Any positive count of affected rows counts as success; zero means no row
                        // matched the provider.
                        if (db.ExecuteNonQuery(dbCommand, dbTransaction) > 0)
                            return true;
                        return false;
                    }
                    finally
                    {
                        // Either connection AND dbTranasction should be null or be both not null.
                        if (dbConnection != null)
                        {
                            // Only a transaction this method created is committed and its
                            // connection closed. A caller-supplied transaction is left open for
                            // the caller to finish.
                            dbTransaction.Commit();
                            dbConnection.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString(), "Debug");
                    return false;
                }
        }

        /// <summary>
        /// Stamps LastPasswordChangedDate with DateTime.Now and writes the updated XML back into
        /// mpcb. This happens when the date was never set, or when more than a day has passed and
        /// the user id or password differs from the saved config. For example, a last change three
        /// days ago with the same user id and a new password is stamped now, while a last change
        /// twelve hours ago is left as is even if the password changed.
        /// </summary>
        private static void UpdateLastPasswordChangeDate(MemoPostConfigBase mpcb)
        {
            var configConnectware = MemoPostHelper.GetMemoPostConnectwareConfig(mpcb);
            // Nothing happens when the provider XML does not yield a Connectware config.
            if (configConnectware != null)
            {
                // DateTime.MinValue means the date was never recorded, so it is stamped without
                // comparing anything.
                bool bUpdateLastPasswordChangedDate = configConnectware.LastPasswordChangedDate == DateTime.MinValue;

                if (bUpdateLastPasswordChangedDate == false)
                {
                    // Uses local time. Within one day of the last stamp, the saved config is not
                    // even reloaded, so no change is detected.
                    if ((DateTime.Now - configConnectware.LastPasswordChangedDate).TotalDays > 1)
                    {
                        // Reloads the stored configuration to compare against. First throws
                        // InvalidOperationException when no saved config has this provider id, for
                        // example on a first save. UpdateMemoPostConfig catches that, so the
                        // update is skipped and false is returned.
                        var currentConfig = GetMemoPostConfigs(configConnectware.InstitutionId)
                                                .Where(c => c.ProviderId == mpcb.ProviderId)
                                                .First();

                        if (currentConfig != null)
                        {
                            var currentConfigConnectware = MemoPostHelper.GetMemoPostConnectwareConfig(currentConfig);
                            if (currentConfigConnectware != null)
                            {
                                // User ids are compared ignoring case and passwords exactly, so
                                // changing only the case of the user id does not count as a
                                // change.
                                if (!currentConfigConnectware.UserId.Equals(configConnectware.UserId, StringComparison.OrdinalIgnoreCase) ||
                                    currentConfigConnectware.Password != configConnectware.Password)
                                {
                                    bUpdateLastPasswordChangedDate = true;
                                }
                            }
                        }
                    }
                }

                if (bUpdateLastPasswordChangedDate)
                {
                    configConnectware.LastPasswordChangedDate = DateTime.Now;
                    // The modified config is serialized back into XmlConfigData, so the caller's
                    // later GetXmlConfiguration call includes the new date.
                    mpcb.XmlConfigData = configConnectware.GetXmlConfiguration();
                }
            }
        }
        #endregion
        #endregion
    }
}
