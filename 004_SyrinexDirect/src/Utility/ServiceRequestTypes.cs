/*
 * Request and response shapes for a paged branch health check lookup, serialized into the
 * DirectUtil XML namespace. Every filter on the request is nullable or a list, so it can be left
 * unset. DebitAmountOperator pairs a QueryField.Operators value with DebitAmount. PageIndex and
 * PageSize are plain ints that default to 0.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Serializable, XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class GetBranchHealthCheckDetailsRequest
    {
        public Guid? InstitutionId { get; set; }
        public Guid? BranchGroupId { get; set; }
        public Guid? BranchId { get; set; }
        public DateTime? ProcessingDate { get; set; }
        public long? DebitAmount { get; set; }
        public QueryField.Operators? DebitAmountOperator { get; set; }
        public int? ItemCount { get; set; }
        public string LikeDepositId { get; set; }
        public List<DepositStatusType> Status { get; set; }
        public List<DepositStageType> Stage { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }

    [Serializable, XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class GetBranchHealthCheckDetailsResponse
    {
        public List<CaptureDepositStatus> Details { get; set; }
        public int TotalRowCount { get; set; }
    }
}
