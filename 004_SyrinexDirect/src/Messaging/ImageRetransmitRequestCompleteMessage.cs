/*
 * Builds the completion reply for an image retransmit request. NewMessage associates the reply
 * with the request and records the request's current status as old and Completed as new. When a
 * captured item is supplied, it wraps each requested image type of that item and attaches a
 * one-item capture run as XML content. With a null item, no images or run content are attached
 * here.
 */
using System.Collections.Generic;

using Syrinex.Direct.Common;
using Syrinex.Direct.Utility;

using ICSharpCode.SharpZipLib.Zip;

namespace Syrinex.Direct.Messaging
{
    public class ImageRetransmitRequestCompleteMessage : UpdateMessage<MessageStatus>
	{
		private RescanMessage _rescan = new RescanMessage();

		public ImageRetransmitRequestCompleteMessage()
		{
			// Replies are addressed to the Gateway stage.
			Destination = ProcessingStage.Gateway;
		}

		public RescanMessage RescanMessage
		{
			get { return _rescan; }
			set { _rescan = value; }
		}

		public static ImageRetransmitRequestCompleteMessage NewMessage(ImageRetransmitRequest request, CaptureItemBase item, string userName)
		{
			ImageRetransmitRequestCompleteMessage msg = new ImageRetransmitRequestCompleteMessage();
			msg.Associate(request);
			
			msg.CreatedBy = userName;
			msg.OldValue = request.Status;
			msg.NewValue = MessageStatus.Completed;

			msg.RescanMessage.ProcessingDate = CaptureRun.CurrentProcessingDate;
			msg.Origin = DirectClientApplication.CaptureEngine;
			msg.UpdateId = request.Id;

			if (item != null)
			{
				List<ImageWrapper> imageList = new List<ImageWrapper>();

				ImageWrapper iw;
				foreach (ImageType it in request.Imagetypes)
				{
					iw = ImageWrapper.NewImageWrapper(item, it);
					// Image types the item cannot supply yield null and are skipped, so the array
					// may hold fewer entries than the requested types.
					if (iw != null)
					{
						imageList.Add(iw);
					}
				}

				msg.RescanMessage.Images = imageList.ToArray();			

				CaptureRun run = GenerateRunForRescanMessage(item);
				// The run date comes from the request, while the rescan date above comes from the
				// current processing date.
				run.ProcessingDate = request.ProcessingDate;
				msg.Content = XmlFactory.ToXmlDoc(run);
			}

			return msg;
		}

		private static CaptureRun GenerateRunForRescanMessage(CaptureItemBase item)
		{
			CaptureRun run = new CaptureRun();
			run.Origin = item.Origin;

			Transaction txn = new Transaction();
			run.Groups.Add(txn);

			PhysicalItem pi = new PhysicalItem(item.Id);

			pi.RawMicr = item.RawMicr;
			// The cast assumes Clone returns a CaptureFieldDictionary; any other type throws
			// InvalidCastException.
			pi.Fields = (Direct.Collections.CaptureFieldDictionary)item.Fields.Clone();

			run.Groups[0].Items.Add(pi);

			return run;
		}
	}
}
