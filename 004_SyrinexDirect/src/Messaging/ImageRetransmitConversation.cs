/*
 * Builds a conversation view over the transmissions tied to an image retransmit request. The
 * AddMessage override records the stage update that moved to the Engine stage. New populates a
 * conversation from the transmissions, then rebuilds it as a generic subclass when the finalizer
 * is a reject or complete message, so Final returns that message typed. Id reports the request's
 * capture and export sequence numbers.
 */
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

using ICSharpCode.SharpZipLib.Zip;

namespace Syrinex.Direct.Messaging
{
    public class ImageRetransmitConversation : MessageConversation
	{
		/// <summary>
		/// Holds the last stage update seen whose new value is Engine; a later matching update
		/// replaces an earlier one.
		/// </summary>
		private StageUpdateMessage _engine;

		public ImageRetransmitRequest Request
		{
			get { return this.Originator as ImageRetransmitRequest; }
		}

		public StageUpdateMessage Engine
		{
			get { return _engine; }
			set { _engine = value; }
		}

		/// <summary>
		/// Example: capture sequence 000123 with an empty export sequence gives "000123 - N/A".
		/// Without an image retransmit originator, the Id is an empty string.
		/// </summary>
		public override string Id
		{
			get
			{
				if (this.Request != null)
				{
					string exportSequence = "N/A";
					if (this.Request.ExportSequenceNumber != string.Empty)
					{
						exportSequence = this.Request.ExportSequenceNumber;
					}

					return this.Request.CaptureSequenceNumber + " - " + exportSequence;
				}

				return string.Empty;
			}
		}

		protected override void AddMessage(MessageTransmission t)
		{
			// The base class handles the transmission first; only then is the content checked for
			// an Engine stage update.
			base.AddMessage(t);

			if (t.Content is StageUpdateMessage)
			{
				StageUpdateMessage m = t.Content as StageUpdateMessage;
				if (m.NewValue == ProcessingStage.Engine)
				{
					this.Engine = m;
				}
			}
		}

		public static ImageRetransmitConversation New(MessageTransmission[] messages)
		{
			ImageRetransmitConversation c = new ImageRetransmitConversation();
			c.Populate(messages.GetEnumerator());

			// Only reject and complete finalizers get a typed copy; any other or missing finalizer
			// returns the untyped conversation.
			if (c.Finalizer is ImageRetransmitRequestRejectMessage)
			{
				c = ImageRetransmitConversation<ImageRetransmitRequestRejectMessage>.FromConv(c);
			}
			else if (c.Finalizer is ImageRetransmitRequestCompleteMessage)
			{
				c = ImageRetransmitConversation<ImageRetransmitRequestCompleteMessage>.FromConv(c);
			}

			return c;
		}
	}

	public class ImageRetransmitConversation<T> : ImageRetransmitConversation where T : Message
	{
		/// <summary>
		/// Moves the finalizer, messages, originator and Engine update across from the given
		/// conversation.
		/// </summary>
		public static ImageRetransmitConversation<T> FromConv(ImageRetransmitConversation c)
		{
			ImageRetransmitConversation<T> c2 = new ImageRetransmitConversation<T>();

			c2.Finalizer = c.Finalizer;
			c2.Messages = c.Messages;
			c2.Originator = c.Originator;
			c2.Engine = c.Engine;

			return c2;
		}
		
		/// <summary>
		/// Returns null when the finalizer is not of type T.
		/// </summary>
		public T Final 
		{ 
			get { return this.Finalizer as T; } 
			set { this.Finalizer = value; } 
		}
	}
}
