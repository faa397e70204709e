using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Holds a list of ATM deposits.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class GetAtmFIDepositsResponse
    {
        /// <summary>
        /// Gets or sets the list of ATM deposits.
        /// </summary>
        public List<AtmTransmission> Deposits { get; set; }
        /// <summary>
        /// TotalRowCount holds the count for the whole query, not the size of this page of ATM
        /// deposits.
        /// </summary>
        public int TotalRowCount { get; set; }
    }
}
