/*
 * Single-bit statuses that combine as flags. All (31) is every bit from Rejected (1) through
 * Referred (16), and Empty is 0.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Flags]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public enum DepositApprovalStatus
    {
        Empty = 0,
        Rejected = 1,
        PendingApproval = 2,
        Approved = 4,
        Disabled = 8,
        Referred = 16,
        All = 31
    }
}
