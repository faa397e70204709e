/*
 * Combinable flags: Merchant is 1 and FI is 2, both together give 3, and None is 0.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [Flags]
    public enum DepositApprovalAuditType
    {
        None = 0,
        Merchant = 0x01,
        FI = 0x02
    }
}
