/*
 * An update that changes a target message's status; MessageEngine applies NewValue to the target's
 * Status.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class StatusUpdateMessage : UpdateMessage<MessageStatus>
    {
        public StatusUpdateMessage() { }

        /// <summary>
        /// Arguments run new then old, so (id, Deleted, Pending) records a move from Pending to
        /// Deleted.
        /// </summary>
        public StatusUpdateMessage(Guid messageId, MessageStatus newStatus, MessageStatus oldStatus)
            : this()
        {
            this.UpdateId = messageId;
            this.NewValue = newStatus;
            this.OldValue = oldStatus;
        }

        private MessageStatus _status = MessageStatus.Pending;

        private MessageStatus _oldStatus = MessageStatus.Pending;

        private Guid _messageId = Guid.Empty;
    }
}
