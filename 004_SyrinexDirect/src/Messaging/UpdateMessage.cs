/*
 * Base for messages that change another message, which UpdateId names.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    public class UpdateMessage : Message
    {
        private Guid _updateId = Guid.Empty;
        public Guid UpdateId
        {
            get { return _updateId; }
            set { _updateId = value; }
        }

        /// <summary>
        /// Copies the branch and conversation from the target and points UpdateId at it, so the
        /// engine can place the update without looking up the target.
        /// </summary>
        public void Associate(Message originalMessage)
        {
            this.BranchId = originalMessage.BranchId;
            this.BranchName = originalMessage.BranchName;
            this.ConversationId = originalMessage.ConversationId;
            this.UpdateId = originalMessage.Id;
        }
    }
}
