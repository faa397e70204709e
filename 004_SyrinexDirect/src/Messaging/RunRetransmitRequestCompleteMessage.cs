/*
 * Builds the message that completes a run retransmit request. The message is addressed to the
 * Gateway and joined to the request's conversation and target. Its status moves from the request's
 * current value to Completed, and its origin is the capture engine.
 */
namespace Syrinex.Direct.Messaging
{
    public class RunRetransmitRequestCompleteMessage : UpdateMessage<MessageStatus>
    {
        public RunRetransmitRequestCompleteMessage()
        {
            base.Destination = ProcessingStage.Gateway;
        }

        public static RunRetransmitRequestCompleteMessage NewMessage(RunRetransmitRequest request, string userName)
        {
            RunRetransmitRequestCompleteMessage mess = new RunRetransmitRequestCompleteMessage();
            mess.Associate(request);
            mess.CreatedBy = userName;
            mess.OldValue = request.Status;
            mess.NewValue = MessageStatus.Completed;
            mess.Origin = DirectClientApplication.CaptureEngine;
            mess.UpdateId = request.Id;
            return mess;
        }
    }
}
