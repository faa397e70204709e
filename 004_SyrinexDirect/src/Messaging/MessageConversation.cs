/*
 * Groups message transmissions into conversations keyed by conversation id, and in each one tracks
 * the first message that opens a request and the first that closes it. The factory buckets
 * transmissions by id and populates a plain conversation to learn the originator's type. It then
 * rebuilds the group as the matching rescan, image retransmit or run retransmit conversation;
 * other groups stay plain. IsOriginator and IsFinializer decide which message types fill each
 * role, and MessageEngine uses them to stamp stages and to refuse a second closing message.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Syrinex.Direct.Messaging
{
    public class MessageConversationFactory
    {
        public static List<MessageConversation> FromArray(MessageTransmission[] transmissions)
        {
            List<MessageConversation> res = new List<MessageConversation>(); ;
            Dictionary<Guid, List<MessageTransmission>> ts = new Dictionary<Guid, List<MessageTransmission>>();

            //split up messages by conversation id
            foreach (MessageTransmission t in transmissions)
            {
                // Transmissions with no conversation id share the Guid.Empty bucket and end up in
                // one conversation.
                if (!ts.ContainsKey(t.Content.ConversationId))
                    ts[t.Content.ConversationId] = new List<MessageTransmission>();

                ts[t.Content.ConversationId].Add(t);
            }


            //instantiate MessageConversation objects and store in list
            foreach (Guid id in ts.Keys)
            {
                MessageConversation conv = new MessageConversation();
                MessageTransmission[] messages = ts[id].ToArray();
                // This first pass only finds the originator; for the recognised request types the
                // group is populated again into the specialised class, and this object is dropped.
                conv.Populate(messages.GetEnumerator());

                if (conv.Originator is RescanRequest)
                {
                    conv = RescanConversation.New(messages);
                }
                else if (conv.Originator is ImageRetransmitRequest)
                {
                    conv = ImageRetransmitConversation.New(messages);
                }
                else if (conv.Originator is RunRetransmitRequest)
                {
                    conv = RunRetransmitConversation.New(messages);
                }

                res.Add(conv);
            }

            return res;
        }
    }

    public class MessageConversation
    {
        public virtual string Id
        {
            get
            {
                // The id is empty until an originator arrives, for example in a conversation that
                // holds only status updates.
                if (Originator != null)
                {
                    return Originator.Id.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public Message Originator;

        public Message Finalizer;

        public bool IsDeleted()
        {
            return (this.Originator.Status == MessageStatus.Deleted);
        }

        public bool IsComplete()
        {
            return Finalizer != null;
        }

        public Message GetMessage(Guid id)
        {
            // Searches the stored transmissions linearly by message Id and returns the first
            // match.
            MessageTransmission t = this.Messages.Find(
                delegate (MessageTransmission test)
                {
                    return (test.Content.Id == id);
                }
            );

            if (t == null)
            {
                return null;
            }

            return t.Content;
        }

        public List<MessageTransmission> Messages = new List<MessageTransmission>();

        public static bool IsOriginator(Message t)
        {
            // ApprovalAuditMessage also opens a conversation, but the factory leaves such groups
            // as a plain MessageConversation.
            if (t is RescanRequest || t is ImageRetransmitRequest || t is ApprovalAuditMessage
                || t is RunRetransmitRequest)
            {
                return true;
            }

            return false;
        }

        public static bool IsFinializer(Message t)
        {
            if ((t is RescanRequestCompleteMessage || t is RescanRequestRejectMessage) ||
                (t is ImageRetransmitRequestCompleteMessage || t is ImageRetransmitRequestRejectMessage) ||
                (t is RunRetransmitRequestCompleteMessage || t is RunRetransmitRequestRejectMessage))
            {
                return true;
            }
            return false;
        }

        protected virtual void AddMessage(MessageTransmission t)
        {
            // The first originator and the first finalizer seen win; later ones are still kept in
            // Messages but do not replace them.
            if (this.Originator == null && IsOriginator(t.Content))
            {
                this.Originator = t.Content;
            }

            if (this.Finalizer == null && IsFinializer(t.Content))
            {
                this.Finalizer = t.Content;
            }

            this.Messages.Add(t);
        }

        public virtual void Populate(IEnumerator e)
        {
            MessageTransmission t = null;

            // Null entries are skipped; every non-null element must be a MessageTransmission, or
            // the cast throws.
            while (e.MoveNext())
            {
                t = (MessageTransmission)e.Current;
                if (t != null)
                {
                    this.AddMessage(t);
                }
            }
        }

        public static MessageConversation FromEnumerator(IEnumerator e)
        {
            MessageConversation c = new MessageConversation();
            c.Populate(e);
            return c;
        }

        public static MessageConversation FromArray(MessageTransmission[] transmissions)
        {
            // Null or empty input yields null rather than an empty conversation.
            if (transmissions == null || transmissions.Length == 0)
            {
                return null;
            }

            return FromEnumerator(transmissions.GetEnumerator());
        }
    }
}
