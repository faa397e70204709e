/*
 * Saves an edited institution and its dependent configuration inside one database transaction, and
 * reports the outcome as a CRUDOperationStatus. UpdateInstitution first rejects the request if the
 * timestamp check fails, or, for the merchant custom-field section, if the custom-field limit
 * check fails. It then fills parts the caller left unset from the stored record returned by
 * GetInstitution, and builds the parameters of the "UpdateInstitution" stored procedure. Inside
 * the transaction it writes the contact, address, billing export, custom fields, survey questions,
 * risk reviews, item type and constraint configurations and ATM profiles before running the main
 * command. Deferred removals, scanners, label ids, memo posts, roles, approval profiles and a
 * change-log entry follow, and a running boolean decides whether the transaction commits or rolls
 * back.
 */
using Syrinex.EvvaDex;
using Syrinex.Direct.Utility;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        #region Institution

        /// <summary>
        /// Updates the instituion record by its parameters.
        /// </summary>
        public static CRUDOperationStatus UpdateInstitution(Institution institution, string userName)
        {
            // bResult is never changed after this line. Wherever it is ORed into blnResult in the
            // roles and approval-profile blocks, it therefore always contributes true.
            bool bResult = true;

            // The timestamp check runs before anything is read or written. Any status other than
            // Success is handed straight back to the caller, so no stored record is loaded and no
            // connection is opened.
            CRUDOperationStatus timeStampValidationStatus = CheckInstitutionTimeStamp(institution);

            if (timeStampValidationStatus != CRUDOperationStatus.Success)
                return timeStampValidationStatus;

            // The limit checks run only when the edited section is exactly "Merchant Setup -
            // Custom Fields". This comparison is case-sensitive and does not trim, unlike the
            // change-log comparisons near the end of the method.
            if (institution.ModifiedData == "Merchant Setup - Custom Fields")
            {
                // For each field in state New, CheckCustomFieldLimits receives the whole
                // collection's count, not the number of new fields. For example, three deposit
                // fields of which one is New give one call with a count of 3. Two New fields
                // repeat that same call twice. The first status other than Success is returned at
                // once.
                foreach(CustomField field in institution.MerchantDepositCustomFields)
                {
                    if(field.State == ObjectState.New)
                    {
                        CRUDOperationStatus checkStatus = CheckCustomFieldLimits(institution.InstitutionId, "Institution", institution.MerchantDepositCustomFields.Count, "Deposit");

                        if (checkStatus != CRUDOperationStatus.Success)
                            return checkStatus;
                    }
                }

                // Item fields are checked the same way. The category passed here is "Check",
                // whereas UpdateCustomFieldDisplayOrder further down receives "Item" for this same
                // list.
                foreach (CustomField field in institution.MerchantItemCustomFields)
                {
                    if (field.State == ObjectState.New)
                    {
                        CRUDOperationStatus checkStatus = CheckCustomFieldLimits(institution.InstitutionId, "Institution", institution.MerchantItemCustomFields.Count, "Check");

                        if (checkStatus != CRUDOperationStatus.Success)
                            return checkStatus;
                    }
                }

                // Batch and coupon fields follow the same rule with the categories "Batch" and
                // "Coupon". A failing status from any of the four loops ends the update before the
                // stored record is loaded.
                foreach (CustomField field in institution.MerchantBatchCustomFields)
                {
                    if (field.State == ObjectState.New)
                    {
                        CRUDOperationStatus checkStatus = CheckCustomFieldLimits(institution.InstitutionId, "Institution", institution.MerchantBatchCustomFields.Count, "Batch");

                        if (checkStatus != CRUDOperationStatus.Success)
                            return checkStatus;
                    }
                }

                foreach (CustomField field in institution.MerchantCouponCustomFields)
                {
                    if (field.State == ObjectState.New)
                    {
                        CRUDOperationStatus checkStatus = CheckCustomFieldLimits(institution.InstitutionId, "Institution", institution.MerchantCouponCustomFields.Count, "Coupon");

                        if (checkStatus != CRUDOperationStatus.Success)
                            return checkStatus;
                    }
                }
            }

            // SetListProperties runs on every request that passes validation, and always before
            // the property flags are tested below.
            institution.SetListProperties();

            // When this combined test on the nine flags returns false, the stored institution is
            // loaded once. Each part whose own flag is unset is then taken from it, so those parts
            // reach the stored procedure with their stored values rather than the incoming ones.
            if (institution.IsPropertySet(Institution.PropertyFlags.NotificationProfile
                                         | Institution.PropertyFlags.PayeeEndorsement
                                         | Institution.PropertyFlags.MerchantBatchCustomFieldGroupId
                                         | Institution.PropertyFlags.MerchantDepositCustomFields
                                         | Institution.PropertyFlags.MerchantItemCustomFields
                                         | Institution.PropertyFlags.BranchDepositCustomFields
                                         | Institution.PropertyFlags.BranchItemCustomFields
                                         | Institution.PropertyFlags.ItemTypeConfiguration
                                         | Institution.PropertyFlags.MerchantCouponCustomFieldGroupId) == false)

            {
                // current supplies the stored values for every unset part below. It is read before
                // the connection and transaction further down are opened.
                Institution current = GetInstitution(institution.InstitutionId);
                // Without this copy, an unset notification profile would reach the stored
                // procedure as whatever the incoming object holds. Guid.Empty there would become
                // NULL.
                if (institution.IsPropertySet(Institution.PropertyFlags.NotificationProfile) == false)
                {
                    institution.NotificationProfileId = current.NotificationProfileId;
                }

                if (institution.IsPropertySet(Institution.PropertyFlags.PayeeEndorsement) == false)
                {
                    institution.PayeeEndorsementConfig = current.PayeeEndorsementConfig;
                }


                // For batch and coupon custom fields, the group id and the field list are copied
                // together. The group parameter, UpdateCustomFieldGroup and
                // UpdateCustomFieldDisplayOrder below therefore all see the stored pair rather
                // than a mix of stored and incoming data.
                if (institution.IsPropertySet(Institution.PropertyFlags.MerchantBatchCustomFieldGroupId) == false)
                {
                    institution.MerchantBatchCustomFieldGroupId = current.MerchantBatchCustomFieldGroupId;
                    institution.MerchantBatchCustomFields = current.MerchantBatchCustomFields;
                }

                if (institution.IsPropertySet(Institution.PropertyFlags.MerchantCouponCustomFieldGroupId) == false)
                {
                    institution.MerchantCouponCustomFieldGroupId = current.MerchantCouponCustomFieldGroupId;
                    institution.MerchantCouponCustomFields = current.MerchantCouponCustomFields;
                }

                // Deposit, item and branch lists are not replaced wholesale. When the incoming
                // list has entries and its flag is unset, FixCustomFieldsData receives the
                // incoming and stored lists. An empty incoming list skips the call entirely.
                if (institution.MerchantDepositCustomFields.Count > 0 && institution.IsPropertySet(Institution.PropertyFlags.MerchantDepositCustomFields) == false)
                {
                    FixCustomFieldsData(institution.MerchantDepositCustomFields, current.MerchantDepositCustomFields);
                }

                if (institution.MerchantItemCustomFields.Count > 0 && institution.IsPropertySet(Institution.PropertyFlags.MerchantItemCustomFields) == false)
                {
                    FixCustomFieldsData(institution.MerchantItemCustomFields, current.MerchantItemCustomFields);
                }

                if (institution.BranchDepositCustomFields.Count > 0 && institution.IsPropertySet(Institution.PropertyFlags.BranchDepositCustomFields) == false)
                {
                    FixCustomFieldsData(institution.BranchDepositCustomFields, current.BranchDepositCustomFields);
                }

                if (institution.BranchItemCustomFields.Count > 0 && institution.IsPropertySet(Institution.PropertyFlags.BranchItemCustomFields) == false)
                {
                    FixCustomFieldsData(institution.BranchItemCustomFields, current.BranchItemCustomFields);
                }

                // The item type configuration is reconciled only when it is present, marked
                // Modified, and its flag is unset. A New or unchanged configuration is left as it
                // arrived.
                if (institution.ItemTypeConfiguration != null
                    && institution.ItemTypeConfiguration.ObjectState == ObjectState.Modified
                    && institution.IsPropertySet(Institution.PropertyFlags.ItemTypeConfiguration) == false)
                {
                    FixItemTypeConfigurationData(institution.ItemTypeConfiguration, current.ItemTypeConfiguration);
                }
            }

            // blnResult collects the outcome of the write steps inside the transaction. It starts
            // false, and most steps OR their success into it, so a single success is enough to
            // make it true.
            bool blnResult = false;

            Database db = GetDatabase();
            // The parameter names added below must match those of the "UpdateInstitution" stored
            // procedure. The command is only built here. It is executed much later, after the
            // dependent records whose ids it carries have been written in the same transaction.
            DbCommand comand = db.GetStoredProcCommand("UpdateInstitution");

            // InstitutionId is the only key passed. Name, description and routing number follow as
            // plain strings, with no NULL mapping or trimming here.
            db.AddInParameter(comand, "@InstitutionId", SqlDbType.UniqueIdentifier, institution.InstitutionId);

            db.AddInParameter(comand, "@Name", SqlDbType.VarChar, institution.Name);
            db.AddInParameter(comand, "@Description", SqlDbType.VarChar, institution.Description);

            db.AddInParameter(comand, "@PrimaryRoutingNumber", SqlDbType.VarChar, institution.PrimaryTR);
            db.AddInParameter(comand, "@CreditsFirst", SqlDbType.Bit, institution.CreditsFirst);
            db.AddInParameter(comand, "@Geolocation", SqlDbType.Bit, institution.Geolocation);
            // The survey flags and grace period come from SurveySettings, while
            // PasswordGracePeriod is a separate value on the institution itself.
            db.AddInParameter(comand, "@IsSurveyEnabled", SqlDbType.Bit, institution.SurveySettings.IsSurveyEnabled);
            db.AddInParameter(comand, "@GracePeriod", SqlDbType.Int, institution.SurveySettings.GracePeriod);
            db.AddInParameter(comand, "@PasswordGracePeriod", SqlDbType.Int, institution.PasswordGracePeriod);
            db.AddInParameter(comand, "@EnableEmailAlert", SqlDbType.Bit, institution.EnableEmailAlert);
            db.AddInParameter(comand, "@AllowSingleUserToFinishSurvey", SqlDbType.Bit, institution.SurveySettings.AllowSingleUserToFinishSurvey);

            // The contact id is sent even when the contact is New, because AddCustomerContact runs
            // inside the transaction before this command executes. A contact marked Remove is sent
            // as NULL and deleted in the same transaction.
            if (institution.PrimaryContact != null && institution.PrimaryContact.ObjectState != ObjectState.Remove)
                db.AddInParameter(comand, "@CustomerContactId", SqlDbType.UniqueIdentifier, institution.PrimaryContact.CustomerContactId);
            else
                db.AddInParameter(comand, "@CustomerContactId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // The address follows the same rule as the contact: its id is sent unless it is marked
            // Remove, and a New address is inserted before the command runs.
            if (institution.PrimaryAddress != null && institution.PrimaryAddress.ObjectState != ObjectState.Remove)
                db.AddInParameter(comand, "@CustomerAddressId", SqlDbType.UniqueIdentifier, institution.PrimaryAddress.CustomerAddressId);
            else
                db.AddInParameter(comand, "@CustomerAddressId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // Optional reference ids share one rule: Guid.Empty is sent as DBNull.Value, so the
            // column receives NULL. For example, a MerchantDepositGroupId of Guid.Empty gives
            // @MerchantDepositGroupId = NULL, and any other value passes through unchanged.
            if (institution.MerchantDepositGroupId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantDepositGroupId", SqlDbType.UniqueIdentifier, institution.MerchantDepositGroupId);
            else
                db.AddInParameter(comand, "@MerchantDepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.BranchDepositGroupId != Guid.Empty)
                db.AddInParameter(comand, "@BranchDepositGroupId", SqlDbType.UniqueIdentifier, institution.BranchDepositGroupId);
            else
                db.AddInParameter(comand, "@BranchDepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // The branch deployment group is sent under the parameter name "@DeploymentGroupId",
            // while the merchant one below keeps its full name.
            if (institution.BranchDeploymentGroupId != Guid.Empty)
                db.AddInParameter(comand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, institution.BranchDeploymentGroupId);
            else
                db.AddInParameter(comand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantDeploymentGroupId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantDeploymentGroupId", SqlDbType.UniqueIdentifier, institution.MerchantDeploymentGroupId);
            else
                db.AddInParameter(comand, "@MerchantDeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // The item type configuration id is sent unless the configuration is marked Remove. A
            // New configuration is inserted before the command runs. A removed one is sent as
            // NULL, and its deletion is postponed until after the command has executed.
            if (institution.ItemTypeConfiguration != null && institution.ItemTypeConfiguration.ObjectState != ObjectState.Remove)
                db.AddInParameter(comand, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, institution.ItemTypeConfiguration.ItemTypeConfigurationId);
            else
                db.AddInParameter(comand, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // The item constraint configuration uses the same sending and deferred-removal rule as
            // the item type configuration.
            if (institution.ItemConstraintConfiguration != null && institution.ItemConstraintConfiguration.ObjectState != ObjectState.Remove)
                db.AddInParameter(comand, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, institution.ItemConstraintConfiguration.ItemConstraintConfigurationId);
            else
                db.AddInParameter(comand, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantIqaConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantIqaConfigurationId);
            else
                db.AddInParameter(comand, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantWebIqaConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantWebIqaConfigurationId);
            else
                db.AddInParameter(comand, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // AccessibleMerchantRoles is passed as an int without any NULL mapping, so its zero
            // value is sent as 0.
            db.AddInParameter(comand, "@AccessibleMerchantRoles", SqlDbType.Int, institution.AccessibleMerchantRoles);

            if (institution.BranchIqaConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.BranchIqaConfigurationId);
            else
                db.AddInParameter(comand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.ApiIqaConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.ApiIqaConfigurationId);
            else
                db.AddInParameter(comand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantDisplayConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantDisplayConfigurationId);
            else
                db.AddInParameter(comand, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantWebDisplayConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantWebDisplayConfigurationId);
            else
                db.AddInParameter(comand, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.BranchDisplayConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.BranchDisplayConfigurationId);
            else
                db.AddInParameter(comand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.ApiDisplayConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.ApiDisplayConfigurationId);
            else
                db.AddInParameter(comand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantCaptureConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantCaptureConfigurationId);
            else
                db.AddInParameter(comand, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantWebCaptureConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantWebCaptureConfigurationId);
            else
                db.AddInParameter(comand, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.BranchCaptureConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.BranchCaptureConfigurationId);
            else
                db.AddInParameter(comand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.ApiCaptureConfigurationId != Guid.Empty)
                db.AddInParameter(comand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.ApiCaptureConfigurationId);
            else
                db.AddInParameter(comand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.ClientBranchProfileId != Guid.Empty)
                db.AddInParameter(comand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, institution.ClientBranchProfileId);
            else
                db.AddInParameter(comand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.ApiBranchProfileId != Guid.Empty)
                db.AddInParameter(comand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, institution.ApiBranchProfileId);
            else
                db.AddInParameter(comand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // A custom field group id is sent only when the id is set and its list is non-null
            // with at least one entry. For example, a deposit group id with an empty list is sent
            // as NULL. This matches the empty lists being skipped by UpdateCustomFieldGroup below.
            if (institution.MerchantDepositCustomFieldGroupId != Guid.Empty && institution.MerchantDepositCustomFields != null && institution.MerchantDepositCustomFields.Count > 0)
                db.AddInParameter(comand, "@MerchantDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantDepositCustomFieldGroupId);
            else
                db.AddInParameter(comand, "@MerchantDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantItemCustomFieldGroupId != Guid.Empty && institution.MerchantItemCustomFields != null && institution.MerchantItemCustomFields.Count > 0)
                db.AddInParameter(comand, "@MerchantItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantItemCustomFieldGroupId);
            else
                db.AddInParameter(comand, "@MerchantItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.MerchantBatchCustomFieldGroupId != Guid.Empty && institution.MerchantBatchCustomFields != null && institution.MerchantBatchCustomFields.Count > 0)
                db.AddInParameter(comand, "@MerchantBatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantBatchCustomFieldGroupId);
            else
                db.AddInParameter(comand, "@MerchantBatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            
            // The coupon group id checks only the id, so it is sent even when the coupon list is
            // empty.
            if(institution.MerchantCouponCustomFieldGroupId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantCouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantCouponCustomFieldGroupId);
            else
                db.AddInParameter(comand, "@MerchantCouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.BranchDepositCustomFieldGroupId != Guid.Empty && institution.BranchDepositCustomFields != null && institution.BranchDepositCustomFields.Count > 0)
                db.AddInParameter(comand, "@BranchDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.BranchDepositCustomFieldGroupId);
            else
                db.AddInParameter(comand, "@BranchDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (institution.BranchItemCustomFieldGroupId != Guid.Empty && institution.BranchItemCustomFields != null && institution.BranchItemCustomFields.Count > 0)
                db.AddInParameter(comand, "@BranchItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.BranchItemCustomFieldGroupId);
            else
                db.AddInParameter(comand, "@BranchItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // DateTime.MinValue is mapped to NULL, and any other end-of-day value is passed as a
            // DateTime.
            if (institution.BranchEndOfDay != DateTime.MinValue)
                db.AddInParameter(comand, "@BranchEndOfDay", SqlDbType.DateTime, institution.BranchEndOfDay);
            else
                db.AddInParameter(comand, "@BranchEndOfDay", SqlDbType.DateTime, DBNull.Value);

            // The payee endorsement, custom field limits, approval options and item-level reject
            // override are each passed as XML text produced from the institution object.
            string payeeEndorsementStr = institution.WritePayeeEndorsementToXml();
            db.AddInParameter(comand, "@PayeeEndorsement", SqlDbType.Xml, payeeEndorsementStr);

            // The notification profile id may have been replaced by the stored one above.
            // Guid.Empty still becomes NULL.
            if (institution.NotificationProfileId != Guid.Empty)
                db.AddInParameter(comand, "@NotifyProfileId", SqlDbType.UniqueIdentifier, institution.NotificationProfileId);
            else
                db.AddInParameter(comand, "@NotifyProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);

            string customFieldLimitsData = institution.WriteCustomFieldLimitsToXml();
            db.AddInParameter(comand, "@CustomFieldLimits", SqlDbType.Xml, customFieldLimitsData);

            // The three-state flag becomes a nullable bit: Inherit sends NULL, Enabled sends 1,
            // and any other value sends 0.
            if (institution.InheritableOptions.MemoPostEnabled != InheritableFlag.Inherit)
                db.AddInParameter(comand, "@MemoPostEnabled", SqlDbType.Bit, institution.InheritableOptions.MemoPostEnabled == InheritableFlag.Enabled);
            else
                db.AddInParameter(comand, "@MemoPostEnabled", SqlDbType.Bit, DBNull.Value);

            //*******************************************
            // Approval Profile
            //*******************************************
            if (institution.MerchantApprovalProfileId != Guid.Empty)
                db.AddInParameter(comand, "@MerchantApprovalProfileId", SqlDbType.UniqueIdentifier, institution.MerchantApprovalProfileId);
            else
                db.AddInParameter(comand, "@MerchantApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // XmlFactory.ToXmlDoc turns ApprovalOptions into an XML document. OuterXml gives the
            // full text, including the root element, for the Xml parameter.
            string approvalOptionsStr = Syrinex.Direct.Utility.XmlFactory.ToXmlDoc(institution.ApprovalOptions).OuterXml;
            db.AddInParameter(comand, "@ApprovalOptions", SqlDbType.Xml, approvalOptionsStr);
            // The three MFA options are passed as bits straight from MfaOptions.
            db.AddInParameter(comand, "@MfaOutOfBand", SqlDbType.Bit, institution.MfaOptions.OutOfBand);
            db.AddInParameter(comand, "@MfaUserContactPrompt", SqlDbType.Bit, institution.MfaOptions.UserContactPrompt);
            db.AddInParameter(comand, "@ThreatMetrix", SqlDbType.Bit, institution.MfaOptions.ThreatMetrix);

            // Amount limits are multiplied by 100 before sending, so a limit of 250.75 is sent as
            // 25075. A null limit is sent as NULL. The cast to object lets both branches of the
            // conditional share one type.
            db.AddInParameter(comand, "@UsdItemAmountLimit", SqlDbType.Decimal, institution.UsdItemAmountLimit != null ? institution.UsdItemAmountLimit.Value * 100 : (object)DBNull.Value);
            db.AddInParameter(comand, "@CadItemAmountLimit", SqlDbType.Decimal, institution.CadItemAmountLimit != null ? institution.CadItemAmountLimit.Value * 100 : (object)DBNull.Value);
            // The billing export id is sent unless it is marked Remove. That export's New,
            // Modified or Remove write runs in the transaction before this command executes.
            if (institution.XAABillingExportConfiguration != null && institution.XAABillingExportConfiguration.ObjectState != ObjectState.Remove)
                db.AddInParameter(comand, "@XAABillingExportConfigurationId", SqlDbType.UniqueIdentifier, institution.XAABillingExportConfiguration.XAABillingExportConfigurationId);
            else
                db.AddInParameter(comand, "@XAABillingExportConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);

            db.AddInParameter(comand, "@ItemLevelRejectOverride", SqlDbType.Xml, institution.WriteItemLevelRejectOverrideToXml());

            // These display and notification switches are passed as bits without transformation.
            db.AddInParameter(comand, "@SendRescanRequestEmail", SqlDbType.Bit, institution.SendRescanRequestEmail);
            db.AddInParameter(comand, "@IncludeCCBranchContact", SqlDbType.Bit, institution.IncludeCCBranchContact);
            db.AddInParameter(comand, "@ShowDepositGroupInDashboard", SqlDbType.Bit, institution.ShowDepositGroupInDashboard);

            db.AddInParameter(comand, "@SurveyReminder", SqlDbType.Bit, institution.SurveySettings.SurveyReminder);
            // ReminderBeforeDays is sent as an int as it stands. No range is enforced at this
            // point.
            db.AddInParameter(comand, "@ReminderBeforeDays", SqlDbType.Int, institution.SurveySettings.ReminderBeforeDays);

            // Time zone, culture and date-time format strings are passed through unchanged.
            // Nothing here checks that they are valid names or patterns.
            db.AddInParameter(comand, "@TimeZone", SqlDbType.VarChar, institution.TimeZone);
            db.AddInParameter(comand, "@CultureInfo", SqlDbType.VarChar, institution.CultureInfo);
            db.AddInParameter(comand, "@DateTimeFormat", SqlDbType.VarChar, institution.DateTimeFormat);


            // One connection and one transaction are used for everything that follows. Each helper
            // below that receives transaction is given this same object, and the main command is
            // executed on it near the end.
            DbConnection connection = db.CreateConnection();
            connection.Open();

            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // A New contact is inserted and a Modified one is updated. A return value of
                // exactly 1 counts as success. Anything else rolls back and returns Fail before
                // the main command runs. A contact marked Remove is deleted, and its result is not
                // checked.
                if (institution.PrimaryContact != null)
                {
                    if (institution.PrimaryContact.ObjectState == ObjectState.New)
                    {
                        blnResult |= AddCustomerContact(institution.PrimaryContact, transaction) == 1;
                        if (!blnResult)
                        {
                            transaction.Rollback();
                            connection.Close();

                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (institution.PrimaryContact.ObjectState == ObjectState.Modified)
                    {
                        blnResult |= UpdateCustomerContact(institution.PrimaryContact, transaction) == 1;
                        if (!blnResult)
                        {
                            transaction.Rollback();
                            connection.Close();

                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (institution.PrimaryContact.ObjectState == ObjectState.Remove) //remove
                    {
                        RemoveCustomerContact(institution.PrimaryContact.CustomerContactId, transaction);
                    }
                }


                // Because these results are ORed into blnResult, this rollback happens only while
                // no earlier step has set it true. For example, after a successful contact insert,
                // a failed address insert still leaves blnResult true.
                if (institution.PrimaryAddress != null)
                {
                    if (institution.PrimaryAddress.ObjectState == ObjectState.New)
                    {
                        blnResult |= AddCustomerAddress(institution.PrimaryAddress, transaction) == 1;
                        if (!blnResult)
                        {
                            transaction.Rollback();
                            connection.Close();

                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (institution.PrimaryAddress.ObjectState == ObjectState.Modified)
                    {
                        blnResult |= UpdateCustomerAddress(institution.PrimaryAddress, transaction) == 1;
                        if (!blnResult)
                        {
                            transaction.Rollback();
                            connection.Close();

                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (institution.PrimaryAddress.ObjectState == ObjectState.Remove) //remove
                    {
                        RemoveCustomerAddress(institution.PrimaryAddress.CustomerAddressId, transaction);
                    }
                }

                // Billing export follows the same New/Modified/Remove pattern as the contact and
                // address.
                if (institution.XAABillingExportConfiguration != null)
                {
                    // The New and Modified branches require exactly 1 from their helper, the same
                    // as for the contact and address.
                    if (institution.XAABillingExportConfiguration.ObjectState == ObjectState.New)
                    {
                        blnResult |= AddXAABillingExportConfiguration(institution.XAABillingExportConfiguration, transaction) == 1;
                        if (!blnResult)
                        {
                            transaction.Rollback();
                            connection.Close();

                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (institution.XAABillingExportConfiguration.ObjectState == ObjectState.Modified)
                    {
                        blnResult |= UpdateXAABillingExportConfiguration(institution.XAABillingExportConfiguration, transaction) == 1;
                        if (!blnResult)
                        {
                            transaction.Rollback();
                            connection.Close();

                            return CRUDOperationStatus.Fail;
                        }
                    }
                    else if (institution.XAABillingExportConfiguration.ObjectState == ObjectState.Remove) //remove
                    {
                        // The export is deleted here, before the main command that was built with
                        // NULL for its id. This differs from the item type and constraint
                        // removals, which wait until after the command.
                        RemoveXAABillingExportConfiguration(institution.XAABillingExportConfiguration.XAABillingExportConfigurationId, transaction);
                    }
                }


                #region UpdateCustomFieldGroup

                // UpdateCustomFieldGroup runs for each non-empty list, always with the owner type
                // "Institution" and this institution's id. A null or empty list is skipped, and
                // none of these calls is checked for success.
                if (institution.MerchantDepositCustomFields != null && institution.MerchantDepositCustomFields.Count > 0)
                    UpdateCustomFieldGroup(institution.MerchantDepositCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.MerchantItemCustomFields != null && institution.MerchantItemCustomFields.Count > 0)
                    UpdateCustomFieldGroup(institution.MerchantItemCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.MerchantBatchCustomFields != null && institution.MerchantBatchCustomFields.Count > 0)
                    UpdateCustomFieldGroup(institution.MerchantBatchCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.MerchantCouponCustomFields != null && institution.MerchantCouponCustomFields.Count > 0)
                    UpdateCustomFieldGroup(institution.MerchantCouponCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.BranchDepositCustomFields != null && institution.BranchDepositCustomFields.Count > 0)
                    UpdateCustomFieldGroup(institution.BranchDepositCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.BranchItemCustomFields != null && institution.BranchItemCustomFields.Count > 0)
                    UpdateCustomFieldGroup(institution.BranchItemCustomFields, "Institution", institution.InstitutionId, transaction);


                // The display order is updated whenever the group id is set, whatever the list's
                // size. The categories passed are "Deposit", "Item", "Batch" and "Coupon". Branch
                // lists get no display-order update here.
                if (institution.MerchantDepositCustomFieldGroupId != Guid.Empty)
                   UpdateCustomFieldDisplayOrder(institution.MerchantDepositCustomFields, institution.InstitutionId, "Institution", "Deposit", transaction);

                if (institution.MerchantItemCustomFieldGroupId != Guid.Empty)
                    UpdateCustomFieldDisplayOrder(institution.MerchantItemCustomFields, institution.InstitutionId, "Institution", "Item", transaction);

                if (institution.MerchantBatchCustomFieldGroupId != Guid.Empty)
                    UpdateCustomFieldDisplayOrder(institution.MerchantBatchCustomFields, institution.InstitutionId, "Institution", "Batch", transaction);

                if (institution.MerchantCouponCustomFieldGroupId != Guid.Empty)
                    UpdateCustomFieldDisplayOrder(institution.MerchantCouponCustomFields, institution.InstitutionId, "Institution", "Coupon", transaction);
                #endregion UpdateCustomFieldGroup

                #region Update Survery questions

                // The primary question list is written first. IsQuestionHasUserResponse is read
                // right after UpdateSurveyQuestionsGroup, and when it is true the whole
                // transaction is rolled back and QuestionHasUserResponse is returned instead of
                // Fail.
                if (institution.SurveySettings != null)
                {
                    if (institution.SurveySettings.SurveyQuestions.Count > 0)
                    {
                        UpdateSurveyQuestionsGroup(institution.SurveySettings.SurveyQuestions, transaction);

                        if (IsQuestionHasUserResponse)
                        {
                            transaction.Rollback();
                            connection.Close();

                            return CRUDOperationStatus.QuestionHasUserResponse;
                        }
                    }

                    // The other-language question list is written without that flag being checked,
                    // and an empty list is skipped.
                    if (institution.SurveySettings.SurveyQuestionsInOtherLanguage.Count > 0)
                    {
                        UpdateSurveyQuestionsGroup(institution.SurveySettings.SurveyQuestionsInOtherLanguage, transaction);
                    }

                }

                #endregion

                #region Update RiskReviewConfigs

                // Each risk review configuration is handled according to its state. Any state
                // other than New, Modified or Remove is ignored. The return values are not
                // inspected, so these calls never change blnResult.
                if (institution.RiskReviewConfigs != null && institution.RiskReviewConfigs.Count > 0)
                {
                    foreach (var config in institution.RiskReviewConfigs)
                    {
                        switch (config.State)
                        {
                            case ObjectState.New:
                                AddRiskReviewConfiguration(config, transaction);
                                break;
                            case ObjectState.Modified:
                                UpdateRiskReviewConfiguration(config, transaction);
                                break;
                            case ObjectState.Remove:
                                RemoveRiskReviewConfiguration(config, transaction);
                                break;

                        }
                    }
                }

                #endregion

                #region Update Item Type Configuration

                // The None and Remove states skip this block. New inserts and Modified updates,
                // with the result ORed into blnResult. Remove is handled after the main command.
                if (institution.ItemTypeConfiguration != null &&
                    institution.ItemTypeConfiguration.ObjectState != ObjectState.None &&
                    institution.ItemTypeConfiguration.ObjectState != ObjectState.Remove)
                {
                    if (institution.ItemTypeConfiguration.ObjectState == ObjectState.New)
                    {
                        blnResult |= AddItemTypeConfiguration(institution.ItemTypeConfiguration, transaction);
                    }
                    else if (institution.ItemTypeConfiguration.ObjectState == ObjectState.Modified)
                    {
                        blnResult |= UpdateItemTypeConfiguration(institution.ItemTypeConfiguration, transaction);
                    }

                    if (!blnResult)
                    {
                        transaction.Rollback();
                        connection.Close();

                        return CRUDOperationStatus.Fail;
                    }
                }

                #endregion Item Type Configuration

                #region Update ATM Profiles
                // ATM profiles are updated only when the list is non-empty. userName is passed
                // through, and the result is not checked.
                if (institution.ATMProfiles != null && institution.ATMProfiles.Count > 0)
                    UpdateATMProfiles(institution.ATMProfiles, transaction, userName);

                #endregion

                #region Item Constraint Configuration

                // The item constraint configuration follows the same New/Modified rule as the item
                // type configuration, and its removal is deferred in the same way.
                if (institution.ItemConstraintConfiguration != null &&
                    institution.ItemConstraintConfiguration.ObjectState != ObjectState.None &&
                    institution.ItemConstraintConfiguration.ObjectState != ObjectState.Remove)
                {
                    if (institution.ItemConstraintConfiguration.ObjectState == ObjectState.New)
                    {
                        blnResult |= AddItemConstraintConfiguration(institution.ItemConstraintConfiguration, transaction);
                    }
                    else if (institution.ItemConstraintConfiguration.ObjectState == ObjectState.Modified)
                    {
                        blnResult |= UpdateItemConstraintConfiguration(institution.ItemConstraintConfiguration, transaction);
                    }

                    if (!blnResult)
                    {
                        transaction.Rollback();
                        connection.Close();

                        return CRUDOperationStatus.Fail;
                    }
                }
                #endregion

                // This is an assignment, not an OR. From here on, blnResult reflects only the
                // routing numbers, the main command and the amount limits. Every outcome collected
                // above is replaced.
                blnResult = SaveInstitutionRoutingNumbers(institution, transaction);

                // The main command runs in the transaction. Only an affected-row count of exactly
                // 1 keeps blnResult true. A count of 0, or -1, makes it false and leads to
                // rollback below.
                blnResult &= db.ExecuteNonQuery(comand, transaction) == 1;

                // SaveAmountLimits receives the institution id, the value 2 and the inheritable
                // options. If any of the three steps returned false, the transaction is rolled
                // back and Fail is returned.
                blnResult &= SaveAmountLimits(institution.InstitutionId, 2, institution.InheritableOptions, transaction);
                if (!blnResult)
                {
                    transaction.Rollback();
                    connection.Close();

                    return CRUDOperationStatus.Fail;
                }

                // This removal runs only after the stored procedure has been given NULL for
                // @ItemTypeConfigurationId. The configuration is therefore deleted after the
                // institution update that stopped passing its id. The result is not checked.
                if (institution.ItemTypeConfiguration != null && institution.ItemTypeConfiguration.ObjectState == ObjectState.Remove) //remove
                {
                    RemoveItemTypeConfiguration(institution.ItemTypeConfiguration.ItemTypeConfigurationId, transaction);
                }

                if (institution.ItemConstraintConfiguration != null &&
                    institution.ItemConstraintConfiguration.ObjectState == ObjectState.Remove) //remove
                {
                    // The constraint configuration is deleted at the same point and for the same
                    // reason, and its result is also not checked.
                    RemoveItemConstraintConfiguration(institution.ItemConstraintConfiguration.ItemConstraintConfigurationId, transaction);
                }

                // Scanners are updated on every path that reaches here. Their outcome does not
                // affect blnResult.
                UpdateInstitutionScanners(institution, transaction);

                // Label ids are updated only for the four merchant lists, and only after both
                // UpdateCustomFieldGroup and the main command have run.
                if (institution.MerchantDepositCustomFields != null && institution.MerchantDepositCustomFields.Count > 0)
                    UpdateCustomFieldLabelId(institution.MerchantDepositCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.MerchantItemCustomFields != null && institution.MerchantItemCustomFields.Count > 0)
                    UpdateCustomFieldLabelId(institution.MerchantItemCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.MerchantBatchCustomFields != null && institution.MerchantBatchCustomFields.Count > 0)
                    UpdateCustomFieldLabelId(institution.MerchantBatchCustomFields, "Institution", institution.InstitutionId, transaction);

                if (institution.MerchantCouponCustomFields != null && institution.MerchantCouponCustomFields.Count > 0)
                    UpdateCustomFieldLabelId(institution.MerchantCouponCustomFields, "Institution", institution.InstitutionId, transaction);

                // Every memo post configuration is stamped with this institution's id, even if it
                // is unchanged, but only those not in state None are saved. The results are ORed
                // in, so a failed save here cannot turn blnResult false.
                foreach (var memoPostConfig in institution.MemoPostConfigs)
                {
                    memoPostConfig.InstitutionId = institution.InstitutionId;
                    if (memoPostConfig.ObjectState != ObjectState.None)
                    {
                        blnResult |= UpdateMemoPostConfig(memoPostConfig, userName, transaction);
                    }

                }

                #region Update User Roles
                // Updating user roles is a bit complex because if an adminstrator
                // decides that a given institution can NO LONGER have a given role, then
                // the corresponding users must have that role REMOVED.  If we only add roles,
                // then the removal of the role at the institution level will have no effect.
                //
                // To facilitate this, all roles are removed from the institution, and then 
                // the list is recreated from the list.
                //
#pragma warning disable 219
                int rvalue = RemoveAllRolesFromInstitution(institution.InstitutionId);
                // All roles are removed, then the institution's role list is added again. A
                // removal result of -1 skips the add and leaves rvalue at -1. An add result of 0
                // ORs true into blnResult, and any other value leaves it as it was.
                if (rvalue != -1)
                    rvalue = AddRolesToInstitution(institution.InstitutionId, institution.InstitutionRoles);
                if (rvalue == 0)
                    blnResult |= bResult;


                #endregion

                #region Update Approval Profiles
                // Updating approval profiles is a bit complex because if an adminstrator
                // decides that a given institution can NO LONGER have a given approval profile, then
                // the corresponding users must have that approval profile REMOVED.  If we only add approval profile,
                // then the removal of the approval profile at the institution level will have no effect.
                //
                // To facilitate this, all approval profile are removed from the institution,
                // then the list is recreated from the list.
                //
                int profileResult = RemoveApprovalProfilesFromInstitution(institution.InstitutionId);
                // Approval profiles use the same remove-then-add scheme as roles, with
                // AssociatedApprovalProfiles as the new list. A result of 0 from the add step ORs
                // true into blnResult.
                if (profileResult != -1)
                    profileResult = AddApprovalProfilesToInstitution(institution.InstitutionId,
                        institution.AssociatedApprovalProfiles);
                if (profileResult == 0)
                    blnResult |= bResult;
#pragma warning restore 219

                #endregion

                // ModifiedData is trimmed and compared, ignoring case, against fifteen section
                // names. A match skips the change-log entry. For example, " contacts " writes no
                // entry, while any text outside the list writes one.
                if (!string.Equals(institution.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Address", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Contacts", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Item Types", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "ATM Profiles", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "User Roles", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Branch/API Setup - Default Profiles", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Branch/API Setup - Custom Fields", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Branch/API Setup - Scanners", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Branch/API Setup - Item Constraints", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Merchant Setup - Default Profiles", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Merchant Setup - Inherited Options", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Merchant Setup - Custom Fields", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "Merchant Setup - Custom Field Limits", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(institution.ModifiedData.Trim(), "ACH Opt-Out", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The entry records the user, the object type Institution, the id, the name,
                    // OperationType.Modify and the section text.
                    ConfigurationChangeLogEntry entry = new ConfigurationChangeLogEntry(userName
                                                                                    , ConfigObjectType.Institution
                                                                                    , institution.InstitutionId
                                                                                    , institution.Name
                                                                                    , OperationType.Modify
                                                                                    , institution.ModifiedData);

                    // The log write joins the transaction, and its result is ORed in, so a failed
                    // log write cannot turn blnResult false.
                    blnResult |= AddConfigurationChangeLog(entry, transaction);
                }

                // The transaction commits only if blnResult is true. Otherwise it rolls back and
                // Fail is returned.
                if (blnResult)
                    transaction.Commit();
                else
                {
                    transaction.Rollback();
                    connection.Close();

                    return CRUDOperationStatus.Fail;
                }
            }
            catch
            {
                // A committed or rolled-back transaction reports a null Connection. If an
                // exception is raised after the transaction has ended, the rollback is therefore
                // skipped, and the original exception is rethrown either way.
                if (transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw;
            }
            finally
            {
                // The connection is closed on every path, including the early returns that already
                // closed it. Closing an already closed connection does not throw.
                connection.Close();
            }

            // Success is reached only after a commit, because every failing branch returns earlier
            // and exceptions are rethrown.
            return CRUDOperationStatus.Success;
        }
        #endregion Institution
    }
}
