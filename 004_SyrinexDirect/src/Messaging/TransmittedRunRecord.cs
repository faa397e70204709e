/*
 * Extends a run record with how many transmissions carried the run and how many items those
 * transmissions held in total.
 */
using Syrinex.Direct.Common;

namespace Syrinex.Direct.Messaging
{
    public class TransmittedRunRecord : RunRecord
    {
        protected int _transmittedItemCount;
        protected int _transmissionCount;

        public TransmittedRunRecord() { }

        public TransmittedRunRecord(CaptureRun run, params CaptureRunTransmission[] transmissions) 
            : base(run)
        {
            // Null or empty transmissions leave both counts at zero. Two transmissions with 3 and
            // 5 items give TransmissionCount 2 and TransmittedItemCount 8. A transmission whose
            // Items is null still counts as a transmission but adds no items.
            if (transmissions != null)
            {
                _transmissionCount = transmissions.Length;

                _transmittedItemCount = 0;
                foreach (CaptureRunTransmission transmission in transmissions)
                {
                    if (transmission.Items != null)
                    {
                        _transmittedItemCount += transmission.Items.Count;
                    }
                }
            }
        }

        public int TransmittedItemCount
        {
            get { return _transmittedItemCount; }
            set { _transmittedItemCount = value; }
        }

        public int TransmissionCount
        {
            get { return _transmissionCount; }
            set { _transmissionCount = value; }
        }
    }
}
