/*
 * Builds the message that rejects a rescan request. The message joins the request's conversation
 * and targets the request, keeps the reason in an internal content object and sets the status
 * change to Rejected.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    public class RescanRequestRejectMessage : UpdateMessage<MessageStatus>
    {
        private RescanRequestRejectMessageContent _content = new RescanRequestRejectMessageContent();

        public RescanRequestRejectMessage()
        {

        }

        public string RejectReason
        {
            get { return _content.RejectReason; }
            set { _content.RejectReason = value; }
        }


        public static RescanRequestRejectMessage NewMessage(RescanRequest request, string rejectReason, string userName)
        {
            RescanRequestRejectMessage mess = new RescanRequestRejectMessage();
            mess.Associate(request);
            // The reject message itself starts as Pending, while NewValue carries the request's
            // new status.
            mess.Status = MessageStatus.Pending;
            mess.RejectReason = rejectReason;
            mess.CreatedBy = userName;
            mess.OldValue = request.Status;
            mess.NewValue = MessageStatus.Rejected;
            return mess;
        }
    }
}
