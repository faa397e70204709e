using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Request to approve an FI deposit
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class ApproveFIDepositRequest
    {
        /// <summary>
        /// Gets or sets the deposit to approve
        /// </summary>
        public Guid DepositId { get; set; }

        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the comments
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Gets or sets the checkout token
        /// </summary>
        public ApprovalCheckoutToken Checkout { get; set; }
    }
}
