/*
 * Builds the message that rejects a run retransmit request. The message is addressed to the
 * Gateway, joined to the request's conversation and target, and carries a reject reason and a
 * status change to Rejected.
 */
namespace Syrinex.Direct.Messaging
{
    public class RunRetransmitRequestRejectMessage : UpdateMessage<MessageStatus>
    {
        public RunRetransmitRequestRejectMessage()
        {
            base.Destination = ProcessingStage.Gateway;
        }

        private string _rejectReason = string.Empty;
        public string RejectReason
        {
            get { return this._rejectReason; }
            set { this._rejectReason = value; }
        }

        public static RunRetransmitRequestRejectMessage NewMessage(RunRetransmitRequest request, string rejectReason, string userName)
        {
            RunRetransmitRequestRejectMessage mess = new RunRetransmitRequestRejectMessage();
            mess.Associate(request);
            // The message itself starts as Pending; NewValue is what the request's status becomes
            // once the engine applies the update.
            mess.Status = MessageStatus.Pending;
            mess.RejectReason = rejectReason;
            mess.CreatedBy = userName;
            mess.OldValue = request.Status;
            mess.NewValue = MessageStatus.Rejected;
            return mess;
        }
    }
}
