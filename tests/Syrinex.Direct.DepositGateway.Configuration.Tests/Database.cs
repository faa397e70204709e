using System;
using System.Data;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    /// <summary>
    /// The gateway database of the tests: the stand-in's XML file, started afresh with the columns that the stored
    /// procedures return and that no procedure of these tests writes (as SQL Server's tables would hold them).
    /// </summary>
    internal static class Database
    {
        public static readonly Guid RejectReasonIllegible = Guid.NewGuid();
        public static readonly Guid AtmVendor = Guid.NewGuid(), Scanner = Guid.NewGuid();
        public static readonly Guid AtmProfile = Guid.NewGuid(), AtmDevice = Guid.NewGuid();
        private static readonly object Started = Start();

        private static object Start()
        {
            var data = new DataSet("SqlServerStandIn");
            DataTable Table(string name, params string[] columns)
            {
                DataTable table = data.Tables.Add(name);
                foreach (string column in columns)
                {
                    // "Name=value": a column the database fills with that default (a flag or a number); the dates it
                    // stamps itself take the time of the run.
                    string[] parts = column.Split('=');
                    if (parts.Length == 2 && bool.TryParse(parts[1], out bool flag))
                        table.Columns.Add(parts[0], typeof(bool)).DefaultValue = flag;
                    else if (parts.Length == 2)
                        table.Columns.Add(parts[0], typeof(int)).DefaultValue = int.Parse(parts[1]);
                    else if (column == "LastModifiedDate" || column == "CreatedDate" || column == "EventTime")
                        table.Columns.Add(column, typeof(DateTime)).DefaultValue = DateTime.Now;
                    else
                        table.Columns.Add(column, typeof(object));
                }
                return table;
            }
            // The edit-conflict checks (Check<Entity>TimeStamp) find the objects of these tests current: Success.
            foreach (string entity in new[] { "Institution", "MerchantGroup" })
                Table(entity + "TimeStamp", "ReturnValue").Rows.Add(1);
            Table("ConfigurationChangeLog", "EventTime");
            Table("ApprovalProfile", "FIRejectReasonId", "FIRejectReasonName", "DisplayName", "LastModifiedDate");
            // The reject reasons an institution can give, as the database ships them.
            DataTable reasons = Table("FIRejectReason", "FIRejectReasonId", "Name", "DisplayName");
            reasons.Rows.Add(RejectReasonIllegible, "Illegible", "Image is illegible");
            reasons.Rows.Add(Guid.NewGuid(), "Duplicate", "Item was deposited before");
            Table("Subscription", "SubscriptionDescription", "Subject");
            Table("SubscribedReport", "ReportName", "ReportDisplayName");
            DataTable groups = Table("UserReportGroup");
            groups.Columns.Add("ClientGroupName", typeof(string)).DefaultValue = string.Empty;
            groups.Columns.Add("ClientType", typeof(string)).DefaultValue = string.Empty;
            Table("ATMProfile", "LastModifiedDate");
            // The ATM vendors the gateway knows, with the fields that identify one of their machines.
            Table("ATMVendor", "VendorId", "VendorName", "FieldName1", "FieldName2", "FieldName3", "FieldName4").Rows.Add(AtmVendor, "NCR", "Terminal", null, "Branch", null);
            Table("ATMDevice", "ATMDeviceId", "ATMProfileId", "CaptureDeviceId").Rows.Add(AtmDevice, AtmProfile, "CAP-7");
            Table("Institution", "AccessibleMerchantRoles", "IsSurveyEnabled", "GracePeriod", "AllowSingleUserToFinishSurvey", "PayeeEndorsement", "LastModifiedDate", "MultipleDepositAccountsEnabled", "DepositApprovalEnabled", "HardDepositLimit", "HardItemLimit", "HardDailyLimit", "HardMultiDayLimit", "SoftDepositLimit", "SoftItemLimit", "SoftDailyLimit", "SoftMultiDayLimit", "DaysMultiDayLimit", "SoftDepositCountLimit", "HardDepositCountLimit", "SoftItemCountLimit", "HardItemCountLimit", "ItemLevelRejectOverride", "ShowDepositGroupInDashboard", "SurveyReminder", "ReminderBeforeDays", "TimeZone", "CultureInfo", "DateTimeFormat");
            // What the survey procedure works out for a merchant user: the days left to answer, and whether one user may finish.
            Table("SurveyQuestion", "SurveyId", "Comments", "Response", "DaysLeft=30", "IsSingleUserAllowedToFinishSurvey=false");
            // The sequence prefix the registration procedure hands a new client.
            Table("BranchClient", "SequencePrefix=1");
            Table("BranchProfile", "LastModifiedDate");
            Table("BranchGroup", "LastModifiedDate");
            Table("Branch", "LastModifiedDate");
            Table("MerchantGroup", "LastModifiedDate", "MultipleDepositAccountsEnabled", "DepositApprovalEnabled", "HardDepositLimit", "HardItemLimit", "HardDailyLimit", "HardMultiDayLimit", "SoftDepositLimit", "SoftItemLimit", "SoftDailyLimit", "SoftMultiDayLimit", "DaysMultiDayLimit", "SoftDepositCountLimit", "HardDepositCountLimit", "SoftItemCountLimit", "HardItemCountLimit");
            // The number the database gives each new merchant.
            Table("Merchant", "MerchantNumber=1001", "Disabled=false", "LogicallyDeleted", "LocationTrackingField", "CreatedBy", "CreatedDate", "ModifiedBy", "LastModifiedDate", "DisableNotification", "MultipleDepositAccountsEnabled", "DepositApprovalEnabled", "DepositHistoryDayLimit=90", "HardDepositLimit", "HardItemLimit", "HardDailyLimit", "HardMultiDayLimit", "SoftDepositLimit", "SoftItemLimit", "SoftDailyLimit", "SoftMultiDayLimit", "DaysMultiDayLimit", "SoftDepositCountLimit", "HardDepositCountLimit", "SoftItemCountLimit", "HardItemCountLimit", "FirstTransmissionDate", "AuditStartDate");
            Table("MerchantLocation", "LastModifiedDate", "TrackingFieldValue", "CreatedDate");
            Table("IqaConfiguration", "LastModifiedDate");
            Table("CaptureConfiguration", "LastModifiedDate", "RequireDepositControlTotal", "CaptureType=0");
            Table("DisplayConfiguration", "LastModifiedDate");
            // The scanner models the gateway supports.
            DataTable scanners = Table("Scanner", "ScannerId", "Name", "Description", "Brand", "Model", "DeviceLibrary", "DreamInline", "DreamDownStream", "Available", "SupportFor64Bit", "IsNetworkEnabled", "DriverUC32", "DriverUC64");
            scanners.Rows.Add(Scanner, "Desk 1", "desk scanner", "Acme", "D1", "acmescan", false, true, true, true, false, Guid.NewGuid());
            scanners.Rows.Add(Guid.NewGuid(), "Old 2", "retired", "Acme", "O2", "acmescan", false, false, false, false, false, Guid.NewGuid());
            // The notification templates the database ships.
            Table("DefaultNotificationTemplate", "TemplateName", "DisplayName").Rows.Add("DepositRejected", "Deposit rejected");
            Table("DashboardAlertMessage", "LastModifiedDate");
            // What the custom-field procedures work out (inheritance, account defaults, label), and the int columns that
            // the preference procedure's smallint parameters are stored in.
            Table("CustomField", "Inherited", "AccountDefaults", "LabelId");
            Table("UserReportEmailPreference", "ReportEmailFrequency=0", "ReportType=0");
            data.WriteXml("DepositGatewayTests.xml", XmlWriteMode.WriteSchema);
            return data;
        }

        public static void Use()
        {
            _ = Started;
        }
    }
}
