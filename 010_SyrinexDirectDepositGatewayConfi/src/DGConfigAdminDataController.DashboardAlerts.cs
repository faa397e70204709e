/*
 * Stores and loads dashboard alert and notification settings, branch profile file contents,
 * per-user report group assignments, move logs and approval profiles, all through stored
 * procedures on the database returned by GetDatabase. Configuration writes share one pattern: open
 * a connection, begin a transaction, run the procedure, add a change-log entry on the same
 * transaction, then commit only when both steps succeed and roll back otherwise. The group updates
 * first ask the database whether the caller's LastModifiedDate still matches the stored row and
 * stop there when it does not. Reads build result objects row by row from data readers by casting
 * each column directly.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Syrinex.Direct.DepositGateway.Configuration;
using System.Collections.Generic;
using Syrinex.Direct.Utility;
using System.Text.RegularExpressions;
using Syrinex.Direct.Configuration;


namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        #region Dashboard Alert and Notification
        /// <summary>
        /// Optimistic concurrency check, then update plus change log in one transaction. Returns
        /// the timestamp check's status when it is not Success, Fail after a rollback when the
        /// update did not affect exactly one row or the log insert reported false, and Success only
        /// after commit; exceptions roll back and propagate.
        /// </summary>
        public static Syrinex.Direct.DepositGateway.Configuration.CRUDOperationStatus UpdateDashboardAlertGroup(DashboardAlertGroup alertGroup, string userName)
        {
            //make sure that alert group has not been modified since userpanel retrievd it
            Syrinex.Direct.DepositGateway.Configuration.CRUDOperationStatus status = CheckDBAlertGroupTimeStamp(alertGroup);
            // The timestamp check runs on its own connection before this method opens one, so a
            // stale copy is reported without starting a transaction.
            if (status != CRUDOperationStatus.Success) return status;

            SqlDatabase dbo = GetDatabase();
            bool success = false;
            // The connection is opened by hand so the update and the change-log insert can share
            // one transaction; the finally block closes it on every path.
            DbConnection connection = dbo.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                //---------Update Alert Group----------
                DbCommand command = dbo.GetStoredProcCommand("UpdateDashboardAlertGroup");
                dbo.AddInParameter(command, "@AlertGroupID", SqlDbType.UniqueIdentifier, alertGroup.AlertGroupID);
                dbo.AddInParameter(command, "@Name", SqlDbType.VarChar, alertGroup.Name);
                dbo.AddInParameter(command, "@Description", SqlDbType.VarChar, alertGroup.Description);
                // The group's properties object is serialised by WriteConfigToXML and sent as an
                // Xml parameter, so the procedure receives the whole property set in one value.
                dbo.AddInParameter(command, "@DBAlertGroupProperties", SqlDbType.Xml, alertGroup.AlertGroupProperties.WriteConfigToXML());
                // success is AND-ed with the change log result below, so it stays false when the
                // update touched no row; the update alone needs exactly one affected row.
                success |= dbo.ExecuteNonQuery(command, transaction) == 1;

                //---------Stock keeping section---------
                string modifyStatus = alertGroup.ModifiedData + " updated";
                // The log text is the group's ModifiedData followed by " updated"; for example
                // ModifiedData "Name, Description" gives "Name, Description updated".
                ConfigurationChangeLogEntry newLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DashboardAlertGroup,
                                        alertGroup.AlertGroupID, alertGroup.Name, OperationType.Modify, modifyStatus);
                // The change log is written on the same transaction, so the log row and the group
                // update are committed or rolled back together.
                success &= AddConfigurationChangeLog(newLog, transaction);
                //---------End of Stock keeping section---------
                if (success)
                    transaction.Commit();
                else
                {
                    transaction.Rollback();
                    connection.Close();
                    return CRUDOperationStatus.Fail; ;
                }

            }
            catch
            {
                // Rollback runs before the rethrow so no partial update stays pending on the
                // connection; throw; keeps the original exception and stack.
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
            // Only reached after the commit above, because the failure branch returns and any
            // exception is rethrown.
            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Same steps as the alert group update, against the notification group procedures:
        /// timestamp check, update, Modify change-log entry, commit only when both writes succeed.
        /// </summary>
        public static Syrinex.Direct.DepositGateway.Configuration.CRUDOperationStatus UpdateDashboardNotificationGroup(DashboardNotificationGroup notifyGroup, string userName)
        {
            //make sure that notification group has not been modified since userpanel retrievd it
            Syrinex.Direct.DepositGateway.Configuration.CRUDOperationStatus status = CheckDBNotificationGroupTimeStamp(notifyGroup);
            // A non-Success status from the timestamp check is returned before any connection is
            // opened for the write.
            if (status != CRUDOperationStatus.Success) return status;

            SqlDatabase dbo = GetDatabase();
            bool success = false;
            DbConnection connection = dbo.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                //---------Update Notification Group----------
                DbCommand command = dbo.GetStoredProcCommand("UpdateDashboardNotificationGroup");
                dbo.AddInParameter(command, "@NotificationGroupID", SqlDbType.UniqueIdentifier, notifyGroup.NotificationGroupID);
                dbo.AddInParameter(command, "@Name", SqlDbType.VarChar, notifyGroup.Name);
                dbo.AddInParameter(command, "@Description", SqlDbType.VarChar, notifyGroup.Description);
                // The notification properties travel as one XML value produced by
                // WriteConfigToXML.
                dbo.AddInParameter(command, "@DBNotificationGroupProperties", SqlDbType.Xml, notifyGroup.NotificationGroupProperties.WriteConfigToXML());
                // As in the alert group update, the log result is AND-ed, so it cannot mask a
                // zero-row update.
                success |= dbo.ExecuteNonQuery(command, transaction) == 1;

                //---------Stock keeping section---------
                string modifyStatus = notifyGroup.ModifiedData + " updated";
                // Log text is ModifiedData plus " updated", recorded under the
                // DashboardNotificationGroup object type with the group's id and name.
                ConfigurationChangeLogEntry newLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DashboardNotificationGroup,
                                        notifyGroup.NotificationGroupID, notifyGroup.Name, OperationType.Modify, modifyStatus);
                // Written on the shared transaction so the update and its log entry stand or fall
                // together.
                success &= AddConfigurationChangeLog(newLog, transaction);
                //---------End of Stock keeping section---------
                if (success)
                    transaction.Commit();
                else
                {
                    transaction.Rollback();
                    connection.Close();
                    // Fail is returned only after the rollback; the finally block still runs after
                    // this return.
                    return CRUDOperationStatus.Fail; ;
                }

            }
            catch
            {
                // Any exception from either write undoes both before being rethrown unchanged.
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
            return CRUDOperationStatus.Success;
        }



        /// <summary>
        /// Deletes one alert message and logs a Remove entry in one transaction. The message is
        /// loaded first, both to return quietly when it no longer exists and to take its name for
        /// the log. The method returns nothing: a delete that does not affect exactly one row, or a
        /// log insert that reports false, ends in a rollback and a normal return, and only
        /// exceptions reach the caller.
        /// </summary>
        public static void RemoveDashboardAlertMessage(Guid alertMessageID, string userName)
        {
            bool success = false;
            // This lookup runs before the transaction begins, on its own connection.
            DashboardAlertMessage alertMessage = GetDashboardAlertMessage(alertMessageID);
            if (alertMessage == null) return;//return if alert message is already been removed
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("RemoveDashboardAlertMessage");
            dbo.AddInParameter(command, "@AlertMessageID", SqlDbType.UniqueIdentifier, alertMessageID);
            DbConnection connection = dbo.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // Exactly one affected row counts as success; zero or several rows make success
                // false and lead to the rollback below.
                success |= dbo.ExecuteNonQuery(command, transaction) == 1;

                //---------Stock keeping section---------
                ConfigurationChangeLogEntry newLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DashboardAlertMessage,
                                        alertMessage.AlertMessageID, alertMessage.AlertMessageProperties.AlertMessageName, OperationType.Remove, string.Empty);
                // The log name comes from AlertMessageProperties.AlertMessageName, read from the
                // copy loaded before the delete.
                success &= AddConfigurationChangeLog(newLog, transaction);
                //---------End of Stock keeping section---------

                if (success)
                    transaction.Commit();
                else
                {
                    transaction.Rollback();
                    connection.Close();
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Deletes an alert group and logs a Remove entry with the group's id and name; returns
        /// quietly when the group is already gone and rolls back without signalling when either
        /// write fails.
        /// </summary>
        public static void RemoveDashboardAlertGroup(Guid alertGroupID, string userName)
        {
            bool success = false;
            DashboardAlertGroup alertGroup = GetDashboardAlertGroup(alertGroupID);
            if (alertGroup == null) return;//return if alert group is already been removed
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("RemoveDashboardAlertGroup");
            dbo.AddInParameter(command, "@AlertGroupID", SqlDbType.UniqueIdentifier, alertGroupID);
            DbConnection connection = dbo.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // Success needs exactly one deleted row.
                success |= dbo.ExecuteNonQuery(command, transaction) == 1;

                //---------Stock keeping section---------
                ConfigurationChangeLogEntry newLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DashboardAlertGroup,
                                        alertGroup.AlertGroupID, alertGroup.Name, OperationType.Remove, string.Empty);
                // Sharing the transaction means a failed log insert also undoes the delete.
                success &= AddConfigurationChangeLog(newLog, transaction);
                //---------End of Stock keeping section---------

                if (success)
                    transaction.Commit();
                else
                {
                    transaction.Rollback();
                    connection.Close();
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }



        /// <summary>
        /// Deletes a notification group with the same steps as the alert group removal: lookup,
        /// delete, Remove log entry, commit only when both writes succeed.
        /// </summary>
        public static void RemoveDashboardNotificationGroup(Guid notifyGroupID, string userName)
        {
            bool success = false;
            DashboardNotificationGroup notifyGroup = GetDashboardNotificationGroup(notifyGroupID);
            if (notifyGroup == null) return;//return if notification group is already been removed
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("RemoveDashboardNotificationGroup");
            dbo.AddInParameter(command, "@NotificationGroupID", SqlDbType.UniqueIdentifier, notifyGroupID);
            DbConnection connection = dbo.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // Success needs exactly one deleted row.
                success |= dbo.ExecuteNonQuery(command, transaction) == 1;

                //---------Stock keeping section---------
                ConfigurationChangeLogEntry newLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DashboardNotificationGroup,
                                        notifyGroup.NotificationGroupID, notifyGroup.Name, OperationType.Remove, string.Empty);
                // The log entry uses the name loaded before the delete, since the row is gone
                // afterwards within this transaction.
                success &= AddConfigurationChangeLog(newLog, transaction);
                //---------End of Stock keeping section---------

                if (success)
                    transaction.Commit();
                else
                {
                    transaction.Rollback();
                    connection.Close();
                }
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }


        /// <summary>
        /// Asks the database whether the stored alert message still carries the caller's
        /// LastModifiedDate and maps the procedure's integer answer straight onto
        /// CRUDOperationStatus.
        /// </summary>
        private static CRUDOperationStatus CheckDBAlertMessageTimeStamp(DashboardAlertMessage alertMessage)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("CheckDashboardAlertMessageTimeStamp");
            dbo.AddInParameter(command, "@AlertMessageID", SqlDbType.UniqueIdentifier, alertMessage.AlertMessageID);
            dbo.AddInParameter(command, "@LastModifiedDate", SqlDbType.DateTime, alertMessage.LastModifiedDate);
            // The output parameter is declared Int with size 8 and read only after ExecuteNonQuery
            // has run the procedure.
            dbo.AddOutParameter(command, "@ReturnValue", SqlDbType.Int, 8);
            dbo.ExecuteNonQuery(command);

            // The cast takes the integer as an enum value, so the procedure's return codes must
            // use the same numbering as CRUDOperationStatus; the unboxing to int relies on the
            // procedure always setting @ReturnValue.
            int returnValue = (int)dbo.GetParameterValue(command, "@ReturnValue");
            return (CRUDOperationStatus)returnValue;
        }

        /// <summary>
        /// Alert group version of the timestamp check; UpdateDashboardAlertGroup returns whatever
        /// non-Success value this yields.
        /// </summary>
        private static CRUDOperationStatus CheckDBAlertGroupTimeStamp(DashboardAlertGroup alertGroup)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("CheckDashboardAlertGroupTimeStamp");
            dbo.AddInParameter(command, "@AlertGroupID", SqlDbType.UniqueIdentifier, alertGroup.AlertGroupID);
            dbo.AddInParameter(command, "@LastModifiedDate", SqlDbType.DateTime, alertGroup.LastModifiedDate);
            dbo.AddOutParameter(command, "@ReturnValue", SqlDbType.Int, 8);
            dbo.ExecuteNonQuery(command);

            int returnValue = (int)dbo.GetParameterValue(command, "@ReturnValue");
            return (CRUDOperationStatus)returnValue;
        }
        /// <summary>
        /// Notification group version of the timestamp check, used by
        /// UpdateDashboardNotificationGroup before it writes.
        /// </summary>
        private static CRUDOperationStatus CheckDBNotificationGroupTimeStamp(DashboardNotificationGroup notifyGroup)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("CheckDashboardNotificationGroupTimeStamp");
            dbo.AddInParameter(command, "@NotificationGroupID", SqlDbType.UniqueIdentifier, notifyGroup.NotificationGroupID);
            dbo.AddInParameter(command, "@LastModifiedDate", SqlDbType.DateTime, notifyGroup.LastModifiedDate);
            dbo.AddOutParameter(command, "@ReturnValue", SqlDbType.Int, 8);
            dbo.ExecuteNonQuery(command);

            int returnValue = (int)dbo.GetParameterValue(command, "@ReturnValue");
            return (CRUDOperationStatus)returnValue;
        }
        #endregion

        #region BranchProfileFileBytes
        /// <summary>
        /// Returns the stored bytes for one file id. ExecuteScalar takes the first column of the
        /// first row, and the as cast yields null both when no row matches and when the column is
        /// NULL.
        /// </summary>
        public static byte[] GetBranchProfileFileBytes(Guid fileId)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("GetBranchProfileFileBytes");
            dbo.AddInParameter(command, "@FileId", SqlDbType.UniqueIdentifier, fileId);
            return dbo.ExecuteScalar(command) as byte[];
        }

        /// <summary>
        /// Inserts a file row linked to a branch profile on the caller's transaction and returns
        /// the affected row count for the caller to check.
        /// </summary>
        private static int AddBranchProfileFileBytes(Guid branchProfileId, FileDirective fd, DbTransaction transaction)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("AddBranchProfileFileBytes");
            dbo.AddInParameter(command, "@FileId", SqlDbType.UniqueIdentifier, fd.FileId);
            dbo.AddInParameter(command, "@BranchProfileId", SqlDbType.UniqueIdentifier, branchProfileId);
            dbo.AddInParameter(command, "@Name", SqlDbType.VarChar, fd.Name);
            dbo.AddInParameter(command, "@FileBytes", SqlDbType.VarBinary, fd.FileBytes);
            return dbo.ExecuteNonQuery(command, transaction);
        }

        /// <summary>
        /// Updates name and bytes of an existing file row keyed only by FileId; the branch profile
        /// link is left as stored.
        /// </summary>
        private static int UpdateBranchProfileFileBytes(FileDirective fd, DbTransaction dbTransaction)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("UpdateBranchProfileFileBytes");
            dbo.AddInParameter(command, "@FileId", SqlDbType.UniqueIdentifier, fd.FileId);
            dbo.AddInParameter(command, "@Name", SqlDbType.VarChar, fd.Name);
            dbo.AddInParameter(command, "@FileBytes", SqlDbType.VarBinary, fd.FileBytes);
            return dbo.ExecuteNonQuery(command, dbTransaction);
        }

        /// <summary>
        /// Deletes one file row by id on the caller's transaction and returns the affected row
        /// count.
        /// </summary>
        private static int RemoveBranchProfileFileBytes(Guid FileId, DbTransaction transaction)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("RemoveBranchProfileFileBytes");
            dbo.AddInParameter(command, "@FileId", SqlDbType.UniqueIdentifier, FileId);
            return dbo.ExecuteNonQuery(command, transaction);
        }

        /// <summary>
        /// Picks the directives in New state. A null list gives null, while a list with no matches
        /// gives an empty list, so callers must handle both.
        /// </summary>
        private static List<FileDirective> GetNewFileDirectives(List<FileDirective> directives)
        {
            List<FileDirective> newFDs = null;

            if (directives != null)
            {
                newFDs = directives.FindAll(NewFileDirectivePredicate);
            }

            return newFDs;
        }

        /// <summary>
        /// Picks the directives in Modified state; null in gives null out.
        /// </summary>
        private static List<FileDirective> GetModifiedFileDirectives(List<FileDirective> directives)
        {
            List<FileDirective> modifiedFDs = null;

            if (directives != null)
            {
                modifiedFDs = directives.FindAll(ModifiedFileDirectivePredicate);
            }

            return modifiedFDs;
        }

        /// <summary>
        /// Picks the directives in Removed state; null in gives null out.
        /// </summary>
        private static List<FileDirective> GetRemovedFileDirectives(List<FileDirective> directives)
        {
            List<FileDirective> removedFDs = null;

            if (directives != null)
            {
                removedFDs = directives.FindAll(RemovedFileDirectivePredicate);
            }

            return removedFDs;
        }

        /// <summary>
        /// FindAll filter for New; State is compared with Equals against the FileDirectiveState
        /// value.
        /// </summary>
        private static bool NewFileDirectivePredicate(FileDirective directive)
        {
            if (directive.State.Equals(FileDirectiveState.New))
                return true;

            return false;
        }

        private static bool ModifiedFileDirectivePredicate(FileDirective directive)
        {
            if (directive.State.Equals(FileDirectiveState.Modified))
                return true;

            return false;
        }

        private static bool RemovedFileDirectivePredicate(FileDirective directive)
        {
            if (directive.State.Equals(FileDirectiveState.Removed))
                return true;

            return false;
        }
        #endregion

        #region User Report Groups
        /// <summary>
        /// Returns one UserReportGroup per row for the given user name; an unknown user gives an
        /// empty list. The ClientType column is stored in ClientGroupType.
        /// </summary>
        public static List<UserReportGroup> GetUserReportGroups(string userName)
        {
            List<UserReportGroup> userReportGroups = new List<UserReportGroup>();

            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("GetUserReportGroupListByUserName");
            dbo.AddInParameter(command, "@UserName", SqlDbType.VarChar, userName);
            using (IDataReader dr = dbo.ExecuteReader(command))
            {
                while (dr.Read())
                {
                    UserReportGroup urg = new UserReportGroup();
                    // Direct casts assume these columns are never NULL; a NULL value makes the
                    // cast throw and the read stops.
                    urg.ClientGroupId = (Guid)dr["ClientGroupId"];
                    urg.ClientGroupName = (string)dr["ClientGroupName"];
                    urg.ClientGroupType = (string)dr["ClientType"];
                    urg.Username = (string)dr["Username"];
                    userReportGroups.Add(urg);
                }
            }

            return userReportGroups;
        }

        /// <summary>
        /// Clears a user's report group rows without a transaction.
        /// </summary>
        public static void RemoveUserReportGroups(string userName)
        {
            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("RemoveUserReportGroupsByUserName");
            dbo.AddInParameter(command, "@UserName", SqlDbType.VarChar, userName);
            dbo.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Replaces a user's report groups: deletes every row for userName, then inserts each given
        /// item, all in one transaction, so a failure leaves the previous set intact. Each insert
        /// uses the item's own Username, while the delete clears only rows for the userName
        /// argument.
        /// </summary>
        public static void SaveUserReportGroups(List<UserReportGroup> userReportGroups, string userName)
        {
            SqlDatabase dbo = GetDatabase();

            DbConnection connection = dbo.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                DbCommand command = dbo.GetStoredProcCommand("RemoveUserReportGroupsByUserName");
                dbo.AddInParameter(command, "@UserName", SqlDbType.VarChar, userName);
                dbo.ExecuteNonQuery(command, transaction);

                // An empty list commits the delete alone and leaves the user with no groups.
                foreach (UserReportGroup urg in userReportGroups)
                {
                    // A fresh command per item keeps each insert's parameter set separate instead
                    // of adding the same names again.
                    command = dbo.GetStoredProcCommand("AddUserReportGroup");
                    dbo.AddInParameter(command, "@UserName", SqlDbType.VarChar, urg.Username);
                    dbo.AddInParameter(command, "@ClientGroupId", SqlDbType.UniqueIdentifier, urg.ClientGroupId);
                    dbo.AddInParameter(command, "@ClientGroupType", SqlDbType.VarChar, urg.ClientGroupType);
                    dbo.ExecuteNonQuery(command, transaction);
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }

        }
        #endregion

        #region Move functions

        /// <summary>
        /// Reads every move log summary. ListEntryType is stored as text and parsed with
        /// Enum.Parse, which accepts a member name or a number and throws for any other text.
        /// Details and entry lists are not loaded here, unlike GetMoveLog.
        /// </summary>
        public static List<MoveLog> GetMoveLogs()
        {
            List<MoveLog> moveLogs = new List<MoveLog>();

            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("GetMoveLogs");
            using (IDataReader dr = dbo.ExecuteReader(command))
            {
                while (dr.Read())
                {
                    MoveLog ml = new MoveLog();
                    ml.MoveId = (int)dr["MoveId"];
                    ml.ListEntryType = (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), dr["ListEntryType"].ToString());
                    ml.SourceInstitutionName = (string)dr["SourceInstitutionName"];
                    ml.SourceGroupName = (string)dr["SourceGroupName"];
                    ml.DestinationInstitutionName = (string)dr["DestinationInstitutionName"];
                    ml.DestinationGroupName = (string)dr["DestinationGroupName"];
                    ml.MoveDate = (DateTime)dr["MoveDate"];
                    ml.WasRestored = (bool)dr["WasRestored"];
                    // RestoreDate is nullable and left unset when the column is NULL, for example
                    // for a move that was never restored.
                    if (dr["RestoreDate"] != DBNull.Value)
                    {
                        ml.RestoreDate = (DateTime?)dr["RestoreDate"];
                    }
                    ml.Total = (int)dr["Total"];
                    ml.Success = (int)dr["Success"];

                    moveLogs.Add(ml);
                }
            }

            return moveLogs;
        }

        /// <summary>
        /// Loads one move log with its parsed details and entry list. When no row matches, the
        /// returned object keeps its default values, and GetMoveEntryList is still called with
        /// those defaults.
        /// </summary>
        public static MoveLog GetMoveLog(int moveId)
        {
            MoveLog ml = new MoveLog();

            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("GetMoveLog");
            dbo.AddInParameter(command, "@MoveId", SqlDbType.Int, moveId);
            using (IDataReader dr = dbo.ExecuteReader(command))
            {
                if (dr.Read())
                {
                    ml.MoveId = (int)dr["MoveId"];
                    ml.ListEntryType = (ConfigObjectType)Enum.Parse(typeof(ConfigObjectType), dr["ListEntryType"].ToString());
                    ml.SourceInstitutionName = (string)dr["SourceInstitutionName"];
                    ml.SourceGroupName = (string)dr["SourceGroupName"];
                    ml.DestinationInstitutionName = (string)dr["DestinationInstitutionName"];
                    ml.DestinationGroupName = (string)dr["DestinationGroupName"];
                    // Details are parsed with the entry type, which is why ListEntryType is filled
                    // in before this call.
                    ml.ReadDetailsFromXml((string)dr["Details"], ml.ListEntryType);
                    ml.MoveDate = (DateTime)dr["MoveDate"];
                    ml.WasRestored = (bool)dr["WasRestored"];
                    if (dr["RestoreDate"] != DBNull.Value)
                    {
                        ml.RestoreDate = (DateTime?)dr["RestoreDate"];
                    }
                    ml.Total = (int)dr["Total"];
                    ml.Success = (int)dr["Success"];
                }
            }
            // The entry list is fetched after the reader is disposed, using the id, entry type and
            // restore flag just read.
            ml.EntryList = GetMoveEntryList(ml.MoveId, ml.ListEntryType, ml.WasRestored);

            return ml;
        }

        /// <summary>
        /// Performs one move or restore step inside one transaction and returns the move log id.
        /// Every entry in EntryList must have WasMoved set, otherwise the method throws "Incorrect
        /// Move state" and rolls back. With updateTranInfo, a new move (isRestored false, MoveId 0)
        /// first creates its log, while a restore flags the existing log. Any step that reports
        /// false raises an exception instead of a failure result.
        /// </summary>
        public static int MoveEntity(MoveLog moveInfo, string username, bool updateTranInfo, bool isRestored)
        {
            bool isSuccess = true;
            // True only when every entry in EntryList has WasMoved set; an empty EntryList also
            // counts as started, yet the move below then reads EntryList[0] and throws.
            bool started = moveInfo.EntryList.Find(delegate(MoveListEntry mle) { return !mle.WasMoved; }) == null;

            SqlDatabase dbo = GetDatabase();

            DbConnection connection = dbo.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                //If all items have been migrated then create move log - else return current move log ID
                if (updateTranInfo)
                {
                    if (started)
                    {
                        if (!isRestored)
                        {
                            //Start by creating the move log
                            if (moveInfo.MoveId == 0)
                            {
                                // AddMoveLog returns the new id; a value of zero or below counts
                                // as failure. A nonzero MoveId passed in reuses the existing log.
                                moveInfo.MoveId = AddMoveLog(moveInfo, transaction);
                                isSuccess &= (moveInfo.MoveId > 0);
                            }
                        }
                        else
                        {
                            // A restore marks the log given by the caller's MoveId, so that id
                            // must already be set.
                            isSuccess &= FlagMoveLogAsRestored(moveInfo.MoveId, transaction);
                        }

                    }
                    else
                    {
                        foreach (MoveListEntry mle in moveInfo.EntryList)
                        {
                            isSuccess &= AddMoveListEntryLog(moveInfo.MoveId, moveInfo.ListEntryType, mle, isRestored, transaction);
                        }
                    }
                }

                //If started then add an entry for the first item
                if (started)
                {
                    // Order matters: the entry's own data moves first, then its deposits, then the
                    // first entry is recorded in the move list log with the MoveId set above.
                    isSuccess &= MoveEntryInfo(moveInfo, username, isRestored, dbo, transaction);
                    isSuccess &= MoveListEntryDeposits(moveInfo, isRestored, transaction);
                    isSuccess &= AddMoveListEntryLog(moveInfo.MoveId, moveInfo.ListEntryType, moveInfo.EntryList[0], isRestored, transaction);
                }
                else
                    throw new Exception("Incorrect Move state");

                // isSuccess is an AND of every step, so the move commits only when every step
                // it ran reported success.
                if (isSuccess)
                {
                    transaction.Commit();
                    // The returned id is the one created by AddMoveLog when a new log was made,
                    // otherwise the id the caller passed in.
                    return moveInfo.MoveId;
                }
                else
                {
                    // Raising here sends a failed step through the catch below, so the caller sees
                    // either an id or an exception, never a failure value.
                    throw new Exception("Unexpected Error in Migration");
                }
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                // Every failure path, including the two exceptions thrown above, rolls back before
                // propagating.
                throw ex;
            }
            finally
            {
                connection.Close();
            }
        }
        #endregion

        #region Approval Profile methods

        /// <summary>
        /// Lists approval profiles for one schema name and institution as lightweight objects
        /// carrying only id, name and the ApprovalProfile type.
        /// </summary>
        public static List<LightWeightConfigObject> GetApprovalProfiles(string schemaName, Guid institutionId)
        {
            List<LightWeightConfigObject> lwaps = new List<LightWeightConfigObject>();

            SqlDatabase dbo = GetDatabase();
            DbCommand command = dbo.GetStoredProcCommand("GetApprovalProfileList");
            // CommandTimeout is in seconds, so 1000 * 100 allows up to 100000 seconds.
            command.CommandTimeout = 1000 * 100;
            dbo.AddInParameter(command, "@SchemaName", SqlDbType.VarChar, schemaName);
            dbo.AddInParameter(command, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader dr = dbo.ExecuteReader(command))
            {
                while (dr.Read())
                {
                    LightWeightConfigObject lwap = new LightWeightConfigObject();
                    lwap.Id = (Guid)dr["ApprovalProfileId"];
                    lwap.Name = (string)dr["Name"];
                    lwap.ConfigType = ConfigObjectType.ApprovalProfile;
                    lwaps.Add(lwap);
                }
            }
            return lwaps;
        }

        /// <summary>
        /// Builds one approval profile from a query that can return several rows for it. The first
        /// row loads the profile; for Merchant or ATM schemas each row with a non-NULL
        /// FIRejectReasonId adds an assigned reject reason. Then the full reason catalogue is read
        /// and each reason not yet present is added as unassigned. Example: assigned A and B with
        /// catalogue A, B, C gives A and B assigned, C unassigned. Other schema types end with an
        /// empty reason list.
        /// </summary>
        public static ApprovalProfile GetApprovalProfile(Guid approvalProfileId)
        {
            ApprovalProfile approvalProfile = null;

            SqlDatabase db = GetDatabase();
            DbCommand command = db.GetStoredProcCommand("GetApprovalProfile");
            command.CommandTimeout = 1000 * 100;
            db.AddInParameter(command, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, approvalProfileId);
            using (IDataReader reader = db.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    // The profile is loaded only once, on the first row or while its id is still
                    // empty; later rows only add reject reasons.
                    if (approvalProfile == null || approvalProfile.ApprovalProfileId == Guid.Empty)
                    {
                        approvalProfile = LoadApprovalProfile(reader);
                        approvalProfile.FIRejectReasons = new List<ApprovalProfile.FIRejectReason>();
                    }
                    if (approvalProfile.SchemaType == ApprovalProfile.DepositSchemaType.Merchant ||
                        approvalProfile.SchemaType == ApprovalProfile.DepositSchemaType.ATM)
                    {
                        // A NULL reason id on a row means no reason is assigned on it, so nothing
                        // is added for that row.
                        if (reader["FIRejectReasonId"] != DBNull.Value)
                        {
                            ApprovalProfile.FIRejectReason rejectReason = new ApprovalProfile.FIRejectReason();
                            rejectReason.FIRejectReasonId = (Guid)reader["FIRejectReasonId"];
                            rejectReason.Name = (string)reader["FIRejectReasonName"];
                            rejectReason.DisplayName = (string)reader["DisplayName"];
                            rejectReason.Assigned = true;
                            approvalProfile.FIRejectReasons.Add(rejectReason);
                        }
                    }
                }
            }

            // Reason list completion applies only to Merchant and ATM schemas, matching the filter
            // used for assigned reasons above.
            if (approvalProfile.SchemaType == ApprovalProfile.DepositSchemaType.Merchant ||
                approvalProfile.SchemaType == ApprovalProfile.DepositSchemaType.ATM)
            {
                command = db.GetStoredProcCommand("GetFIRejectReasons");
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        // Matching is by id, so a reason already added as assigned keeps Assigned
                        // true and is not added twice; this query's column is Name, not
                        // FIRejectReasonName.
                        if (!approvalProfile.FIRejectReasons.Exists(x => x.FIRejectReasonId == (Guid)reader["FIRejectReasonId"]))
                        {
                            ApprovalProfile.FIRejectReason rejectReason = new ApprovalProfile.FIRejectReason();
                            rejectReason.FIRejectReasonId = (Guid)reader["FIRejectReasonId"];
                            rejectReason.Name = (string)reader["Name"];
                            rejectReason.DisplayName = (string)reader["DisplayName"];
                            rejectReason.Assigned = false;
                            approvalProfile.FIRejectReasons.Add(rejectReason);
                        }
                    }
                }
            }
            return approvalProfile;
        }

        /// <summary>
        /// Convenience overload that records the change origin as ConfigAdmin.
        /// </summary>
        public static bool AddApprovalProfile(ApprovalProfile approvalProfile, string userName)
        {
            return AddApprovalProfile(approvalProfile, userName, ChangeOrigin.ConfigAdmin);
        }
        #endregion
    }
}
