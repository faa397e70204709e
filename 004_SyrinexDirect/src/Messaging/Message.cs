/*
 * Base class for every routed message, holding its XML content, the conversation and branch it
 * belongs to, its destination and current stage, its status and its received time. MessageEngine
 * reads and fills these fields as messages pass through it. Subclasses may override the virtual
 * serialized-content methods.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    public class Message : CaptureComponentBase
    {
        private XmlNode _content;
        private ProcessingStage _destination;
        /// <summary>
        /// Guid.Empty marks a message not yet tied to a conversation; for an update, MessageEngine
        /// fills it from the message the update targets.
        /// </summary>
        private Guid _conversationId = Guid.Empty;
        private ProcessingStage _stage = ProcessingStage.Gateway;
        private MessageStatus _status = MessageStatus.Pending;
        /// <summary>
        /// Stays MinValue until MessageEngine.TransmitMessage stamps the arrival time.
        /// </summary>
        protected DateTime _recieved = DateTime.MinValue;
        private string _branchName = String.Empty;
        /// <summary>
        /// If this is left empty on an update, it is copied from the conversation's originator when
        /// the update is applied.
        /// </summary>
        private Guid _branchId = Guid.Empty;

        public Message() { }

        public XmlNode Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Excluded from XML serialization as its own element; the value is read from and written
        /// to the Fields entry keyed "UserName".
        /// </summary>
        [XmlIgnore()]
        public string CreatedBy
        {
            get { return Fields["UserName"]; }
            set { Fields["UserName"] = value; }
        }

        public Guid BranchId
        {
            get { return _branchId; }
            set { _branchId = value; }
        }

        public Guid ConversationId
        {
            get { return _conversationId; }
            set { _conversationId = value; }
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

        public virtual XmlNode GetSerializedContent()
        {
            throw new NotImplementedException("");
        }

        public virtual void SetSerializedContent(XmlNode n)
        {
            throw new NotImplementedException("");
        }
    }
}
