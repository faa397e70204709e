/*
 * Bit flags for FI approval reasons, serialized to XML in the DirectUtil namespace. Each primary
 * member takes one bit and carries Description text. Several reasons combine in one value, so
 * Duplicate | ItemAmountLimit gives 0x0082. After All come three more bits and a run of alias
 * names that reuse existing values.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [Flags]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public enum FIApprovalCodes
    {
        [Description("None")]
        None = 0x0000,
        /// <summary>
        /// No member uses bit 0x0001, and the primary bits run from 0x0002 upward.
        /// </summary>
        [Description("Duplicate Detection")]
        Duplicate = 0x0002,
        [Description("Amount Recognition Failure")]
        AmountRecognition = 0x0004,
        [Description("Image Quality")]
        Iqa1 = 0x0008,
        [Description("Image Usability")]
        Iqa2 = 0x0010,
        [Description("Soft Deposit Amount Limit")]
        DepositAmountLimit = 0x0020,
        [Description("Capture Errors")]
        CaptureError = 0x0040,
        [Description("Soft Item Amount Limit")]
        ItemAmountLimit = 0x0080,
        [Description("Edited MICR")]
        EditedMICR = 0x0100,
        [Description("Edited Control Total")]
        EditedDepositControlTotal = 0x0200,
        [Description("New Merchant for 'X' Day(s)")]
        NewMerchant = 0x0400,
        [Description("All Deposits")]
        FlagAllDeposits = 0x0800,
        [Description("New Merchant Account for 'X' Day(s)")]
        NewMerchantAccount = 0x1000,
        [Description("Deposit Sampling")]
        DepositSampling = 0x2000,
        [Description("Amount Recognition Mismatch")]
        AmountRecognitionMismatch = 0x4000,
        [Description("Captured With Flatbed Scanner")]
        CapturedFlatbedScanner = 0x8000,
        [Description("Soft Daily Amount Limit")]
        SoftDailyAmountLimit = 0x10000,
        [Description("Deposit Amount Threshold 'X'")]
        DepositAmountThreshold = 0x20000,
        [Description("Non Default Geolocation")]
        NonDefaultGeolocation = 0x40000,
        [Description("Captured Outside US/Canada")]
        CapturedOutsideUSCanada = 0x80000,
        [Description("Soft Deposit Count Limit")]
        SoftDepositCountLimit = 0x100000,
        [Description("Soft Item Count Limit")]
        SoftItemCountLimit = 0x200000,
        /// <summary>
        /// All is 0x3FFFFE, every bit from 0x000002 through 0x200000, so it covers Duplicate
        /// through SoftItemCountLimit.
        /// </summary>
        [Description("All")]
        All = 0x3fffFE,
        /// <summary>
        /// These three bits lie above All and have no Description, so a check against All does not
        /// include them.
        /// </summary>
        MicrErrors = 0x400000,
        ItemCountEqualsZero = 0x800000,
        GeneralError = 0x1000000,
        /// <summary>
        /// Aliases reuse existing values. For a value with several names, which name ToString
        /// returns is not fixed, so compare by value and not by name.
        /// </summary>
        NoApprovalCodes = None,
        DuplicateDetection = Duplicate,
        CarLar = AmountRecognition,
        /// <summary>
        /// CarLarAndIqa combines 0x0004, 0x0008 and 0x0010 into 0x001C. Use (value &amp;
        /// CarLarAndIqa) != 0 to match any of them, or == CarLarAndIqa to require all three.
        /// </summary>
        CarLarAndIqa = AmountRecognition | Iqa1 | Iqa2,
        CaptureErrors = CaptureError,
        ItemAmountLimitExceeded = ItemAmountLimit,
        ItemAmountLimitException = ItemAmountLimit,
        AmountLimitExceeded = DepositAmountLimit,
        DepositAmountlimitException = DepositAmountLimit,
        AmountExceedsLimit = DepositAmountThreshold,
        DepositAmountEdited = EditedDepositControlTotal,
        MicrOverridden = EditedMICR,
        NewMerchantLocation = NewMerchant,
        FlatbedCapture = CapturedFlatbedScanner,
        ForeignItems = CapturedOutsideUSCanada
    }
}
