/*
 * Combinable bits naming which risk analysis checks apply.
 */
using System;

namespace Syrinex.Direct
{
    [Serializable, Flags, System.Xml.Serialization.XmlType(Namespace=DirectNamespace.Direct)]
    public enum RiskAnalysisType	
    {
        None                 = 0x0000,
        SYRINEXTrueChecks        = 0x0001,
        EltalinFCR              = 0x0002,
        AccountGuard         = 0x0004,
        EltalinValidation       = 0x0008,
        ItemTransaction      = 0x0010,
        AccountHolder        = 0x0020,
        DepositTransaction   = 0x0040,		
        /// <summary>
        /// 0xFFFF sets the seven defined bits plus nine undefined ones, so All differs from ORing
        /// the members together, which gives 0x7F.
        /// </summary>
        All                  = 0xFFFF
    }
}
