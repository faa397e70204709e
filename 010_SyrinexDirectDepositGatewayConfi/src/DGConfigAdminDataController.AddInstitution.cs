/*
 * Inserts a new institution and the rows it depends on, all inside one database transaction. The
 * AddInstitution stored procedure command is built first. Each optional link is mapped to NULL
 * when it is unset, marked for deletion or absent. A connection and transaction are then opened
 * and the related rows are written: contact, address, item type and constraint configurations,
 * billing export and custom field groups. Only after those does the institution row go in,
 * followed by routing numbers, amount limits, scanners, custom field label ids and a change log
 * entry. Every helper receives the same transaction, so a rollback or thrown exception undoes all
 * of them together.
 */
using System;
using System.Configuration;
using System.Data.SqlTypes;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// Data controller to handle Save/Update/Delete the setting data from ConfigurationAdmin module
	/// </summary>
	public partial class DGConfigAdminDataController
	{
		/// <summary>
		/// Add a new Institution
		/// </summary>
		/// <param name="institution">The Institution to be added</param>
		/// <returns>Result</returns>
		public static bool AddInstitution(
			Institution institution,string userName)
		{
			// Result is OR-accumulated across every step, so once any step reports success it
			// stays true; the failure checks that follow each step, apart from the institution
			// insert, fire only while every step so far has returned false.
			bool result = false;

			// Supplies both the command and the connection opened further down, so every write
			// goes to the same database.
			SqlDatabase db = GetDatabase();

			// The command is only configured here. It runs near the end of the try block, after
			// the rows it refers to have been written in the same transaction.
			DbCommand cmd = db.GetStoredProcCommand("AddInstitution");

			// The institution id comes from the caller and is not generated here. The same id also
			// keys the custom field groups and the change log entry below.
			db.AddInParameter(cmd, "@InstitutionId", SqlDbType.UniqueIdentifier, institution.InstitutionId);
	        // Name also becomes the object name in the change log entry.
	        db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, institution.Name);
            db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, institution.Description);
            // Parameter names do not always match property names: PrimaryTR is sent as
            // @PrimaryRoutingNumber. The procedure's parameter names must be kept when properties
            // are renamed.
            db.AddInParameter(cmd, "@PrimaryRoutingNumber", SqlDbType.VarChar, institution.PrimaryTR);

            // Bit flags are passed straight through with no null mapping.
            db.AddInParameter(cmd, "@CreditsFirst", SqlDbType.Bit, institution.CreditsFirst);

            db.AddInParameter(cmd, "@Geolocation", SqlDbType.Bit, institution.Geolocation);

			db.AddInParameter(cmd, "@PasswordGracePeriod", SqlDbType.Int, institution.PasswordGracePeriod);

            db.AddInParameter(cmd, "@EnableEmailAlert", SqlDbType.Bit, institution.EnableEmailAlert);
			
			// A primary contact marked Delete is sent as NULL, so the institution row is not
			// linked to it, while a non-null contact is still written by AddCustomerContact below whatever its
			// state.
			if (institution.PrimaryContact != null && institution.PrimaryContact.ObjectState != ObjectState.Delete)
			{
                db.AddInParameter(cmd, "@CustomerContactId", SqlDbType.UniqueIdentifier, institution.PrimaryContact.CustomerContactId);
			}
			else
			{
				db.AddInParameter(cmd, "@CustomerContactId", SqlDbType.UniqueIdentifier, DBNull.Value);
			}
			// The address follows the same rule as the contact: one marked Delete is sent as NULL,
			// yet AddCustomerAddress still writes any non-null address.
			if (institution.PrimaryAddress != null && institution.PrimaryAddress.ObjectState != ObjectState.Delete)
			{
                db.AddInParameter(cmd, "@CustomerAddressId", SqlDbType.UniqueIdentifier, institution.PrimaryAddress.CustomerAddressId);
			}
            else
            {
				db.AddInParameter(cmd, "@CustomerAddressId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

			// From here on, Guid.Empty stands for an unset id and is sent as NULL instead of as an
			// id value. The same pattern repeats for every group, configuration and profile id
			// below.
			if(institution.MerchantDepositGroupId!=Guid.Empty)
				db.AddInParameter(cmd, "@MerchantDepositGroupId", SqlDbType.UniqueIdentifier, institution.MerchantDepositGroupId);
			else
                db.AddInParameter(cmd, "@MerchantDepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if(institution.BranchDepositGroupId!=Guid.Empty)
				db.AddInParameter(cmd, "@BranchDepositGroupId", SqlDbType.UniqueIdentifier, institution.BranchDepositGroupId);
			else
                db.AddInParameter(cmd, "@BranchDepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            // BranchDeploymentGroupId is sent under the name @DeploymentGroupId.
            if (institution.BranchDeploymentGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, institution.BranchDeploymentGroupId);
			else
                db.AddInParameter(cmd, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if (institution.MerchantDeploymentGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantDeploymentGroupId", SqlDbType.UniqueIdentifier, institution.MerchantDeploymentGroupId);
			else
                db.AddInParameter(cmd, "@MerchantDeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            // The configuration's id is passed whenever the object is non-null, whatever its
            // ObjectState. If the state is not Add, the try block rolls back before this command
            // runs.
            if (institution.ItemTypeConfiguration != null)
				db.AddInParameter(cmd, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, institution.ItemTypeConfiguration.ItemTypeConfigurationId);
			else
                db.AddInParameter(cmd, "@ItemTypeConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if (institution.ItemConstraintConfiguration != null)
				db.AddInParameter(cmd, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, institution.ItemConstraintConfiguration.ItemConstraintConfigurationId);
			else
                db.AddInParameter(cmd, "@ItemConstraintConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if (institution.MerchantIqaConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantIqaConfigurationId);
			else
                db.AddInParameter(cmd, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantWebIqaConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantWebIqaConfigurationId);
			else
                db.AddInParameter(cmd, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if(institution.BranchIqaConfigurationId!=Guid.Empty)
				db.AddInParameter(cmd, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.BranchIqaConfigurationId);
			else
                db.AddInParameter(cmd, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if (institution.ApiIqaConfigurationId != Guid.Empty)
                db.AddInParameter(cmd, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, institution.ApiIqaConfigurationId);
            else
                db.AddInParameter(cmd, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantDisplayConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantDisplayConfigurationId);
			else
                db.AddInParameter(cmd, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantWebDisplayConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantWebDisplayConfigurationId);
			else
                db.AddInParameter(cmd, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.BranchDisplayConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.BranchDisplayConfigurationId);
			else
                db.AddInParameter(cmd, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if (institution.ApiDisplayConfigurationId != Guid.Empty)
                db.AddInParameter(cmd, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, institution.ApiDisplayConfigurationId);
            else
                db.AddInParameter(cmd, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantCaptureConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantCaptureConfigurationId);
			else
                db.AddInParameter(cmd, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantWebCaptureConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.MerchantWebCaptureConfigurationId);
			else
                db.AddInParameter(cmd, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.BranchCaptureConfigurationId != Guid.Empty)
				db.AddInParameter(cmd, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.BranchCaptureConfigurationId);
			else
                db.AddInParameter(cmd, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if (institution.ApiCaptureConfigurationId != Guid.Empty)
                db.AddInParameter(cmd, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, institution.ApiCaptureConfigurationId);
            else
                db.AddInParameter(cmd, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            // The profile ids follow the same empty-to-NULL mapping.
            if (institution.ClientBranchProfileId != Guid.Empty)
                db.AddInParameter(cmd, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, institution.ClientBranchProfileId);
            else
                db.AddInParameter(cmd, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            if (institution.ApiBranchProfileId != Guid.Empty)
                db.AddInParameter(cmd, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, institution.ApiBranchProfileId);
            else
                db.AddInParameter(cmd, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);

			// These are only the group ids. The custom field contents are written separately by
			// UpdateCustomFieldGroup inside the transaction.
			if (institution.MerchantDepositCustomFieldGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantDepositCustomFieldGroupId);
			else
				db.AddInParameter(cmd, "@MerchantDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantItemCustomFieldGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantItemCustomFieldGroupId);
			else
				db.AddInParameter(cmd, "@MerchantItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantBatchCustomFieldGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantBatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantBatchCustomFieldGroupId);
			else
				db.AddInParameter(cmd, "@MerchantBatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.MerchantCouponCustomFieldGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantCouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.MerchantCouponCustomFieldGroupId);
			else
				db.AddInParameter(cmd, "@MerchantCouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.BranchDepositCustomFieldGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@BranchDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.BranchDepositCustomFieldGroupId);
			else
				db.AddInParameter(cmd, "@BranchDepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
			if (institution.BranchItemCustomFieldGroupId != Guid.Empty)
				db.AddInParameter(cmd, "@BranchItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, institution.BranchItemCustomFieldGroupId);
			else
				db.AddInParameter(cmd, "@BranchItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            // DateTime.MinValue marks an unset end of day and is sent as NULL. SQL Server's
            // datetime type cannot hold a date that early.
            if (institution.BranchEndOfDay != DateTime.MinValue)
                db.AddInParameter(cmd, "@BranchEndOfDay", SqlDbType.DateTime, institution.BranchEndOfDay);
            else
                db.AddInParameter(cmd, "@BranchEndOfDay", SqlDbType.DateTime, DBNull.Value);

            // NotificationProfileId is sent under the name @NotifyProfileId.
            if (institution.NotificationProfileId != Guid.Empty)
                db.AddInParameter(cmd, "@NotifyProfileId", SqlDbType.UniqueIdentifier, institution.NotificationProfileId);
            else
                db.AddInParameter(cmd, "@NotifyProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);

			// The institution serializes its own custom field limits into an XML string, which is
			// passed as an Xml-typed parameter.
			string xml = institution.WriteCustomFieldLimitsToXml();
			db.AddInParameter(cmd, "@CustomFieldLimits", SqlDbType.Xml, xml);

			// Approval
			if (institution.MerchantApprovalProfileId != Guid.Empty)
				db.AddInParameter(cmd, "@MerchantApprovalProfileId", SqlDbType.UniqueIdentifier, institution.MerchantApprovalProfileId);
			else
				db.AddInParameter(cmd, "@MerchantApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);

			// The approval options are turned into an XML document and sent as its OuterXml
			// string.
			string ApprovalOptionsXml = Utility.XmlFactory.ToXmlDoc(institution.ApprovalOptions).OuterXml;
			db.AddInParameter(cmd, "@ApprovalOptions", SqlDbType.Xml, ApprovalOptionsXml);

			// MFA Options
			db.AddInParameter(cmd, "@MfaOutOfBand", SqlDbType.Bit, institution.MfaOptions.OutOfBand);
			// MfaOptions is dereferenced here and on the line above without a null check. A null
			// value throws before any connection is opened.
			db.AddInParameter(cmd, "@MfaUserContactPrompt", SqlDbType.Bit, institution.MfaOptions.UserContactPrompt);
			db.AddInParameter(cmd, "@ThreatMetrix", SqlDbType.Bit, institution.MfaOptions.ThreatMetrix);

			// A non-null limit is sent multiplied by 100, so a limit of 250 goes to the procedure
			// as 25000. A null limit is sent as NULL.
			db.AddInParameter(cmd, "@UsdItemAmountLimit", SqlDbType.Decimal, institution.UsdItemAmountLimit != null ? (object)(institution.UsdItemAmountLimit.Value * 100) : DBNull.Value);
			db.AddInParameter(cmd, "@CadItemAmountLimit", SqlDbType.Decimal, institution.CadItemAmountLimit != null ? (object)(institution.CadItemAmountLimit.Value * 100) : DBNull.Value);

            // The billing export configuration follows the same Delete-means-NULL rule as the
            // contact and address, yet AddXAABillingExportConfiguration below still adds it whenever it is non-null.
            if (institution.XAABillingExportConfiguration != null && institution.XAABillingExportConfiguration.ObjectState != ObjectState.Delete)
            {
                db.AddInParameter(cmd, "@XAABillingExportConfigurationId", SqlDbType.UniqueIdentifier, institution.XAABillingExportConfiguration.XAABillingExportConfigurationId);
            }
            else
            {
                db.AddInParameter(cmd, "@XAABillingExportConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

		    // Both remaining flags are passed straight through as bits.
		    db.AddInParameter(cmd, "@SendRescanRequestEmail", SqlDbType.Bit, institution.SendRescanRequestEmail);
		    db.AddInParameter(cmd, "@IncludeCCBranchContact", SqlDbType.Bit, institution.IncludeCCBranchContact);
			

            // The connection is opened only after every parameter is built. An exception while
            // building parameters therefore leaves no connection or transaction open.
            DbConnection con = db.CreateConnection();
            con.Open();
            DbTransaction transaction = con.BeginTransaction();

            try
            {
                // The contact is written before the institution row so that the @CustomerContactId
                // sent earlier refers to a row in the same transaction. Success means the helper
                // reported exactly 1.
                if (institution.PrimaryContact != null)
                {
                    result |= AddCustomerContact(institution.PrimaryContact, transaction) == 1;
                    if (!result)
                    {
                        transaction.Rollback();
                        con.Close();
                        return result;
                    }
                }

                if (institution.PrimaryAddress != null)
                {
                    // Success here likewise requires AddCustomerAddress to report exactly 1.
                    result |= AddCustomerAddress(institution.PrimaryAddress, transaction) == 1;
                    if (!result)
                    {
                        transaction.Rollback();
                        con.Close();
                        return result;
                    }
                }

                if (institution.ItemTypeConfiguration != null)
                {
                    // A new institution only accepts an item type configuration that is itself
                    // new. Any other state aborts the whole add and returns false.
                    if (institution.ItemTypeConfiguration.ObjectState == ObjectState.Add)
                    {
                        // Unlike the contact and address helpers, this one returns a bool
                        // directly, and no rollback check follows it.
                        result |= AddItemTypeConfiguration(institution.ItemTypeConfiguration, transaction);
                    }
                    else
                    {
                        transaction.Rollback();
                        con.Close();
                        return false;
                    }
                }

                if (institution.ItemConstraintConfiguration != null)
                {
                    // The same Add-only rule applies to the constraint configuration.
                    if (institution.ItemConstraintConfiguration.ObjectState == ObjectState.Add)
                    {
                        result |= AddItemConstraintConfiguration(institution.ItemConstraintConfiguration, transaction);
                    }
                    else
                    {
                        transaction.Rollback();
                        con.Close();
                        return false;
                    }
                }

				// XAA Billing Export configuration
                if (institution.XAABillingExportConfiguration != null)
                {
                    // The billing export row is written before the institution row that links to
                    // it through @XAABillingExportConfigurationId.
                    result |= AddXAABillingExportConfiguration(institution.XAABillingExportConfiguration, transaction) == 1;
                    if (!result)
                    {
                        transaction.Rollback();
                        con.Close();
                        return result;
                    }
                }


                // update custom fields
                if (institution.MerchantDepositCustomFields != null && institution.MerchantDepositCustomFields.Count > 0)
                {
                    // Each custom field group is written with the owner type "Institution" and the
                    // institution id. An empty or null collection is skipped. These writes come
                    // before the institution row itself.
                    UpdateCustomFieldGroup(institution.MerchantDepositCustomFields, "Institution", institution.InstitutionId, transaction);
                }

                if (institution.MerchantItemCustomFields != null && institution.MerchantItemCustomFields.Count > 0)
                {
                    UpdateCustomFieldGroup(institution.MerchantItemCustomFields, "Institution", institution.InstitutionId, transaction);
                }

                if (institution.MerchantBatchCustomFields != null && institution.MerchantBatchCustomFields.Count > 0)
                {
                    UpdateCustomFieldGroup(institution.MerchantBatchCustomFields, "Institution", institution.InstitutionId, transaction);
                }

                if (institution.MerchantCouponCustomFields != null && institution.MerchantCouponCustomFields.Count > 0)
                {
                    UpdateCustomFieldGroup(institution.MerchantCouponCustomFields, "Institution", institution.InstitutionId, transaction);
                }

                if (institution.BranchItemCustomFields != null && institution.BranchItemCustomFields.Count > 0)
                {
                    UpdateCustomFieldGroup(institution.BranchItemCustomFields, "Institution", institution.InstitutionId, transaction);
                }


                // The insert must report exactly one affected row. A count of 0, or -1 when the
                // procedure suppresses row counts, rolls back the whole transaction and returns
                // false.
                if (db.ExecuteNonQuery(cmd, transaction) != 1)
                {
                    transaction.Rollback();
                    con.Close();
                    return false;
                }
                // After the institution row is in, result is set to true. Because later steps are
                // OR-ed into it, their returned values can no longer make it false, so the
                // transaction commits unless one of them throws.
                result = true;

                // Routing numbers are saved after the institution row, so they can refer to it.
                result |= SaveInstitutionRoutingNumbers(institution, transaction);

				// Passes the constant 2 together with the institution's InheritableOptions.
				result |= SaveAmountLimits(institution.InstitutionId, 2, institution.InheritableOptions, transaction);

                // Scanner assignments are written in the same transaction. This call's return
                // value does not feed into result.
                UpdateInstitutionScanners(institution, transaction);


                // labelid is based on id, only be able to retrieve after customfield is updated.

                if (institution.MerchantDepositCustomFields != null && institution.MerchantDepositCustomFields.Count > 0)
                {
                    // Label ids are set for the same four merchant groups updated above. These
                    // calls must stay after the group updates.
                    UpdateCustomFieldLabelId(institution.MerchantDepositCustomFields, "Institution", institution.InstitutionId, transaction);
                }

                if (institution.MerchantItemCustomFields != null && institution.MerchantItemCustomFields.Count > 0)
                {
                    UpdateCustomFieldLabelId(institution.MerchantItemCustomFields, "Institution", institution.InstitutionId, transaction);
                }

                if (institution.MerchantBatchCustomFields != null && institution.MerchantBatchCustomFields.Count > 0)
                {
                    UpdateCustomFieldLabelId(institution.MerchantBatchCustomFields, "Institution", institution.InstitutionId, transaction);
                }

                if (institution.MerchantCouponCustomFields != null && institution.MerchantCouponCustomFields.Count > 0)
                {
                    UpdateCustomFieldLabelId(institution.MerchantCouponCustomFields, "Institution", institution.InstitutionId, transaction);
                }


                // The entry records userName, the institution's id and name, the Add operation and
                // an empty string as its last argument.
                ConfigurationChangeLogEntry changeLogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Institution, institution.InstitutionId, institution.Name,OperationType.Add, string.Empty);
                result |= AddConfigurationChangeLog(changeLogEntry, transaction);

                if (result)
                {
                    // On commit, every row written above becomes visible together.
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    con.Close();
                    return false;
                }
            }
            catch
            {
                // Any exception from a helper or the insert undoes every write. It is then
                // rethrown unchanged to the caller.
                transaction.Rollback();
                throw;
            }
            finally
            {
                // This runs on every exit path, including the early returns that already closed
                // the connection.
                con.Close();
            }

			// This is reached only after the commit path, so a true result means everything was
			// committed.
			return true;
		}
	}
}
