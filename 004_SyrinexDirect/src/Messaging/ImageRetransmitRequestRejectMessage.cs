/*
 * Builds the reply that rejects an image retransmit request; the reply is addressed to the Gateway
 * stage.
 */
using Syrinex.Direct.Utility;

using ICSharpCode.SharpZipLib.Zip;

namespace Syrinex.Direct.Messaging
{
    public class ImageRetransmitRequestRejectMessage : UpdateMessage<MessageStatus>
	{
		private string _rejectReason = string.Empty;

		public ImageRetransmitRequestRejectMessage()
		{
			Destination = ProcessingStage.Gateway;
		}

		public string RejectReason 
		{ 
			get { return _rejectReason; }
			set { _rejectReason = value; }
		}

		/// <summary>
		/// The reply is associated with the request and starts Pending. It keeps the reason and
		/// user, and records the request's current status as old and Rejected as new.
		/// </summary>
		public static ImageRetransmitRequestRejectMessage NewMessage(ImageRetransmitRequest request, string rejectReason, string userName)
		{
			ImageRetransmitRequestRejectMessage msg = new ImageRetransmitRequestRejectMessage();
			msg.Associate(request);
			msg.Status = MessageStatus.Pending;

			msg.RejectReason = rejectReason;
			msg.CreatedBy = userName;
			msg.OldValue = request.Status;
			msg.NewValue = MessageStatus.Rejected;

			return msg;
        }
	}
}
