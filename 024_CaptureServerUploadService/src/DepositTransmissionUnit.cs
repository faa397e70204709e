/*
 * Groups a deposit transmission with its image wrappers, plus a device id and capture run set
 * separately through properties; the two-argument constructor fills only the transmission and
 * images.
 */
using Syrinex.Direct;
using Syrinex.Direct.Common;

namespace CaptureServerUploadService
{
    public class DepositTransmissionUnit
    {
        public DepositTransmission Transmission;
        public TransmitImageWrapper[] Images;
        public string DeviceId { get; set; }
        public CaptureRun Run { get; set; }

        public DepositTransmissionUnit()
        {
        }

        public DepositTransmissionUnit(DepositTransmission trans, TransmitImageWrapper[] images)
        {
            Transmission = trans;
            Images = images;
        }
    }
}
