using System;
using System.Web;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Gets the information about the client last status updated time and the client has recent update flag used to know if the screen needs to be refreshed
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("WorkFlowEnabled={WorkFlowEnabled} StatusUpdatedTimeStamp={StatusUpdatedTimeStamp}")]
    public class ClientLastDepositApprovalState
    {
        /// <summary>
        /// DateTime.MinValue and -1 mark a state that has not yet been loaded, so they differ from
        /// any real timestamp or flag value.
        /// </summary>
        private DateTime _statusUpdatedTimeStamp = DateTime.MinValue;
        /// <summary>
        /// WorkFlowEnabled is an int rather than a bool so that -1 can stand for unknown next to
        /// the real values.
        /// </summary>
        private int _workFlowEnabled = -1;
     
        /// <summary>
        /// Gets or sets the flag to see if any update has happened for this client
        /// </summary>
        public int WorkFlowEnabled
        {
            get { return _workFlowEnabled; }
            set { _workFlowEnabled = value;}
        }

        /// <summary>
        /// Gets or sets the last updated timestamp
        /// </summary>
        public DateTime StatusUpdatedTimeStamp
        {
            get { return _statusUpdatedTimeStamp; }
            set { _statusUpdatedTimeStamp = value; }
        }
    }
}
