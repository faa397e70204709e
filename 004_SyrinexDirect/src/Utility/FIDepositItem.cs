using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Class to get items audit deleted by the Financial Institution Admin
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class FIDepositItem
    {
        /// <summary>
        /// Gets or sets the ItemId of the item deleted.
        /// </summary>
        public Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets the comment associated with the deleted item.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the virtual adjustment record created if the item was
        /// originally rejected by the merchant
        /// </summary>
        public Guid VirtualAdjustmentId { get; set; }

        /// <summary>
        /// Gets or sets the rejected date time
        /// </summary>
        public DateTime RejectedDateTime { get; set; }

        /// <summary>
        /// Gets or sets who rejected the item
        /// </summary>
        public string RejectedBy { get; set; }

        /// <summary>
        /// Parameterless constuctor; default access for serialization.
        /// </summary>
        public FIDepositItem()
        {
        }
    }
}
