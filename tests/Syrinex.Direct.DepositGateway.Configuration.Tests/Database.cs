using System;
using System.Data;
using System.Linq;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    /// <summary>
    /// The gateway database of the tests: the stand-in's XML file, started afresh from the one 012's Host ships (the
    /// columns that the stored procedures return and that no procedure writes), with the rows these tests read.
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
            data.ReadXml("depositgateway.xml", XmlReadMode.ReadSchema);
            // The dates the database stamps itself take the time of the run.
            foreach (DataTable table in data.Tables)
                foreach (string column in new[] { "LastModifiedDate", "CreatedDate", "EventTime" })
                    if (table.Columns.Contains(column) && table.Columns[column].DataType == typeof(DateTime))
                        table.Columns[column].DefaultValue = DateTime.Now;
            // The edit-conflict checks (Check<Entity>TimeStamp) find the objects of these tests current: Success.
            data.Tables.Add("MerchantTimeStamp").Columns.Add("ReturnValue", typeof(object));
            foreach (string entity in new[] { "Institution", "MerchantGroup", "Merchant" })
                data.Tables[entity + "TimeStamp"].Rows.Add(1);
            // The reject reasons an institution can give, as the database ships them.
            data.Tables["FIRejectReason"].Rows.Add(RejectReasonIllegible, "Illegible", "Image is illegible");
            data.Tables["FIRejectReason"].Rows.Add(Guid.NewGuid(), "Duplicate", "Item was deposited before");
            // The ATM vendors the gateway knows, with the fields that identify one of their machines.
            data.Tables["ATMVendor"].Rows.Add(AtmVendor, "NCR", "Terminal", null, "Branch", null);
            data.Tables["ATMDevice"].Rows.Add(AtmDevice, AtmProfile, "CAP-7");
            // The scanner models the gateway supports.
            data.Tables["Scanner"].Rows.Add(Scanner, "Desk 1", "desk scanner", "Acme", "D1", "acmescan", false, true, true, true, false, Guid.NewGuid());
            data.Tables["Scanner"].Rows.Add(Guid.NewGuid(), "Old 2", "retired", "Acme", "O2", "acmescan", false, false, false, false, false, Guid.NewGuid());
            // The notification templates the database ships.
            data.Tables["DefaultNotificationTemplate"].Rows.Add("DepositRejected", "Deposit rejected");
            data.WriteXml("DepositGatewayTests.xml", XmlWriteMode.WriteSchema);
            return data;
        }

        public static void Use()
        {
            _ = Started;
        }

        /// <summary>Whether the database file, as a new connection opens it, holds the row of that table with that id (in its id column, or the column named).
        /// (A rollback puts back the stand-in's tables in memory, writes outside the transaction included.)</summary>
        public static bool Stored(string table, Guid id, string column = null)
        {
            var data = new DataSet("SqlServerStandIn");
            data.ReadXml("DepositGatewayTests.xml", XmlReadMode.ReadSchema);
            return data.Tables[table].Rows.Cast<DataRow>().Any(r => r[column ?? table + "Id"].ToString() == id.ToString());
        }
    }
}
