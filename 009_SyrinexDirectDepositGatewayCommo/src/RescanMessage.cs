/*
 * Groups re-scanned images from one branch with their XML content, capture user name and dates
 * into a single message object. It has only an empty constructor, so callers set each property.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Common
{
    /// <summary>
    /// Wrapper for a message object containing image data for re-scanned images
    /// </summary>
    public class RescanMessage
    {
        private Guid _branchId;
        private ImageWrapper[] _images;
        private XmlNode _content;
        /// <summary>
        /// Set to local time at construction, so a message that never sets ProcessingDate carries
        /// its creation time rather than MinValue.
        /// </summary>
        private DateTime _processingDate = DateTime.Now;
        private DateTime _received = DateTime.MinValue;
        private string _captureUserName = String.Empty;
        /// <summary>
        /// Nothing here assigns an Id; it stays Guid.Empty until a caller sets it.
        /// </summary>
        private Guid _id;

        public RescanMessage()
        { }

        public DateTime Received
        {
            get { return _received; }
            set { _received = value; }
        }

        public XmlNode Content
        {
            get { return _content; }
            set { _content = value; }
        }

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

        public Guid BranchId
        {
            get { return _branchId; }
            set { _branchId = value; }
        }

        public string CaptureUserName
        {
            get { return _captureUserName; }
            set { _captureUserName = value; }
        }

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
