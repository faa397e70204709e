/*
 * Builds the message that completes a rescan request. The message joins the request's
 * conversation, targets the request and sets its status change to Completed. It carries the
 * rescanned run both as image wrappers and as an XML document. A second overload first wraps a
 * single item in a new one-group run.
 */
using System;
using System.Collections.Generic;

using Syrinex.Direct.Common;

namespace Syrinex.Direct.Messaging
{
    public class RescanRequestCompleteMessage : UpdateMessage<MessageStatus>
    {
        private RescanMessage _rescan = new RescanMessage();
        public RescanRequestCompleteMessage()
        {
        }

        public RescanMessage RescanMessage
        {
            get { return this._rescan; }
            set { this._rescan = value; }
        }

        public static RescanRequestCompleteMessage NewMessage(RescanRequest request, CaptureRun run, string userName)
        {
            RescanRequestCompleteMessage mess = new RescanRequestCompleteMessage();
            mess.Associate(request);
            mess.CreatedBy = userName;
            mess.OldValue = request.Status;
            mess.NewValue = MessageStatus.Completed;
            // Uses the current processing date held by CaptureRun, not the request's own date.
            mess.RescanMessage.ProcessingDate = CaptureRun.CurrentProcessingDate;
            mess.Origin = DirectClientApplication.Branch;
            mess.UpdateId = request.Id;

            // With a null run, Images and Content both stay unset.
            if (run != null)
            {
                List<ImageWrapper> list = new List<ImageWrapper>();
                foreach (CaptureItemBase item in run.Items)
                {
                    // Every named image type is tried for each item, and types without an image
                    // give null and are skipped; for example, 3 items with 2 available types each
                    // yield 6 wrappers.
                    foreach (string name in Enum.GetNames(typeof(ImageType)))
                    {
                        ImageType type = (ImageType)Enum.Parse(typeof(ImageType), name);
                        ImageWrapper imageWrapper = ImageWrapper.NewImageWrapper(item, type);
                        if (imageWrapper != null)
                        {
                            list.Add(imageWrapper);
                        }
                    }
                }

                mess.RescanMessage.Images = list.ToArray();
                mess.Content = Utility.XmlFactory.ToXmlDoc(run);
            }
            
            return mess;
        }

        public static RescanRequestCompleteMessage NewMessage(RescanRequest request, CaptureItemBase item, string userName)
        {
            CaptureRun run = new CaptureRun();
            // The item goes into a new Transaction that is the run's only group, and the run takes
            // the item's origin and the given user name.
            run.Groups.Add(new Transaction());
            run.Groups[0].Items.Add(item);
            run.Origin = item.Origin;
            run.UserName = userName;

            return RescanRequestCompleteMessage.NewMessage(request, run, userName);
        }
    }
}
