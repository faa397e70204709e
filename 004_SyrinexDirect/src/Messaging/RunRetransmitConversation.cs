/*
 * Builds a conversation view over the transmissions tied to a run retransmit request. The
 * AddMessage override records the stage update that moved to the Engine stage. New populates a
 * conversation, then rebuilds it as a generic subclass when the finalizer is a reject or complete
 * message, so Final returns that message typed.
 */
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

using ICSharpCode.SharpZipLib.Zip;

namespace Syrinex.Direct.Messaging
{
    public class RunRetransmitConversation : MessageConversation
	{
		/// <summary>
		/// Holds the last stage update whose new value is Engine; a later matching update replaces
		/// an earlier one.
		/// </summary>
		private StageUpdateMessage _engine;

		public RunRetransmitRequest Request
		{
			get { return this.Originator as RunRetransmitRequest; }
		}

		public StageUpdateMessage Engine
		{
			get { return _engine; }
			set { _engine = value; }
		}

		public override string Id
		{
			get
			{
				if (this.Request != null)
				{
					// The run Guid is formatted in its default hyphenated form. The Id is an empty
					// string when the originator is not a RunRetransmitRequest.
					return this.Request.RunId.ToString();
				}

				return string.Empty;
			}
		}

		protected override void AddMessage(MessageTransmission t)
		{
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

		public static RunRetransmitConversation New(MessageTransmission[] messages)
		{
			RunRetransmitConversation c = new RunRetransmitConversation();
			c.Populate(messages.GetEnumerator());

			// Only reject and complete finalizers get a typed copy; otherwise the untyped
			// conversation is returned.
			if (c.Finalizer is RunRetransmitRequestRejectMessage)
			{
				c = RunRetransmitConversation<RunRetransmitRequestRejectMessage>.FromConv(c);
			}
			else if (c.Finalizer is RunRetransmitRequestCompleteMessage)
			{
				c = RunRetransmitConversation<RunRetransmitRequestCompleteMessage>.FromConv(c);
			}

			return c;
		}
	}

	public class RunRetransmitConversation<T> : RunRetransmitConversation where T : Message
	{
		/// <summary>
		/// Moves the finalizer, messages, originator and Engine update across from the given
		/// conversation.
		/// </summary>
		public static RunRetransmitConversation<T> FromConv(RunRetransmitConversation c)
		{
			RunRetransmitConversation<T> c2 = new RunRetransmitConversation<T>();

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
