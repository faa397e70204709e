/*
 * Provides static data-access methods for institutions, institution roles, approval profiles and
 * merchant groups. Each method gets a database from GetDatabase, builds a stored-procedure
 * command, binds parameters (mostly sending Guid.Empty as SQL NULL) and executes it. The two
 * audited writes, removing an institution and adding a merchant group, open their own connection
 * and transaction so that the row change and its configuration change-log entry commit or roll
 * back together. GetMerchantGroup reads the group row, then loads the parent institution to fill
 * the inherited values, then loads custom fields and export templates through further calls.
 * RemoveAllRolesFromInstitution is built from GetAllRolesByInstitution and
 * RemoveRolesFromInstitution.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data.Sql;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// DGConfigAdminDataController class signature
    /// </summary>
    public partial class DGConfigAdminDataController
    {
        #region Institution Methods

        /// <summary>
        /// A method used to remove an institution.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        /// <param name="userName">UserName who is removing</param>
        public static void RemoveInstitution(Guid institutionId, string userName)
        {
            bool aBoolValue = true;
            Boolean IsNotRemoved = false;
            // The loaded institution serves as the existence check and also supplies the name
            // written to the change log, captured before the row is deleted.
            Institution aInstitute = GetInstitution(institutionId);
            if (aInstitute == null)
            {
                // An unknown id returns quietly: nothing is removed and no change-log entry is
                // written.
                return;
            }
            else {
                // Role removal runs on its own command before the transaction below is opened. Its
                // deletions therefore stand whether or not that transaction later commits. It
                // returns 0 when the institution has no roles, because no delete is issued in that
                // case.
                if (RemoveAllRolesFromInstitution(aInstitute.InstitutionId) == 0)
                {
                    IsNotRemoved = IsNotRemoved | aBoolValue;
                }
                SqlDatabase aSqlDatabase = GetDatabase();
                // The command is only prepared here. It runs later with the transaction attached,
                // after the routing numbers are removed.
                DbCommand aDbCommand = aSqlDatabase.GetStoredProcCommand("RemoveInstitution");
                aSqlDatabase.AddInParameter(aDbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

                // An explicit connection is opened so that routing-number removal, the institution
                // delete and the change-log write all share one transaction.
                DbConnection aSqlConnection = aSqlDatabase.CreateConnection();
                aSqlConnection.Open();
                DbTransaction @dbTransaction = aSqlConnection.BeginTransaction();
                try
                {
                    // Routing numbers for the institution are removed inside the transaction,
                    // before the institution row itself is deleted.
                    IsNotRemoved = IsNotRemoved | (!(RemoveInstitutionRoutingNumbers(institutionId, @dbTransaction) == 1));
                    // Success means exactly one row was affected. A count of 0, such as when the
                    // row is already gone, counts as failure.
                    bool isRemoved = aSqlDatabase.ExecuteNonQuery(aDbCommand, @dbTransaction) == 1;

                    // The audit entry records the user, the Institution object type, the id, the
                    // name read earlier, the Remove operation and an empty final string.
                    ConfigurationChangeLogEntry changeLogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Institution, aInstitute.InstitutionId, aInstitute.Name, OperationType.Remove, string.Empty);
                    // The non-short-circuit & makes the change-log write run even when the delete
                    // failed. For example, a delete affecting 1 row with a successful log write
                    // commits, while a delete affecting 0 rows leaves isRemoved false and leads to
                    // a rollback.
                    isRemoved = isRemoved & AddConfigurationChangeLog(changeLogEntry, @dbTransaction);
                    // The transaction is committed only when the institution delete and the audit
                    // entry both succeed. Otherwise it is rolled back.
                    if (isRemoved)
                    {
                        @dbTransaction.Commit();
                    }
                    else
                    {
                        // A rollback undoes the routing-number removal and the institution delete
                        // together. The roles removed before the transaction are not restored.
                        @dbTransaction.Rollback();
                        aSqlConnection.Close();
                    }
                }
                catch
                {
                    // Any exception from the three transactional steps rolls everything back, then
                    // rethrows the original exception to the caller.
                    @dbTransaction.Rollback();
                    throw;
                }
                finally
                {
                    // The connection is closed on every path: after a commit, after a rollback and
                    // after an exception.
                    aSqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// A method to check whether institution records has been updated or not in DB, when compared with date and time from UI. 
        /// </summary>
        /// <param name="institution">Institution</param>
        /// <returns>returns whether update operation succeeded or not.</returns>
        public static CRUDOperationStatus CheckInstitutionTimeStamp(Institution institution)
        {
            // This is an optimistic-concurrency check. The procedure compares the stored timestamp
            // with the LastModifiedDate the caller last saw, and reports the outcome through an
            // output parameter.
            SqlDatabase database = GetDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("CheckInstitutionTimeStamp");

            database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institution.InstitutionId);

            // institution details
            database.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, institution.LastModifiedDate);

            // Add output parameter to ret for recieving return value from stored procedure
            database.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);

            // The affected-row count is ignored; only the output parameter carries the result.
            database.ExecuteNonQuery(dbCommand);

            // Unboxes the output value and casts it to CRUDOperationStatus. The procedure must set
            // it, because a DBNull value would make this cast throw InvalidCastException.
            CRUDOperationStatus status = (CRUDOperationStatus)(database.GetParameterValue(dbCommand, "@ReturnValue"));
            return status;
        }

        #endregion

        #region Role Methods
        /// <summary>
        /// A method to fetch all roles available in institution _ roles table.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        /// <returns>list of roles</returns>
        public static List<string> GetAllRolesByInstitution(Guid institutionId)
        {
            // If the procedure returns no rows, the caller gets an empty list, never null.
            List<string> roles = new List<string>();
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetAllRolesByInstitution");
            // Guid.Empty is sent as SQL NULL rather than as the all-zero GUID. The same mapping
            // appears in the other role and approval-profile methods below.
            if (institutionId == Guid.Empty)
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each row contributes one name, in reader order. A NULL RoleName would make
                    // the string cast throw.
                    roles.Add((String)reader["RoleName"]);
                }
            }
            return roles;
        }

        /// <summary>
        /// A method to add new roles selected in institution to RolesTable.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        /// <param name="roles">list of roles</param>
        public static int AddRolesToInstitution(Guid institutionId, List<string> roles)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("AddRolesToInstitution");
            if(institutionId == Guid.Empty)
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            }

            // All role names go to the procedure as a single string, joined with commas by
            // GetStringFromList, so one call handles the whole list.
            database.AddInParameter(dbCommand, "@RoleNames", SqlDbType.VarChar, GetStringFromList(roles, ","));

            // The affected-row count is discarded. The method returns 0 whether or not any rows
            // were inserted.
            database.ExecuteNonQuery(dbCommand);
            return 0;
        }

        /// <summary>
        /// A method to remove a given role from Institution _ Roles Table.
        /// </summary>
        /// <param name="role">role</param>
        public static int RemoveRoleFromInstitutionRolesTable(string role)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("RemoveRoleFromInstitutionRolesTable");

            // An empty role name skips the database call and returns 0. A null role is not equal
            // to String.Empty, so it still reaches the procedure.
            if (role != String.Empty)
            {
                database.AddInParameter(dbCommand, "@RoleName", SqlDbType.VarChar, role);

                // Returns the affected-row count reported by ExecuteNonQuery.
                return database.ExecuteNonQuery(dbCommand);
            }
            return 0;
    }

        /// <summary>
        /// A method to remove roles selected in institution from RolesTable.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        /// <param name="roles">list of roles</param>
        public static int RemoveRolesFromInstitution(Guid institutionId, List<string> roles)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("RemoveRolesFromInstitution");
            if (institutionId == Guid.Empty)
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            }

            // The roles are passed as one comma-joined string, matching the format used by
            // AddRolesToInstitution.
            database.AddInParameter(dbCommand, "@RoleNames", SqlDbType.VarChar, GetStringFromList(roles, ","));

            // The affected-row count returned here is what RemoveAllRolesFromInstitution passes
            // back. RemoveInstitution checks that value against 0.
            return database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// A method to remove all roles from Institution _ Roles Table by Institution.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        public static int RemoveAllRolesFromInstitution(Guid institutionId)
        {
            int result = 0;
            // The current roles are read first and then deleted by name, in two separate round
            // trips with no transaction around them.
            List<string> roles = GetAllRolesByInstitution(institutionId);
            // With no roles, no delete is issued and 0 is returned.
            if (roles.Count > 0)
            {
                result = RemoveRolesFromInstitution(institutionId, roles);
            }
            return result;
        }
        #endregion

        #region ApprovalProfile Methods

        /// <summary>
        /// A method to remove all approval profiles from an institution.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        public static int RemoveApprovalProfilesFromInstitution(Guid institutionId)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("RemoveApprovalProfilesFromInstitution");
            if (institutionId == Guid.Empty)
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            }
            // Returns the number of rows the procedure reports as affected.
            return database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// A method to add approval profiles selected in institution.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        /// <param name="profiles">list of profiles</param>
        public static int AddApprovalProfilesToInstitution(Guid institutionId, List<Guid> profiles)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("AddApprovalProfilesToInstitution");
            if (institutionId == Guid.Empty)
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            }

            // An empty list skips the procedure entirely, so no rows are added. A null list throws
            // at Count.
            if (profiles.Count > 0)
            {
                // Each GUID is formatted in its default 36-character hyphenated form, and the
                // forms are joined with commas. For example, two profiles produce a 73-character
                // string (36 + 1 + 36).
                var guidString = string.Join(",", profiles.Select(g => g.ToString()).ToArray());
                database.AddInParameter(dbCommand, "@ProfilesId", SqlDbType.VarChar, guidString);
                database.ExecuteNonQuery(dbCommand);
            }
            // Always returns 0, whether or not the procedure ran.
            return 0;
        }

        #endregion

        #region MerchantGroup Methods

        #region GET

        /// <summary>
        /// A method to fetch list of all merchant groups available in an institution.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        /// <returns>list of merchant groups</returns>
        public static List<LightWeightConfigObject> GetMerchantGroupsByInstitution(Guid institutionId)
        {
            List<LightWeightConfigObject> merchantGroups = new List<LightWeightConfigObject>();
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetMerchantGroupListByInstitution");
            // Unlike the role methods, Guid.Empty is passed through as-is here and is not mapped
            // to NULL.
            database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each row becomes a lightweight id/name pair. It is tagged as a MerchantGroup
                    // so that callers holding mixed config objects can tell its type.
                    LightWeightConfigObject c = new LightWeightConfigObject();
                    c.Id = (Guid)reader["MerchantGroupId"];
                    c.Name = (String)reader["Name"];
                    c.ConfigType = ConfigObjectType.MerchantGroup;
                    merchantGroups.Add(c);
                }
            }
            // Returns an empty list when the institution has no matching groups.
            return merchantGroups;
        }

        /// <summary>
        /// A method to fetch list of all merchant groups available in an institution.
        /// </summary>
        /// <param name="institutionId">Institution Id</param>
        /// <returns>list of merchant groups</returns>
        public static List<LightWeightConfigObject> GetDashboardExposedMerchantGroupsByInstitution(Guid institutionId)
        {
            List<LightWeightConfigObject> merchantGroups = new List<LightWeightConfigObject>();
            SqlDatabase database = GetDatabase();
            // This method has the same shape as GetMerchantGroupsByInstitution. The only
            // difference is the stored procedure it calls.
            DbCommand dbCommand = database.GetStoredProcCommand("GetDashboardExposedMerchantGroupsByInstitution");
            database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject c = new LightWeightConfigObject();
                    c.Id = (Guid)reader["MerchantGroupId"];
                    c.Name = (String)reader["Name"];
                    c.ConfigType = ConfigObjectType.MerchantGroup;
                    merchantGroups.Add(c);
                }
            }
            return merchantGroups;
        }

        /// <summary>
        /// A method to fetch specific merchant group using merchant group Id.
        /// </summary>
        /// <param name="merchantGroupId">Merchant Group Id</param>
        /// <returns>merchant group</returns>
        public static MerchantGroup GetMerchantGroup(Guid merchantGroupId)
        {
            // Stays null when no row matches, and the custom-field loading at the end is then
            // skipped.
            MerchantGroup merchantGroup = null;
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetMerchantGroup");
            database.AddInParameter(dbCommand, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroupId);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // Only the first row is read. Any further rows are ignored.
                if (reader.Read())
                {
                    // The group is created in the Original state to mark it as loaded from storage
                    // rather than newly created.
                    merchantGroup = new MerchantGroup(ObjectState.Original);
                    merchantGroup.MerchantGroupId = (Guid)reader["MerchantGroupId"];
                    merchantGroup.Name = (String)reader["Name"];
                    merchantGroup.Description = (String)reader["Description"];
                    merchantGroup.InstitutionId = (Guid)reader["InstitutionId"];

                    // Each nullable reference column is assigned only when it is present, so a
                    // NULL leaves the property at whatever the constructor set.
                    if (reader["MerchantCaptureConfigurationId"] != DBNull.Value)
                    {
                        merchantGroup.MerchantCaptureConfigurationId = (Guid)reader["MerchantCaptureConfigurationId"];
                    }

                    if (reader["MerchantWebCaptureConfigurationId"] != DBNull.Value)
                    {
                        merchantGroup.MerchantWebCaptureConfigurationId = (Guid)reader["MerchantWebCaptureConfigurationId"];
                    }

                    if (reader["MerchantDisplayConfigurationId"] != DBNull.Value)
                    {
                        merchantGroup.MerchantDisplayConfigurationId = (Guid)reader["MerchantDisplayConfigurationId"];
                    }

                    if (reader["MerchantWebDisplayConfigurationId"] != DBNull.Value)
                    {
                        merchantGroup.MerchantWebDisplayConfigurationId = (Guid)reader["MerchantWebDisplayConfigurationId"];
                    }

                    if (reader["MerchantIqaConfigurationId"] != DBNull.Value)
                    {
                        merchantGroup.MerchantIqaConfigurationId = (Guid)reader["MerchantIqaConfigurationId"];
                    }

                    if (reader["MerchantWebIqaConfigurationId"] != DBNull.Value)
                    {
                        merchantGroup.MerchantWebIqaConfigurationId = (Guid)reader["MerchantWebIqaConfigurationId"];
                    }

                    if (reader["AccessibleMerchantRoles"] != DBNull.Value)
                    {
                        merchantGroup.AccessibleMerchantRoles = (int)reader["AccessibleMerchantRoles"];
                    }
                    else
                    {
                        // -1 stands for NULL in AccessibleMerchantRoles. AddMerchantGroup turns -1
                        // back into NULL, so the value round-trips.
                        merchantGroup.AccessibleMerchantRoles = -1;
                    }
                    
                    if (reader["DepositCustomFieldGroupId"] != DBNull.Value)
                    {
                        merchantGroup.DepositCustomFieldGroupId = (Guid)reader["DepositCustomFieldGroupId"];
                    }

                    if (reader["BatchCustomFieldGroupId"] != DBNull.Value)
                    {
                        merchantGroup.BatchCustomFieldGroupId = (Guid)reader["BatchCustomFieldGroupId"];
                    }

                    if (reader["ItemCustomFieldGroupId"] != DBNull.Value)
                    {
                        merchantGroup.ItemCustomFieldGroupId = (Guid)reader["ItemCustomFieldGroupId"];
                    }

                    if (reader["CouponCustomFieldGroupId"] != DBNull.Value)
                    {
                        merchantGroup.CouponCustomFieldGroupId = (Guid)reader["CouponCustomFieldGroupId"];
                    }

                    if (reader["DepositGroupId"] != DBNull.Value)
                    {
                        merchantGroup.DepositGroupId = (Guid)reader["DepositGroupId"];
                    }

                    if (reader["DeploymentGroupId"] != DBNull.Value)
                    {
                        merchantGroup.DeploymentGroupId = (Guid)reader["DeploymentGroupId"];
                    }

                    // LastModifiedDate is cast without a NULL check, so the column must always
                    // hold a value.
                    merchantGroup.LastModifiedDate = (DateTime)reader["LastModifiedDate"];


                    // Only the NULL-ness of ApprovalProfileEnabled is tested, never its value. If
                    // it is NULL, ApprovalProfileId is left unset. If it is non-NULL with a NULL
                    // id, the id becomes Guid.Empty. Otherwise the stored id is used. This mirrors
                    // the three-way mapping in AddMerchantGroup.
                    if (reader["ApprovalProfileEnabled"] != DBNull.Value)
                    {
                        if (reader["ApprovalProfileId"] != DBNull.Value)
                        {
                            merchantGroup.ApprovalProfileId = (Guid)reader["ApprovalProfileId"];
                        }
                        else
                        {
                            merchantGroup.ApprovalProfileId = Guid.Empty;
                        }
                    }

                    // A bit column becomes InheritableFlag.True or False. When the column is NULL,
                    // the flag keeps its constructed value.
                    if (reader["MultipleDepositAccountsEnabled"] != DBNull.Value)
                    {
                        merchantGroup.InheritableOptions.MultipleDepositAccounts
                            = (bool)reader["MultipleDepositAccountsEnabled"] ? InheritableFlag.True : InheritableFlag.False;
                    }

                    if (reader["DepositApprovalEnabled"] != DBNull.Value)
                    {
                        merchantGroup.InheritableOptions.DepositApprovalEnabled
                            = (bool)reader["DepositApprovalEnabled"] ? InheritableFlag.True : InheritableFlag.False;
                    }

                    // Amount limits are read from the same current row by ReadAmountLimits.
                    merchantGroup.InheritableOptions.AmountLimits = ReadAmountLimits(reader);

                    // Each count limit is set only when its column is non-NULL.
                    if (reader["SoftDepositCountLimit"] != DBNull.Value)
                    {
                        merchantGroup.InheritableOptions.SoftDepositCountLimit = (int)reader["SoftDepositCountLimit"];
                    }

                    if (reader["HardDepositCountLimit"] != DBNull.Value)
                    {
                        merchantGroup.InheritableOptions.HardDepositCountLimit = (int)reader["HardDepositCountLimit"];
                    }

                    if (reader["SoftItemCountLimit"] != DBNull.Value)
                    {
                        merchantGroup.InheritableOptions.SoftItemCountLimit = (int)reader["SoftItemCountLimit"];
                    }

                    if (reader["HardItemCountLimit"] != DBNull.Value)
                    {
                        merchantGroup.InheritableOptions.HardItemCountLimit = (int)reader["HardItemCountLimit"];
                    }

                    // A second query loads the parent institution. If it returns null, the
                    // Inherited assignments below throw NullReferenceException.
                    Institution inheritedInstitution = GetInstitution(merchantGroup.InstitutionId);

                    // The Inherited properties hold the institution's values alongside the group's
                    // own, so both are available to callers.
                    merchantGroup.InheritedMerchantCaptureConfigurationId
                        = inheritedInstitution.MerchantCaptureConfigurationId;
                    merchantGroup.InheritedMerchantDisplayConfigurationId
                        = inheritedInstitution.MerchantDisplayConfigurationId;
                    merchantGroup.InheritedMerchantIqaConfigurationId
                        = inheritedInstitution.MerchantIqaConfigurationId;

                    merchantGroup.InheritedMerchantWebCaptureConfigurationId
                        = inheritedInstitution.MerchantWebCaptureConfigurationId;
                    merchantGroup.InheritedAccessibleMerchantRoles
                        = inheritedInstitution.AccessibleMerchantRoles;
                    merchantGroup.InheritedMerchantWebDisplayConfigurationId
                        = inheritedInstitution.MerchantWebDisplayConfigurationId;
                    merchantGroup.InheritedMerchantWebIqaConfigurationId
                        = inheritedInstitution.MerchantWebIqaConfigurationId;

                    // The institution's Merchant-prefixed settings map onto the group's Inherited
                    // properties. For example, MerchantDepositGroupId becomes
                    // InheritedDepositGroupId.
                    merchantGroup.InheritedDepositGroupId
                        = inheritedInstitution.MerchantDepositGroupId;
                    merchantGroup.InheritedDeploymentGroupId
                        = inheritedInstitution.MerchantDeploymentGroupId;
                    merchantGroup.InheritedApprovalProfileId
                        = inheritedInstitution.MerchantApprovalProfileId;
                    merchantGroup.InheritableOptions.InheritedMultipleDepositAccounts
                        = inheritedInstitution.InheritableOptions.MultipleDepositAccounts;

                    merchantGroup.InheritableOptions.InheritedDepositApprovalEnabled
                        = inheritedInstitution.InheritableOptions.DepositApprovalEnabled;

                    // The institution's limits are copied into the existing InheritedAmountLimits
                    // object instead of replacing that object.
                    merchantGroup.InheritableOptions.InheritedAmountLimits.Copy(
                        inheritedInstitution.InheritableOptions.AmountLimits, false);

                    merchantGroup.InheritableOptions.InheritedSoftDepositCountLimit
                        = inheritedInstitution.InheritableOptions.SoftDepositCountLimit;

                    merchantGroup.InheritableOptions.InheritedHardDepositCountLimit
                        = inheritedInstitution.InheritableOptions.HardDepositCountLimit;

                    merchantGroup.InheritableOptions.InheritedSoftItemCountLimit
                        = inheritedInstitution.InheritableOptions.SoftItemCountLimit;

                    merchantGroup.InheritableOptions.InheritedHardItemCountLimit
                        = inheritedInstitution.InheritableOptions.HardItemCountLimit;

                    // Exposes the limits held in InheritableOptions directly on the group as well.
                    merchantGroup.AmountLimits = merchantGroup.InheritableOptions.AmountLimits;
                    merchantGroup.InheritedAmountLimits = merchantGroup.InheritableOptions.InheritedAmountLimits;

                    // A missing CustomFieldLimits on the institution instance is replaced with an
                    // empty object, so the member checks below can read it. This change affects
                    // only the in-memory institution.
                    if(inheritedInstitution.CustomFieldLimits == null)
                    {
                        inheritedInstitution.CustomFieldLimits = new CustomFieldLimits();
                    }
                    // The group takes each institution custom-field limit only when that limit is
                    // set. Otherwise the group keeps its own value.
                    if (inheritedInstitution.CustomFieldLimits.GroupDepositLimit != null)
                    {
                        merchantGroup.CustomFieldLimits.GroupDepositLimit = inheritedInstitution.CustomFieldLimits.GroupDepositLimit;
                    }
                    if (inheritedInstitution.CustomFieldLimits.GroupItemLimit != null)
                    {
                        merchantGroup.CustomFieldLimits.GroupItemLimit = inheritedInstitution.CustomFieldLimits.GroupItemLimit;
                    }

                    // Cast without a NULL check, so this column must be non-NULL in the result.
                    merchantGroup.LimitDashboardExposure = (bool)reader["LimitDashboardExposure"];

                    // The MemoPostEnabled column may be absent from the result set. The names are
                    // scanned case-insensitively before it is indexed, because indexing a missing
                    // column by name throws.
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (String.Compare("MemoPostEnabled", reader.GetName(i), true) == 0 &&
                            reader["MemoPostEnabled"] != DBNull.Value)
                        {
                            // Convert.ToBoolean accepts a bit or a numeric value. A NULL in the
                            // column leaves the flag unchanged.
                            merchantGroup.InheritableOptions.MemoPostEnabled =
                                Convert.ToBoolean(reader["MemoPostEnabled"]) ? InheritableFlag.True : InheritableFlag.False;
                        }
                    }
                    // The inherited memo-post flag is set even when the group's own column is
                    // absent.
                    merchantGroup.InheritableOptions.InheritedMemoPostEnabled = inheritedInstitution.InheritableOptions.MemoPostEnabled;
                }
            }

            // The follow-up queries run only after the reader has been disposed, and only when a
            // row was found.
            if (merchantGroup != null)
            {
                // All levels of custom fields are fetched for this group at the "Group" level.
                // They are then split below.
                merchantGroup.AllLevelCustomFields = DGConfigAdminDataController.GetAllLevelCustomFieldGroup(merchantGroup.MerchantGroupId, "Group");

                // A fresh container is created so that the inherited field lists can be assigned
                // into it.
                merchantGroup.CustomFieldsInherited = new CustomFieldGroupEx();

                // Each field level is split in two. The false flag selects the group's own fields,
                // and the true flag selects the inherited fields stored in CustomFieldsInherited.
                merchantGroup.DepositCustomFields
                    = DGConfigAdminDataController.GetEntityCustomFields(merchantGroup.AllLevelCustomFields.DepositFields, false);
                merchantGroup.CustomFieldsInherited.DepositFields
                    = DGConfigAdminDataController.GetEntityCustomFields(merchantGroup.AllLevelCustomFields.DepositFields, true);

                merchantGroup.ItemCustomFields
                    = DGConfigAdminDataController.GetEntityCustomFields(merchantGroup.AllLevelCustomFields.ItemFields, false);
                merchantGroup.CustomFieldsInherited.ItemFields
                    = DGConfigAdminDataController.GetEntityCustomFields(merchantGroup.AllLevelCustomFields.ItemFields, true);

                merchantGroup.BatchCustomFields
                    = DGConfigAdminDataController.GetEntityCustomFields(merchantGroup.AllLevelCustomFields.BatchFields, false);
                merchantGroup.CustomFieldsInherited.BatchFields
                    = DGConfigAdminDataController.GetEntityCustomFields(merchantGroup.AllLevelCustomFields.BatchFields, true);

                // Export templates are fetched for this group, with Guid.Empty as the second
                // argument.
                merchantGroup.ExportTemplates
                    = DGConfigAdminDataController.GetClientExportTemplates(merchantGroup.MerchantGroupId, Guid.Empty);
            }

            return merchantGroup;
        }

        #endregion

        #region ADD

        /// <summary>
        /// A method to add a merchant group with changeOrigin of ConfigAdmin.
        /// </summary>
        /// <param name="merchantGroup">Merchant Group</param>
        /// <param name="userName">User Name</param>
        /// <returns>
        /// true if merchant group has been added
        /// </returns>
        public static bool AddMerchantGroup(MerchantGroup merchantGroup, string userName)
        {
            // Convenience overload that records the change origin as ConfigAdmin.
            return DGConfigAdminDataController.AddMerchantGroup(merchantGroup, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// A method to add merchant group.
        /// </summary>
        /// <param name="merchantGroup">Merchant Group</param>
        /// <param name="userName">User Name</param>
        /// <param name="changeOrigin">Origin of the call - could be set to ConfigAdmin or SelfConfig</param>
        /// <returns>
        /// true if merchant group has been added
        /// </returns>
        public static bool AddMerchantGroup(MerchantGroup merchantGroup, string userName, ChangeOrigin changeOrigin)
        {
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("AddMerchantGroup");
            // Name and Description are bound as given, with no empty or null handling.
            database.AddInParameter(dbCommand, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantGroupId);
            database.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, merchantGroup.Name);
            database.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, merchantGroup.Description);
            database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, merchantGroup.InstitutionId);

            // Every optional reference maps Guid.Empty to NULL. When GetMerchantGroup reads it
            // back, the NULL leaves the property unset.
            if (merchantGroup.MerchantIqaConfigurationId.Equals(System.Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@MerchantIqaConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantIqaConfigurationId);
            }

            if (merchantGroup.MerchantWebIqaConfigurationId.Equals(System.Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@MerchantWebIqaConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantWebIqaConfigurationId);
            }

            if (merchantGroup.MerchantDisplayConfigurationId.Equals(System.Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@MerchantDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantDisplayConfigurationId);
            }

            if (merchantGroup.MerchantWebDisplayConfigurationId.Equals(System.Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@MerchantWebDisplayConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantWebDisplayConfigurationId);
            }

            if (merchantGroup.MerchantCaptureConfigurationId.Equals(System.Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@MerchantCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantCaptureConfigurationId);
            }

            if (merchantGroup.MerchantWebCaptureConfigurationId.Equals(System.Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@MerchantWebCaptureConfigurationId", SqlDbType.UniqueIdentifier, merchantGroup.MerchantWebCaptureConfigurationId);
            }


            // -1 is the "unset" marker and is stored as NULL, matching how GetMerchantGroup reads
            // a NULL back as -1.
            if (merchantGroup.AccessibleMerchantRoles == -1)
            {
                database.AddInParameter(dbCommand, "@AccessibleMerchantRoles", SqlDbType.Int, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@AccessibleMerchantRoles", SqlDbType.Int, merchantGroup.AccessibleMerchantRoles);
            }

            if (merchantGroup.DepositCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@DepositCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.DepositCustomFieldGroupId);
            }

            if (merchantGroup.ItemCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@ItemCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.ItemCustomFieldGroupId);
            }

            if (merchantGroup.BatchCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@BatchCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.BatchCustomFieldGroupId);
            }

            if (merchantGroup.CouponCustomFieldGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@CouponCustomFieldGroupId", SqlDbType.UniqueIdentifier, merchantGroup.CouponCustomFieldGroupId);
            }

            if (merchantGroup.DepositGroupId.Equals(Guid.Empty))
            {
                database.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, merchantGroup.DepositGroupId);
            }

            database.AddInParameter(dbCommand, "@LimitDashboardExposure", SqlDbType.Bit, merchantGroup.LimitDashboardExposure);

            // The condition here is inverted compared with the blocks above, but the mapping is
            // the same: an empty id is stored as NULL.
            if (merchantGroup.DeploymentGroupId != Guid.Empty)
            {
                database.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, merchantGroup.DeploymentGroupId);
            }
            else
            {
                database.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // Three cases. A null id stores NULL and NULL. Guid.Empty stores Enabled = false with
            // a NULL id. Any other GUID stores Enabled = true with that id. GetMerchantGroup
            // reverses this mapping.
            if ((merchantGroup.ApprovalProfileId.HasValue) && (!merchantGroup.ApprovalProfileId.Equals(Guid.Empty)))
            {
                database.AddInParameter(dbCommand, "@ApprovalProfileEnabled", SqlDbType.Bit, true);
                database.AddInParameter(dbCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, merchantGroup.ApprovalProfileId);
            }
            else if (!merchantGroup.ApprovalProfileId.HasValue)
            {
                database.AddInParameter(dbCommand, "@ApprovalProfileEnabled", SqlDbType.Bit, DBNull.Value);
                database.AddInParameter(dbCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "@ApprovalProfileEnabled", SqlDbType.Bit, false);
                database.AddInParameter(dbCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // The insert, the amount-limits save and the change-log entry share this connection
            // and transaction.
            DbConnection aSqlConnection = database.CreateConnection();
            aSqlConnection.Open();
            DbTransaction @dbTransaction = aSqlConnection.BeginTransaction();
            try
            {
                // The non-short-circuit & makes SaveAmountLimits run even when the insert does not
                // report exactly one row. The result is still false in that case.
                bool isSucceeded = database.ExecuteNonQuery(dbCommand, @dbTransaction) == 1
                    & DGConfigAdminDataController.SaveAmountLimits(merchantGroup.MerchantGroupId, 1, merchantGroup.InheritableOptions, @dbTransaction);

                // The audit entry records the change origin, so ConfigAdmin and other callers can
                // be told apart in the log.
                ConfigurationChangeLogEntry changeLogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.MerchantGroup, merchantGroup.MerchantGroupId, merchantGroup.Name, OperationType.Add, string.Empty, changeOrigin);
                // The change log is written whatever isSucceeded holds. For example, a 1-row
                // insert, a successful limits save and a successful log write commit and return
                // true. Any single false value rolls back and returns false.
                if (isSucceeded & DGConfigAdminDataController.AddConfigurationChangeLog(changeLogEntry, @dbTransaction))
                {
                    @dbTransaction.Commit();
                    return true;
                }
                else
                {
                    @dbTransaction.Rollback();
                    aSqlConnection.Close();
                    return false;
                }
            }
            catch
            {
                // An exception in any step rolls back the insert, the limits and the log entry,
                // then rethrows the original exception.
                @dbTransaction.Rollback();
                throw;
            }
            finally
            {
                // The connection is closed on every path, whether the method commits, rolls back
                // or throws.
                aSqlConnection.Close();
            }
        }

        #endregion
        #endregion
    }
}
