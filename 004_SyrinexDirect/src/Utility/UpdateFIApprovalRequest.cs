using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Holds all data specifying a deposit item approval update.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class UpdateFIApprovalRequest
    {
        /// <summary>
        /// Gets or sets the FI approval information.
        /// </summary>
        public FIDepositApproval Approval { get; set; }

        /// <summary>
        /// Gets or sets the checkout token
        /// </summary>
        public ApprovalCheckoutToken Checkout { get; set; }
    }
}
