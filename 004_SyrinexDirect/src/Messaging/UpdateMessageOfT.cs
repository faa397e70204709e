/*
 * Adds the values an update changes from and to. MessageEngine writes NewValue onto the target's
 * Stage or Status when T is ProcessingStage or MessageStatus, and it never reads OldValue.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    public class UpdateMessage<T> : UpdateMessage
    {
        T _newValue;
        T _oldValue;

        public UpdateMessage() { }

        public UpdateMessage(Guid messageId, T newValue, T oldValue)
            : this()
        {
            this.UpdateId = messageId;
            this.NewValue = newValue;
            this.OldValue = oldValue;
        }

        public T NewValue
        {
            get { return _newValue; }
            set { _newValue = value; }
        }

        public T OldValue
        {
            get { return _oldValue; }
            set { _oldValue = value; }
        }

    }
}
