using System;

namespace SyvaLor.Types
{
    /// <summary>
    /// An \ref s_aiqa_field  field may have flags field containing one or more of the values (bitwise)
    /// </summary>
    [Flags]
    public enum IqaField
    {        
        /// <summary>
        /// Each field has one bit, so masks such as the fields mask and the recognition-disabled
        /// mask are ORs of these values.
        /// </summary>
        NONE = 0,
        IqFieldCar = 0x1,
        IqFieldLar = 0x2,
        IqFieldAmount = 0x4,
        IqFieldMicr = 0x8,
        IqFieldPayee = 0x10,
        IqFieldPayer = 0x20,
        IqFieldSignature = 0x40,
        IqDocument = 0x80, // !< applies for 2D iqa doc
        IqFieldDate = 0x100, //!< corresponds to OrbocarIqaFieldDate
        IqFieldRearEndorsement = 0x200, //!< for back images, applies for non-BINs
        /// <summary>
        /// The values are distinct single bits, so adding them gives the same result as OR: the sum
        /// is 0x3FF.
        /// </summary>
        IqFieldAll = IqFieldCar +
        IqFieldLar +
        IqFieldAmount +
        IqFieldMicr +
        IqFieldPayee +
        IqFieldPayer +
        IqFieldSignature +
        IqDocument +
        IqFieldDate +
        IqFieldRearEndorsement,
        NOT_CRITICAL_FOR_BACK = 0x400,
        NUMERICAL_CHECK_AMOUNT = IqFieldAmount,
    }
}
