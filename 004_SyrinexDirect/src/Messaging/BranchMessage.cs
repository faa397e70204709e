/*
 * Holds a message's routing state (destination, current stage, status, received time, branch name
 * and a list of stage updates) on top of the shared capture component base. A generic subclass
 * adds a strongly typed content object. The XmlType attributes put both classes in the messaging
 * schema namespace, so they serialize alongside the other message types.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class BranchMessage : CaptureComponentBase
    {
        private ProcessingStage _destination;
        /// <summary>
        /// New messages start at the Gateway stage with Pending status until a stage or status
        /// update changes them.
        /// </summary>
        private ProcessingStage _stage = ProcessingStage.Gateway;
        private MessageStatus _status = MessageStatus.Pending;
        protected DateTime _recieved = DateTime.MinValue;
        private string _branchName = string.Empty;
        private List<StageUpdateMessage> _updates = new List<StageUpdateMessage>();

        public BranchMessage() { }

        /// <summary>
        /// The property is get-only, so callers add to or clear the returned list rather than
        /// replace it.
        /// </summary>
        public List<StageUpdateMessage> Updates
        {
            get { return _updates; }
        }

        public string BranchName
        {
            get { return _branchName; }
            set { _branchName = value; }
        }


        public ProcessingStage Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public DateTime Received
        {
            get { return _recieved; }
            set { _recieved = value; }
        }
        public ProcessingStage Stage
        {
            get { return _stage; }
            set { _stage = value; }
        }
        public MessageStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public virtual void SetContent(MessageContent content)
        {
        }
    }

    /// <summary>
    /// The constraint limits T to MessageContent subclasses, so Content can hold only a typed
    /// payload such as rescan request content.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class BranchMessage<T> : BranchMessage where T : MessageContent 
    {
        public T _content;

        public BranchMessage()
            : base()
        {
        }

        public T Content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
