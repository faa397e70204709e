/*
 * Static data-access methods that read and write merchant user account links, notification
 * profiles and templates, password email requests and branch profile lists through SQL Server
 * stored procedures. Each method gets a SqlDatabase from GetDatabase, builds a stored procedure
 * command and then either maps the reader rows onto model objects or runs the command. Multi-step
 * writes open their own connection and transaction, run every command on it, write a configuration
 * change-log entry in the same transaction, and then commit or roll back. UpdateNotifyProfile
 * calls CheckNotifyProfileTimeStamp before it writes anything, and RemoveNotifyProfile loads the
 * profile first so the log entry can carry its name. No state is kept between calls other than
 * what is in the database.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;


namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        #region User Accounts
        /// <summary>
        /// Returns the accounts linked to one user name under one merchant, one MerchantAccount per
        /// row. Nullable columns are checked against DBNull before casting, while AccountId, Name,
        /// RoutingNumber, Serial, TranCode and CurrencyType are cast directly, so a NULL in any of
        /// those throws InvalidCastException. An empty result gives an empty list, never null.
        /// </summary>
        public static List<MerchantAccount> GetMerchantAccountsByMerchantUserName(Guid merchantId,
                                                                                  string userName)
        {
            List<MerchantAccount> accountList = new List<MerchantAccount>();

            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetMerchantAccountListByMerchantUserName");
            db.AddInParameter(sqlCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);
            db.AddInParameter(sqlCommand, "@UserName", SqlDbType.NVarChar, userName);

            // Fallback display order, used only for rows whose DisplayOrder is NULL and advanced
            // only by those rows. For rows read as NULL, 5, NULL the orders become 0, 5 and 1.
            int accId = 0;
            using (IDataReader reader = db.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    MerchantAccount account = new MerchantAccount();
                    account.AccountId = (Guid)reader["AccountId"];
                    account.Account = (string)reader[AccountEntity];
                    account.Name = (string)reader["Name"];
                    account.RoutingNumber = (string)reader["RoutingNumber"];
                    account.InstitutionRoutingNumberId = (Guid)reader["InstitutionRoutingNumberId"];
                    account.Serial = (string)reader["Serial"];
                    account.TranCode = (string)reader["TranCode"];
                    // Enum.Parse matches the stored text against CurrencyTypeDesc member names
                    // case-sensitively and throws ArgumentException if nothing matches.
                    account.CurrencyType = (CurrencyTypeDesc)Enum.Parse(typeof(CurrencyTypeDesc),
                                                                      (string)reader["CurrencyType"]);
                    // Starts as null so that a NULL column leaves the property unset rather than
                    // carrying some earlier value.
                    account.FirstTransmissionDate = null;
                    if (reader["ApprovalOptions"] != DBNull.Value)
                    {
                        account.ApprovalOptions = XmlFactory.FromXmlString<FIApprovalCodesCriteria>((string)reader["ApprovalOptions"]);
                    }

                    if (reader["FirstTransmissionDate"] != DBNull.Value)
                    {
                        account.FirstTransmissionDate = (DateTime)reader["FirstTransmissionDate"];
                    }

                    account.CreatedDate = null;
                    if (reader["CreatedDate"] != DBNull.Value)
                    {
                        account.CreatedDate = (DateTime)reader["CreatedDate"];
                    }

                    if (reader["DisplayOrder"] != DBNull.Value)
                    {
                        account.DisplayOrder = (int)reader["DisplayOrder"];
                    }
                    else
                    {
                        account.DisplayOrder = accId++;
                    }

                    // The three address columns hold semicolon-separated lists. A NULL or empty
                    // column leaves that AccountContact list as the new object built it; otherwise
                    // the split parts, such as "a@x;b@y" giving two entries, go through
                    // GetStringList.
                    if (reader["EmailTo"] != DBNull.Value)
                    {
                        string emailTo = (string)reader["EmailTo"];
                        if (emailTo.Length > 0)
                        {
                            account.AccountContact.EmailTo = GetStringList(emailTo.Split(';'));
                        }
                    }

 
                    if (reader["EmailCc"] != DBNull.Value)
                    {
                        string emailCc = (string)reader["EmailCc"];
                        if (emailCc.Length > 0)
                        {
                            account.AccountContact.EmailCc = GetStringList(emailCc.Split(';'));
                        }
                    }

                    if (reader["EmailBcc"] != DBNull.Value)
                    {
                        string emailBcc = (string)reader["EmailBcc"];
                        if (emailBcc.Length > 0)
                        {
                            account.AccountContact.EmailBcc = GetStringList(emailBcc.Split(';'));
                        }
                    }

                    // ReadLimit returns null for a missing value, and the matching
                    // AmountLimits.Max value is used instead. The column's precision is taken from
                    // that same maximum, so a value read from the database and its fallback share
                    // a precision.
                    account.AccountInheritableOptions.AmountLimits.DepositLimit.Hard = ReadLimit(reader, "ComputedHardDepositLimit", AmountLimits.Max.DepositLimit.Hard.Precision) ?? AmountLimits.Max.DepositLimit.Hard;
                    account.AccountInheritableOptions.AmountLimits.DepositLimit.Soft = ReadLimit(reader, "ComputedSoftDepositLimit", AmountLimits.Max.DepositLimit.Soft.Precision) ?? AmountLimits.Max.DepositLimit.Soft;

                    account.AccountInheritableOptions.AmountLimits.ItemLimit.Hard = ReadLimit(reader, "ComputedHardItemLimit", AmountLimits.Max.ItemLimit.Hard.Precision) ?? AmountLimits.Max.ItemLimit.Hard;
                    account.AccountInheritableOptions.AmountLimits.ItemLimit.Soft = ReadLimit(reader, "ComputedSoftItemLimit", AmountLimits.Max.ItemLimit.Soft.Precision) ?? AmountLimits.Max.ItemLimit.Soft;

                    account.AccountInheritableOptions.AmountLimits.DailyLimit.Hard = ReadLimit(reader, "ComputedHardDailyLimit" ,AmountLimits.Max.DailyLimit.Hard.Precision) ?? AmountLimits.Max.DailyLimit.Hard;
                    account.AccountInheritableOptions.AmountLimits.DailyLimit.Soft = ReadLimit(reader, "ComputedSoftDailyLimit", AmountLimits.Max.DailyLimit.Soft.Precision) ?? AmountLimits.Max.DailyLimit.Soft;

                    account.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit.Hard = ReadLimit(reader, "ComputedHardMultiDayLimit", AmountLimits.Max.MultiDayAmountLimit.Hard.Precision) ?? AmountLimits.Max.MultiDayAmountLimit.Hard;
                    account.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit.Soft = ReadLimit(reader, "ComputedSoftMultiDayLimit", AmountLimits.Max.MultiDayAmountLimit.Soft.Precision) ?? AmountLimits.Max.MultiDayAmountLimit.Soft;
                    // Called only after all eight hard and soft amount limits above have been
                    // assigned, so it sees the final values of each.
                    account.AccountInheritableOptions.AmountLimits.SetZeroAsMax();
                    
                    // The count limits and the multi-day window are set only when the column has a
                    // value; a NULL leaves whatever the new account object already holds.
                    if (reader["ComputedSoftDepositCountLimit"] != DBNull.Value)
                    {
                        account.AccountInheritableOptions.SoftDepositCountLimit = (int)reader["ComputedSoftDepositCountLimit"];
                    }

                    if (reader["ComputedHardDepositCountLimit"] != DBNull.Value)
                    {
                        account.AccountInheritableOptions.HardDepositCountLimit = (int)reader["ComputedHardDepositCountLimit"];
                    }

                    if (reader["ComputedSoftItemCountLimit"] != DBNull.Value)
                    {
                        account.AccountInheritableOptions.SoftItemCountLimit = (int)reader["ComputedSoftItemCountLimit"];
                    }

                    if (reader["ComputedHardItemCountLimit"] != DBNull.Value)
                    {
                        account.AccountInheritableOptions.HardItemCountLimit = (int)reader["ComputedHardItemCountLimit"];
                    }

                    if (reader["ComputedDaysMultiDayLimit"] != DBNull.Value)
                    {
                        account.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit.Days = (int)reader["ComputedDaysMultiDayLimit"];
                    }


                    accountList.Add(account);
                }
            }

            return accountList;
        }

        /// <summary>
        /// Replaces the full set of accounts linked to a user under a merchant. An empty list
        /// removes the old links and adds none, leaving the user with no linked accounts once
        /// committed.
        /// </summary>
        public static void UpdateMerchantUserAccounts(Guid merchantId,
                                                      string userName,
                                                      List<MerchantAccount> accounts)
        {
            SqlDatabase db = GetDatabase();

            // Open connection and begin transaction
            DbConnection cnx = db.CreateConnection();
            cnx.Open();
            // The transaction is passed to the removal call and to every insert, so removal and
            // inserts commit or roll back together.
            DbTransaction trans = cnx.BeginTransaction();

            // Any exception is rolled back and rethrown, so the caller is told the update
            // failed. The user's old account links are removed and the new ones added in one
            // transaction, so a failure leaves the previous set in place.
            try
            {
                // Increase version for old rows that have been selected by this user and 
                // remove old rows from MerchantContact
                RemoveMerchantUserAccountByUserName(merchantId,
                                                    userName,
                                                    trans);

                // A new command is built for each account; each entry in the list, duplicates
                // included, makes its own AddMerchantUserAccount call.
                DbCommand sqlCommand;
                foreach (MerchantAccount account in accounts)
                {
                    sqlCommand = db.GetStoredProcCommand("AddMerchantUserAccount");
                    db.AddInParameter(sqlCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);
                    db.AddInParameter(sqlCommand, "@UserName", SqlDbType.NVarChar, userName);
                    db.AddInParameter(sqlCommand, "@AccountId", SqlDbType.UniqueIdentifier, account.AccountId);

                    db.ExecuteNonQuery(sqlCommand, trans);
                }

                // All is well, commit the transaction
                trans.Commit();
            }
            catch
            {
                // Something went wrong, rollback the transaction
                trans.Rollback();
                // A bare throw rethrows the original exception with its stack trace after the
                // rollback has run.
                throw;
            }
            finally
            {
                // Close the connected
                cnx.Close();
            }
        }


        #region Remove

        /// <summary>
        /// Runs on its own, outside any transaction, with MerchantId sent as database NULL instead
        /// of a merchant id; the transactional overload used by UpdateMerchantUserAccounts passes
        /// one.
        /// </summary>
        public static void RemoveMerchantUserAccountByUserName(string userName)
        {
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("RemoveMerchantUserAccountsByUserName");
            db.AddInParameter(sqlCommand, "@MerchantId", SqlDbType.UniqueIdentifier, DBNull.Value);
            db.AddInParameter(sqlCommand, "@UserName", SqlDbType.NVarChar, userName);

            db.ExecuteNonQuery(sqlCommand);
        }

        public static void RemoveMerchantUsersOperatingSystemDetailsByUserName(string userName)
        {
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("RemoveMerchantUsersOperatingSystemDetailsByUserName");
            // The user name is lower-cased with the current culture before it is sent; a null
            // userName throws NullReferenceException before any database call.
            db.AddInParameter(sqlCommand, "@UserName", SqlDbType.NVarChar, userName.ToLower());

            db.ExecuteNonQuery(sqlCommand);
        }
        #endregion Remove

        #endregion User Accounts

        #region Notify Profile API
        /// <summary>
        /// Lists every notify profile with id, name and description only, with no templates and no
        /// sender or server settings.
        /// </summary>
        public static List<NotifyProfile> GetNotifyProfileList()
        {
            List<NotifyProfile> notifyProfileList = new List<NotifyProfile>();

            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetNotifyProfileList");
            using (IDataReader reader = db.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    NotifyProfile notifyProfile = new NotifyProfile();
                    notifyProfile.NotifyProfileId = (Guid)reader["NotifyProfileId"];
                    notifyProfile.Name = (string)reader["Name"];
                    // A null Description in this list is read as null. The by-id loader also
                    // tolerates null.
                    notifyProfile.Description = reader["Description"] as string;

                    notifyProfileList.Add(notifyProfile);
                }
            }

            return notifyProfileList;
        }
        /// <summary>
        /// Runs the same GetNotifyProfileList procedure as GetNotifyProfileList but projects each
        /// row to a LightWeightConfigObject tagged as a Notification config type.
        /// </summary>
        public static List<LightWeightConfigObject> GetNotifyProfiles()
        {
            List<LightWeightConfigObject> notifyProfileList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetNotifyProfileList");
            using (IDataReader reader = db.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject notifyProfile = new LightWeightConfigObject();
                    notifyProfile.Id = (Guid)reader["NotifyProfileId"];
                    notifyProfile.Name = (string)reader["Name"];
                    notifyProfile.ConfigType = ConfigObjectType.Notification;

                    notifyProfileList.Add(notifyProfile);
                }
            }

            return notifyProfileList;
        }

        /// <summary>
        /// Builds one profile and its templates from a result set with one row per template, in
        /// which the profile columns repeat on each row. The returned object is created before
        /// reading and is returned even when no rows come back; it then has Guid.Empty as its id
        /// and an empty Templates list.
        /// </summary>
        public static NotifyProfile GetNotifyProfileByNotifyProfileId(Guid notifyProfileId)
        {
            NotifyProfile notifyProfile = null;
            NotifyTemplate notifytemplate = null;

            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetNotifyProfileByNotifyProfileId");
            db.AddInParameter(sqlCommand, "@NotifyProfileId", SqlDbType.UniqueIdentifier, notifyProfileId);

            using (IDataReader reader = db.ExecuteReader(sqlCommand))
            {
                notifyProfile = new NotifyProfile(ObjectState.Retrieved);
                notifyProfile.Templates = new List<NotifyTemplate>();

                while (reader.Read())
                {
                    // The id is still Guid.Empty only before the first row is read, so the profile
                    // fields come from the first row and are ignored on later rows.
                    if (notifyProfile.NotifyProfileId == Guid.Empty)
                    {
                        notifyProfile.NotifyProfileId = (Guid)reader["NotifyProfileId"];
                        notifyProfile.Name = (string)reader["Name"];
                        if (reader["Description"] != DBNull.Value)
                        {
                            notifyProfile.Description = (string)reader["Description"];
                        }
                        // NotifyFrom, SMTPServer and LastModifiedDate are cast without a DBNull
                        // check, so a NULL in any of them throws InvalidCastException.
                        notifyProfile.NotifyFrom = (string)reader["NotifyFrom"];
                        if (reader["SendToCaptureUser"] != DBNull.Value)
                        {
                            notifyProfile.SendToCaptureUser = (bool)reader["SendToCaptureUser"];
                        }
                        notifyProfile.NotifySMTPServer = (string)reader["SMTPServer"];
                        notifyProfile.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                    }
                    // Template columns are read on every row; only ParentTemplateId may be NULL,
                    // and every other template column must hold a value or the cast throws.
                    notifytemplate = new NotifyTemplate(ObjectState.Retrieved);
                    notifytemplate.NotifyTemplateId = (Guid)reader["NotifyTemplateId"];
                    notifytemplate.TemplateName = (string)reader["TemplateName"];
                    notifytemplate.DisplayName = (string)reader["DisplayName"];
                    notifytemplate.Subject = (string)reader["Subject"];
                    notifytemplate.Template = (string)reader["Template"];
                    notifytemplate.ShowEnabled = (bool)reader["ShowEnabled"];
                    notifytemplate.IsEnabled = (bool)reader["IsEnabled"];
                    notifytemplate.TabDisplayOrder = (int)reader["TabDisplayOrder"];
                    if (reader["ParentTemplateId"] != DBNull.Value)
                    {
                        notifytemplate.ParentNotifyTemplateId = (Guid)reader["ParentTemplateId"];
                    }
                    // Each template keeps a reference to the profile object being built, so both
                    // point at the same instance.
                    notifytemplate.Parent = notifyProfile;
                    notifyProfile.Templates.Add(notifytemplate);
                }
            }

            return notifyProfile;
        }

        /// <summary>
        /// Returns one pair per row, with the template name as Name and its display name as Value,
        /// in the order the procedure returns them.
        /// </summary>
        public static NameValuePairCollection GetDefaultNotificationTemplates()
        {
            NameValuePairCollection notifyTemplates = new NameValuePairCollection();
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetDefaultNotificationTemplates");
            using (IDataReader reader = db.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    notifyTemplates.Add(new NameValuePair { Name = (string)reader["TemplateName"], Value = (string)reader["DisplayName"] });
                }
            }

            return notifyTemplates;
        }

        /// <summary>
        /// Inserts a profile's id, name and description and logs the add, in one transaction. It
        /// returns true after commit and false after rollback; exceptions roll back and are
        /// rethrown.
        /// </summary>
        public static bool AddNotificationProfile(NotifyProfile notifyProfile, string userName)
        {
            bool isOperationSuccess = false;

            SqlDatabase sqlDb = GetDatabase();
            // The command is built before the connection opens; it is attached to the transaction
            // only when ExecuteNonQuery is given trans.
            DbCommand sqlCommand = sqlDb.GetStoredProcCommand("AddNotificationProfiles");
            sqlDb.AddInParameter(sqlCommand, "@NotifyProfileId", SqlDbType.UniqueIdentifier, notifyProfile.NotifyProfileId);
            sqlDb.AddInParameter(sqlCommand, "@Name", SqlDbType.VarChar, notifyProfile.Name);
            sqlDb.AddInParameter(sqlCommand, "@Description", SqlDbType.VarChar, notifyProfile.Description);

            DbConnection cnx = sqlDb.CreateConnection();
            cnx.Open();
            DbTransaction trans = cnx.BeginTransaction();

            try
            {
                // The flag is OR-ed, so it ends up true if the insert changed exactly one row or
                // if AddConfigurationChangeLog returns true. Only when both fail is the
                // transaction rolled back.
                isOperationSuccess |= sqlDb.ExecuteNonQuery(sqlCommand, trans) == 1;

     
                ConfigurationChangeLogEntry newConfigurationChangeLogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Notification, notifyProfile.NotifyProfileId, notifyProfile.Name, OperationType.Add, string.Empty);
                isOperationSuccess |= AddConfigurationChangeLog(newConfigurationChangeLogEntry, trans);

                if (isOperationSuccess)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                    // The finally block also runs after this early return and closes the
                    // connection again.
                    cnx.Close();
                    return false;
                }
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                // Close the connected after commit/rollback of the transaction
                cnx.Close();
            }

            return true;
        }

        /// <summary>
        /// Saves a profile edited in a form. A stale LastModifiedDate stops the update before any
        /// transaction starts, and the non-Success status from the check is returned unchanged.
        /// </summary>
        public static CRUDOperationStatus UpdateNotifyProfile(NotifyProfile notifyprofile, string userName)
        {
            // The check runs on its own connection, outside the transaction opened below.
            CRUDOperationStatus status = CheckNotifyProfileTimeStamp(notifyprofile);
            if (status != CRUDOperationStatus.Success)
            {
                return status;
            }

            SqlDatabase sqlDb = GetDatabase();

            DbCommand sqlCommand = sqlDb.GetStoredProcCommand("UpdateNotifyProfile");
            sqlDb.AddInParameter(sqlCommand, "@NotifyProfileId", SqlDbType.UniqueIdentifier, notifyprofile.NotifyProfileId);
            sqlDb.AddInParameter(sqlCommand, "@Name", SqlDbType.VarChar, notifyprofile.Name);
            sqlDb.AddInParameter(sqlCommand, "@Description", SqlDbType.VarChar, notifyprofile.Description);

            sqlDb.AddInParameter(sqlCommand, "@NotifyFrom", SqlDbType.VarChar, notifyprofile.NotifyFrom);
            sqlDb.AddInParameter(sqlCommand, "@SMTPServer", SqlDbType.VarChar, notifyprofile.NotifySMTPServer);
            // SendToCaptureUser is sent as a bit.
            sqlDb.AddInParameter(sqlCommand, "@SendToCaptureUser", SqlDbType.Bit, notifyprofile.SendToCaptureUser);

            bool isOperationSuccess = false; 

            DbConnection cnx = sqlDb.CreateConnection();
            cnx.Open();
            DbTransaction trans = cnx.BeginTransaction();

            try
            {
                // As in AddNotificationProfile, the flag is OR-ed across steps, so the commit
                // happens if the profile update, any template update or the log entry reports
                // success.
                isOperationSuccess |= sqlDb.ExecuteNonQuery(sqlCommand, trans) == 1;

                foreach (NotifyTemplate notifyTemplate in notifyprofile.Templates)
                {
                    // Only templates marked Dirty are written; templates in any other state are
                    // skipped, and none are inserted or removed here.
                    if (notifyTemplate.ObjectState == ObjectState.Dirty)
                    {
                        sqlCommand = sqlDb.GetStoredProcCommand("UpdateNotifyTemplate");
                        sqlDb.AddInParameter(sqlCommand, "@NotifyTemplateId", SqlDbType.UniqueIdentifier, notifyTemplate.NotifyTemplateId);
                        sqlDb.AddInParameter(sqlCommand, "@Subject", SqlDbType.VarChar, notifyTemplate.Subject);
                        // The template body is sent as an Xml parameter, so the database gets it
                        // as XML rather than plain text.
                        sqlDb.AddInParameter(sqlCommand, "@Template", SqlDbType.Xml, notifyTemplate.Template);
                        sqlDb.AddInParameter(sqlCommand, "@IsEnabled", SqlDbType.Bit, notifyTemplate.IsEnabled);

                        isOperationSuccess |= sqlDb.ExecuteNonQuery(sqlCommand, trans) == 1;
                    }
                }

                // ModifiedData is trimmed and compared case-insensitively, so "  general
                // information " also skips the log entry. A null ModifiedData throws
                // NullReferenceException inside the try block, which rolls back and rethrows.
                if (!string.Equals(notifyprofile.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase))
                {
                    ConfigurationChangeLogEntry newConfigurationChangeLogEntry = new ConfigurationChangeLogEntry
                        (userName, ConfigObjectType.Notification, notifyprofile.NotifyProfileId, notifyprofile.Name, OperationType.Modify, notifyprofile.ModifiedData);
                    isOperationSuccess |= AddConfigurationChangeLog(newConfigurationChangeLogEntry, trans);
                }
     
                if (isOperationSuccess)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                    cnx.Close();
                    return CRUDOperationStatus.Fail;
                }
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                // Close the connected after commit/rollback of the transaction
                cnx.Close();
            }

            // Reached only after a commit; rollback paths either return Fail or rethrow.
            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Check if the LastModifiedDate is different between notifyprofile in DB and notifyprofile argument which is given by form
        /// </summary>
        public static CRUDOperationStatus CheckNotifyProfileTimeStamp(NotifyProfile notifyprofile)
        {
            // The stored procedure compares the stored LastModifiedDate with the one the caller
            // loaded and reports the result through the @ReturnValue output parameter.
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("CheckNotifyProfileTimeStamp");
            db.AddInParameter(sqlCommand, "@NotifyProfileId", SqlDbType.UniqueIdentifier, notifyprofile.NotifyProfileId);
            db.AddInParameter(sqlCommand, "@LastModifiedDate", SqlDbType.DateTime, notifyprofile.LastModifiedDate);
            db.AddOutParameter(sqlCommand, "@ReturnValue", SqlDbType.Int, 8);

            db.ExecuteNonQuery(sqlCommand);

            // The integer output is cast straight to CRUDOperationStatus, so the procedure's
            // return codes must match that enum's underlying values.
            return (CRUDOperationStatus)db.GetParameterValue(sqlCommand, "@ReturnValue");
        }

        /// <summary>
        /// Deletes a profile and logs the removal in one transaction. The profile is loaded first
        /// so the log entry can record its name. When the transaction is rolled back because no
        /// step reported success, the method still returns normally with no result or exception.
        /// </summary>
        public static void RemoveNotifyProfile(Guid notifyprofileid, string userName)
        {
            bool isOperationSuccess = false;

            NotifyProfile profile = GetNotifyProfileByNotifyProfileId(notifyprofileid);
            if (profile == null)
            {
                return;
            }

            SqlDatabase sqlDb = GetDatabase();

            DbCommand sqlCommand = sqlDb.GetStoredProcCommand("RemoveNotifyProfile");
            sqlDb.AddInParameter(sqlCommand, "@NotifyProfileId", SqlDbType.UniqueIdentifier, notifyprofileid);


            DbConnection cnx = sqlDb.CreateConnection();
            cnx.Open();
            DbTransaction trans = cnx.BeginTransaction();

            try
            {
                // As in the add and update methods, either the delete changing exactly one row or
                // a successful log entry is enough to commit.
                isOperationSuccess |= sqlDb.ExecuteNonQuery(sqlCommand, trans) == 1;

                ConfigurationChangeLogEntry newConfigurationChangeLogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Notification, profile.NotifyProfileId, profile.Name, OperationType.Remove, string.Empty);
                isOperationSuccess |= AddConfigurationChangeLog(newConfigurationChangeLogEntry, trans);

                if (isOperationSuccess)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                    cnx.Close();
                }
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                // Close the connected after commit/rollback of the transaction
                cnx.Close();
            }
        }


        /// <summary>
        /// Passes a password email request to a stored procedure, with optional extra values sent
        /// as a string of XML elements.
        /// </summary>
        public static void AddEmailNotificationForResetAndChangePword(string pword, string emailTo, Guid scopeInstanceId, UserScope scope, PwordOperationType pwordOperation, Dictionary<string, string> additionalValues)
        {
            SqlDatabase sqlDb = GetDatabase();

            DbCommand sqlCommand = sqlDb.GetStoredProcCommand("AddEmailNotificationForResetAndChangePword");
            // The password is HTML-encoded before it is queued, because it is placed into an HTML
            // email body. For example, "a<b&c" is stored as "a&lt;b&amp;c".
            pword = HttpUtility.HtmlEncode(pword);
            sqlDb.AddInParameter(sqlCommand, "@Pword", SqlDbType.VarChar, pword);
            sqlDb.AddInParameter(sqlCommand, "@EmailTo", SqlDbType.VarChar, emailTo);
            sqlDb.AddInParameter(sqlCommand, "@ScopeInstanceId", SqlDbType.UniqueIdentifier, scopeInstanceId);
            sqlDb.AddInParameter(sqlCommand, "@Scope", SqlDbType.VarChar, scope.ToString());
            // The operation type is passed as the enum value with a VarChar parameter type, while
            // scope is converted to its member name with ToString.
            sqlDb.AddInParameter(sqlCommand, "@PwordOperation", SqlDbType.VarChar, pwordOperation);

            // Stays empty when additionalValues is null or has no keys, so the procedure then gets
            // an empty string rather than NULL.
            string additionalPropertyXml = string.Empty;
            if (additionalValues != null && additionalValues.Keys.Count > 0)
            {
                foreach (string key in additionalValues.Keys)
                {
                    // Pairs with a blank key or a blank value are skipped. For {"FirstName":
                    // "Ann", "": "x"} the result is "<FirstName>Ann</FirstName>"; several pairs
                    // are appended one after another, in the dictionary's enumeration order, with
                    // no enclosing root element.
                    if (!string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(additionalValues[key]))
                    {
                        // Keys and values are inserted into the string as they are, without HTML
                        // or XML encoding, unlike the password above.
                        additionalPropertyXml = string.Format("{0}<{1}>{2}</{1}>", additionalPropertyXml, key, additionalValues[key]);
                    }
                }
            }
            sqlDb.AddInParameter(sqlCommand, "@AdditionalProperties", SqlDbType.VarChar, additionalPropertyXml);

            sqlDb.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Overload with no extra values; it passes null, which the main overload turns into an
        /// empty property string.
        /// </summary>
        public static void AddEmailNotificationForResetAndChangePword(string pword, string emailTo, Guid scopeInstanceId, UserScope scope, PwordOperationType pwordOperation)
        {
            AddEmailNotificationForResetAndChangePword(pword, emailTo, scopeInstanceId, scope,
                                                       pwordOperation, null);
        }


        /// <summary>
        /// ExecuteScalar gives the first column of the first row. When no rows come back the null
        /// passes the cast, but a DBNull value makes the string cast throw InvalidCastException.
        /// </summary>
        public static string GetInstitutionGracePeriodValues()
        {
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetInstitutionGracePeriodValues");

            return (string)db.ExecuteScalar(sqlCommand);
        }

        /// <summary>
        /// The caller's XML text is passed as it is in an Xml parameter, so malformed XML fails at
        /// the database rather than here.
        /// </summary>
        public static void AddEmailNotificationForPwordExpirationAlert(string institutionUserXmlData)
        {
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("AddEmailNotificationForPasswordExpiration");
            db.AddInParameter(sqlCommand, "@InstituitionUserForPasswordExpireXML", SqlDbType.Xml, institutionUserXmlData);

            db.ExecuteNonQuery(sqlCommand);
        }
        #endregion Notify Profile API

        #region BranchProfile
        /// <summary>
        /// Lists branch profiles as id and name only, each tagged with the BranchProfile config
        /// type, in the procedure's row order.
        /// </summary>
        public static List<LightWeightConfigObject> GetBranchProfiles()
        {
            List<LightWeightConfigObject> branchProfileList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetBranchProfileList");
            using (IDataReader reader = db.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject branchProfile = new LightWeightConfigObject();
                    branchProfile.Id = (Guid)reader["BranchProfileId"];
                    branchProfile.Name = (string)reader["Name"];
                    branchProfile.ConfigType = ConfigObjectType.BranchProfile;
                    branchProfileList.Add(branchProfile);
                }
            }
            return branchProfileList;
        }

        /// <summary>
        /// Both branch profile lookups differ only in procedure and parameter; reading the result
        /// is left to LoadBranchProfile, so a profile found by name and one found by id are built
        /// the same way.
        /// </summary>
        public static BranchProfile GetBranchProfileByName(string profileName)
        {
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetBranchProfileByName");
            db.AddInParameter(sqlCommand, "@Name", SqlDbType.VarChar, profileName);
            return LoadBranchProfile(db, sqlCommand);
        }

        /// <summary>
        /// Looks up a branch profile by id through the GetBranchProfile procedure, sharing
        /// LoadBranchProfile with the lookup by name.
        /// </summary>
        public static BranchProfile GetBranchProfile(Guid branchProfileId)
        {
            SqlDatabase db = GetDatabase();

            DbCommand sqlCommand = db.GetStoredProcCommand("GetBranchProfile");
            db.AddInParameter(sqlCommand, "@BranchProfileId", SqlDbType.UniqueIdentifier, branchProfileId);
            return LoadBranchProfile(db, sqlCommand);
        }
        #endregion BranchProfile
    }
}
