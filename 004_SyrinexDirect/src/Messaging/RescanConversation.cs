/*
 * Tracks a rescan request conversation. Besides the originator and finalizer, it records the
 * latest stage update that moves work to the Engine and to the Client. It also builds a display id
 * from the requested item's capture and export sequences. New populates the conversation; when the
 * finalizer is a reject or complete message, New copies it into the generic subclass typed by that
 * finalizer, so Final returns it already cast.
 */
namespace Syrinex.Direct.Messaging
{
    public class RescanConversation<T> : RescanConversation where T : Message
    {
        public static RescanConversation<T> FromConv(RescanConversation c)
        {
            RescanConversation<T> r = new RescanConversation<T>();
            r.Finalizer = c.Finalizer;
            // Copies are by reference: the new object shares the same Messages list and the same
            // message objects.
            r.Messages = c.Messages;
            r.Originator = c.Originator;
            r.Engine = c.Engine;
            r.Client = c.Client;
            return r;
        }

        public T Final
        {
            // The cast holds for objects built by New, which picks T from the finalizer's type.
            get { return (T)this.Finalizer; }
            set { this.Finalizer = value; }
        }
    }

    public class RescanConversation : MessageConversation
    {
        public override string Id
        {
            get
            {
                if (Request != null && Request.Item != null)
                {
                    string exportSequence = "N/A";
                    // For example, capture sequence 42 with an empty export sequence gives "42 -
                    // N/A".
                    if (Request.Item.ExportSequence != string.Empty)
                    {
                        exportSequence = Request.Item.ExportSequence;
                    }
                    return Request.Item.CaptureSequence.ToString() + " - " + exportSequence;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        protected override void AddMessage(MessageTransmission t)
        {
            // The base runs first, so Originator and Finalizer are tracked before the stage
            // fields.
            base.AddMessage(t);

            // Any stage update in the conversation counts, whatever its UpdateId, and a later one
            // replaces an earlier one.
            if (t.Content is StageUpdateMessage)
            {
                StageUpdateMessage mess = (StageUpdateMessage)t.Content;

                if (mess.NewValue == ProcessingStage.Engine)
                {
                    Engine = mess;
                }
                else if (mess.NewValue == ProcessingStage.Client)
                {
                    Client = mess;
                }
            }
        }


        public static RescanConversation New(MessageTransmission[] messages)
        {
            RescanConversation r = new RescanConversation();
            r.Populate(messages.GetEnumerator());

            if (r.Finalizer is RescanRequestRejectMessage)
            {
                r = RescanConversation<RescanRequestRejectMessage>.FromConv(r);
            }
            else if (r.Finalizer is RescanRequestCompleteMessage)
            {
                r = RescanConversation<RescanRequestCompleteMessage>.FromConv(r);
            }

            return r;
        }


        public RescanRequest Request
        {
            get { return (RescanRequest)this.Originator; }
        }


        private StageUpdateMessage _engine;
        public StageUpdateMessage Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }

        private StageUpdateMessage _client;
        public StageUpdateMessage Client
        {
            get { return _client; }
            set { _client = value; }
        }

    }
}
