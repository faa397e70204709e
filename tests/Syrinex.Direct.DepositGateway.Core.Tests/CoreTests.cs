using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syrinex.Direct.DepositGateway.Core;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Core.Tests
{
    // "DepositGatewayDatabase" points at the SqlServerStandIn (App.config); each test uses rows of its own.
    public class DGSysAdminDataControllerTests
    {
        /// <summary>Sets columns that the stand-in's tables only hold once something writes them (SQL Server's defaults).</summary>
        private static void Update(string procedure, params object[] nameValues)
        {
            using (DbConnection connection = DbProviderFactories.GetFactory("SqlServerStandIn").CreateConnection())
            {
                connection.ConnectionString = "Data Source=CoreTests";
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = procedure;
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    DbParameter p = command.CreateParameter();
                    p.ParameterName = (string)nameValues[i];
                    p.Value = nameValues[i + 1];
                    command.Parameters.Add(p);
                }
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void DepositGroupsAreAddedWithTheirSchemasBuiltInWorkTypes()
        {
            var merchant = new DepositGroup { DepositGroupId = Guid.NewGuid(), Name = "Merchants", Description = "m", DepositSchema = DepositSchemaName.Merchant, DepositDirectory = "m" };
            var branch = new DepositGroup { DepositGroupId = Guid.NewGuid(), Name = "Branches", Description = "b", DepositSchema = DepositSchemaName.Branch, DepositDirectory = "b" };
            Assert.True(DGSysAdminDataController.AddDepositGroup(merchant));
            Assert.True(DGSysAdminDataController.AddDepositGroup(branch));
            foreach (var group in new[] { merchant, branch })
                Update("UpdateDepositGroup", "@DepositGroupId", group.DepositGroupId, "@ItemView", "items", "@ImportXsl", DBNull.Value,
                    "@NotificationDeadLine", DBNull.Value, "@LastModifiedDate", DBNull.Value);

            var read = DGSysAdminDataController.GetDepositGroup(merchant.DepositGroupId);
            Assert.Equal(DepositSchemaName.Merchant, read.DepositSchema);
            Assert.Equal(new[] { "CAD_CheckOnly", "CheckOnly", "Coupon_Check" }, read.WorkTypes.Select(w => w.Name).OrderBy(n => n));
            Assert.Equal("CaptureAPI", Assert.Single(DGSysAdminDataController.GetDepositGroup(branch.DepositGroupId).WorkTypes).Name);
            Assert.True(DGSysAdminDataController.GetDepositGroup(branch.DepositGroupId).SupportsWorkTypes);
            Assert.Null(DGSysAdminDataController.GetDepositGroup(Guid.NewGuid()));
        }

        [Fact]
        public void ExportDateProfilesKeepTheirProcessDays()
        {
            var profile = new ExportDateProfile { ProfileId = Guid.NewGuid(), Name = "Weekend", Description = "" };
            profile.ClearProcessDay(DaysOfWeek.WeekDays);
            profile.SetProcessDay(DaysOfWeek.Saturday);
            profile.SetProcessDay(DaysOfWeek.Sunday);
            Assert.True(DGSysAdminDataController.AddExportDateProfile(profile));
            Update("UpdateExportDateProfile", "@ProfileId", profile.ProfileId, "@CalendarDates", "");

            var read = DGSysAdminDataController.GetExportDateProfile(profile.ProfileId);
            Assert.Equal(new[] { DaysOfWeek.Saturday, DaysOfWeek.Sunday }, read.GetSelectedDaysOfWeek().ToArray());
            Assert.False(read.IsProcessDaySet(DaysOfWeek.Monday));
            Assert.False(read.IsProcessDaySet(DaysOfWeek.Saturday | DaysOfWeek.Monday));
        }
    }

    public class DataClassTests
    {
        [Fact]
        public void ExportConfigurationWithDetailsAndScheduleRoundTripsThroughXml()
        {
            var config = new ExportConfiguration
            {
                ExportConfigId = Guid.NewGuid(), Name = "X9", DepositSchema = DepositSchemaName.Merchant, ExportProviderName = ExportProviderName.X937,
                ItemOrdering = ExportItemOrdering.Debit, ItemGrouping = ExportItemGrouping.Transaction,
                ExportConfigurationDetail = new ExportConfigurationDetailX937 { Path = "/exports", BundlingOptions = BundleOptions.Standard },
                MemoPostScheduleInfo = new MemoPostSchedule { ScheduleId = Guid.NewGuid(), Description = "Day", Interval = 5, StartTime = new DateTime(2024, 1, 1, 8, 0, 0), EndTime = new DateTime(2024, 1, 1, 17, 0, 0), Enabled = true, Tag = new object() }
            };
            var serializer = new XmlSerializer(typeof(ExportConfiguration));
            var writer = new StringWriter();
            serializer.Serialize(writer, config);
            var read = (ExportConfiguration)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(ExportProviderName.X937, read.ExportProviderName);
            Assert.Equal(ExportItemOrdering.Debit, read.ItemOrdering);
            Assert.Equal(ExportItemGrouping.Transaction, read.ItemGrouping);
            Assert.Equal("/exports", Assert.IsType<ExportConfigurationDetailX937>(read.ExportConfigurationDetail).Path);
            Assert.Equal(config.MemoPostScheduleInfo.ScheduleId, read.MemoPostScheduleInfo.ScheduleId);
            Assert.Equal(5, read.MemoPostScheduleInfo.Interval);
            Assert.Null(read.MemoPostScheduleInfo.Tag);
        }

        [Fact]
        public void MemoPostScheduleRunsWhileHeldAndClonesWithoutItsTask()
        {
            var schedule = new MemoPostSchedule { ScheduleId = Guid.NewGuid(), Tag = new object() };
            Assert.False(schedule.IsRunning);
            schedule.HoldSchedule(true);
            schedule.HoldSchedule(false);
            Assert.True(schedule.IsRunning);
            var copy = (MemoPostSchedule)schedule.Clone();
            Assert.Null(copy.Tag);
            Assert.Equal(schedule.ScheduleId, copy.ScheduleId);
            schedule.ReleaseScheduleHold();
            Assert.False(schedule.IsRunning);
        }

        [Fact]
        public void ExportQueueFindsQueuedExportsUntilRemoved()
        {
            var queue = new ExportQueue();
            var export = new QueuedExport { ExportJobId = Guid.NewGuid() };
            queue.Add(export);
            Assert.True(queue.Exists(export.ExportJobId));
            Assert.Same(export, queue.GetQueuedExport(0));
            queue.Remove(export);
            Assert.False(queue.Exists(export.ExportJobId));
            Assert.Equal(0, queue.GetCount());
        }
    }
}
