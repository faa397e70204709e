/*
 * An update that moves a target message to a new processing stage; MessageEngine applies NewValue
 * to the target's Stage.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class StageUpdateMessage : UpdateMessage<ProcessingStage>
    {
        public StageUpdateMessage() { }

        /// <summary>
        /// Arguments run new then old, so (id, Engine, Gateway) records a move from Gateway to
        /// Engine.
        /// </summary>
        public StageUpdateMessage(Guid messageId, ProcessingStage newStage, ProcessingStage oldStage)
            : this()
        {
            this.UpdateId = messageId;
            this.NewValue = newStage;
            this.OldValue = oldStage;
        }

        private ProcessingStage _stage = ProcessingStage.Gateway;

        private ProcessingStage _oldStage = ProcessingStage.Gateway;

        private Guid _messageId = Guid.Empty;
    }
}
