/*
 * Payload holding the reason a rescan request was rejected; the reason starts as an empty string
 * rather than null.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    public class RescanRequestRejectMessageContent : MessageContent
    {
        private string _rejectReason = string.Empty;

        public string RejectReason
        {
            get { return _rejectReason; }
            set { _rejectReason = value; }
        }
    }
}
