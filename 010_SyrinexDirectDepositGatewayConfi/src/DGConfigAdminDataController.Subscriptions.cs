/*
 * Reads report-delivery subscriptions, their subscribed report parameters and their schedules from
 * SQL Server stored procedures through an Enterprise Library SqlDatabase, copying each non-null
 * column onto a newly built object and filling fixed defaults for some null enum columns.
 * GetSubscriptionsByMerchantId runs one query each for subscriptions, reports and schedules and
 * joins them in memory by SubscriptionId. GetSubscriptionsForNotification runs two extra lookups
 * per subscription row and then keeps only subscriptions whose schedule reports them due.
 * RemoveSubscription deletes dependent rows and then the subscription inside a transaction the
 * caller supplies. Each method gets its database from GetDatabase and keeps no state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// This class provides database access for DepositGatewaySubscription objects. 
    /// </summary>
    public partial class DGConfigAdminDataController
    {
        #region Subscription

        /// <summary>
        /// Gets the subscription by it's primary key.
        /// </summary>
        /// <param name="subscriptionId">The subscription id.</param>
        /// <returns></returns>
        public static Subscription GetSubscriptionById(Guid subscriptionId)
        {
            // Stays null when the procedure returns no row, which is how RemoveSubscription
            // detects a subscription that does not exist.
            Subscription subscription = null;

            // Each call gets its own database object from GetDatabase and builds a new
            // stored-procedure command, so nothing is shared between calls.
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSubscriptionById");
            // The parameter name and SQL type must match what the stored procedure declares, or
            // the call fails at execution time.
            database.AddInParameter(dbCommand, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscriptionId);

            // Only the first row is read, so any further rows the procedure returns are ignored;
            // the using block disposes the reader before the method returns.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The result carries only the subscription's own columns: SubscribedReports
                    // and Schdeule are not filled here, unlike in GetSubscriptionsByMerchantId and
                    // GetSubscriptionsForNotification.
                    subscription = new Subscription(ObjectState.Clean);

                    // Each column is copied only when it is not DBNull, so a null column leaves
                    // the property at whatever the Subscription constructor set; a non-null column
                    // of another type makes the cast throw InvalidCastException.
                    if (reader["MerchantId"] != DBNull.Value)
                    {
                        subscription.MerchantId = (Guid)reader["MerchantId"];
                    }

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        subscription.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["SubscriptionName"] != DBNull.Value)
                    {
                        subscription.SubscriptionName = (String)reader["SubscriptionName"];
                    }

                    if (reader["SubscriptionDescription"] != DBNull.Value)
                    {
                        subscription.Description = (String)reader["SubscriptionDescription"];
                    }

                    if (reader["EmailTo"] != DBNull.Value)
                    {
                        subscription.EmailTo = (String)reader["EmailTo"];
                    }

                    if (reader["EmailCC"] != DBNull.Value)
                    {
                        subscription.EmailCC = (String)reader["EmailCC"];
                    }

                    if (reader["EmailBCC"] != DBNull.Value)
                    {
                        subscription.EmailBCC = (String)reader["EmailBCC"];
                    }

                    if (reader["Subject"] != DBNull.Value)
                    {
                        subscription.EmailSubject = (String)reader["Subject"];
                    }

                    if (reader["Priority"] != DBNull.Value)
                    {
                        // Enum.Parse works on the column's text, so it accepts a member name or a
                        // numeric string; text that is neither throws ArgumentException, and a
                        // numeric string is accepted even when no member has that value.
                        subscription.Priority = (EmailImportance)Enum.Parse(typeof(EmailImportance), reader["Priority"].ToString());
                    }
                    else
                    {
                        // A null priority is stored as Normal, so Priority is assigned on every
                        // subscription this method loads.
                        subscription.Priority = EmailImportance.Normal;
                    }

                    if (reader["RenderFormat"] != DBNull.Value)
                    {
                        subscription.RenderFormat = (ReportRenderFormat)Enum.Parse(typeof(ReportRenderFormat), reader["RenderFormat"].ToString());
                    }
                    else
                    {
                        // A null render format is likewise stored as PDF.
                        subscription.RenderFormat = ReportRenderFormat.PDF;
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        subscription.CreatedBy = (String)reader["CreatedBy"];
                    }

                    if (reader["LastChangedBy"] != DBNull.Value)
                    {
                        subscription.LastChangedBy = (String)reader["LastChangedBy"];
                    }
                }
            }

            return subscription;
        }

        /// <summary>
        /// Returns one SubscribedReports per row, in the order the procedure returns them; each row
        /// pairs a report with one parameter name, display name and value, so a report with several
        /// parameter rows appears several times. No rows give an empty list, not null.
        /// </summary>
        private static List<SubscribedReports> GetSubscribedReportsBySubscriptionId(Guid subscriptionId)
        {
            List<SubscribedReports> subscribedReports = new List<SubscribedReports>();

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSubscribedReportsBySubscriptionId");
            database.AddInParameter(dbCommand, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscriptionId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // Each row is mapped independently and added at the end of the loop, so the list
                // grows by exactly one entry per row read.
                while (reader.Read())
                {
                    SubscribedReports subscribedReport = new SubscribedReports(ObjectState.Clean);

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        subscribedReport.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["ReportConfigurationId"] != DBNull.Value)
                    {
                        // This cast unboxes the column, so ReportConfigurationId must come back as
                        // a SQL int; a bigint or smallint column would throw InvalidCastException.
                        subscribedReport.ReportConfigurationId = (int)reader["ReportConfigurationId"];
                    }

                    if (reader["ParameterName"] != DBNull.Value)
                    {
                        subscribedReport.ParameterName = (string)reader["ParameterName"];
                    }

                    if (reader["ParameterDisplayName"] != DBNull.Value)
                    {
                        subscribedReport.ParameterDisplayName = (string)reader["ParameterDisplayName"];
                    }

                    if (reader["ParameterValue"] != DBNull.Value)
                    {
                        subscribedReport.ParameterValue = (string)reader["ParameterValue"];
                    }

                    if (reader["ReportName"] != DBNull.Value)
                    {
                        subscribedReport.ReportName = (string)reader["ReportName"];
                    }

                    if (reader["ReportDisplayName"] != DBNull.Value)
                    {
                        subscribedReport.ReportDisplayName = (string)reader["ReportDisplayName"];
                    }

                    subscribedReports.Add(subscribedReport);
                }
            }

            return subscribedReports;
        }

        /// <summary>
        /// Always returns a schedule object: when the procedure returns no row, it holds only its
        /// constructor values and the None and Private fallbacks below are not applied. Only the
        /// first row is read.
        /// </summary>
        private static SubscriptionSchedule GetSchdeuleBySubscriptionId(Guid subscriptionId)
        {
            SubscriptionSchedule schedule = new SubscriptionSchedule(ObjectState.Clean);

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSchdeuleBySubscriptionId");
            database.AddInParameter(dbCommand, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscriptionId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if (reader["SubscriptionScheduleId"] != DBNull.Value)
                    {
                        schedule.SubscriptionScheduleId = (Guid)reader["SubscriptionScheduleId"];
                    }

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        schedule.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["SubscriptionScheduleName"] != DBNull.Value)
                    {
                        schedule.SubscriptionScheduleName = (String)reader["SubscriptionScheduleName"];
                    }

                    if (reader["RecurrenceType"] != DBNull.Value)
                    {
                        // This is an unboxing cast, not Enum.Parse: it succeeds only when the
                        // column's boxed type is exactly the enum's underlying type, and any
                        // stored number is taken whether or not ScheduleRecurrence defines it.
                        schedule.RecurrenceType = (ScheduleRecurrence)reader["RecurrenceType"];
                    }

                    if (reader["StartDate"] != DBNull.Value)
                    {
                        schedule.StartDate = (DateTime)reader["StartDate"];
                    }

                    if (reader["EndDate"] != DBNull.Value)
                    {
                        schedule.EndDate = (DateTime)reader["EndDate"];
                    }
                    else
                    {
                        // A DBNull end date is set to null explicitly, so EndDate is null exactly
                        // when the column is null.
                        schedule.EndDate = null;
                    }

                    if (reader["MinutesInterval"] != DBNull.Value)
                    {
                        // Convert.ToUInt32 accepts any numeric column type; a negative or
                        // too-large stored value throws OverflowException, so -5 fails while 15
                        // becomes 15u.
                        schedule.MinutesInterval = (uint)Convert.ToUInt32(reader["MinutesInterval"]);
                    }

                    if (reader["DaysInterval"] != DBNull.Value)
                    {
                        // DaysInterval and WeeksInterval are unboxed directly, so these columns
                        // must be SQL int.
                        schedule.DaysInterval = (int)reader["DaysInterval"];
                    }

                    if (reader["WeeksInterval"] != DBNull.Value)
                    {
                        schedule.WeeksInterval = (int)reader["WeeksInterval"];
                    }

                    if (reader["DaysOfWeek"] != DBNull.Value)
                    {
                        // DaysOfWeek, Month and Type are parsed from the column text and fall back
                        // to None, None and Private when the column is null.
                        schedule.DaysOfWeek = (Days)Enum.Parse(typeof(Days), reader["DaysOfWeek"].ToString());
                    }
                    else
                    {
                        schedule.DaysOfWeek = Days.None;
                    }

                    if (reader["Month"] != DBNull.Value)
                    {
                        schedule.Month = (Months)Enum.Parse(typeof(Months), reader["Month"].ToString());
                    }
                    else
                    {
                        schedule.Month = Months.None;
                    }

                    if (reader["MonthlyWeek"] != DBNull.Value)
                    {
                        // MonthlyWeek has no fallback: when the column is null it keeps the
                        // constructor value.
                        schedule.MonthlyWeek = (Weeks)Enum.Parse(typeof(Weeks), reader["MonthlyWeek"].ToString());
                    }

                    if (reader["Type"] != DBNull.Value)
                    {
                        schedule.Type = (ScheduleType)Enum.Parse(typeof(ScheduleType), reader["Type"].ToString());
                    }
                    else
                    {
                        schedule.Type = ScheduleType.Private;
                    }
                }
            }

            return schedule;
        }

        /// <summary>
        /// Gets the subscriptions by merchant ID.
        /// </summary>
        /// <param name="merchantId">The merchant id.</param>
        /// <returns></returns>
        public static List<Subscription> GetSubscriptionsByMerchantId(Guid merchantId)
        {
            // Builds every subscription for the merchant first, then attaches reports and
            // schedules from two merchant-wide queries, so the whole load takes three database
            // calls however many subscriptions there are.
            List<Subscription> subscriptions = new List<Subscription>();

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSubscriptionsByMerchantId");
            database.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

            // The subscription reader is disposed at the end of this block, before the report and
            // schedule queries run, so only one reader is open at a time.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // The column mapping here matches GetSubscriptionById and
                    // GetSubscriptionsForNotification; a change to how a column is read must be
                    // made in all three copies to keep the results consistent.
                    Subscription subscription = new Subscription(ObjectState.Clean);

                    if (reader["MerchantId"] != DBNull.Value)
                    {
                        subscription.MerchantId = (Guid)reader["MerchantId"];
                    }

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        subscription.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["SubscriptionName"] != DBNull.Value)
                    {
                        subscription.SubscriptionName = (String)reader["SubscriptionName"];
                    }

                    if (reader["SubscriptionDescription"] != DBNull.Value)
                    {
                        subscription.Description = (String)reader["SubscriptionDescription"];
                    }

                    if (reader["EmailTo"] != DBNull.Value)
                    {
                        subscription.EmailTo = (String)reader["EmailTo"];
                    }

                    if (reader["EmailCC"] != DBNull.Value)
                    {
                        subscription.EmailCC = (String)reader["EmailCC"];
                    }

                    if (reader["EmailBCC"] != DBNull.Value)
                    {
                        subscription.EmailBCC = (String)reader["EmailBCC"];
                    }

                    if (reader["Subject"] != DBNull.Value)
                    {
                        subscription.EmailSubject = (String)reader["Subject"];
                    }

                    if (reader["Priority"] != DBNull.Value)
                    {
                        subscription.Priority = (EmailImportance)Enum.Parse(typeof(EmailImportance), reader["Priority"].ToString());
                    }
                    else
                    {
                        subscription.Priority = EmailImportance.Normal;
                    }

                    if (reader["RenderFormat"] != DBNull.Value)
                    {
                        subscription.RenderFormat = (ReportRenderFormat)Enum.Parse(typeof(ReportRenderFormat), reader["RenderFormat"].ToString());
                    }
                    else
                    {
                        subscription.RenderFormat = ReportRenderFormat.PDF;
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        subscription.CreatedBy = (String)reader["CreatedBy"];
                    }

                    if (reader["LastChangedBy"] != DBNull.Value)
                    {
                        subscription.LastChangedBy = (String)reader["LastChangedBy"];
                    }

                    subscriptions.Add(subscription);
                }
            }

            // Both lists cover all subscriptions of the merchant and are matched to individual
            // subscriptions in memory by SubscriptionId.
            List<SubscribedReports> subscribedReportsByMerchant = GetSubscribedReportsByMerchantId(merchantId);
            List<SubscriptionSchedule> subscriptionScheduleByMerchant = GetSubscriptionScheduleByMerchantId(merchantId);
            // ForEach changes the subscription objects already in the list; no new subscriptions
            // are created.
            subscriptions.ForEach(x =>
            {
                // Where and ToList give each subscription a new list of its own, which is empty
                // when no report row matches. With subscriptions A and B and report rows for A, A
                // and B, A gets two entries and B gets one. Every subscription scans the full
                // report and schedule lists.
                x.SubscribedReports = subscribedReportsByMerchant.Where(y => y.SubscriptionId == x.SubscriptionId).ToList();
                // FirstOrDefault leaves Schdeule null when no schedule row has this
                // SubscriptionId, and takes the first row in returned order when several do.
                x.Schdeule = subscriptionScheduleByMerchant.FirstOrDefault(z => z.SubscriptionId == x.SubscriptionId);
            });

            return subscriptions;
        }

        /// <summary>
        /// Uses the same row mapping as GetSubscribedReportsBySubscriptionId, but for all
        /// subscriptions of the merchant; the SubscriptionId read here is the only key
        /// GetSubscriptionsByMerchantId uses to attach each row to its subscription.
        /// </summary>
        private static List<SubscribedReports> GetSubscribedReportsByMerchantId(Guid merchantId)
        {
            List<SubscribedReports> subscribedReports = new List<SubscribedReports>();

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSubscribedReportsByMerchantId");
            database.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    SubscribedReports subscribedReport = new SubscribedReports(ObjectState.Clean);

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        subscribedReport.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["ReportConfigurationId"] != DBNull.Value)
                    {
                        subscribedReport.ReportConfigurationId = (int)reader["ReportConfigurationId"];
                    }

                    if (reader["ParameterName"] != DBNull.Value)
                    {
                        subscribedReport.ParameterName = (string)reader["ParameterName"];
                    }

                    if (reader["ParameterDisplayName"] != DBNull.Value)
                    {
                        subscribedReport.ParameterDisplayName = (string)reader["ParameterDisplayName"];
                    }

                    if (reader["ParameterValue"] != DBNull.Value)
                    {
                        subscribedReport.ParameterValue = (string)reader["ParameterValue"];
                    }

                    if (reader["ReportName"] != DBNull.Value)
                    {
                        subscribedReport.ReportName = (string)reader["ReportName"];
                    }

                    if (reader["ReportDisplayName"] != DBNull.Value)
                    {
                        subscribedReport.ReportDisplayName = (string)reader["ReportDisplayName"];
                    }

                    subscribedReports.Add(subscribedReport);
                }
            }

            return subscribedReports;
        }

        /// <summary>
        /// Returns one schedule per row for all subscriptions of the merchant, with the same
        /// conversions and null fallbacks as GetSchdeuleBySubscriptionId; the procedure it calls is
        /// named GetSubscriptionScheduleByMerchant, which the database must provide under that
        /// exact name.
        /// </summary>
        private static List<SubscriptionSchedule> GetSubscriptionScheduleByMerchantId(Guid merchantId)
        {
            List<SubscriptionSchedule> subscriptionSchedules = new List<SubscriptionSchedule>();

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSubscriptionScheduleByMerchant");
            database.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // A new schedule is built for every row, so rows that fail to parse throw and
                    // stop the whole load instead of being skipped.
                    var schedule = new SubscriptionSchedule(ObjectState.Clean);

                    if (reader["SubscriptionScheduleId"] != DBNull.Value)
                    {
                        schedule.SubscriptionScheduleId = (Guid)reader["SubscriptionScheduleId"];
                    }

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        schedule.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["SubscriptionScheduleName"] != DBNull.Value)
                    {
                        schedule.SubscriptionScheduleName = (String)reader["SubscriptionScheduleName"];
                    }

                    if (reader["RecurrenceType"] != DBNull.Value)
                    {
                        schedule.RecurrenceType = (ScheduleRecurrence)reader["RecurrenceType"];
                    }

                    if (reader["StartDate"] != DBNull.Value)
                    {
                        schedule.StartDate = (DateTime)reader["StartDate"];
                    }

                    if (reader["EndDate"] != DBNull.Value)
                    {
                        schedule.EndDate = (DateTime)reader["EndDate"];
                    }
                    else
                    {
                        schedule.EndDate = null;
                    }

                    if (reader["MinutesInterval"] != DBNull.Value)
                    {
                        schedule.MinutesInterval = (uint)Convert.ToUInt32(reader["MinutesInterval"]);
                    }

                    if (reader["DaysInterval"] != DBNull.Value)
                    {
                        schedule.DaysInterval = (int)reader["DaysInterval"];
                    }

                    if (reader["WeeksInterval"] != DBNull.Value)
                    {
                        schedule.WeeksInterval = (int)reader["WeeksInterval"];
                    }

                    if (reader["DaysOfWeek"] != DBNull.Value)
                    {
                        schedule.DaysOfWeek = (Days)Enum.Parse(typeof(Days), reader["DaysOfWeek"].ToString());
                    }
                    else
                    {
                        schedule.DaysOfWeek = Days.None;
                    }

                    if (reader["Month"] != DBNull.Value)
                    {
                        schedule.Month = (Months)Enum.Parse(typeof(Months), reader["Month"].ToString());
                    }
                    else
                    {
                        schedule.Month = Months.None;
                    }

                    if (reader["MonthlyWeek"] != DBNull.Value)
                    {
                        schedule.MonthlyWeek = (Weeks)Enum.Parse(typeof(Weeks), reader["MonthlyWeek"].ToString());
                    }

                    if (reader["Type"] != DBNull.Value)
                    {
                        schedule.Type = (ScheduleType)Enum.Parse(typeof(ScheduleType), reader["Type"].ToString());
                    }
                    else
                    {
                        schedule.Type = ScheduleType.Private;
                    }

                    subscriptionSchedules.Add(schedule);
                }
            }

            return subscriptionSchedules;
        }

        /// <summary>
        /// Remove a subscription and it's subscribed reports.
        /// </summary>
        /// <param name="subscriptionId">The subscription id.</param>
        /// <returns>true if the subscription was deleted; otherwise false.</returns>
        public static Boolean RemoveSubscription(Merchant merchant, Guid subscriptionId, String userName, ChangeOrigin changeOrigin, DbTransaction dbTransaction)
        {
            // Dependent report and schedule rows are removed first, in the caller's transaction,
            // so they are gone before the subscription row is deleted; committing or rolling back
            // is left to the caller.
            RemoveSubscribedReports(subscriptionId, dbTransaction);
            RemoveSubscriptionSchedule(subscriptionId, dbTransaction);

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("RemoveSubscription");

            // This existence check runs after the dependent removals and is not given
            // dbTransaction. When it returns false, the earlier removals have already been issued
            // in the transaction, and whether they persist depends on the caller.
            Subscription Subscription = GetSubscriptionById(subscriptionId);

            // There may not be subscribed reports for the subscription.
            // If no subscription exists, the delete command will return false.
            if (Subscription == null) { return false; }

            database.AddInParameter(dbCommand, "@SubscriptionId", SqlDbType.UniqueIdentifier, subscriptionId);

            // Passing dbTransaction runs the delete on the transaction's connection, together with
            // the earlier removals.
            int rowsAffected = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // Success means exactly one row reported as affected: 1 returns true, and 0 or any
            // other count returns false.
            return rowsAffected == 1;
        }

        /// <summary>
        /// Returns all schedules available to all merchants
        /// </summary>
        /// <returns></returns>
        public static List<SubscriptionSchedule> GetSharedSchedules()
        {
            // Takes no parameters and returns one schedule per row of GetSharedSchedules, with the
            // same column conversions and null fallbacks as the other schedule readers; no rows
            // give an empty list.
            List<SubscriptionSchedule> subscriptions = new List<SubscriptionSchedule>();

            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSharedSchedules");

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    SubscriptionSchedule schedule = new SubscriptionSchedule(ObjectState.Clean);

                    if (reader["SubscriptionScheduleId"] != DBNull.Value)
                    {
                        schedule.SubscriptionScheduleId = (Guid)reader["SubscriptionScheduleId"];
                    }

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        schedule.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["SubscriptionScheduleName"] != DBNull.Value)
                    {
                        schedule.SubscriptionScheduleName = (String)reader["SubscriptionScheduleName"];
                    }

                    if (reader["RecurrenceType"] != DBNull.Value)
                    {
                        // Uses the same unboxing rule as the other schedule readers, so the column
                        // type must match ScheduleRecurrence's underlying type exactly.
                        schedule.RecurrenceType = (ScheduleRecurrence)reader["RecurrenceType"];
                    }

                    if (reader["StartDate"] != DBNull.Value)
                    {
                        schedule.StartDate = (DateTime)reader["StartDate"];
                    }

                    if (reader["EndDate"] != DBNull.Value)
                    {
                        schedule.EndDate = (DateTime)reader["EndDate"];
                    }
                    else
                    {
                        schedule.EndDate = null;
                    }

                    if (reader["MinutesInterval"] != DBNull.Value)
                    {
                        schedule.MinutesInterval = (uint)Convert.ToUInt32(reader["MinutesInterval"]);
                    }

                    if (reader["DaysInterval"] != DBNull.Value)
                    {
                        schedule.DaysInterval = (int)reader["DaysInterval"];
                    }

                    if (reader["WeeksInterval"] != DBNull.Value)
                    {
                        schedule.WeeksInterval = (int)reader["WeeksInterval"];
                    }

                    if (reader["DaysOfWeek"] != DBNull.Value)
                    {
                        schedule.DaysOfWeek = (Days)Enum.Parse(typeof(Days), reader["DaysOfWeek"].ToString());
                    }
                    else
                    {
                        schedule.DaysOfWeek = Days.None;
                    }

                    if (reader["Month"] != DBNull.Value)
                    {
                        schedule.Month = (Months)Enum.Parse(typeof(Months), reader["Month"].ToString());
                    }
                    else
                    {
                        schedule.Month = Months.None;
                    }

                    if (reader["MonthlyWeek"] != DBNull.Value)
                    {
                        schedule.MonthlyWeek = (Weeks)Enum.Parse(typeof(Weeks), reader["MonthlyWeek"].ToString());
                    }

                    if (reader["Type"] != DBNull.Value)
                    {
                        schedule.Type = (ScheduleType)Enum.Parse(typeof(ScheduleType), reader["Type"].ToString());
                    }
                    else
                    {
                        schedule.Type = ScheduleType.Private;
                    }

                    subscriptions.Add(schedule);
                }
            }

            return subscriptions;
        }

        /// <summary>
        /// Gets the subscriptions for notification that qualify to send basded on DateValidation
        /// </summary>
        /// <param name="pollDateTime">The pollDateTime.</param>
        /// <param name="refreshRateInMinutes">The refreshRateInMinutes.</param>
        /// <returns></returns>
        public static List<Subscription> GetSubscriptionsForNotification(DateTime pollDateTime, int refreshRateInMinutes)
        {
            // Only pollDateTime is sent to the procedure; refreshRateInMinutes is used only by the
            // schedule check after loading.
            List<Subscription> subscriptions = new List<Subscription>();
            SqlDatabase database = GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("GetSubscriptionsForNotification");
            database.AddInParameter(dbCommand, "@PollDateTime", SqlDbType.DateTime, pollDateTime);

            // The outer reader stays open while each row calls
            // GetSubscribedReportsBySubscriptionId and GetSchdeuleBySubscriptionId, so N
            // subscription rows cost 1 + 2N procedure calls; for example, 4 rows make 9 calls.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    Subscription subscription = new Subscription(ObjectState.Clean);

                    if (reader["MerchantId"] != DBNull.Value)
                    {
                        subscription.MerchantId = (Guid)reader["MerchantId"];
                    }

                    if (reader["SubscriptionId"] != DBNull.Value)
                    {
                        subscription.SubscriptionId = (Guid)reader["SubscriptionId"];
                    }

                    if (reader["SubscriptionName"] != DBNull.Value)
                    {
                        subscription.SubscriptionName = (String)reader["SubscriptionName"];
                    }

                    if (reader["SubscriptionDescription"] != DBNull.Value)
                    {
                        subscription.Description = (String)reader["SubscriptionDescription"];
                    }

                    if (reader["EmailTo"] != DBNull.Value)
                    {
                        subscription.EmailTo = (String)reader["EmailTo"];
                    }

                    if (reader["EmailCC"] != DBNull.Value)
                    {
                        subscription.EmailCC = (String)reader["EmailCC"];
                    }

                    if (reader["EmailBCC"] != DBNull.Value)
                    {
                        subscription.EmailBCC = (String)reader["EmailBCC"];
                    }

                    if (reader["Subject"] != DBNull.Value)
                    {
                        subscription.EmailSubject = (String)reader["Subject"];
                    }

                    if (reader["Priority"] != DBNull.Value)
                    {
                        subscription.Priority = (EmailImportance)Enum.Parse(typeof(EmailImportance), reader["Priority"].ToString());
                    }
                    else
                    {
                        subscription.Priority = EmailImportance.Normal;
                    }

                    if (reader["RenderFormat"] != DBNull.Value)
                    {
                        subscription.RenderFormat = (ReportRenderFormat)Enum.Parse(typeof(ReportRenderFormat), reader["RenderFormat"].ToString());
                    }
                    else
                    {
                        subscription.RenderFormat = ReportRenderFormat.PDF;
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        subscription.CreatedBy = (String)reader["CreatedBy"];
                    }

                    if (reader["LastChangedBy"] != DBNull.Value)
                    {
                        subscription.LastChangedBy = (String)reader["LastChangedBy"];
                    }

                    // Both lookups use the SubscriptionId just copied from this row, so they are
                    // only meaningful when that column was not null.
                    subscription.SubscribedReports = GetSubscribedReportsBySubscriptionId(subscription.SubscriptionId);
                    // GetSchdeuleBySubscriptionId never returns null, so every subscription built
                    // here gets a schedule object, which may hold only constructor values when no
                    // schedule row exists.
                    subscription.Schdeule = GetSchdeuleBySubscriptionId(subscription.SubscriptionId);

                    subscriptions.Add(subscription);
                }
            }

            // Filtering starts only after all rows are loaded, and the kept subscriptions stay in
            // the order the procedure returned them.
            List<Subscription> subscriptionsToProcess = new List<Subscription>();

            foreach (var subscription in subscriptions)
            {
                // A subscription is kept only when its schedule exists and
                // IsTimeToProcessSubscription reports it due for this poll time and refresh rate;
                // the null test is evaluated first, so that method is never called on a null
                // schedule.
                if (subscription.Schdeule != null && subscription.Schdeule.IsTimeToProcessSubscription(pollDateTime, refreshRateInMinutes))
                {
                    subscriptionsToProcess.Add(subscription);
                }
            }

            // Subscriptions that are not due are dropped, not returned with a flag, so an empty
            // list means nothing is due at pollDateTime.
            return subscriptionsToProcess;
        }
        #endregion

    }
}
