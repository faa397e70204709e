/*
 * Holds one status report from a branch's capture service: counts of capture runs in progress and
 * awaiting upload, items awaiting upload, a free-text status and the owning client, serialized to
 * XML under a fixed namespace. Either build it whole with the full constructor, or use the empty
 * constructor and set the properties, as a serializer does.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Common
{
    /// <summary>
    /// Represents the status of a capture service sent from a branch
    /// </summary>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class BranchHealthCheckMessage
    {
        private Guid _branchId = Guid.Empty;
        /// <summary>
        /// The interval and the three counts are zero when the empty constructor is used, and
        /// nothing here checks that they are non-negative.
        /// </summary>
        private int _branchInterval;
        private int _captureRunsInProcess;
        private int _captureRunsPendingUpload;
        private int _itemsPendingUpload;
        /// <summary>
        /// Starts empty rather than null, but the constructor and the setter accept null, so
        /// readers cannot rely on a non-null value.
        /// </summary>
        private string _depositStatusDetails = String.Empty;
        private Guid _clientId = Guid.Empty;

        public BranchHealthCheckMessage()
        { }

        /// <summary>
        /// Assigns every field from its argument without checks; IPAddress is not among them and
        /// must be set separately.
        /// </summary>
        public BranchHealthCheckMessage(Guid branchId,
                                        Int32 branchInterval,
                                        Int32 captureRunsInProcess,
                                        Int32 captureRunsPendingUpload,
                                        Int32 itemsPendingUpload,
                                        string depositStatusDetails,
                                        Guid clientId)
        {
            _branchId = branchId;
            _branchInterval = branchInterval;
            _captureRunsInProcess = captureRunsInProcess;
            _captureRunsPendingUpload = captureRunsPendingUpload;
            _itemsPendingUpload = itemsPendingUpload;
            _depositStatusDetails = depositStatusDetails;
            _clientId = clientId;
        }

        public Guid BranchId
        {
            get { return _branchId; }
            set { _branchId = value; }
        }


        public Int32 BranchInterval
        {
            get { return _branchInterval; }
            set { _branchInterval = value; }
        }

        public Int32 CaptureRunsInProcess
        {
            get { return _captureRunsInProcess; }
            set { _captureRunsInProcess = value; }
        }

        public Int32 CaptureRunsPendingUpload
        {
            get { return _captureRunsPendingUpload; }
            set { _captureRunsPendingUpload = value; }
        }

        public Int32 ItemsPendingUpload
        {
            get { return _itemsPendingUpload; }
            set { _itemsPendingUpload = value; }
        }

        public string DepositStatusDetails
        {
            get { return _depositStatusDetails; }
            set { _depositStatusDetails = value; }
        }

        public Guid ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        /// <summary>
        /// Unlike DepositStatusDetails, this has no empty default, so it is null until set.
        /// </summary>
        public string IPAddress { get; set; }
    }
}
