/*
 * Wraps the stored procedures used by the email notification providers. It fetches and updates
 * queued notifications in the default database, reads report-email recipients with their deposit
 * totals, and adds per-user deposit figures from the MerchantCapture database. Every command takes
 * its timeout from SqlTimeOut, and GetValue and GetString map missing or null columns to a value
 * the caller supplies. The report methods trace and swallow their errors, while the notification
 * methods let exceptions reach their callers.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Linq = System.Linq;
using Syrinex.Direct.DepositGateway.Services.Utility;
using System.Linq;

namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public static class NotificationsDataController
    {
        public static int SqlTimeOut
        {
            get
            {
                try
                {
                    // A missing setting converts to 0 rather than reaching the catch. The
                    // 60-second fallback applies only when reading the configuration throws
                    // ConfigurationErrorsException.
                    return Convert.ToInt32(ConfigurationManager.AppSettings["SqlTimeoutSeconds"]);
                }
                catch (ConfigurationErrorsException configError)
                {
                    Diagnostics.Trace(TraceSourceType.Notifications, String.Format("Couldn't read the SqlTimeoutSeconds value from the configuration: {0}. The default value of 60 seconds will be used", configError.Message), System.Diagnostics.TraceEventType.Warning);
                    return 60;
                }
            }
        }

        /// <summary>
        /// Returns an open reader that the caller owns and must dispose; NotificationProviderBase
        /// wraps it in a using block.
        /// </summary>
        public static IDataReader GetEmailNotifications(int NumberOfAttemptsBeforeFailure, int RetryDelayInSeconds, System.Guid notificationJobId, string messageType)
        {
            SqlDatabase db = DatabaseFactory.CreateDatabase() as SqlDatabase;
            string procedureName = "GetEmailNotifications";
            var cmd = db.GetStoredProcCommand(procedureName);
            cmd.CommandTimeout = SqlTimeOut;
            db.AddInParameter(cmd, "@EmailNotificationJobId", SqlDbType.UniqueIdentifier, notificationJobId);
            db.AddInParameter(cmd, "@NumberOfAttemptsBeforeFailure", SqlDbType.Int, NumberOfAttemptsBeforeFailure);
            db.AddInParameter(cmd, "RetryDelayInSeconds", SqlDbType.Int, RetryDelayInSeconds);
            db.AddInParameter(cmd, "@MessageType", SqlDbType.VarChar, messageType);
            return db.ExecuteReader(cmd);
        }
        
        /// <summary>
        /// Returns null only when the column is missing or DBNull and replaceNullWith is null;
        /// otherwise the value is converted with Convert.ToString.
        /// </summary>
        public static string GetString(string colName, string replaceNullWith, IDataReader rdr)
        {
            var result = GetValue(colName, replaceNullWith, rdr);
            if (result != null)
                return Convert.ToString(result);
            else
                return null;
        }

        /// <summary>
        /// Example: for a view without an "EmailCc" column, GetOrdinal throws, columnIndex stays
        /// -1, and replaceNullWith is returned just as it is for a DBNull value.
        /// </summary>
        public static object GetValue(string colName, object replaceNullWith, IDataReader rdr)
        {
            int columnIndex = -1;
            try
            {
                columnIndex = rdr.GetOrdinal(colName);
            }
            catch (IndexOutOfRangeException)
            {
                //This is fine as some views do not have all the columns and as such we can just ignore the field.
            }
            if (columnIndex != -1 && !rdr.IsDBNull(columnIndex))
                return rdr.GetValue(columnIndex);
            else
                return replaceNullWith;
        }

        public static void UpdateEmailNotificationStatus(int notificationId, NotificationStatus status, string errorMessage, string emailBodyText)
        {
            SqlDatabase db = DatabaseFactory.CreateDatabase() as SqlDatabase;
            string procedureName = "UpdateEmailNotificationStatus";
            var cmd = db.GetStoredProcCommand(procedureName);
            cmd.CommandTimeout = SqlTimeOut;
            db.AddInParameter(cmd, "@NotificationId", SqlDbType.Int, notificationId);
            // The status is stored as the integer value of the NotificationStatus enum.
            db.AddInParameter(cmd, "@Status", SqlDbType.Int, Convert.ToInt32(status));
            db.AddInParameter(cmd, "@ErrorText", SqlDbType.VarChar, errorMessage);
            db.AddInParameter(cmd, "@EmailBodyText", SqlDbType.VarChar, emailBodyText);
            db.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Returns null, not an empty list, when there are no rows. If an error occurs mid-read,
        /// the rows read before it are returned.
        /// </summary>
        public static List<ReportEmailItem> GetDepositGatewayReportEmailDetails(DateTime startTime, DateTime endTime)
        {
            List<ReportEmailItem> mailItems = null;
            try
            {
                SqlDatabase db = DatabaseFactory.CreateDatabase() as SqlDatabase;
                string procedureName = "GetMerchantUserReportEmails";
                var cmd = db.GetStoredProcCommand(procedureName);
                cmd.CommandTimeout = SqlTimeOut;
                // Only hour and minute are sent and the date is dropped; for example, 14:07:59
                // becomes "14:07".
                db.AddInParameter(cmd, "@startTime", SqlDbType.Time, startTime.ToString("HH:mm"));
                db.AddInParameter(cmd, "@endTime", SqlDbType.Time, endTime.ToString("HH:mm"));

                using (var rdr = db.ExecuteReader(cmd))
                {
                    while (rdr.Read())
                    {
                        // The list is created only on the first row, which is why an empty result
                        // comes back as null.
                        mailItems = mailItems ?? new List<ReportEmailItem>();
                        var reportItem = new ReportEmailItem();
                        reportItem.EmailFrom = rdr["EmailFrom"] as string;
                        reportItem.EmailTo = rdr["EmailTo"] as string;
                        reportItem.MerchantName = rdr["MerchantName"] as string;
                        reportItem.MerchantDisplayName = rdr["MerchantDisplayName"] as string;
                        reportItem.MessageBodyTemplate = rdr["MessageBodyTemplate"] as string;
                        reportItem.MessageSubject = rdr["MessageSubject"] as string;
                        reportItem.SmtpServer = rdr["SmtpServer"] as string;
                        reportItem.UserName = rdr["UserName"] as string;
                        // A ReportEmailFrequency of 0 means daily.
                        reportItem.DailyEmail = (int)rdr["ReportEmailFrequency"] == 0;
                        var depositInfo = new ReportEmailDepositInfo();
                        depositInfo.Status = rdr["Status"] as string;
                        depositInfo.DepositCount = (int)rdr["DepositCount"];
                        depositInfo.ItemCount = (int)rdr["ItemCount"];
                        // Unboxing needs exact types: DepositTotal must come back as a long and
                        // the counts as int, otherwise an InvalidCastException is thrown and
                        // traced below.
                        depositInfo.DepositTotal = (ulong)(long)rdr["DepositTotal"];
                        reportItem.DepositInformation.Add(depositInfo);
                        mailItems.Add(reportItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(TraceSourceType.Notifications, ex.ToString());
            }
            return mailItems;
        }

        /// <summary>
        /// Adds MerchantCapture deposit rows to the matching report items by sending every user and
        /// merchant pair as one XML parameter.
        /// </summary>
        public static void UpdateWithMerchantCaptureDepositInfo(IEnumerable<ReportEmailItem> items)
        {
            try
            {
                SqlDatabase db = DatabaseFactory.CreateDatabase("MerchantCapture") as SqlDatabase;
                string procedureName = "GetMerchantUserReportEmailInformation";
                var cmd = db.GetStoredProcCommand(procedureName);
                cmd.CommandTimeout = SqlTimeOut;
                StringBuilder stringData = new StringBuilder();
                foreach (var item in items)
                {
                    // Escaping keeps names from breaking the XML; for example, "A&B" becomes
                    // "A&amp;B".
                    stringData.Append(String.Format("<MerchantUserData><UserName>{0}</UserName><MerchantName>{1}</MerchantName></MerchantUserData>", System.Security.SecurityElement.Escape(item.UserName), System.Security.SecurityElement.Escape(item.MerchantName)));
                }
                db.AddInParameter(cmd, "@MerchantUserData", SqlDbType.Xml, string.Format("<Records>{0}</Records>", stringData));

                using (var rdr = db.ExecuteReader(cmd))
                {
                    while (rdr.Read())
                    {
                        var userName = rdr["UserName"] as string;
                        // Each row goes to the first item whose UserName matches, ignoring case.
                        // Other items with the same user get nothing, and rows with no match are
                        // discarded.
                        var item = items.FirstOrDefault(i => i.UserName.Equals(userName, StringComparison.OrdinalIgnoreCase));
                        if (item != null)
                        {
                            var depositInfo = new ReportEmailDepositInfo()
                            {
                                DepositCount = (int)rdr["DepositCount"],
                                DepositTotal = (ulong)(decimal)rdr["DepositTotal"],
                                ItemCount = (int)rdr["ItemCount"],
                                Status = rdr["Status"] as string
                            };
                            item.DepositInformation.Add(depositInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Items keep whatever deposit info was added before the failure.
                Diagnostics.Trace(TraceSourceType.Notifications, ex.ToString());
            }
        }
    }
}
