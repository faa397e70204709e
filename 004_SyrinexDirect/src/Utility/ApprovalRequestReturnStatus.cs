/*
 * Outcome codes for an approval request. The unnumbered members take 0 (RequestFailed) through 5
 * (ReferDeposit), and three explicit codes run from -3 to -1.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public enum ApprovalRequestReturnStatus
    {
        RequestFailed,
        ReSubmittingForApproval,
        RejectedDeposit,
        ApproveDeposit,
        SumbittedForApproval,
        ReferDeposit,
        CheckOutFailed=-3,
        LastModifiedStampChanged=-2,
        NotInReadyStatus=-1
    }
}
