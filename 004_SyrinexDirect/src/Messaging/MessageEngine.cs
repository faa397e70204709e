/*
 * Accepts message transmissions for one processing stage and stores them through abstract storage
 * methods that subclasses provide. TransmitMessage stamps the times and stage, then either stores
 * a new message once or routes an update message into its conversation. A new message whose Id is
 * already stored is refused. An update is handled by finding its conversation, checking that the
 * update is allowed and applying the new stage or status to the target message. The engine then
 * stores the update and saves the changed target, and virtual Before and After hooks can veto the
 * result or change it in between.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    public abstract class MessageEngine
    {
        /// <summary>
        /// Stamped onto each non-originator message that this engine accepts.
        /// </summary>
        private ProcessingStage _stage = ProcessingStage.Gateway;

        public ProcessingStage Stage
        {
            get { return _stage; }
            set { _stage = value; }
        }

        public virtual MessageSubmissionStatus TransmitMessage(MessageTransmission transmission)
        {
            MessageSubmissionStatus status = MessageSubmissionStatus.Sucess;

            if (transmission == null || transmission.Content == null)
            {
                throw new ArgumentException("Transmission or it's Content cannot be null");
            }

            // A date the sender already set is kept; only an unset date (MinValue) is replaced
            // with the local time.
            if (transmission.TransmissionDate == DateTime.MinValue)
            {
                transmission.TransmissionDate = DateTime.Now;
            }

            // Received is overwritten every time, even if the message later proves to be a
            // duplicate.
            transmission.Content.Received = DateTime.Now;

            // Originators keep the stage they were sent with; all other messages take this
            // engine's stage.
            if (!MessageConversation.IsOriginator(transmission.Content))
            {
                transmission.Content.Stage = this.Stage;
            }

            // Updates skip the plain duplicate path here; UpdateConversation stores them after
            // their target has been changed.
            if (transmission.Content is UpdateMessage)
            {
                status = TransmitUpdateMessage(transmission);
            }
            else if (!this.AddMessage(transmission))
            {
                status = MessageSubmissionStatus.Failed;
            }

            return status;
        }


        /// <summary>
        /// Short-circuits: AddMessageCore runs only when no message with the same Id is stored, so
        /// resending a message returns false, which TransmitMessage reports as Failed.
        /// </summary>
        protected bool AddMessage(MessageTransmission transmission)
        {
            return (this.GetMessage(transmission.Content.Id) == null &&
                this.AddMessageCore(transmission));
        }

        public abstract bool AddMessageCore(MessageTransmission transmisssion);

        public abstract bool UpdateMessage(Message transmisssion);
        
        public abstract MessageTransmission GetMessage(Guid messageId);
        
        public abstract MessageConversation GetConversation(Guid conversationId);
        
        /// <summary>
        /// Returning false stops the update: nothing is stored, and the status set here is
        /// returned.
        /// </summary>
        protected virtual bool BeforeUpdate(MessageTransmission transmission, MessageConversation conversation, out MessageSubmissionStatus status)
        {
            status = MessageSubmissionStatus.Sucess;
            return true;
        }

        /// <summary>
        /// Returning false keeps the target's in-memory change but skips storing the update and
        /// saving the target.
        /// </summary>
        protected virtual bool AfterUpdate(MessageTransmission transmission, MessageConversation conversation, out MessageSubmissionStatus status)
        {
            status = MessageSubmissionStatus.Sucess;
            return true;
        }

        protected MessageSubmissionStatus TransmitUpdateMessage(MessageTransmission transmission)
        {
            if (transmission.Content is UpdateMessage)
            {
                UpdateMessage update = (UpdateMessage)transmission.Content;

                // An update without a conversation takes it from the message it updates; that
                // message must already be stored, or the update fails.
                if (update.ConversationId == Guid.Empty)
                {
                    MessageTransmission orig = this.GetMessage(update.UpdateId);

                    if (orig == null)
                    {
                        return MessageSubmissionStatus.Failed;
                    }

                    update.ConversationId = orig.Content.ConversationId;
                }
            }

            return this.UpdateConversation(transmission);
        }

        /// <summary>
        /// Refuses a second closing message once the conversation has a finalizer. For a rescan
        /// conversation it also refuses a stage update on the request that moves it to Engine or
        /// Client when such an update is already recorded; for example, a second Engine update for
        /// the same request is refused.
        /// </summary>
        private bool CanUpdateOrDelete(MessageConversation converstaion, MessageTransmission transmission)
        {
            if (converstaion.IsComplete() && MessageConversation.IsFinializer(transmission.Content))
            {
                return false;
            }

            if (converstaion is RescanConversation)
            {
                RescanConversation c = (RescanConversation)converstaion;
                if (transmission.Content is StageUpdateMessage)
                {
                    StageUpdateMessage m = (StageUpdateMessage)transmission.Content;

                    if (m.UpdateId == converstaion.Originator.Id)
                    {
                        if ((m.NewValue == ProcessingStage.Engine && c.Engine != null) ||
                            (m.NewValue == ProcessingStage.Client && c.Client != null))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        protected MessageSubmissionStatus UpdateConversation(MessageTransmission transmission)
        {
            MessageSubmissionStatus status = MessageSubmissionStatus.Sucess;

            MessageConversation converstaion = this.GetConversation(transmission.Content.ConversationId);

            // A missing conversation, or one without an originator, gives the update nothing to
            // attach to, so it is rejected as Failed plus Invalid.
            if (converstaion != null && converstaion.Originator != null)
            {
                if (!this.CanUpdateOrDelete(converstaion, transmission))
                {
                    return MessageSubmissionStatus.Failed | MessageSubmissionStatus.Invalid;
                }

                // The update inherits the originator's branch when it names none.
                if (transmission.Content.BranchId == Guid.Empty)
                {
                    transmission.Content.BranchId = converstaion.Originator.BranchId;
                }

                Message originalMessage = null;

                if (this.BeforeUpdate(transmission, converstaion, out status))
                {
                    //this will set the updated value of the target message
                    if (transmission.Content is UpdateMessage)
                    {
                        // The target is looked up only inside this conversation; an UpdateId
                        // pointing elsewhere is refused as invalid.
                        originalMessage = converstaion.GetMessage(((UpdateMessage)transmission.Content).UpdateId);
                        if (originalMessage == null)
                        {
                            return MessageSubmissionStatus.Failed | MessageSubmissionStatus.Invalid;
                        }
                        // Stored updates are addressed to the Gateway stage, whatever the sender
                        // set.
                        transmission.Content.Destination = ProcessingStage.Gateway;

                        // StageUpdateMessage matches the first test; StatusUpdateMessage and the
                        // complete and reject messages match the second. For example, a rescan
                        // complete message sets the request's Status to Completed. Updates of any
                        // other value type leave the target unchanged.
                        if (transmission.Content is UpdateMessage<ProcessingStage>)
                        {
                            originalMessage.Stage = ((UpdateMessage<ProcessingStage>)transmission.Content).NewValue;
                        }
                        else if (transmission.Content is UpdateMessage<MessageStatus>)
                        {
                            originalMessage.Status = ((UpdateMessage<MessageStatus>)transmission.Content).NewValue;
                        }
                    }

                    if (this.AfterUpdate(transmission, converstaion, out status))
                    {
                        // If storing the update fails, the changed target is not saved; either
                        // failure reports Failed.
                        if (!this.AddMessage(transmission) ||
                            !this.UpdateMessage(originalMessage))
                        {
                            status = MessageSubmissionStatus.Failed;
                        }
                    }
                }
            }
            else
            {
                return MessageSubmissionStatus.Failed | MessageSubmissionStatus.Invalid;
            }

            return status;

        }
    }

}
