/*
 * Data access for deposit gateway configuration administration. Each public static method builds a
 * stored procedure command and binds its arguments as typed parameters. It then reads the result
 * rows into a list of transfer objects, reads a single scalar, or runs a change. The three
 * duplicate opt-out writes open their own connection and transaction, run the procedure, then
 * write a configuration change log entry in that same transaction, so both are committed or rolled
 * back together. The methods share no state: each call builds its own command, and readers are
 * disposed by using blocks before the list is returned. The client upgrade methods pass Guid
 * arrays to the database as serialized XML text.
 */
using Syrinex.Direct.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Provides methods to perform administrative task on a Items.
    /// </summary>
    public partial class DGConfigAdminDataController
    {
        #region DuplicateOptOut
        /// <summary>
        /// Reads every row the procedure returns for the institution into a new list, so an
        /// institution with no accounts yields an empty list rather than null. All four columns are
        /// cast directly, so a DBNull in any of them throws InvalidCastException while reading.
        /// </summary>
        public static List<DuplicateOptOutAccount> GetDuplicateOptOutAccounts(Guid institutionId)
        {
            List<DuplicateOptOutAccount> duplicateOptOutAccounts = new List<DuplicateOptOutAccount>();

            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDuplicateOptOutAccounts");
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    DuplicateOptOutAccount item = new DuplicateOptOutAccount();
                    item.DuplicateOptOutAccountId = (Guid)reader["DuplicateOptOutAccountId"];
                    item.InstitutionId = (Guid)reader["InstitutionId"];
                    item.RoutingNumber = (string)reader["RoutingNumber"];
                    item.AccountNumber = (string)reader["AccountNumber"];

                    duplicateOptOutAccounts.Add(item);
                }
            }
            return duplicateOptOutAccounts;
        }

        /// <summary>
        /// Saves one opt-out account and its audit entry in a single transaction. The result is
        /// true after a commit and false after a rollback. An exception from either step is rolled
        /// back and rethrown to the caller.
        /// </summary>
        public static bool InsertUpdateDuplicateOptOutAccount(DuplicateOptOutAccount duplicateOptOutAccount, string institutionName, string userName, string operation)
        {
            bool retval = false;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("InsertUpdateDuplicateOptOutAccount");
            db.AddInParameter(cmd, "@DuplicateOptOutAccountId", SqlDbType.UniqueIdentifier, duplicateOptOutAccount.DuplicateOptOutAccountId);
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.UniqueIdentifier, duplicateOptOutAccount.InstitutionId);
            db.AddInParameter(cmd, "@RoutingNumber", SqlDbType.VarChar, duplicateOptOutAccount.RoutingNumber);
            db.AddInParameter(cmd, "@AccountNumber", SqlDbType.VarChar, duplicateOptOutAccount.AccountNumber);

            // The connection is opened here rather than left to the data block so that the
            // procedure and the audit write below can share one transaction on it.
            DbConnection dbConn = db.CreateConnection();
            dbConn.Open();

            DbTransaction transaction = dbConn.BeginTransaction();
            try
            {
                // This is true only when the procedure reports exactly one affected row; 0 or 2
                // affected rows leave retval false at this point.
                retval |= db.ExecuteNonQuery(cmd, transaction) == 1;

                // Any operation text other than "added" is logged as a modification. The ==
                // comparison is ordinal and case-sensitive, so "updated" and "Added" both give
                // Modify.
                OperationType type = (operation == "added") ? OperationType.Add : OperationType.Modify;
                string message = String.Format("Duplicate Opt-Out \n - Item: '{0}' '{1}'.", duplicateOptOutAccount.ToString(), operation);

                // The object type is looked up by name: Enum.Parse finds the ConfigObjectType
                // member whose name matches UserScope.Institution. If there is none, it throws
                // ArgumentException, which the catch below turns into a rollback and rethrow.
                ConfigurationChangeLogEntry auditLog = new ConfigurationChangeLogEntry(userName, (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), UserScope.Institution.ToString()),
                                                                            duplicateOptOutAccount.InstitutionId, institutionName, type, message);
                // Because of |=, retval becomes true if either the row count check or the audit
                // write succeeded. For example, 0 rows affected plus a successful log entry still
                // commits.
                retval |= AddConfigurationChangeLog(auditLog, transaction);

                // The commit happens only when retval is set; otherwise the procedure's changes
                // and any audit row are undone and false is returned.
                if (retval)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    dbConn.Close();
                    return false;
                }
            }
            catch
            {
                // Undoes the procedure and any partial audit write before rethrowing, so the
                // caller sees the original exception with nothing from this call persisted.
                transaction.Rollback();
                throw;
            }
            finally
            {
                // Runs on every path, including the early return and the rethrow, so the
                // connection opened above is always released.
                dbConn.Close();
            }
            return true;
        }

        /// <summary>
        /// Deletes all opt-out accounts of one institution and logs a single Remove entry naming
        /// the institution. Both happen in one transaction, with the same commit rule as the
        /// insert/update method.
        /// </summary>
        public static bool RemoveDuplicateOptOutAccountsByInstitutionId(Guid institutionId, string institutionName, string userName)
        {
            bool retval = false;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("RemoveDuplicateOptOutAccountsByInstitutionId");
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            DbConnection dbConn = db.CreateConnection();
            dbConn.Open();

            DbTransaction transaction = dbConn.BeginTransaction();
            try
            {
                // The row count check is true only when exactly one row is deleted. When several
                // accounts are removed it is false, and the commit then depends on the audit write
                // result alone.
                retval |= db.ExecuteNonQuery(cmd, transaction) == 1;

                string message = String.Format("Duplicate Opt-Out \n - Item: All Duplicate opt-out accounts for '{0}' deleted.", institutionName);

                ConfigurationChangeLogEntry auditLog = new ConfigurationChangeLogEntry(userName, (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), UserScope.Institution.ToString()), 
                                                                                            institutionId, institutionName, OperationType.Remove, message);
                retval |= AddConfigurationChangeLog(auditLog, transaction);

                if (retval)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    dbConn.Close();
                    return retval;
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                dbConn.Close();
            }
            return retval;
        }

        /// <summary>
        /// Deletes one account by its id and logs the removal against the account's institution.
        /// Only the id is sent to the procedure, but the log entry also uses the account's
        /// InstitutionId and ToString text, so the caller must pass a fully populated object.
        /// </summary>
        public static bool RemoveDuplicateOptOutAccount(DuplicateOptOutAccount duplicateOptOutAccount, string institutionName, string userName)
        {
            bool retval = false;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("RemoveDuplicateOptOutAccount");
            db.AddInParameter(cmd, "@DuplicateOptOutAccountId", SqlDbType.UniqueIdentifier, duplicateOptOutAccount.DuplicateOptOutAccountId);

            DbConnection dbConn = db.CreateConnection();
            dbConn.Open();

            DbTransaction transaction = dbConn.BeginTransaction();
            try
            {
                // Same rule as the other writes: exactly one deleted row sets retval, and a
                // missing id (0 rows) can still commit if the audit write succeeds.
                retval |= db.ExecuteNonQuery(cmd, transaction) == 1;

                string message = String.Format("Duplicate Opt-Out \n - Item: '{0}' deleted.", duplicateOptOutAccount.ToString());

                ConfigurationChangeLogEntry auditLog = new ConfigurationChangeLogEntry(userName, (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), UserScope.Institution.ToString()),
                                                                                        duplicateOptOutAccount.InstitutionId, institutionName, OperationType.Remove, message);
                retval |= AddConfigurationChangeLog(auditLog, transaction);

                if (retval)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                    dbConn.Close();
                    return retval;
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                dbConn.Close();
            }

            return retval;
        }

        /// <summary>
        /// Returns true when the procedure's scalar result is 0; a result of 1 or more gives false.
        /// The result is unboxed straight to int, so the procedure must return an int: a null or a
        /// different numeric type throws InvalidCastException.
        /// </summary>
        public static bool ValidateDuplicateOptOutAccountForInstitutions(Guid institutionId, string accountNumber, string routingNumber)
        {
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("ValidateDuplicateOptOutAccountForInstitutions");
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            db.AddInParameter(cmd, "@AccountNumber", SqlDbType.VarChar, accountNumber);
            db.AddInParameter(cmd, "@RoutingNumber", SqlDbType.VarChar, routingNumber);

            return (int)db.ExecuteScalar(cmd) == 0;
        }
        #endregion

        #region Compliance Review
        /// <summary>
        /// This method retrun list of Merchants which have Audit Due or Overdue for Compliance Review
        /// </summary>
        public static ComplianceReviewResponse GetMerchantListForComplianceReview(ComplianceReviewRequest request)
        {
            ComplianceReviewResponse response = new ComplianceReviewResponse();
            List<ComplianceReviewDTO> ComplianceReviewDTOList = new List<ComplianceReviewDTO>();

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetDashboardMerchantAuditDetailsForComplianceReview");
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.UniqueIdentifier, request.InstituteId);
            // Request fields pass through unchanged, all four as VarChar. Note that AuditDue binds
            // to the NextAuditDueMonth parameter, not to a parameter of its own name.
            db.AddInParameter(cmd, "@ApprovalProfileId", SqlDbType.VarChar, request.ApprovalProfileId);
            db.AddInParameter(cmd, "@NextAuditDueMonth", SqlDbType.VarChar, request.AuditDue);
            db.AddInParameter(cmd, "@AuditDueTimeFrame", SqlDbType.VarChar, request.AuditDueTimeFrame);
            db.AddInParameter(cmd, "@AuditRequired", SqlDbType.VarChar, request.AuditRequired);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    ComplianceReviewDTO reviewDTO = new ComplianceReviewDTO();
                    // Nullable columns are checked against DBNull before casting. A skipped column
                    // leaves the DTO property at whatever value the DTO itself starts with.
                    if (reader["MerchantId"] != DBNull.Value)
                    {
                        reviewDTO.MerchantId = (Guid)reader["MerchantId"];
                    }
                    if (reader["MerchantNumber"] != DBNull.Value)
                    {
                        reviewDTO.MerchantNumber = (int)reader["MerchantNumber"];
                    }
                    // MerchantName is the one column here cast without a DBNull check, so every
                    // returned row must carry a name or the cast throws.
                    reviewDTO.MerchantName = (string)reader["MerchantName"];

                    if (reader["AuditStartDate"] != DBNull.Value)
                    {
                        reviewDTO.AuditStartDate = (DateTime)reader["AuditStartDate"];
                    }
                    if (reader["NextAuditDue"] != DBNull.Value)
                    {
                        reviewDTO.AuditDueDate = (DateTime)reader["NextAuditDue"];
                    }
                    if (reader["ApprovalProfileName"] != DBNull.Value)
                    {
                        reviewDTO.ApprovalProfileName = (string)reader["ApprovalProfileName"];
                    }
                    if (reader["AuditRequired"] != DBNull.Value)
                    {
                        reviewDTO.AuditRequired = (string)reader["AuditRequired"];
                    }
                    if (reader["AuditInterval"] != DBNull.Value)
                    {
                        reviewDTO.AuditInterval = (string)reader["AuditInterval"];
                    }

                    if (reader["Institution"] != DBNull.Value)
                    {
                        reviewDTO.Institution = (string)reader["Institution"];
                    }

                    ComplianceReviewDTOList.Add(reviewDTO);
                }
            }

            // The list is attached even when no rows came back, so callers get an empty, non-null
            // ComplianceReviewDTOs.
            response.ComplianceReviewDTOs = ComplianceReviewDTOList;
            return response;
        }
        #endregion
        #region ActivityReporting
        /// <summary>
        /// Loads the report definitions for one application name. Every column is cast directly, so
        /// none may be DBNull and each must match its property type exactly.
        /// </summary>
        public static List<ReportConfiguration> GetReportConfigurations(string applicationName)
        {
            List<ReportConfiguration> configurations = new List<ReportConfiguration>();

            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetReportConfigurations");
            db.AddInParameter(cmd, "@Application", System.Data.SqlDbType.VarChar, applicationName);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    ReportConfiguration config = new ReportConfiguration();
                    config.ReportConfigurationId = (int)reader["ReportConfigurationId"];
                    config.Name = (string)reader["Name"];
                    config.DisplayName = (string)reader["DisplayName"];
                    config.Description = (string)reader["Description"];
                    config.Type = (string)reader["Type"];
                    config.Application = (string)reader["Application"];
                    config.Active = (bool)reader["Active"];
                    config.RequireAllGroupsAccess = (bool)reader["RequireAllGroupsAccess"];
                    configurations.Add(config);
                }
            }
            return configurations;
        }
        #endregion

        #region User Report Group Authorization
        /// <summary>
        /// Gets user report groups
        /// </summary>
        public static List<LightWeightConfigObject> GetUserReportGroups(string userName, ConfigObjectType type, Guid institutionId)
        {
            var reportGroups = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetUserReportGroups");
            db.AddInParameter(cmd, "@UserName", SqlDbType.VarChar, userName);
            // The client type is sent as the enum member's name; for example,
            // ConfigObjectType.MerchantGroup is sent as the string "MerchantGroup".
            db.AddInParameter(cmd, "@ClientType", SqlDbType.VarChar, type.ToString());

            // Guid.Empty means no institution filter and is sent as DBNull. Any other id is sent
            // as its string form in a VarChar parameter, not as a UniqueIdentifier.
            if (institutionId == Guid.Empty)
            {
                db.AddInParameter(cmd, "@InstitutionId", SqlDbType.VarChar, DBNull.Value);
            }
            else
            {
                db.AddInParameter(cmd, "@InstitutionId", SqlDbType.VarChar, institutionId.ToString());
            }

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var reportGroup = new LightWeightConfigObject();
                    reportGroup.Id = (Guid)reader["Id"];
                    reportGroup.Name = (string)reader["Name"];
                    // ConfigType is taken from the argument, not from the row, so every returned
                    // group is tagged with the requested type.
                    reportGroup.ConfigType = type;

                    reportGroups.Add(reportGroup);
                }
            }

            return reportGroups;
        }

        public static List<UserReportGroup> GetUserReportGroupsByInstitution(Guid institutionId, ConfigObjectType configType, string username)
        {
            var userReportGroups = new List<UserReportGroup>();

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetUserReportGroupsByInstitution");
            db.AddInParameter(cmd, "@InstitutionId", System.Data.SqlDbType.UniqueIdentifier, institutionId);
            // The client type parameter is bound only for MerchantGroup and BranchGroup. For any
            // other type it is left off the command entirely.
            if (configType == ConfigObjectType.MerchantGroup || configType == ConfigObjectType.BranchGroup)
                db.AddInParameter(cmd, "@ClientType", System.Data.SqlDbType.VarChar, configType.ToString());
            // A null or empty user name likewise leaves the UserName parameter off the command.
            if (!string.IsNullOrEmpty(username))
                db.AddInParameter(cmd, "@UserName", System.Data.SqlDbType.VarChar, username);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    UserReportGroup userReportGroup = new UserReportGroup();
                    // ToString on DBNull yields an empty string, so null text columns become ""
                    // instead of throwing. ClientGroupId, by contrast, is cast directly and must
                    // not be null.
                    userReportGroup.Username = reader["Username"].ToString();
                    userReportGroup.ClientGroupId = (Guid)reader["ClientGroupId"];
                    userReportGroup.ClientGroupName = reader["ClientGroup"].ToString();
                    userReportGroup.ClientGroupType = reader["ClientType"].ToString();

                    userReportGroups.Add(userReportGroup);
                }
            }

            return userReportGroups;
        }
        #endregion

        #region Institution Object Reference
        /// <summary>
        /// Returns the WorkType column of each row as a plain string list; a DBNull WorkType would
        /// throw on the cast.
        /// </summary>
        public static List<string> GetBranchWorkTypesByInstitution(Guid institutionId)
        {
            List<string> workTypeList = new List<string>();

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetInstitutionBranchWorkTypes");

            // Guid.Empty is sent as DBNull rather than as an all-zero id; any other id is bound as
            // a UniqueIdentifier.
            if (institutionId == Guid.Empty)
            {
                db.AddInParameter(cmd, "@InstitutionId", System.Data.SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(cmd, "@InstitutionId", System.Data.SqlDbType.UniqueIdentifier, institutionId);
            }

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    workTypeList.Add((string)reader["WorkType"]);
                }
            }

            return workTypeList;
        }

        public static List<string> GetMerchantWorkTypesByInstitution(Guid institutionId)
        {
            List<string> workTypeList = new List<string>();

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetInstitutionMerchantWorkTypes");

            // Same Guid.Empty-to-DBNull mapping as the branch variant; only the procedure name
            // differs.
            if (institutionId == Guid.Empty)
            {
                db.AddInParameter(cmd, "@InstitutionId", System.Data.SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(cmd, "@InstitutionId", System.Data.SqlDbType.UniqueIdentifier, institutionId);
            }

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    workTypeList.Add((string)reader["WorkType"]);
                }
            }

            return workTypeList;
        }

        public static List<string> GetWorkTypesByInstitution(Guid institutionId)
        {
            List<string> workTypeList = new List<string>();

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetInstitutionWorkTypes");

            // Same mapping again, this time for the procedure that covers the institution's work
            // types in general.
            if (institutionId == Guid.Empty)
            {
                db.AddInParameter(cmd, "@InstitutionId", System.Data.SqlDbType.UniqueIdentifier, DBNull.Value);
            }
            else
            {
                db.AddInParameter(cmd, "@InstitutionId", System.Data.SqlDbType.UniqueIdentifier, institutionId);
            }

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    workTypeList.Add((string)reader["WorkType"]);
                }
            }

            return workTypeList;
        }
        #endregion

        #region XAA Billing Export
        public static List<XAABillingReportData> GetXAABillingReportData(Guid institutionId, string month)
        {
            List<XAABillingReportData> XAABillingData = new List<XAABillingReportData>();

            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetXAABillingExportDetails");
            // The institution id is sent as its string form in a VarChar parameter, and the month
            // text is passed through unchanged.
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.VarChar, institutionId.ToString());
            db.AddInParameter(cmd, "@Month", SqlDbType.VarChar, month);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    XAABillingReportData XAABilling = new XAABillingReportData();
                    // Each column is copied only when it is not DBNull, so a partly empty export
                    // row still produces an object, with its missing fields left at their
                    // defaults.
                    if (reader["InstitutionId"] != DBNull.Value)
                    {
                        XAABilling.InstitutionId = (Guid)reader["InstitutionId"];
                    }
                    if (reader["InstitutionName"] != DBNull.Value)
                    {
                        XAABilling.InstitutionName = (String)reader["InstitutionName"];
                    }
                    if (reader["XAABillingExportConfigurationId"] != DBNull.Value)
                    {
                        XAABilling.XAABillingExportConfigurationId = (Guid)reader["XAABillingExportConfigurationId"];
                    }
                    if (reader["SourceCode"] != DBNull.Value)
                    {
                        XAABilling.SourceCode = (string)reader["SourceCode"];
                    }
                    if (reader["MerchantId"] != DBNull.Value)
                    {
                        // MerchantId and MerchantName are read with ToString instead of a cast, so
                        // their column types need not be string. The other columns are cast and
                        // must match their property types exactly.
                        XAABilling.MerchantId = reader["MerchantId"].ToString();
                    }
                    if (reader["MerchantName"] != DBNull.Value)
                    {
                        XAABilling.MerchantName = reader["MerchantName"].ToString();
                    }
                    if (reader["EffectiveDate"] != DBNull.Value)
                    {
                        XAABilling.EffectiveDate = (string)reader["EffectiveDate"];
                    }
                    if (reader["BillingOrganization"] != DBNull.Value)
                    {
                        XAABilling.BillingOrganization = (string)reader["BillingOrganization"];
                    }
                    if (reader["BillingAccount"] != DBNull.Value)
                    {
                        XAABilling.BillingAccount = (string)reader["BillingAccount"];
                    }
                    if (reader["ServiceCodeType"] != DBNull.Value)
                    {
                        XAABilling.ServiceCodeType = (string)reader["ServiceCodeType"];
                    }
                    if (reader["ServiceCode"] != DBNull.Value)
                    {
						XAABilling.ServiceCode = (string)reader["ServiceCode"];
                    }
                    if (reader["Volume"] != DBNull.Value)
                    {
                        // Volume must come back as a 32-bit int; a bigint or decimal column would
                        // fail this unboxing cast.
                        XAABilling.Volume = (int)reader["Volume"];
                    }
					if (reader["CutOffDate"] != DBNull.Value)
                    {
                        XAABilling.CutOffDate = (DateTime)reader["CutOffDate"];
                    }
                    if (reader["MerchantLiveDate"] != DBNull.Value)
                    {
                        XAABilling.MerchantLiveDate = (DateTime)reader["MerchantLiveDate"];
                    }
                    XAABillingData.Add(XAABilling);
                }
            }
            return XAABillingData;
        }
        #endregion

        #region Merchant Compliance Not Received
        public static List<MerchantAttestationReportData> GetMerchantComplianceNotConfiguredReportData(string institutionId)
        {
            List<MerchantAttestationReportData> merchantAttestationReportData = new List<MerchantAttestationReportData>();

            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardMerchantComplianceNotConfigured");
            // Unlike most methods here, the institution id arrives as a string and is bound as
            // VarChar with no conversion or Guid.Empty handling.
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.VarChar, institutionId);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    MerchantAttestationReportData merchantAttestation = new MerchantAttestationReportData();
                    if (reader["InstitutionId"] != DBNull.Value)
                    {
                        merchantAttestation.InstitutionId = (Guid)reader["InstitutionId"];
                    }
                    if (reader["InstitutionName"] != DBNull.Value)
                    {
                        merchantAttestation.InstitutionName = (string)reader["InstitutionName"];
                    }
                    if (reader["MerchantGroupId"] != DBNull.Value)
                    {
                        merchantAttestation.MerchantGroupId = (Guid)reader["MerchantGroupId"];
                    }
                    if (reader["MerchantGroupName"] != DBNull.Value)
                    {
                        merchantAttestation.MerchantGroupName = (string)reader["MerchantGroupName"];
                    }
                    if (reader["MerchantId"] != DBNull.Value)
                    {
                        merchantAttestation.MerchantId = (Guid)reader["MerchantId"];
                    }
                    if (reader["MerchantName"] != DBNull.Value)
                    {
                        merchantAttestation.MerchantName = (string)reader["MerchantName"];
                    }
                    if (reader["MerchantDisplayName"] != DBNull.Value)
                    {
						merchantAttestation.MerchantDisplayName = (string)reader["MerchantDisplayName"];
                    }
                    if 
					(reader["StartDate"] != DBNull.Value)
                    {
                        // StartDate is cast to string, so the procedure must return it as text
                        // rather than as a date type.
                        merchantAttestation.StartDate = (string)reader["StartDate"];
                    }
                    if (reader["SurveyInterval"] != DBNull.Value)
                    {
                        merchantAttestation.SurveyInterval = (string)reader["SurveyInterval"];
                    }
                    if (reader["OnlyOneResponseRequired"] != DBNull.Value)
                    {
                        merchantAttestation.OnlyOneResponseRequired = (string)reader["OnlyOneResponseRequired"];
                    }                                        
                    
                    merchantAttestationReportData.Add(merchantAttestation);
                }
            }
            return merchantAttestationReportData;
        }
        #endregion

        #region FlagClientIdForUpgrade
        public static List<MerchantUserDevice> GetUserClientIdsByLocationAndScanner(Guid[] locationIds, Guid[] scannerIds)
        {
            // A null location array returns null instead of an empty list, so callers must check
            // for null. An empty array is still serialized and sent.
            if (locationIds == null)
                return null;

            string locationXML = string.Empty;
            string scannerXML = null;
            // One serializer for Guid[] is reused for both arrays. Each array is written to a
            // memory stream as XML, and the bytes are turned into a string for the Xml parameter.
            XmlSerializer serializer = new XmlSerializer(typeof(Guid[]));
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, locationIds);
                locationXML = Encoding.ASCII.GetString(ms.ToArray());
            }

            // A null or empty scanner array leaves scannerXML null, so the scanner parameter is
            // bound with a null value.
            if (scannerIds != null && scannerIds.Length != 0)
            {
                using (var ms = new MemoryStream())
                {
                    serializer.Serialize(ms, scannerIds);
                    scannerXML = Encoding.ASCII.GetString(ms.ToArray());
                }
            }

            // This method and the next take the default database from the Enterprise Library
            // factory instead of calling GetDatabase. They then run the command on a connection
            // they open and dispose themselves.
            SqlDatabase db = DatabaseFactory.CreateDatabase() as SqlDatabase;

            DbCommand cmd = db.GetStoredProcCommand("GetUserClientIdsByLocationAndScanner");
            db.AddInParameter(cmd, "locationIds", DbType.Xml, locationXML);
            db.AddInParameter(cmd, "scannerIds", DbType.Xml, scannerXML);
            var results = new List<MerchantUserDevice>();

            using (DbConnection dbConn = db.CreateConnection())
            {
                dbConn.Open();
                // The command is attached to this connection by hand because it is executed
                // directly on DbCommand, not through the data block's Execute methods.
                cmd.Connection = dbConn;

                using (var reader = cmd.ExecuteReader())
                {
                    // Each row is converted in its own try block, so a row whose ClientId,
                    // location or scanner cast fails is dropped and the loop moves on. A null
                    // UpgradeOverride or UpgradeRequired becomes false instead of failing.
                    while (reader.Read())
                    {
                        try//can fail if data has changed
                        {
                            results.Add(new MerchantUserDevice()
                            {
                                ClientId = (Guid)reader["ClientId"],
                                LocationId = (Guid)reader["MerchantLocationId"],
                                ScannerId = (Guid)reader["ScannerId"],
                                UpgradeOverride = (reader["UpgradeOverride"] == DBNull.Value ? false : (bool)reader["UpgradeOverride"]),
                                UpgradeRequired = (reader["UpgradeRequired"] == DBNull.Value ? false : (bool)reader["UpgradeRequired"]),
                            });
                        }
                        catch
                        {
                            //do nothing
                        }
                    }
                }
            }

            // The list can be shorter than the number of rows read, since dropped rows leave no
            // trace.
            return results;
        }

        public static void FlagClientIdForUpgrade(Guid[] clientIds, bool flag, bool upgradeOverride)
        {
            // A null id array does nothing; an empty array is still serialized and sent.
            if (clientIds == null) return;

            string clientXML = string.Empty;
            XmlSerializer serializer = new XmlSerializer(typeof(Guid[]));
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, clientIds);
                clientXML = Encoding.ASCII.GetString(ms.ToArray());
            }

            SqlDatabase db = DatabaseFactory.CreateDatabase() as SqlDatabase;

            DbCommand cmd = db.GetStoredProcCommand("FlagClientIdForUpgrade");
            // A single procedure call applies flag and upgradeOverride to every id in the XML
            // list.
            db.AddInParameter(cmd, "clientIds", DbType.Xml, clientXML);
            db.AddInParameter(cmd, "flag", DbType.Boolean, flag);
            db.AddInParameter(cmd, "upgradeOverride", DbType.Boolean, upgradeOverride);

            using (DbConnection dbConn = db.CreateConnection())
            {
                dbConn.Open();

                cmd.Connection = dbConn;

                // The affected row count is discarded, so the caller learns only whether the call
                // threw.
                cmd.ExecuteNonQuery();
            }
        }
        #endregion
    }
}
