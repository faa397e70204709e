/*
 * Bundles the images of one capture run with the run's Guid and date so they can be handled as one
 * unit.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Common {
    [Serializable]
    public class TransmitImageWrapper {

        private Guid _captureRunGuid;
        private ImageWrapper[] _images; 
        private DateTime _runDate = DateTime.MinValue;

        public TransmitImageWrapper() { }
        /// <summary>
        /// Assigns through the virtual properties, so a subclass override of any setter runs during
        /// construction, before the subclass constructor body.
        /// </summary>
        public TransmitImageWrapper(Guid captureRunId, DateTime runDate, ImageWrapper[] images)
        {
            CaptureRunGuid = captureRunId;
            CaptureRunDate = runDate;
            Images = images;
        }

        public virtual Guid CaptureRunGuid {
            get { return _captureRunGuid; }
            set { _captureRunGuid = value; }
        }

        public virtual ImageWrapper[] Images {
            get { return _images; }
            set { _images = value; }
        }

        public virtual DateTime CaptureRunDate {
            get { return _runDate; }
            set { _runDate = value; }
        }
    }
}
