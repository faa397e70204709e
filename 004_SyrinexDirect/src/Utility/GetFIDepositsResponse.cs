using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Holds a list of merchant deposits.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class GetFIDepositsResponse
    {
        /// <summary>
        /// Gets or sets the list of merchant deposits.
        /// </summary>
        public List<MerchantTransmission> Deposits { get; set; }
        /// <summary>
        /// TotalRowCount holds the count for the whole query, not Deposits.Count, so paging can
        /// work out the number of pages.
        /// </summary>
        public int TotalRowCount { get; set; }
    }
}
