/*
 * Holds the routing state of a message without its content: destination and current stage, status,
 * received time, branch name and a list of stage updates, serialized in the messaging schema
 * namespace. Stage starts at Gateway and status at Pending, and Received stays MinValue until it
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class MessageHeader : CaptureComponentBase
    {
        private ProcessingStage _destination;
        private ProcessingStage _stage = ProcessingStage.Gateway;
        private MessageStatus _status = MessageStatus.Pending;
        protected DateTime _recieved = DateTime.MinValue;
        private string _branchName = string.Empty;
        private List<StageUpdateMessage> _updates = new List<StageUpdateMessage>();

        public MessageHeader() { }

        /// <summary>
        /// The property is get-only: XmlSerializer fills the existing list on deserialization, and
        /// callers add to the list rather than replace it.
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
    }
}
