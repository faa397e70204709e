/*
 * The approval outcome of one merchant deposit within a batch, with XML-serializable defaults.
 * DepositException is the only property that starts null.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable()]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("DepositId = {DepositId}, ApprovalStatus = {ApprovalStatus}")]
    public class MultipleMerchantDepositApprovalStatus
    {
        #region Atributes
        private string _depositException;
        /// <summary>
        /// The batch id and the deposit id below start as Guid.Empty until they are assigned.
        /// </summary>
        private Guid _batchId = Guid.Empty;

        /// <summary>
        /// Gets or sets the batch id.
        /// </summary>
        /// <value>
        /// The batch id.
        /// </value>
        public Guid BatchId
        {
            get { return _batchId; }
            set { _batchId= value; }
        }
        private Guid _depositId = Guid.Empty;
        private string _batchUser = String.Empty;
        /// <summary>
        /// Captures the local time when the object is constructed, not when the batch is approved.
        /// </summary>
        private DateTime _batchDateTime = DateTime.Now;
        /// <summary>
        /// Unless it is set, every status reports ApproveDeposit.
        /// </summary>
        private ApprovalRequestReturnStatus _approvalStatus = ApprovalRequestReturnStatus.ApproveDeposit;

        #endregion Atributes

        #region Constructors
        public MultipleMerchantDepositApprovalStatus()
        {
        }
        #endregion Constructors  

        #region Properties
        public Guid DepositId
        {
            get { return _depositId; }
            set { _depositId = value; }
        }
        public string BatchUser
        {
            get { return _batchUser; }
            set { _batchUser = value; }
        }
        public DateTime BatchDateTime
        {
            get { return _batchDateTime; }
            set { _batchDateTime = value; }
        }
        public ApprovalRequestReturnStatus ApprovalStatus
        {
            get { return _approvalStatus; }
            set { _approvalStatus = value; }
        }
        public string DepositException
        {
            get { return _depositException; }
            set { _depositException = value; }
        }

        #endregion Properties
    }
}
