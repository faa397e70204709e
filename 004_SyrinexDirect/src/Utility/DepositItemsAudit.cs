using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Class to capture the audit trail for performing the operations(ADD, DELETE) 
    /// on the items in the deposit.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class DepositItemsAudit
    {

        /// <summary>
        /// Parameterless constructor; default access for serialization.
        /// </summary>
        public DepositItemsAudit()
        {
        }

        /// <summary>
        /// Gets or sets the itemid of the item that has been operated(ADD, DELETE) in the deposit.
        /// </summary>
        public Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets the DepositId of the deposit to which the item being operated(ADD, DELETE) belongs to.
        /// </summary>
        public Guid DepositId { get; set; }

        /// <summary>
        /// Gets or sets the comments of the administrator performing the operation in the item belonging to the deposit.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Gets or sets the source from where the item operation is performed.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        ///  Gets or sets the operation - ADD / Delete being performed in the item belonging to the deposit.
        /// </summary>
        public int Action { get; set; }
    }
}
