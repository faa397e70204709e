/*
 * Tests the system-admin data controller and core data classes. DGSysAdminDataControllerTests
 * writes through DGSysAdminDataController and reads the results back. Its Run helper calls stored
 * procedures directly through the SqlServerStandIn provider, to set extra columns or to seed rows
 * that the controller then reads, such as export jobs, deposits, branches and merchants.
 * DataClassTests needs no database: it checks XML serialization, schedule holds and cloning, and
 * the in-memory export queue.
 */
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
        /// <summary>Sets columns that the stand-in's tables only hold once something writes them (SQL Server's defaults),
        /// or reads rows that no call of 011 reads.</summary>
        private static DataTable Run(string procedure, params object[] nameValues)
        {
            // Each call opens its own connection from the provider factory and disposes it when
            // the using block ends.
            using (DbConnection connection = DbProviderFactories.GetFactory("SqlServerStandIn").CreateConnection())
            {
                connection.ConnectionString = "Data Source=CoreTests";
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = procedure;
                // nameValues alternates names and values: index 0 is a name, index 1 its value,
                // and so on. With an odd count, nameValues[i + 1] throws IndexOutOfRangeException
                // for the last name.
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    DbParameter p = command.CreateParameter();
                    p.ParameterName = (string)nameValues[i];
                    p.Value = nameValues[i + 1];
                    // DbType follows the value's runtime type. Any other value, DBNull.Value and
                    // strings included, is sent as String; for example, 100m goes as Decimal and 3
                    // as Int32.
                    p.DbType = p.Value is bool ? DbType.Boolean : p.Value is Guid ? DbType.Guid : p.Value is decimal ? DbType.Decimal : p.Value is int ? DbType.Int32 : p.Value is DateTime ? DbType.DateTime : DbType.String;
                    command.Parameters.Add(p);
                }
                // DataTable.Load reads the whole result while the connection is open, so the
                // returned table stays usable after the connection is disposed.
                var rows = new DataTable();
                rows.Load(command.ExecuteReader());
                return rows;
            }
        }

        [Fact]
        public void DepositGroupsAreAddedWithTheirSchemasBuiltInWorkTypes()
        {
            // One group per deposit schema, so that the work types each schema brings can be
            // compared.
            var merchant = new DepositGroup { DepositGroupId = Guid.NewGuid(), Name = "Merchants", Description = "m", DepositSchema = DepositSchemaName.Merchant, DepositDirectory = "m" };
            var branch = new DepositGroup { DepositGroupId = Guid.NewGuid(), Name = "Branches", Description = "b", DepositSchema = DepositSchemaName.Branch, DepositDirectory = "b" };
            Assert.True(DGSysAdminDataController.AddDepositGroup(merchant));
            Assert.True(DGSysAdminDataController.AddDepositGroup(branch));
            // Each group is then passed directly to UpdateDepositGroup to set ItemView and to give
            // the remaining parameters null values before reading.
            foreach (var group in new[] { merchant, branch })
                Run("UpdateDepositGroup", "@DepositGroupId", group.DepositGroupId, "@ItemView", "items", "@ImportXsl", DBNull.Value,
                    "@NotificationDeadLine", DBNull.Value, "@LastModifiedDate", DBNull.Value);

            var read = DGSysAdminDataController.GetDepositGroup(merchant.DepositGroupId);
            Assert.Equal(DepositSchemaName.Merchant, read.DepositSchema);
            // The Merchant schema is expected to bring three work types, compared after sorting by
            // name. The Branch schema brings exactly one, CaptureAPI, and reports that it supports
            // work types.
            Assert.Equal(new[] { "CAD_CheckOnly", "CheckOnly", "Coupon_Check" }, read.WorkTypes.Select(w => w.Name).OrderBy(n => n));
            Assert.Equal("CaptureAPI", Assert.Single(DGSysAdminDataController.GetDepositGroup(branch.DepositGroupId).WorkTypes).Name);
            Assert.True(DGSysAdminDataController.GetDepositGroup(branch.DepositGroupId).SupportsWorkTypes);
            // An id that was never added reads back as null, not as an exception.
            Assert.Null(DGSysAdminDataController.GetDepositGroup(Guid.NewGuid()));
        }

        [Fact]
        public void ExportConfigurationsKeepTheirProviderDetailsAchAndMemoPostSchedule()
        {
            // One configuration per provider: X937 with ACH details and a memo-post schedule, and
            // ImageVision with its own detail. The read-back must rebuild the matching detail
            // class for each.
            var x937 = new ExportConfiguration
            {
                ExportConfigId = Guid.NewGuid(), Name = "X9 merchants", DepositSchema = DepositSchemaName.Merchant, ExportProviderName = ExportProviderName.X937,
                ExportConfigurationDetail = new ExportConfigurationDetailX937 { Path = "/x9", BundlingOptions = BundleOptions.Standard },
                ExportACHDetails = new ExportDetailACH { OutputFilePath = "/ach", EntryDateOffset = 2 },
                MemoPostScheduleInfo = new MemoPostSchedule { ScheduleId = Guid.NewGuid(), Description = "Day", Interval = 5, StartTime = new DateTime(2024, 1, 1, 8, 0, 0), EndTime = new DateTime(2024, 1, 1, 17, 0, 0), Enabled = true }
            };
            var iv = new ExportConfiguration { ExportConfigId = Guid.NewGuid(), Name = "IV branches", DepositSchema = DepositSchemaName.Branch, ExportProviderName = ExportProviderName.ImageVision, ExportConfigurationDetail = new ExportConfigurationDetailIV { RunFileMask = "RUN{Date}" } };
            // The id is set after the initializer because x937 cannot be referred to inside its
            // own object initializer.
            x937.MemoPostScheduleInfo.ExportConfigId = x937.ExportConfigId;
            foreach (var config in new[] { x937, iv })
            {
                // Each configuration gets one 15:00 deadline, is added, and is then updated as the
                // same object, and both calls must succeed.
                config.DeadlinesList = new System.Collections.Generic.List<DateTime> { new DateTime(2024, 1, 1, 15, 0, 0) };
                Assert.True(DGSysAdminDataController.AddExportConfiguration(config));
                Assert.True(DGSysAdminDataController.UpdateExportConfiguration(config));
                // The same procedure is also called directly, to set IsFirstUpdate and give
                // LastExportDate a null value.
                Run("UpdateExportConfiguration", "@ExportConfigId", config.ExportConfigId, "@IsFirstUpdate", true, "@LastExportDate", DBNull.Value);
            }
            // Only the ImageVision configuration has this detail row, so only it gets a null
            // LastProcessingDate.
            Run("UpdateExportDetailImageVision", "@ExportConfigId", iv.ExportConfigId, "@LastProcessingDate", DBNull.Value);

            var read = DGSysAdminDataController.GetExportConfigurations();
            var readX937 = read.Single(c => c.ExportConfigId == x937.ExportConfigId);
            Assert.Equal(ExportProviderName.X937, readX937.ExportProviderName);
            // Assert.IsType checks the exact type and casts, so the detail must come back as
            // ExportConfigurationDetailX937 itself.
            var detail = Assert.IsType<ExportConfigurationDetailX937>(readX937.ExportConfigurationDetail);
            Assert.Equal("/x9", detail.Path);
            Assert.Equal(BundleOptions.Standard, detail.BundlingOptions);
            Assert.Equal("/ach", readX937.ExportACHDetails.OutputFilePath);
            Assert.Equal(2, readX937.ExportACHDetails.EntryDateOffset);
            Assert.Equal(5, readX937.MemoPostScheduleInfo.Interval);
            var readIv = read.Single(c => c.ExportConfigId == iv.ExportConfigId);
            Assert.Equal("RUN{Date}", Assert.IsType<ExportConfigurationDetailIV>(readIv.ExportConfigurationDetail).RunFileMask);
            Assert.Equal("X9 merchants", DGSysAdminDataController.GetExportConfigById(x937.ExportConfigId).Name);
        }

        [Fact]
        public void ExportJobsListTheirDepositsAndAreResubmittedOrQueued()
        {
            // Fresh ids keep this test's rows apart from those of other tests. The job and the
            // deposit are seeded directly rather than through the controller.
            Guid export = Guid.NewGuid(), config = Guid.NewGuid(), deposit = Guid.NewGuid();
            Run("AddExportJob", "@ExportId", export, "@ExportConfigId", config, "@JobStart", new DateTime(2024, 3, 1, 8, 0, 0), "@JobStop", DBNull.Value, "@JobStatus", "Failed",
                "@Name", "X9", "@ExitStatus", DBNull.Value, "@ItemCount", 3, "@ProcessingDate", new DateTime(2024, 3, 1));
            // CaptureSequenceBase goes in as the decimal 100, which Run sends as Decimal, and the
            // controller must return it as the string "100".
            Run("AddDeposit", "@DepositId", deposit, "@ExportId", export, "@CaptureSequenceBase", 100m, "@SequenceBase", 200m, "@ItemCount", 3, "@ApplicationName", "Direct",
                "@InstitutionId", Guid.NewGuid(), "@DepositGroupId", Guid.NewGuid(), "@SourceGroup", "g", "@SourceName", "n", "@SourceLocation", "l", "@Username", "ann",
                "@CapturedProcessingDate", new DateTime(2024, 3, 1), "@CurrentProcessingDate", new DateTime(2024, 3, 1), "@IsCancelled", false, "@FailedExport", true, "@DepositTotal", "1250");

            // The start bound lies before the job's start, and the other two arguments are null
            // and an empty string. Single then picks this test's job out by its id among any
            // others listed.
            var job = DGSysAdminDataController.GetExportJobs(new DateTime(2024, 1, 1), null, string.Empty).Single(j => j.ExportId == export);
            Assert.Equal("Failed", job.Status);
            // The job was seeded with a null ExitStatus, which must be read as an empty string.
            Assert.Equal(string.Empty, job.ExitStatus);
            var read = Assert.Single(DGSysAdminDataController.GetDepositsByExportId(export));
            Assert.Equal(deposit, read.DepositId);
            Assert.True(read.FailedExport);
            Assert.Equal("100", read.CaptureSequenceBase);
            // The two resubmit calls are only required not to throw. The queued export request
            // after them must return true.
            DGSysAdminDataController.ResubmitExportJob(export, true);
            DGSysAdminDataController.ResubmitExportDeposit(deposit);
            var list = new System.Xml.XmlDocument();
            // The deposit list is an XML document with one Deposit element per deposit, carrying
            // its id in the Id attribute.
            list.LoadXml("<Deposits><Deposit Id=\"" + deposit + "\"/></Deposits>");
            Assert.True(DGSysAdminDataController.RequestQueuedDepositExport(list, config, Guid.NewGuid(), export, true, new DateTime(2024, 3, 2)));
        }

        [Fact]
        public void DeploymentGroupsAreSetOnBranchesAndMerchantLocations()
        {
            // Seeds one branch and one merchant by name, then the controller assigns the
            // deployment group by those names. GetBranch and GetMerchant read the column back
            // directly.
            Guid group = Guid.NewGuid();
            Run("AddBranch", "@BranchId", Guid.NewGuid(), "@Name", "North");
            Run("AddMerchant", "@MerchantId", Guid.NewGuid(), "@Name", "Main St");
            Assert.True(DGSysAdminDataController.UpdateDeploymentGroupForBranches(new System.Collections.Generic.List<string> { "North" }, group));
            Assert.True(DGSysAdminDataController.UpdateDeploymentGroupForMerchants(new System.Collections.Generic.List<string> { "Main St" }, group));
            // The column must hold a Guid equal to group, because Assert.Equal here compares boxed
            // values with Equals.
            Assert.Equal(group, Run("GetBranch", "@Name", "North").Rows[0]["DeploymentGroupId"]);
            Assert.Equal(group, Run("GetMerchant", "@Name", "Main St").Rows[0]["DeploymentGroupId"]);
        }

        [Fact]
        public void ExportDateProfilesKeepTheirProcessDays()
        {
            var profile = new ExportDateProfile { ProfileId = Guid.NewGuid(), Name = "Weekend", Description = "" };
            // WeekDays is cleared before Saturday and Sunday are set, so the profile is expected
            // to hold just those two days.
            profile.ClearProcessDay(DaysOfWeek.WeekDays);
            profile.SetProcessDay(DaysOfWeek.Saturday);
            profile.SetProcessDay(DaysOfWeek.Sunday);
            Assert.True(DGSysAdminDataController.AddExportDateProfile(profile));
            Run("UpdateExportDateProfile", "@ProfileId", profile.ProfileId, "@CalendarDates", "");

            var read = DGSysAdminDataController.GetExportDateProfile(profile.ProfileId);
            // GetSelectedDaysOfWeek must list the set days one by one in the order Saturday,
            // Sunday.
            Assert.Equal(new[] { DaysOfWeek.Saturday, DaysOfWeek.Sunday }, read.GetSelectedDaysOfWeek().ToArray());
            Assert.False(read.IsProcessDaySet(DaysOfWeek.Monday));
            // Saturday | Monday must be false even though Saturday is set, so a combined value
            // does not pass on one of its days alone.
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
            // The detail must keep its concrete class through the round trip, although the
            // serializer was built for ExportConfiguration only.
            Assert.Equal("/exports", Assert.IsType<ExportConfigurationDetailX937>(read.ExportConfigurationDetail).Path);
            Assert.Equal(config.MemoPostScheduleInfo.ScheduleId, read.MemoPostScheduleInfo.ScheduleId);
            Assert.Equal(5, read.MemoPostScheduleInfo.Interval);
            // Tag was set to a plain object before serializing and must be null after, so it is
            // not written to the XML.
            Assert.Null(read.MemoPostScheduleInfo.Tag);
        }

        [Fact]
        public void MemoPostScheduleRunsWhileHeldAndClonesWithoutItsTask()
        {
            var schedule = new MemoPostSchedule { ScheduleId = Guid.NewGuid(), Tag = new object() };
            Assert.False(schedule.IsRunning);
            // A hold followed by a release through HoldSchedule(false) must leave IsRunning true,
            // and only ReleaseScheduleHold afterwards sets it back to false.
            schedule.HoldSchedule(true);
            schedule.HoldSchedule(false);
            Assert.True(schedule.IsRunning);
            // The clone keeps ScheduleId but must not carry Tag over.
            var copy = (MemoPostSchedule)schedule.Clone();
            Assert.Null(copy.Tag);
            Assert.Equal(schedule.ScheduleId, copy.ScheduleId);
            schedule.ReleaseScheduleHold();
            Assert.False(schedule.IsRunning);
        }

        [Fact]
        public void ExportQueueFindsQueuedExportsUntilRemoved()
        {
            // A queued export is found by its ExportJobId and by position 0, and after Remove it
            // is gone and the count is zero.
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
