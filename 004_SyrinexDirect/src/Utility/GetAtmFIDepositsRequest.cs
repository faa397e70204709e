using System;
using System.Data.SqlTypes;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Class to hold all request data for getting deposits.
    /// </summary>
    /// <seealso cref="Managers.FiManager.GetFIDeposits"/>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class GetAtmFIDepositsRequest
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public GetAtmFIDepositsRequest()
        {
            // Unlike the merchant request, this has no source group or name filters; only the
            // status defaults to All.
            FIStatus = DepositApprovalStatus.All;
        }

        /// <summary>
        /// Gets or sets a starting date-time value.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets an ending date-time value.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets an identifier for a specific institution.
        /// </summary>
        public Guid? InstitutionId { get; set; }

        /// <summary>
        /// Gets or sets the current page in a series of pages.
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Gets or sets the number of rows per-page.
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the deposit tracking number.
        /// </summary>
        public string TrackingNumber { get; set; }

        /// <summary>
        /// Gets or sets the tag, or filter, identifying the kind(s) of deposits
        /// desired by their status.
        /// </summary>
        public DepositApprovalStatus FIStatus { get; set; }

        /// <summary>
        /// Gets or sets the sort order of the results.
        /// </summary>
        public SortOrder Order { get; set; }

        /// <summary>
        /// Gets or sets the flag, or reason, for why the deposit is being reviewed.
        /// </summary>
        public string ReviewReason { get; set; }
    }
}
