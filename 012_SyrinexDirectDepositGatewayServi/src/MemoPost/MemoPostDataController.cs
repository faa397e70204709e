/*
 * Loads and saves memo post data through a LINQ to SQL data context, turning stored procedure
 * result rows into MemoPostSchedule, MemoPostConfigBase and MemoPostJob objects. Each data method
 * first calls GetMemoPostDataContext. That method gets a connection string from
 * GetConnectionString, which caches it in a static field after the first success, and applies the
 * command timeout read alongside it. While loading configurations, GetMemoPostConfigurations also
 * rotates Connectware passwords, using GeneratePassword over a RNGCryptoServiceProvider random
 * source, and saves the new password through DGConfigAdminDataController. Most methods log
 * failures and return what they built so far; GetMemoPostActiveSchedules rethrows instead.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Core;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    public static class MemoPostDataController
    {
        /// <summary>
        /// Cached connection string. It stays null until a lookup succeeds, so every call repeats
        /// the configuration lookups while it is null or empty.
        /// </summary>
        private static string _strConnection = null;

        /// <summary>
        /// The value -1 means no timeout has been read. While it stays negative,
        /// GetMemoPostDataContext leaves the context's own CommandTimeout untouched.
        /// </summary>
        private static int _iCommandTimeOut = -1;

        private static string GetConnectionString()
        {
            int iSqlCmdTimeOut;

            try
            {
                // A cached string returns at once, so the timeout setting below is read only on
                // calls that actually do a lookup.
                if (!String.IsNullOrEmpty(_strConnection))
                {
                    return _strConnection;
                }

                // The ConnectionStrings indexer returns null for an unknown name, so a missing
                // entry surfaces as a NullReferenceException on .ConnectionString and drops into
                // the fallback chain.
                _strConnection = ConfigurationManager.ConnectionStrings["MemoPostServiceDatabase"].ConnectionString;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString(), "Debug");
                MemoPostLogging.LogStatus(string.Format("Database connection name 'MemoPostServiceDatabase' not defined. Attempting to use connection defined with 'DepositGatewayDatabase'"));

                try
                {
                    _strConnection = ConfigurationManager.ConnectionStrings["DepositGatewayDatabase"].ConnectionString;


                }
                catch (Exception ex2)
                {
                    MemoPostLogging.LogEvent("Failed to obtain database connection (name = DepositGatewayDatabase) information from default configuration file", ex2);


                    try
                    {
                        MemoPostLogging.LogStatus("Attempting to obtain database connection information from dll configuration file");
                        // OpenExeConfiguration with the assembly path opens the .config file
                        // beside this dll. It is tried only when the host application's file lacks
                        // both connection names.
                        System.Configuration.Configuration selfConfiguration = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                        _strConnection = selfConfiguration.ConnectionStrings.ConnectionStrings["DepositGatewayDatabase"].ConnectionString;
                        // Returning here skips the timeout read below, so on this path
                        // _iCommandTimeOut keeps whatever value it held before.
                        return _strConnection;
                    }
                    catch (Exception ex3)
                    {
                        MemoPostLogging.LogEvent("Failed to obtain database connection information from dll configuration file", ex3);
                    }
                }
            }

            iSqlCmdTimeOut = 0;
            try
            {
                // TryParse leaves 0 when the setting is missing or not a number, so in those cases
                // the command timeout becomes 0. A setting of "120" becomes 120.
                Int32.TryParse(ConfigurationManager.AppSettings["MemoPostSQLCommandTimeoutSeconds"], out iSqlCmdTimeOut);
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent(string.Format("Failed to read MemoPost Service database command timeout value. " +
                    "Program will use default command time out."), ex);
            }

            // A negative setting such as "-5" is logged but not stored, so _iCommandTimeOut keeps
            // its earlier value (initially -1).
            if (iSqlCmdTimeOut >= 0)
            {
                _iCommandTimeOut = iSqlCmdTimeOut;
            }
            MemoPostLogging.LogStatus(string.Format("App setting for MemoPostSQLCommandTimeoutSeconds: {0}", iSqlCmdTimeOut));
            // This is null when all three lookups failed; GetMemoPostDataContext still builds a
            // context from it.
            return _strConnection;
        }

        public static MemoPostDataClassesDataContext GetMemoPostDataContext()
        {
            MemoPostDataClassesDataContext memoPostDataContext;

            // get connection string
            string memoPostConnection = GetConnectionString();
            MemoPostLogging.LogStatus("Connection String: " + (String.IsNullOrEmpty(memoPostConnection) ? "not defined" : "defined"), EventLogEntryType.Information, null);

            // the connection string has not been defined
            if (String.IsNullOrEmpty(memoPostConnection))
            {
                // A null or empty string is still handed to the string constructor instead of
                // ending the call here.
                memoPostDataContext = new MemoPostDataClassesDataContext(memoPostConnection);
            }
            // using the connection string; one that names another provider than SqlClient gets its connection
            // from that provider's factory
            else
            {
                // Searches the application's configuration for an entry whose text equals the
                // resolved string and which names a provider. A string read from the dll's own
                // file matches only if the same text also appears here; otherwise it falls to the
                // string constructor.
                ConnectionStringSettings entry = ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>()
                    .FirstOrDefault(c => c.ConnectionString == memoPostConnection && !string.IsNullOrEmpty(c.ProviderName));
                if (entry != null && entry.ProviderName != "System.Data.SqlClient")
                {
                    // DbProviderFactories looks up the provider invariant name among the
                    // registered factories and throws if it is not registered. That exception is
                    // not caught in this method.
                    DbConnection connection = DbProviderFactories.GetFactory(entry.ProviderName).CreateConnection();
                    connection.ConnectionString = memoPostConnection;
                    memoPostDataContext = new MemoPostDataClassesDataContext(connection);
                }
                else
                    memoPostDataContext = new MemoPostDataClassesDataContext(memoPostConnection);
            }

            if (memoPostDataContext != null)
            {
                MemoPostLogging.LogStatus("DBContext Retrieved", EventLogEntryType.Information, null);
            }
            else
            {
                MemoPostLogging.LogStatus("DBContext NULL", EventLogEntryType.Information, null);
            }

            // This runs on every call because each call creates a new data context. A value of 0
            // read from the settings is applied as well.
            if (_iCommandTimeOut >= 0)
            {
                memoPostDataContext.CommandTimeout = _iCommandTimeOut;
            }
            return memoPostDataContext;
        }

        public static List<MemoPostSchedule> GetMemoPostActiveSchedules()
        {
            List<MemoPostSchedule> memoPostSchedules = new List<MemoPostSchedule>();

            try
            {
                // Each row is copied field by field into a new MemoPostSchedule, keeping the order
                // in which the procedure returns them.
                foreach (GetMemoPostSchedulesResult dbMPS in GetMemoPostDataContext().GetMemoPostSchedules(true))
                {
                    MemoPostSchedule MPSched = new MemoPostSchedule();
                    MPSched.ScheduleId = dbMPS.ScheduleId;
                    MPSched.Description = dbMPS.Description;
                    MPSched.Enabled = dbMPS.Enabled;
                    MPSched.Interval = dbMPS.Interval;
                    MPSched.StartTime = dbMPS.StartTime;
                    MPSched.EndTime = dbMPS.EndTime;
                    MPSched.ExportConfigId = dbMPS.ExportConfigId;
                    memoPostSchedules.Add(MPSched);
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent(string.Format("Error occured while retrieving memo post active schedules from database. " +
                    "Exception message: {0}", ex.Message), ex);
                // Unlike the other loaders, this one rethrows after logging, so callers see the
                // failure instead of an empty list.
                throw ex;
            }

            return memoPostSchedules;
        }


        public static Dictionary<Guid, MemoPostConfigBase> GetMemoPostConfigurations()
        {
            MemoPostLogging.LogStatus("Calling GetMemoPostConfigurations", EventLogEntryType.Information, null);
          

            Dictionary<Guid, MemoPostConfigBase> dictConfig = new Dictionary<Guid, MemoPostConfigBase>();
            MemoPostConfigBase objConfigClass = null;

            try
            {

                MemoPostLogging.LogStatus("GetMemoPostDataContext",  EventLogEntryType.Information, null);
                // ToList runs the procedure once and buffers all rows, so the count logged below
                // and the loop work on the same set.
                var ResultsSet = GetMemoPostDataContext().GetMemoPostAllConfigs().ToList();
                if (ResultsSet != null)
                {
                    MemoPostLogging.LogStatus(String.Format("Config count returned from SyrinexDepositGateway DB: {0}", ResultsSet.Count()), EventLogEntryType.Information, null);
                } else
                {
                    MemoPostLogging.LogStatus("SyrinexDepositGateway return 0 MemoPost Configurations", EventLogEntryType.Information, null);
                }


                foreach (GetMemoPostAllConfigsResult AllConfigsResults in ResultsSet)
                {
                    MemoPostLogging.LogStatus(String.Format("Memopost Config ProviderName: {0}", AllConfigsResults.ProviderName), EventLogEntryType.Information, null);

                    MemoPostConfigBase objMPConfigBase = new MemoPostConfigBase();
                    objMPConfigBase.Active = AllConfigsResults.Active;
                    objMPConfigBase.Description = AllConfigsResults.Description;
                    objMPConfigBase.InstitutionId = AllConfigsResults.InstitutionId;
                    objMPConfigBase.ProviderId = AllConfigsResults.ProviderId;
                    objMPConfigBase.ProviderName = AllConfigsResults.ProviderName;
                    // Any integer casts to the enum, including one with no named member, and such
                    // a value matches neither case in the switch below.
                    objMPConfigBase.ProviderType = (MemoPostProviderType)AllConfigsResults.ProviderType;

                    if (AllConfigsResults.ProviderConfigXml == null)
                    {
                        MemoPostLogging.LogStatus(String.Format("ProviderConfigXML is NULL"), EventLogEntryType.Information, null);
                    }

                    // A null ProviderConfigXml becomes String.Empty, so XmlConfigData is never
                    // null when handed to the helper methods.
                    objMPConfigBase.XmlConfigData = AllConfigsResults.ProviderConfigXml == null ? String.Empty : AllConfigsResults.ProviderConfigXml.ToString();

                    // For a type matched by neither case, objConfigClass keeps the previous row's
                    // object. The check after the switch rejects it again, because that object was
                    // already added, or was null, a duplicate or inactive, so such rows add
                    // nothing.
                    switch (objMPConfigBase.ProviderType)
                    {
                        case MemoPostProviderType.CONNECTWARE:
                            MemoPostLogging.LogStatus(String.Format("Loading Connectware"), EventLogEntryType.Information, null);
                            // Unlike the Horizon branch, an exception from this helper is not
                            // caught here. It reaches the outer catch, which stops loading all
                            // remaining rows.
                            objConfigClass = MemoPostHelper.GetMemoPostConnectwareConfig(objMPConfigBase);
                            MemoPostLogging.LogStatus(String.Format("Connectware Loaded"), EventLogEntryType.Information, null);

                            // The as cast yields null if the helper returns another type.
                            // TryChangePassword would then throw on config.UserId once its first
                            // two checks pass, and that exception is logged below. A
                            // MissingMethodException is ignored without logging.
                            try
                            {
                                // A failed password change is logged and the remaining configs
                                // still load.
                                TryChangePassword((objConfigClass as MemoPostConfigConnectware));
                            }
                            catch (MissingMethodException) { }
                            catch (Exception exPwd)
                            {
                                MemoPostLogging.LogEvent(string.Format("Failed to change password for memo post configuration {0}", objMPConfigBase.ProviderId), exPwd);
                            }
                            break;

                        case MemoPostProviderType.HORIZON:
                            MemoPostLogging.LogStatus(String.Format("Loading Horizon"), EventLogEntryType.Information, null);
                            try
                            {
                                objConfigClass = MemoPostHelper.GetMemoPostHorizonConfig(objMPConfigBase);
                            }
                            catch (Exception exMP)
                            {
                                MemoPostLogging.LogEvent(exMP.ToString(), EventLogEntryType.Error, null);
                                if (exMP.InnerException != null)
                                {
                                    MemoPostLogging.LogEvent(exMP.InnerException.ToString(), EventLogEntryType.Error, null);
                                }
                                // A failed Horizon load leaves an empty MemoPostConfigHorizon. It
                                // is kept only if its default Active and ProviderId values pass
                                // the check below.
                                objConfigClass = new MemoPostConfigHorizon();

                            }
                            MemoPostLogging.LogStatus(String.Format("Loading Horizon"), EventLogEntryType.Information, null);

                            break;

                    }

                    // Keeps only active configurations, and the first one seen for a ProviderId
                    // wins. Later rows with the same ProviderId are dropped without logging.
                    if ((objConfigClass != null) && (!dictConfig.ContainsKey(objConfigClass.ProviderId)) && objConfigClass.Active)
                    {
                        dictConfig.Add(objConfigClass.ProviderId, objConfigClass);
                    }                   

                }
            }
            catch (Exception ex)
            {
                // The dictionary is still returned after this, holding whichever configurations
                // were added before the failure.
                MemoPostLogging.LogEvent(string.Format("Failed to load memo post configurations from database.\nException: {0}\nInner: {1}", 
                    ex.ToString(),
                    ex.InnerException != null ? ex.InnerException.ToString() : string.Empty), ex);

            }
            return dictConfig;
        }

        /// <summary>
        /// Rotates the Connectware password for one configuration only when every guard holds:
        /// rotation is on, now falls in the change window, credentials exist and the last change is
        /// old enough. Exceptions from the remote call or the database update are not caught here
        /// and reach the caller's catch.
        /// </summary>
        private static void TryChangePassword(MemoPostConfigConnectware config)
        {
            // An ExpirationDays of zero or less turns rotation off entirely.
            if(ConnectwarePasswordConfigReader.ExpirationDays <= 0)
            {
                return;
            }

            if(!IsValidTime(ConnectwarePasswordConfigReader.PasswordChangeTimeOfDay))
            {
                return;
            }

            if(string.IsNullOrEmpty(config.UserId) || string.IsNullOrEmpty(config.Password))
            {
                return;
            }

            // The password is old enough when LastPasswordChangedDate is at or before now minus
            // ExpirationDays. With ExpirationDays 30, a change made 29 days ago returns here, and
            // one made 31 days ago continues.
            if(config.LastPasswordChangedDate > DateTime.Now.AddDays(-1 * ConnectwarePasswordConfigReader.ExpirationDays))
            {
                return;
            }

            MemoPostLogging.LogStatus($"Changing passowrd for configuration {config.ProviderId}.");

            // Makes up to five attempts, each with a newly generated password. A nonzero ErrCde
            // logs MsgTxt and tries again; after five failures the method returns with the
            // password unchanged.
            for (int i = 0; i < 5; i++)
            {
                string newPassword = GeneratePassword(ConnectwarePasswordConfigReader.MaximumLength, ConnectwarePasswordConfigReader.MinimumLength, ConnectwarePasswordConfigReader.CharacterClasses);
                ConnectwareError loginResult = ConnectwareController.PostChangePasswordRequest(config.UserId, config.Password, newPassword, config.BankNumber, config.VendorId);

                if (loginResult.ErrCde == 0)
                {
                    // The in-memory config takes the new password before the database update, so
                    // if that update fails the running service and the stored row hold different
                    // passwords.
                    config.Password = newPassword;
                    config.LastPasswordChangedDate = DateTime.Now;

                    // A false result is only logged. The loop still ends because the remote
                    // password change has already succeeded.
                    if (!DGConfigAdminDataController.UpdateMemoPostConfig(config, "MemoPostService", (DbTransaction)null))
                    {
                        MemoPostLogging.LogStatus($"Memo post configuration {config.ProviderId} password reset,"
                            + " but syncronization failed with database");
                    }

                    break;
                }

                MemoPostLogging.LogStatus(string.Format("Error changing password for configuration {0}, InstitutionId {1}: {2}",
                    config.ProviderId,
                    config.InstitutionId,
                    loginResult.MsgTxt));
            }
        }


        /// <summary>
        /// Compares full DateTime values, not just the time of day. It is true from timeOfDay up
        /// to, but not including, ten minutes later; with 02:00 today, 02:09 passes and 02:10 does
        /// not.
        /// </summary>
        private static bool IsValidTime(DateTime timeOfDay)
        {
            return DateTime.Now >= timeOfDay && (DateTime.Now - timeOfDay).TotalMinutes < 10;
        }


        /// <summary>
        /// Builds a password from rules, where each key is a string of allowed characters and its
        /// value is how many characters from it are required. The result is padded from all classes
        /// to maxLength, cut to maxLength, then shuffled. With rules {"ABC":2, "0123456789":1} and
        /// maxLength 8, three required characters are followed by five drawn from the 13 combined
        /// characters.
        /// </summary>
        private static string GeneratePassword(int maxLength, int minLength, Dictionary<string, int> rules)
        {
            StringBuilder password = new StringBuilder();
            StringBuilder allCharacters = new StringBuilder();

            foreach (string chars in rules.Keys)
            {
                allCharacters.Append(chars);
                for (int i = 0; i < rules[chars]; i++)
                {
                    // GetRandomInteger(0, chars.Length) returns an index from 0 to chars.Length -
                    // 1, so each required character comes from its own class string.
                    password.Append(chars[GetRandomInteger(0, chars.Length)]);
                }
            }

            // Padding draws from the concatenation of every class, so a character listed in two
            // keys is proportionally more likely to be picked.
            if(password.Length < maxLength)
            {
                string chars = allCharacters.ToString();
                int remaining = maxLength - password.Length;
                for(int i = 0; i < remaining; i++)
                {
                    password.Append(chars[GetRandomInteger(0, chars.Length)]);
                }
            }

            string result = password.ToString();

            // This applies only when the required counts add up to more than maxLength. Substring
            // keeps the first maxLength characters, so characters from the classes enumerated last
            // are dropped before the shuffle.
            if(result.Length > maxLength)
            {
                result = result.Substring(0, maxLength);
            }

            // OrderBy computes one random key per character and sorts stably, so characters with
            // equal keys keep their relative order.
            return new string(result.ToCharArray().OrderBy(s => GetRandomInteger(0, 255)).ToArray());
        }


        internal static List<MemoPostJob> GetMerchantDepositItemsToMemoPost(Guid guidJobId, Guid scheduleId, Guid expCfgId)
        {
            List<MemoPostJob> memoPostJobs = new List<MemoPostJob>();

            try
            {
                // Reading Value on a NULL column throws InvalidOperationException. The catch logs
                // it and returns the jobs copied before that row.
                foreach (MarkMerchantItemsForMemoPostResult dbMemoPJobs in GetMemoPostDataContext().MarkMerchantItemsForMemoPost(guidJobId, scheduleId, expCfgId))
                {
                    MemoPostJob memoPJob = new MemoPostJob();
                    memoPJob.MemoPostId = dbMemoPJobs.MemoPostId.Value;
                    memoPJob.Account = dbMemoPJobs.Account;
                    memoPJob.Amount = dbMemoPJobs.Amount.Value;
                    memoPJob.DepositId = dbMemoPJobs.DepositId.Value;
                    memoPJob.ItemId = dbMemoPJobs.ItemId.Value;
                    memoPJob.MerchantId = dbMemoPJobs.MerchantId.Value;
                    memoPJob.MerchantName = dbMemoPJobs.MerchantName;
                    memoPJob.MemoPostJobId = dbMemoPJobs.JobId.Value;
                    memoPJob.ProviderId = dbMemoPJobs.ProviderId.Value;
                    memoPJob.ScheduleId = dbMemoPJobs.ScheduleId.Value;
                    memoPJob.TranCode = dbMemoPJobs.TranCode;

                    memoPostJobs.Add(memoPJob);
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent("Failed to load memo post items from database", ex);
            }
            return memoPostJobs;
        }

        internal static bool UpdateMemoPostJobStatus(MemoPostJob mpj)
        {
            bool blnRetVal = false;

            try
            {
                // Status is passed as its integer value. The method returns true only when this
                // call completes without an exception.
                GetMemoPostDataContext().UpdateMemoPostJob(mpj.MemoPostId, (int)mpj.Status,
                    mpj.TimeStarted, mpj.TimeEnded, mpj.ErrorCode, mpj.ErrorMessage);

                blnRetVal = true;
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent("Failed to update memo posted item to database", ex);
            }

            return blnRetVal;
        }

        internal static List<MemoPostJob> RemoveMemoPostQueuedJobs()
        {
            List<MemoPostJob> memoPJobs = new List<MemoPostJob>();
            try
            {
                // remove the deposit items from queued status
                foreach (RemoveMemoPostQueuedJobsResult dbMemoPostJob in GetMemoPostDataContext().RemoveMemoPostQueuedJobs())
                {
                    MemoPostJob MPJ = new MemoPostJob();
                    // DepositId, ProviderId and ScheduleId are nullable in the result row and read
                    // with Value, so a NULL there ends the loop and returns the partial list.
                    // ItemId and JobId are non-nullable and are copied directly.
                    MPJ.DepositId = dbMemoPostJob.DepositId.Value;
                    MPJ.ItemId = dbMemoPostJob.ItemId;
                    MPJ.MemoPostJobId = dbMemoPostJob.JobId;
                    MPJ.ProviderId = dbMemoPostJob.ProviderId.Value;
                    MPJ.ScheduleId = dbMemoPostJob.ScheduleId.Value;
                    memoPJobs.Add(MPJ);
                }

            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent(string.Format("Error occured while retrieving and removing jobs queued in previous session from database. " +
                    "Exception message: {0}", ex.Message), ex);
            }
            return memoPJobs;
        }
       
        /// <summary>
        /// Builds the strings minValue to maxValue - 1 as a lookup table and picks one through
        /// GetRandom. Both callers pass 0 for minValue, so the result is b % maxValue for one
        /// random nonzero byte b; for maxValue 10 and b = 37, that gives 7.
        /// </summary>
        private static int GetRandomInteger(int minValue, int maxValue)
        {
            // A maxValue of 0 gives an empty array, and the modulo in GetRandom then throws
            // DivideByZeroException. This happens when a key in rules is an empty string with a
            // positive count.
            string[] strInts = new string[maxValue];
            for (int i = minValue; i < maxValue; i++)
            {
                strInts[i] = Convert.ToString(i);
            }

            return Convert.ToInt32(GetRandom(strInts, 1));
        }

        private static string GetRandom(string[] strings, int length)
        {
            // A new RNGCryptoServiceProvider is created on every call, which means once per
            // password character and once per shuffle key.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] randomBytes = new byte[length];
            // GetNonZeroBytes fills values from 1 to 255 only. With the 255 strings the shuffle
            // uses, b % 255 gives 0 only for byte 255.
            rng.GetNonZeroBytes(randomBytes);

            StringBuilder rndString = new StringBuilder(length);
            foreach (byte b in randomBytes)
            {
                // Each byte selects strings[b % strings.Length]. The only callers pass length 1,
                // so the result is a single table entry.
                rndString.Append(strings[b % strings.Length]);
            }

            return rndString.ToString();
        }
    }
}
