/*
 * Bit flags recording which values were edited; DepositTotalAmountEdited aliases
 * DepositControlTotalEdited, both 0x02.
 */
using System;

namespace Syrinex.Direct
{
    [Flags]
    [System.Xml.Serialization.XmlType(Namespace=DirectNamespace.Direct)]
    public enum EditFlags
    {
        None                    = 0x00,
        MicrEdited              = 0x01,
        DepositControlTotalEdited = 0x02,
        DepositTotalAmountEdited = DepositControlTotalEdited
    }
}
