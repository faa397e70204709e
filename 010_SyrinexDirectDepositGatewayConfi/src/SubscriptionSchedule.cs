/*
 * Decides whether a report subscription's schedule is due at a poll. IsTimeToProcessSubscription
 * treats the time since the previous poll as a window and asks whether a run falls inside it. Hour
 * recurrences use elapsed minutes; the others check each day through RunsOn.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// When a report subscription runs: its recurrence, the first run (StartDate, whose time of day is
    /// the time of every run), an optional last date and the interval, days, weeks and months that
    /// the recurrence reads.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class SubscriptionSchedule : ConfigurationObjectBase
    {
        public SubscriptionSchedule()
        {
        }

        internal SubscriptionSchedule(ObjectState state)
            : base(state)
        {
        }

        public Guid SubscriptionScheduleId { get; set; } = Guid.Empty;
        public Guid SubscriptionId { get; set; } = Guid.Empty;
        public string SubscriptionScheduleName { get; set; } = string.Empty;
        public ScheduleRecurrence RecurrenceType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public uint MinutesInterval { get; set; }
        public int DaysInterval { get; set; }
        public int WeeksInterval { get; set; }
        public Days DaysOfWeek { get; set; }
        public Months Month { get; set; }
        public Weeks MonthlyWeek { get; set; } = Weeks.First;
        public ScheduleType Type { get; set; } = ScheduleType.Private;

        /// <summary>
        /// True when a run of this schedule falls after the previous poll (refreshRateInMinutes
        /// before pollDateTime) and no later than pollDateTime, within StartDate and EndDate.
        /// </summary>
        public bool IsTimeToProcessSubscription(DateTime pollDateTime, int refreshRateInMinutes)
        {
            // The window is open at previousPoll and closed at pollDateTime, so a run on the
            // boundary is due in only one of two successive polls.
            DateTime previousPoll = pollDateTime.AddMinutes(-refreshRateInMinutes);
            if (RecurrenceType == ScheduleRecurrence.Hour)
            {
                if (MinutesInterval == 0 || pollDateTime < StartDate)
                    return false;
                // Finds the latest run at or before the poll: start 08:00, interval 90, poll 11:10
                // gives 190 % 90 = 10 and a run at 11:00, which is due when the refresh exceeds 10
                // minutes.
                DateTime run = pollDateTime.AddMinutes(-((pollDateTime - StartDate).TotalMinutes % MinutesInterval));
                return run > previousPoll && (!EndDate.HasValue || run <= EndDate.Value);
            }
            // Walks each calendar day the window touches, so a window across midnight checks both
            // dates.
            for (DateTime day = previousPoll.Date; day <= pollDateTime.Date; day = day.AddDays(1))
            {
                DateTime run = day + StartDate.TimeOfDay;
                if (run > previousPoll && run <= pollDateTime && run >= StartDate && (!EndDate.HasValue || run <= EndDate.Value) && RunsOn(day))
                    return true;
            }
            return false;
        }

        private bool RunsOn(DateTime day)
        {
            int daysSinceStart = (day - StartDate.Date).Days;
            // Bit n stands for DayOfWeek n, so Sunday is bit 0.
            bool onWeekDay = (DaysOfWeek & (Days)(1 << (int)day.DayOfWeek)) != 0;
            switch (RecurrenceType)
            {
                case ScheduleRecurrence.Day:
                    return onWeekDay;
                case ScheduleRecurrence.DayRepetition:
                    return DaysInterval > 0 && daysSinceStart % DaysInterval == 0;
                case ScheduleRecurrence.Week:
                    // Counts Sunday-started weeks from the start's week: start Wednesday (3), a
                    // Monday five days later gives (5 + 3) / 7 = 1, which is skipped when
                    // WeeksInterval is 2.
                    return onWeekDay && WeeksInterval > 0 && ((daysSinceStart + (int)StartDate.DayOfWeek) / 7) % WeeksInterval == 0;
                case ScheduleRecurrence.Month:
                    // Days 1 to 7 are week 1, days 8 to 14 are week 2; Last means no same weekday
                    // follows in this month.
                    bool inWeek = MonthlyWeek == Weeks.Last ? day.AddDays(7).Month != day.Month : (day.Day - 1) / 7 + 1 == (int)MonthlyWeek;
                    // A month's bit is its number minus one, so January is bit 0.
                    return onWeekDay && inWeek && (Month & (Months)(1u << (day.Month - 1))) != 0;
                default:
                    // Any other recurrence runs only on the start date itself.
                    return daysSinceStart == 0;
            }
        }
    }
}
