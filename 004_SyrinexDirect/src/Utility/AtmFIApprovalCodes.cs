/*
 * Bit flags for ATM approval codes, serialized to XML in the DirectUtil namespace, with
 * Description text on the main members. No member uses bit 0x0001.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [Flags]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public enum AtmFIApprovalCodes
    {
        [Description("None")]
        None = 0x0000,
        [Description("AmountRecognition")]
        AmountRecognition = 0x0002,
        [Description("FlagAllDeposits")]
        FlagAllDeposits = 0x0004,
        [Description("DepositAmountThreshold")]
        DepositAmountThreshold = 0x0008,
        [Description("ItemAmountLimitException")]
        ItemAmountLimitException = 0x0010,
        /// <summary>
        /// All is 0x001E, the OR of 0x02, 0x04, 0x08 and 0x10, so DuplicateDetection (0x20) lies
        /// outside it.
        /// </summary>
        [Description("All")]
        All = 0x001E,
        DuplicateDetection = 0x0020,
        /// <summary>
        /// These aliases share the values of None and AmountRecognition.
        /// </summary>
        NoApprovalCodes = None,
        CarLar = AmountRecognition,
    }
}
