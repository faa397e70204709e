/*
 * Carries what a rescan produced: image wrappers, the user who captured them and a processing date
 * that defaults to construction time. The constructor addresses the message to the Gateway stage.
 */
using System;
using System.Xml.Serialization;

using Syrinex.Direct.Common;

namespace Syrinex.Direct.Messaging
{
    public class RescanMessage : Message
    {
        private Guid _branchId = Guid.Empty;
        private string _captureUserName = String.Empty;
        private DateTime _processingDate = DateTime.Now;
        private DateTime _received = DateTime.MinValue;
        private Guid _id = Guid.Empty;
        private ImageWrapper[] _images;

        public RescanMessage()
            : base()
        {
            base.Destination = ProcessingStage.Gateway;
        }



        /// <summary>
        /// Null until set; RescanRequestCompleteMessage fills it from the run's items.
        /// </summary>
        public ImageWrapper[] Images
        {
            get { return _images; }
            set { _images = value; }
        }

        public DateTime ProcessingDate
        {
            get { return _processingDate; }
            set { _processingDate = value; }
        }

        public string CaptureUserName
        {
            get { return _captureUserName; }
            set { _captureUserName = value; }
        }
    }
}
