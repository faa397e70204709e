using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Holds a list of deposit items.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class FIDepositItemResponse
    {
        /// <summary>
        /// Gets or sets the list of deposit items.
        /// </summary>
        public List<FIDepositItem> FIDepositItems { get; set; }
    }
}
