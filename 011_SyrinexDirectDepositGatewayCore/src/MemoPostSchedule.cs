using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// The daily window in which a merchant export configuration's items are memo posted, every
    /// Interval minutes. While a schedule is held (its task started or posting) IsRunning is true,
    /// so the scheduler does not begin it again until the hold is released.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    public class MemoPostSchedule : ICloneable
    {
        [NonSerialized]
        private object _tag;
        private bool _started;
        private bool _held;

        public Guid ScheduleId { get; set; }
        public Guid ExportConfigId { get; set; }
        public string Description { get; set; } = string.Empty;
        public int Interval { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool IsRunning { get { return _started || _held; } }

        /// <summary>
        /// The processing task working for this schedule.
        /// </summary>
        [XmlIgnore]
        public object Tag { get { return _tag; } set { _tag = value; } }

        /// <summary>
        /// Holds the schedule; started tells whether its window has just begun it.
        /// </summary>
        public void HoldSchedule(bool started)
        {
            _held = true;
            _started = started;
        }

        public void ReleaseScheduleHold()
        {
            _held = false;
            _started = false;
        }

        public object Clone()
        {
            MemoPostSchedule schedule = (MemoPostSchedule)MemberwiseClone();
            schedule._tag = null;
            return schedule;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1:HH:mm}-{2:HH:mm}, every {3} min)", Description, StartTime, EndTime, Interval);
        }
    }
}
