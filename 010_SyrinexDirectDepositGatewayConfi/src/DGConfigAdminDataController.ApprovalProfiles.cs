/*
 * Persists configuration objects through stored procedures: approval profiles with their
 * reject-reason links and change-log entries, audit type lookups, queued email notifications,
 * per-user report email preferences, and merchant report subscriptions with their schedules and
 * report parameters. The approval profile add, update and remove methods each open their own
 * connection and transaction. They run the main procedure and an audit-log write on that
 * transaction, then commit or roll back based on the combined result. The subscription methods
 * instead work inside a transaction supplied by the caller, and PerformSubscriptionCRUDOperations
 * routes each subscription by its state to add, update or remove. Reads build lists of plain
 * objects from data readers.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Xml;

    using EvvaDex;

    using Direct.DepositGateway;

    using Microsoft.Practices.EnterpriseLibrary.Data;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
    using System.Xml.Serialization;



    /// <summary>
    /// A wrapper for the SQL Server database for operations required for configuration and administration.
    /// </summary>
    public partial class DGConfigAdminDataController
    {
        #region Approval Profile endpoint

        /// <summary>
        /// Inserts the profile and its change-log entry in one transaction and returns true once
        /// committed. If either call raises an exception, both are rolled back and the exception is
        /// rethrown. If the combined result is false, both are rolled back and false is returned.
        /// </summary>
        public static bool AddApprovalProfile(ApprovalProfile approvalProfile, string userName, ChangeOrigin changeOrigin)
        {
            bool result = false;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("AddApprovalProfile");

            db.AddInParameter(cmd, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, approvalProfile.ApprovalProfileId);
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, approvalProfile.Name);
            db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, approvalProfile.Description);
            // SchemaType is sent as its ToString text, so the stored schema name is exactly that
            // text.
            db.AddInParameter(cmd, "@DepositSchemaName", SqlDbType.VarChar, approvalProfile.SchemaType.ToString());
            // The profile serializes its own criteria, and the result goes in as an XML parameter.
            db.AddInParameter(cmd, "@FIApprovalCriteria", SqlDbType.Xml, approvalProfile.WriteCriteriaToXml());
            db.AddInParameter(cmd, "@AssociatedInstitutionId", SqlDbType.UniqueIdentifier, approvalProfile.AssociatedInstitutionId);

            // The connection is opened and the transaction begun here, and both writes below pass
            // this transaction so they commit or roll back together.
            DbConnection connection = db.CreateConnection();
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                // The insert counts as a success only when exactly one row is affected. Because
                // results are OR-ed, the commit happens if either the insert hit one row or the
                // log write returned true. For example, an insert affecting 0 rows followed by a
                // log write returning true still commits.
                result |= (db.ExecuteNonQuery(cmd, dbTransaction) == 1);
                // The log entry records an Add with empty modified-data text and the origin passed
                // in by the caller.
                ConfigurationChangeLogEntry entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.ApprovalProfile, approvalProfile.ApprovalProfileId, approvalProfile.Name, OperationType.Add, string.Empty, changeOrigin);
                result |= AddConfigurationChangeLog(entry, dbTransaction);

                if (result)
                {
                    dbTransaction.Commit();
                }
                else
                {
                    dbTransaction.Rollback();
                    connection.Close();
                    return false;
                }
            }
            catch
            {
                // An exception from either write undoes both before it propagates to the caller.
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                // Runs on every path, including after the early return in the else branch.
                connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Convenience overload that records ConfigAdmin as the change origin.
        /// </summary>
        public static CRUDOperationStatus UpdateApprovalProfile(ApprovalProfile approvalProfile, string userName)
        {
            return UpdateApprovalProfile(approvalProfile, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Returns the timestamp check's status unchanged when it is not Success, and then nothing
        /// is written. Otherwise it updates the row, rewrites the profile's reject-reason links and
        /// may log the change, all in one transaction.
        /// </summary>
        public static CRUDOperationStatus UpdateApprovalProfile(ApprovalProfile approvalProfile, string userName, ChangeOrigin changeOrigin)
        {
            CRUDOperationStatus approvalProfileTimeStampStatus = CheckApprovalProfileTimeStamp(approvalProfile);  // to ensure that this version is newer than the database rows version
            if (approvalProfileTimeStampStatus != CRUDOperationStatus.Success)
            {
                return approvalProfileTimeStampStatus;
            }

            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("UpdateApprovalProfile");

            // Only identity, name, description and criteria are sent; schema name and associated
            // institution are not parameters of the update.
            db.AddInParameter(cmd, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, approvalProfile.ApprovalProfileId);
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, approvalProfile.Name);
            db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, approvalProfile.Description);
            db.AddInParameter(cmd, "@FIApprovalCriteria", SqlDbType.Xml, approvalProfile.WriteCriteriaToXml());

            bool result = false;

            DbConnection connection = db.CreateConnection();
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                // The result starts from whether exactly one row was updated.
                result |= (db.ExecuteNonQuery(cmd, dbTransaction) == 1);

                // Reject-reason links are replaced on the same transaction. Their outcome does not
                // feed into the result, but an exception there rolls back the whole update.
                UpdateApprovalFIRejectReason(approvalProfile.ApprovalProfileId, approvalProfile.FIRejectReasons, dbTransaction);

                // A change-log entry is written only when ModifiedData, trimmed and compared
                // case-insensitively, is none of these three section labels. For those labels the
                // result depends solely on the row update. A null ModifiedData throws here inside
                // the try, so the transaction is rolled back and the exception rethrown.
                if (!string.Equals(approvalProfile.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase)
                                && !string.Equals(approvalProfile.ModifiedData.Trim(), "FI Approval", StringComparison.InvariantCultureIgnoreCase)
                                && !string.Equals(approvalProfile.ModifiedData.Trim(), "FI Reject Reasons", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The trimmed ModifiedData text is stored in the entry as the description of
                    // what changed.
                    ConfigurationChangeLogEntry entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.ApprovalProfile, approvalProfile.ApprovalProfileId, approvalProfile.Name, OperationType.Modify, approvalProfile.ModifiedData.Trim(), changeOrigin);
                    result |= AddConfigurationChangeLog(entry, dbTransaction);

                }
                // For example, an update affecting 0 rows with ModifiedData set to "FI Approval"
                // leaves the result false, so the transaction rolls back and Fail is returned.
                if (result)
                {
                    dbTransaction.Commit();
                }
                else
                {
                    dbTransaction.Rollback();
                    connection.Close();
                    return CRUDOperationStatus.Fail;
                }
            }
            catch
            {
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Convenience overload that records ConfigAdmin as the change origin.
        /// </summary>
        public static void RemoveApprovalProfile(Guid approvalProfileId, string userName)
        {
            RemoveApprovalProfile(approvalProfileId, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Reads the profile first so its name can go into the change-log entry. An unknown id
        /// returns with no database write and no signal to the caller. A false combined result is
        /// likewise silent, because the method returns nothing.
        /// </summary>
        public static void RemoveApprovalProfile(Guid approvalProfileId, string userName, ChangeOrigin changeOrigin)
        {
            bool result = false;
            // This lookup runs before, and outside, the delete transaction.
            ApprovalProfile approvalProfile = GetApprovalProfile(approvalProfileId);
            if (approvalProfile is null)
            {
                return;
            }

            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("RemoveApprovalProfile");
            db.AddInParameter(cmd, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, approvalProfileId);
            DbConnection connection = db.CreateConnection();
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                // As in the add, the OR means a delete of 0 rows still commits when the log write
                // returns true.
                result |= (db.ExecuteNonQuery(cmd, dbTransaction) == 1);
                ConfigurationChangeLogEntry entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.ApprovalProfile, approvalProfile.ApprovalProfileId, approvalProfile.Name, OperationType.Remove, string.Empty, changeOrigin);
                result |= AddConfigurationChangeLog(entry, dbTransaction);

                if (result)
                {
                    dbTransaction.Commit();
                }
                else
                {
                    dbTransaction.Rollback();
                    connection.Close();
                }
            }
            catch
            {
                // The delete and its log entry are both undone before the exception propagates.
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }



        /// <summary>
        /// Replaces a profile's reject-reason links by removing all existing links, then calling
        /// AddApprovalFIRejectReason once for each reason whose Assigned flag is set. Every call
        /// uses the caller's transaction, so the delete and the inserts commit or roll back with
        /// the surrounding profile update. Return values are ignored. An empty list, or one with
        /// nothing assigned, leaves the profile with no links, and a null list throws in the loop.
        /// </summary>
        public static void UpdateApprovalFIRejectReason(Guid ApprovalProfileID, List<ApprovalProfile.FIRejectReason> fiRejectReasons, DbTransaction dbTransaction)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase dataBase = GetDatabase();

            RemoveApprovalFIRejectReason(ApprovalProfileID, dbTransaction);
            
            foreach (ApprovalProfile.FIRejectReason fiReason in fiRejectReasons)
            {

                // Unassigned reasons are not re-added after the blanket delete, which is how they
                // end up unlinked.
                if (fiReason.Assigned)
                {
                    // A new command is created for each reason, so parameters never carry over
                    // between iterations.
                    DbCommand command = dataBase.GetStoredProcCommand("AddApprovalFIRejectReason");
                    dataBase.AddInParameter(command, "@ApprovalProfileID", SqlDbType.UniqueIdentifier, ApprovalProfileID);
                    dataBase.AddInParameter(command, "@FIRejectReasonID", SqlDbType.UniqueIdentifier, fiReason.FIRejectReasonId);
                    dataBase.ExecuteNonQuery(command, dbTransaction);
                }
            }
            
        }

        /// <summary>
        /// Deletes every reject-reason link for the profile on the given transaction; the affected
        /// row count is not checked.
        /// </summary>
        public static void RemoveApprovalFIRejectReason(Guid approvalProfileId, DbTransaction dbTransaction)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase dataBase = GetDatabase();
            DbCommand command = dataBase.GetStoredProcCommand("RemoveApprovalFIRejectReason");
            dataBase.AddInParameter(command, "@ApprovalProfileID", SqlDbType.UniqueIdentifier, approvalProfileId);
            dataBase.ExecuteNonQuery(command, dbTransaction);
        }

        /// <summary>
        /// Asks the database whether the profile's LastModifiedDate matches the stored one and
        /// returns an integer output parameter cast to CRUDOperationStatus. It runs on its own
        /// command with no transaction, separate from the write that follows in
        /// UpdateApprovalProfile.
        /// </summary>
        public static CRUDOperationStatus CheckApprovalProfileTimeStamp(ApprovalProfile approvalProfile)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("CheckApprovalProfileTimeStamp");
            db.AddInParameter(cmd, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, approvalProfile.ApprovalProfileId);
            db.AddInParameter(cmd, "@LastModifiedDate", SqlDbType.DateTime, approvalProfile.LastModifiedDate);
            db.AddOutParameter(cmd, "@ReturnValue", SqlDbType.Int, 8);
            db.ExecuteNonQuery(cmd);
            // The boxed int is unboxed into the enum; if the value read back is DBNull, the cast
            // throws.
            return (CRUDOperationStatus)db.GetParameterValue(cmd, "@ReturnValue");

        }
        #endregion

        /// <summary>
        /// Returns all of the audit type codes matching the client type name parameter
        /// </summary>
        public static List<AuditTypes> GetAuditTypesByClientTypeName(string clientTypeName)
        {
            var al = new List<AuditTypes>();
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetAuditTypesByClientTypeName");
            db.AddInParameter(cmd, "@ClientTypeName", SqlDbType.NVarChar, clientTypeName);

            // The using block disposes the reader, and each row becomes one AuditTypes object. The
            // direct casts throw if a column holds DBNull.
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    var rp = new AuditTypes();
                    rp.AuditTypeId = (int)dr["AuditTypeID"];
                    rp.AuditTypeName = (string)dr["AuditTypeName"];
                    rp.ClientTypeName = (string)dr["ClientTypeName"];

                    al.Add(rp);
                }
            }

            // Results are reordered by AuditTypeName with string.CompareTo, which is
            // culture-sensitive, whatever order the procedure returned them in.
            al.Sort((x, y) => x.AuditTypeName.CompareTo(y.AuditTypeName));

            return al;
        }

        /// <summary>
        /// Add an email notification which an email monitoring service would send.
        /// </summary>
        public static void AddEmailNotification(string messageType, string emailTo, string messageSubject,
            string messageBodyText, string emailFrom, string messageDetailsXml, string emailCc, string emailBcc,
            string messageBodyXml, string messageBodyTemplateXsl, string smtpServer = "")
        {
            // Uses the factory's default database rather than GetDatabase. The connection below is
            // opened and disposed here, with no transaction.
            SqlDatabase sqlDatabase = DatabaseFactory.CreateDatabase() as SqlDatabase;
            DbCommand command = sqlDatabase.GetStoredProcCommand("AddEmailNotification");
            sqlDatabase.AddInParameter(command, "@MessageType", SqlDbType.VarChar, messageType);
            sqlDatabase.AddInParameter(command, "@EmailTo", SqlDbType.VarChar, emailTo);
            // Subject and sender fall back to empty strings when null; the other text and XML
            // values are passed as given.
            sqlDatabase.AddInParameter(command, "@MessageSubject", SqlDbType.VarChar, messageSubject ?? string.Empty);
            sqlDatabase.AddInParameter(command, "@MessageBodyText", SqlDbType.VarChar, messageBodyText);
            sqlDatabase.AddInParameter(command, "@MessageDetails", SqlDbType.Xml, messageDetailsXml);
            sqlDatabase.AddInParameter(command, "@EmailFrom", SqlDbType.VarChar, emailFrom ?? string.Empty);
            sqlDatabase.AddInParameter(command, "@EmailCc", SqlDbType.VarChar, emailCc);
            sqlDatabase.AddInParameter(command, "@EmailBcc", SqlDbType.VarChar, emailBcc);
            sqlDatabase.AddInParameter(command, "@MessageBodyXml", SqlDbType.Xml, messageBodyXml);
            sqlDatabase.AddInParameter(command, "@MessageBodyTemplate", SqlDbType.Xml, messageBodyTemplateXsl);
            // When the value is null, empty or whitespace, the @SmtpServer parameter is left out
            // of the call entirely.
            if (!String.IsNullOrWhiteSpace(smtpServer))
            {
                sqlDatabase.AddInParameter(command, "@SmtpServer", SqlDbType.VarChar, smtpServer);
            }

            // Disposing the connection closes it after the single ExecuteNonQuery; the affected
            // row count is not used.
            using (DbConnection connection = sqlDatabase.CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads at most one row of preferences for the user. When no row exists, the returned
        /// object is freshly constructed with nothing assigned, including Username, so callers get
        /// defaults rather than null.
        /// </summary>
        public static UserReportEmailPreferences GetUserReportEmailPreferences(string userName)
        {
            UserReportEmailPreferences prefs = new UserReportEmailPreferences();
            SqlDatabase sqlDatabase = DatabaseFactory.CreateDatabase() as SqlDatabase;
            DbCommand command = sqlDatabase.GetStoredProcCommand("GetUserReportEmailPreferences");
            sqlDatabase.AddInParameter(command, "UserName", DbType.String, userName);

            using (DbConnection connection = sqlDatabase.CreateConnection())
            {
                connection.Open();
                command.Connection = connection;

                using (DbDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is consumed; any further rows are ignored.
                    if (reader.Read())
                    {
                        // SendTime is stored as a time of day, and adding it to a fixed base day
                        // yields a DateTime. For example, a TimeSpan of 08:30 becomes that base
                        // day at 08:30, and only the time part carries meaning.
                        TimeSpan time = (TimeSpan)reader["SendTime"];
                        prefs.Username = userName;
                        // Frequency and report type are unboxed straight from the column values,
                        // so the column types must match the enums' underlying types or the cast
                        // throws.
                        prefs.EmailFrequency = (ReportEmailFrequency)reader["ReportEmailFrequency"];
                        // The "as string" form turns DBNull into null instead of throwing, unlike
                        // the casts around it.
                        prefs.MerchantName = reader["MerchantName"] as string;
                        prefs.SendTime = new DateTime(2017, 1, 1) + time;
                        prefs.UserEmail = reader["UserEmail"] as string;
                        prefs.ReportType = (ReportType)reader["ReportType"];
                    }
                }
            }

            return prefs;
        }

        /// <summary>
        /// Uses the same mapping as GetUserReportEmailPreferences, but for every row matching the
        /// merchant, with each UserName taken from the row. No matching rows gives an empty list.
        /// </summary>
        public static List<UserReportEmailPreferences> GetMerchantReportEmailPreferences(string merchantName)
        {
            List<UserReportEmailPreferences> userPreferences = new List<UserReportEmailPreferences>();
            SqlDatabase sqlDatabase = DatabaseFactory.CreateDatabase() as SqlDatabase;
            DbCommand command = sqlDatabase.GetStoredProcCommand("GetMerchantReportEmailPreferences");
            sqlDatabase.AddInParameter(command, "MerchantName", DbType.String, merchantName);

            using (DbConnection connection = sqlDatabase.CreateConnection())
            {
                connection.Open();
                command.Connection = connection;

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        UserReportEmailPreferences prefs = new UserReportEmailPreferences();
                        TimeSpan time = (TimeSpan)reader["SendTime"];
                        prefs.Username = reader["UserName"] as string;
                        prefs.EmailFrequency = (ReportEmailFrequency)reader["ReportEmailFrequency"];
                        prefs.MerchantName = reader["MerchantName"] as string;
                        prefs.SendTime = new DateTime(2017, 1, 1) + time;
                        prefs.UserEmail = reader["UserEmail"] as string;
                        prefs.ReportType = (ReportType)reader["ReportType"];

                        userPreferences.Add(prefs);
                    }
                }
            }

            return userPreferences;
        }

        /// <summary>
        /// Calls an add-or-update procedure and reports true only when exactly one row was
        /// affected; any other count, such as 0 or 2, returns false.
        /// </summary>
        public static bool UpdateUserReportEmailPreferences(UserReportEmailPreferences prefs)
        {
            int result = 0;
            SqlDatabase sqlDatabase = DatabaseFactory.CreateDatabase() as SqlDatabase;
            DbCommand command = sqlDatabase.GetStoredProcCommand("AddOrUpdateUserReportEmailPreferences");
            sqlDatabase.AddInParameter(command, "UserName", DbType.String, prefs.Username);
            sqlDatabase.AddInParameter(command, "MerchantName", DbType.String, prefs.MerchantName);
            sqlDatabase.AddInParameter(command, "UserEmail", DbType.String, prefs.UserEmail);
            // The read methods build SendTime on a fixed base day, so the time of day is the
            // meaningful part of this value.
            sqlDatabase.AddInParameter(command, "SendTime", DbType.Time, prefs.SendTime);
            sqlDatabase.AddInParameter(command, "ReportEmailFrequency", DbType.Int16, prefs.EmailFrequency);
            sqlDatabase.AddInParameter(command, "ReportType", DbType.Int16, prefs.ReportType);

            using (DbConnection connection = sqlDatabase.CreateConnection())
            {
                connection.Open();
                command.Connection = connection;

                result = command.ExecuteNonQuery();
            }

            return (result == 1);
        }

        /// <summary>
        /// Walks the merchant's subscriptions and dispatches each by State: Removed, Added or
        /// Modified, skipping any other state. All work uses the caller's transaction, so
        /// committing or rolling back is left to the caller. The individual results are not
        /// inspected, and the method returns true whenever no exception escapes.
        /// </summary>
        public static bool PerformSubscriptionCRUDOperations(Merchant merchant, ChangeOrigin changeOrigin, string userName, DbTransaction dbTransaction)
        {


            foreach (Subscription subscription in merchant.MerchantSubscriptions)
            {
                // Removal is checked first and needs only the subscription id.
                if (subscription.State == ObjectState.Removed)
                {
                    RemoveSubscription(merchant, subscription.SubscriptionId, userName, changeOrigin, dbTransaction);
                } 
                else if (subscription.State == ObjectState.Added)
                {
                    AddSubscription(merchant, subscription, userName, changeOrigin, dbTransaction);
                }
                else if (subscription.State == ObjectState.Modified)
                {
                    UpdateSubscription(merchant, subscription, userName, changeOrigin, dbTransaction);
                }
            }

                return true;
        }

        /// <summary>
        /// Inserts the subscription row, then its schedule and report parameters, all on the
        /// caller's transaction. The result is OR-ed across steps, so it becomes true once any step
        /// succeeds, and the early returns fire only while every step so far has failed. Example:
        /// an insert affecting 0 rows followed by a schedule save affecting 1 row gives true and
        /// continues. The merchant id comes from the subscription object.
        /// </summary>
        public static bool AddSubscription(Merchant merchant, Subscription subscription, string userName, ChangeOrigin changeOrigin, DbTransaction dbTransaction)
        {
            bool result = false;

            SqlDatabase sqlDatabase = GetDatabase();
            DbCommand command = sqlDatabase.GetStoredProcCommand("AddSubscription");
            sqlDatabase.AddInParameter(command, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscription.SubscriptionId);
            sqlDatabase.AddInParameter(command, "@MerchantId", SqlDbType.UniqueIdentifier, subscription.MerchantId);
            sqlDatabase.AddInParameter(command, "@SubscriptionName", SqlDbType.NVarChar, subscription.SubscriptionName);
            sqlDatabase.AddInParameter(command, "@Description", SqlDbType.NVarChar, subscription.Description);
            sqlDatabase.AddInParameter(command, "@EmailTo", SqlDbType.NVarChar, subscription.EmailTo);
            sqlDatabase.AddInParameter(command, "@EmailCC", SqlDbType.NVarChar, subscription.EmailCC);
            sqlDatabase.AddInParameter(command, "@EmailBCC", SqlDbType.NVarChar, subscription.EmailBCC);
            sqlDatabase.AddInParameter(command, "@EmailSubject", SqlDbType.NVarChar, subscription.EmailSubject);
            sqlDatabase.AddInParameter(command, "@Priority", SqlDbType.Int, subscription.Priority);
            sqlDatabase.AddInParameter(command, "@RenderFormat", SqlDbType.Int, subscription.RenderFormat);
            // The same user name is recorded as both creator and last changer.
            sqlDatabase.AddInParameter(command, "@CreatedBy", SqlDbType.NVarChar, userName);
            sqlDatabase.AddInParameter(command, "@LastChangedBy", SqlDbType.NVarChar, userName);
            result |= (sqlDatabase.ExecuteNonQuery(command, dbTransaction) == 1);

            //Save Subscription Schedule
            if(subscription.Schdeule != null)
            {
                // The schedule save counts as a success only when exactly one row is affected.
                result |= SaveSubscriptionSchedule(subscription.Schdeule, dbTransaction) == 1;

                if (!result)
                    return false;
            }

            //Save Subscribed Reports
            if(subscription.SubscribedReports != null && subscription.SubscribedReports.Count>0)
            {
               // Reports are saved only when the list is non-null and non-empty; otherwise the
               // result stays as the earlier steps left it.
               result |= SaveSubscribedReports(subscription.SubscribedReports, dbTransaction);

                if (!result)
                    return false;
            }

            return result;
        }

        /// <summary>
        /// Updates the subscription row, saves its schedule, then deletes and re-inserts all
        /// subscribed report parameters, all on the caller's transaction. As in AddSubscription,
        /// step results are OR-ed. Because RemoveSubscribedReports returns true unless it throws,
        /// the result is true from that point on, so the later checks cannot return false.
        /// </summary>
        public static bool UpdateSubscription(Merchant merchant, Subscription subscription, string userName, ChangeOrigin changeOrigin, DbTransaction dbTransaction)
        {
            bool result = false;

            SqlDatabase sqlDatabase = GetDatabase();
            DbCommand command = sqlDatabase.GetStoredProcCommand("UpdateSubscription");
            sqlDatabase.AddInParameter(command, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscription.SubscriptionId);
            sqlDatabase.AddInParameter(command, "@SubscriptionName", SqlDbType.NVarChar, subscription.SubscriptionName);
            sqlDatabase.AddInParameter(command, "@Description", SqlDbType.NVarChar, subscription.Description);
            sqlDatabase.AddInParameter(command, "@EmailTo", SqlDbType.NVarChar, subscription.EmailTo);
            sqlDatabase.AddInParameter(command, "@EmailCC", SqlDbType.NVarChar, subscription.EmailCC);
            sqlDatabase.AddInParameter(command, "@EmailBCC", SqlDbType.NVarChar, subscription.EmailBCC);
            sqlDatabase.AddInParameter(command, "@EmailSubject", SqlDbType.NVarChar, subscription.EmailSubject);
            sqlDatabase.AddInParameter(command, "@Priority", SqlDbType.Int, subscription.Priority);
            sqlDatabase.AddInParameter(command, "@RenderFormat", SqlDbType.Int, subscription.RenderFormat);
            sqlDatabase.AddInParameter(command, "@LastChangedBy", SqlDbType.NVarChar, userName);

            result |= (sqlDatabase.ExecuteNonQuery(command, dbTransaction) == 1);

            //Save Subscription Schedule
            if (subscription.Schdeule != null)
            {
                result |= SaveSubscriptionSchedule(subscription.Schdeule, dbTransaction) == 1;

                if (!result)
                    return false;
            }

            //Remove Subscribed Reports
            result |= RemoveSubscribedReports(subscription.SubscriptionId, dbTransaction);

            if (!result)
                return false;

            //Save Subscribed Reports
            if (subscription.SubscribedReports != null && subscription.SubscribedReports.Count > 0)
            {
                // A null or empty list leaves the subscription with no report parameters, since
                // the old ones were already removed above.
                result |= SaveSubscribedReports(subscription.SubscribedReports, dbTransaction);

                if (!result)
                    return false;
            }

            return result;
        }

        /// <summary>
        /// Sends every schedule field to one procedure on the caller's transaction and returns the
        /// raw affected-row count; callers treat exactly 1 as success.
        /// </summary>
        private static int SaveSubscriptionSchedule(SubscriptionSchedule subscriptionSchedule, DbTransaction dbTransaction)
        {
            SqlDatabase sqlDatabase = GetDatabase();
            DbCommand command = sqlDatabase.GetStoredProcCommand("SaveSubscriptionSchedule");
            sqlDatabase.AddInParameter(command, "@SubscriptionScheduleId", SqlDbType.UniqueIdentifier, subscriptionSchedule.SubscriptionScheduleId);
            sqlDatabase.AddInParameter(command, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscriptionSchedule.SubscriptionId);
            sqlDatabase.AddInParameter(command, "@SubscriptionScheduleName", SqlDbType.NVarChar, subscriptionSchedule.SubscriptionScheduleName);
            sqlDatabase.AddInParameter(command, "@RecurrenceType", SqlDbType.Int, subscriptionSchedule.RecurrenceType);
            sqlDatabase.AddInParameter(command, "@StartDate", SqlDbType.DateTime, subscriptionSchedule.StartDate);
            sqlDatabase.AddInParameter(command, "@EndDate", SqlDbType.DateTime, subscriptionSchedule.EndDate);
            sqlDatabase.AddInParameter(command, "@MinutesInterval", SqlDbType.BigInt, subscriptionSchedule.MinutesInterval);
            sqlDatabase.AddInParameter(command, "@DaysInterval", SqlDbType.Int, subscriptionSchedule.DaysInterval);
            sqlDatabase.AddInParameter(command, "@WeeksInterval", SqlDbType.Int, subscriptionSchedule.WeeksInterval);
            sqlDatabase.AddInParameter(command, "@DaysOfWeek", SqlDbType.Int, subscriptionSchedule.DaysOfWeek);
            sqlDatabase.AddInParameter(command, "@Month", SqlDbType.Int, subscriptionSchedule.Month);
            sqlDatabase.AddInParameter(command, "@MonthlyWeek", SqlDbType.Int, subscriptionSchedule.MonthlyWeek);
            sqlDatabase.AddInParameter(command, "@Type", SqlDbType.Int, subscriptionSchedule.Type);

            return (sqlDatabase.ExecuteNonQuery(command, dbTransaction));
        }

        /// <summary>
        /// Reuses one command for the whole list, clearing its parameters before each row. Returns
        /// true if at least one insert affected exactly one row; an empty list returns false.
        /// </summary>
        private static bool SaveSubscribedReports(List<SubscribedReports> lstSubscribedReports, DbTransaction dbTransaction)
        {
            bool result = false;
            SqlDatabase sqlDatabase = GetDatabase();
            DbCommand command = sqlDatabase.GetStoredProcCommand("SaveSubscribedReport");

            foreach (SubscribedReports subscribedReport in lstSubscribedReports)
            {
                // Without this clear, AddInParameter would add a second set of same-named
                // parameters on the next iteration.
                command.Parameters.Clear();
                sqlDatabase.AddInParameter(command, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscribedReport.SubscriptionId);
                sqlDatabase.AddInParameter(command, "@ReportConfigurationId", SqlDbType.Int, subscribedReport.ReportConfigurationId);
                sqlDatabase.AddInParameter(command, "@ParameterName", SqlDbType.NVarChar, subscribedReport.ParameterName);
                sqlDatabase.AddInParameter(command, "@ParameterDisplayName", SqlDbType.NVarChar, subscribedReport.ParameterDisplayName);
                sqlDatabase.AddInParameter(command, "@ParameterValue", SqlDbType.NVarChar, subscribedReport.ParameterValue);

                result |= (sqlDatabase.ExecuteNonQuery(command, dbTransaction) == 1);
            }

            return result;
        }

        /// <summary>
        /// Deletes every report parameter row for the subscription on the caller's transaction;
        /// only an exception stops it from returning true.
        /// </summary>
        private static bool RemoveSubscribedReports(Guid subscriptionId, DbTransaction dbTransaction)
        {
            bool result = false;
            SqlDatabase sqlDatabase = GetDatabase();
            DbCommand command = sqlDatabase.GetStoredProcCommand("RemoveSubscribedReports");

            sqlDatabase.AddInParameter(command, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscriptionId);

            sqlDatabase.ExecuteNonQuery(command, dbTransaction);

            //Don't throw false value if there are 0 records in SubscribedReport Table

            result = true;

            return result;
        }

        /// <summary>
        /// Deletes the schedule rows for the subscription on the caller's transaction and, like
        /// RemoveSubscribedReports, returns true unless an exception is raised.
        /// </summary>
        private static bool RemoveSubscriptionSchedule(Guid subscriptionId, DbTransaction dbTransaction)
        {
            bool result = false;
            SqlDatabase sqlDatabase = GetDatabase();
            DbCommand command = sqlDatabase.GetStoredProcCommand("RemoveSubscriptionSchedule");
            sqlDatabase.AddInParameter(command, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscriptionId);

            sqlDatabase.ExecuteNonQuery(command, dbTransaction);

            //Don't throw false value if there are 0 records in Subscription Schedule Table

            result = true;


            return result;
        }
    }
}
