/*
 * Serializable record of a schedule's timing, interval, enabled and running flags, and export
 * configuration id.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    [Serializable]
    public class ScheduleStatus
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Interval { get; set; }
        public bool Enabled { get; set; }
        public bool Running { get;  set; }
        public string ExportConfigId { get; set; }
    }
}
