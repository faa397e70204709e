/*
 * Covers report subscriptions and report preferences per user. A subscription is stored with its
 * schedule and reports and read back by merchant. Schedules decide whether a run is due from a
 * time and a number of minutes. Email preferences saved twice for one user end up holding the
 * later values. Saving a user's report groups leaves only the set from the latest save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class ReportTests
    {
        public ReportTests() { Database.Use(); }

        [Fact]
        public void SubscriptionsAreStoredWithTheirScheduleAndReports()
        {
            Guid merchant = Guid.NewGuid(), id = Guid.NewGuid();
            var subscription = new Subscription { SubscriptionId = id, MerchantId = merchant, SubscriptionName = "Weekday totals", EmailTo = "ops@example.com", RenderFormat = ReportRenderFormat.PDF };
            // The schedule property is spelled Schdeule. This schedule recurs daily on weekdays
            // from an 8:30 start in every month.
            subscription.Schdeule = new SubscriptionSchedule
            {
                SubscriptionScheduleId = Guid.NewGuid(), SubscriptionId = id, RecurrenceType = ScheduleRecurrence.Day,
                StartDate = new DateTime(2024, 3, 1, 8, 30, 0), DaysOfWeek = Days.Weekdays, Month = Months.All
            };
            subscription.SubscribedReports = new List<SubscribedReports> { new SubscribedReports { SubscriptionId = id, ReportConfigurationId = 7, ParameterName = "MerchantId", ParameterValue = merchant.ToString() } };
            Assert.True(DGConfigAdminDataController.AddSubscription(new Merchant(), subscription, "admin", ChangeOrigin.ConfigAdmin, null));

            var stored = DGConfigAdminDataController.GetSubscriptionsByMerchantId(merchant).Single();
            Assert.Equal("Weekday totals", stored.SubscriptionName);
            Assert.Equal(7, stored.SubscribedReports.Single().ReportConfigurationId);
            Assert.Equal(Days.Weekdays, stored.Schdeule.DaysOfWeek);
            // The second argument is the allowed lateness in minutes. A Friday at 8:40 is ten
            // minutes after the 8:30 start and is due with 15. At 8:50 it is twenty minutes late
            // and not due, and a Saturday at 8:40 is not due because it is outside Weekdays.
            Assert.True(stored.Schdeule.IsTimeToProcessSubscription(new DateTime(2024, 3, 8, 8, 40, 0), 15));
            Assert.False(stored.Schdeule.IsTimeToProcessSubscription(new DateTime(2024, 3, 8, 8, 50, 0), 15));
            Assert.False(stored.Schdeule.IsTimeToProcessSubscription(new DateTime(2024, 3, 9, 8, 40, 0), 15));
        }

        [Fact]
        public void MonthlyAndHourlySchedulesRunOnlyInTheirPeriods()
        {
            // Monthly recurrence on the Fri flag with MonthlyWeek Last, limited to March: the last
            // Friday of March at 6:05 is due with 10 minutes, and the Friday one week earlier is
            // not.
            var lastFriday = new SubscriptionSchedule { RecurrenceType = ScheduleRecurrence.Month, StartDate = new DateTime(2024, 1, 1, 6, 0, 0), DaysOfWeek = Days.Fri, MonthlyWeek = Weeks.Last, Month = Months.Mar };
            Assert.True(lastFriday.IsTimeToProcessSubscription(new DateTime(2024, 3, 29, 6, 5, 0), 10));
            Assert.False(lastFriday.IsTimeToProcessSubscription(new DateTime(2024, 3, 22, 6, 5, 0), 10));
            // Hourly recurrence every 60 minutes from midnight: 13:02 is two minutes past a run
            // and is due with 5, 13:20 is twenty minutes past and is not due, and a time after
            // EndDate is not due.
            var hourly = new SubscriptionSchedule { RecurrenceType = ScheduleRecurrence.Hour, StartDate = new DateTime(2024, 3, 1, 0, 0, 0), MinutesInterval = 60, EndDate = new DateTime(2024, 3, 2) };
            Assert.True(hourly.IsTimeToProcessSubscription(new DateTime(2024, 3, 1, 13, 2, 0), 5));
            Assert.False(hourly.IsTimeToProcessSubscription(new DateTime(2024, 3, 1, 13, 20, 0), 5));
            Assert.False(hourly.IsTimeToProcessSubscription(new DateTime(2024, 3, 3, 13, 2, 0), 5));
        }

        [Fact]
        public void UserReportEmailPreferencesAreSavedOncePerUserAndMerchant()
        {
            var prefs = new UserReportEmailPreferences { Username = "bob", MerchantName = "Main St", UserEmail = "bob@example.com", SendTime = new DateTime(2024, 5, 1, 7, 30, 0), EmailFrequency = ReportEmailFrequency.None };
            // Both saves must succeed for the same user and merchant. The read-back must carry the
            // second send time, 18:15, so the later save is what is stored.
            Assert.True(DGConfigAdminDataController.UpdateUserReportEmailPreferences(prefs));
            prefs.SendTime = new DateTime(2024, 5, 2, 18, 15, 0);
            Assert.True(DGConfigAdminDataController.UpdateUserReportEmailPreferences(prefs));
            var stored = DGConfigAdminDataController.GetUserReportEmailPreferences("bob");
            Assert.Equal(new TimeSpan(18, 15, 0), stored.SendTime.TimeOfDay);
        }

        [Fact]
        public void UserReportGroupsReplaceTheUsersGroups()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            // Two saves for ann with one group each: only the second group must remain, so a save
            // replaces the user's groups and does not add to them.
            DGConfigAdminDataController.SaveUserReportGroups(new List<UserReportGroup> { new UserReportGroup { Username = "ann", ClientGroupId = first, ClientGroupType = "MerchantGroup" } }, "ann");
            DGConfigAdminDataController.SaveUserReportGroups(new List<UserReportGroup> { new UserReportGroup { Username = "ann", ClientGroupId = second, ClientGroupType = "BranchGroup" } }, "ann");
            Assert.Equal(second, DGConfigAdminDataController.GetUserReportGroups("ann").Single().ClientGroupId);
        }
    }
}
