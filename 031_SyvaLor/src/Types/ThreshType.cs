/*
 * Threshold categories with explicit values: 0 to 9 cover the non-IQA kinds, 10 to 19 the IQA
 * checks, then end, text and size markers follow.
 */
namespace SyvaLor.Types
{
    public enum ThreshType
    {
        //
        // Enumeration limits.
        //  0 <    THRESH_PERS            < THRESH_BUSN
        //  THRESH_BUSN          <= THRESH_END           <= THRESH_TEXT
        //  THRESH_MICR          <= THRESH_TYPE_MAX      <  THRESH_SIZE
        //  THRESH_TYPE_COUNT    == THRESH_TYPE_MAX + 1
        //  THRESH_TYPE_COUNT     < THRESH_MATRIX_SIZE   < THRESH_SIZE
        ThreshPers = 0,
        ThreshBusn = 1,
        ThreshCashin = 2,
        ThreshCashout = 3,
        ThreshDpst = 4,
        ThreshOthers = 5,
        ThreshMicr = 6,
        ThreshMoneyOrder = 7,
        ThreshTravelerCheck = 8,
        ThreshPayee = 9,
        ThreshCarIqa = 10,
        ThreshLarIqa = 11,
        ThreshAmountIqa = 12,
        ThreshMicrIqa = 13,
        ThreshPayerIqa = 14,
        ThreshPayeeIqa = 15,
        ThreshSignatureIqa = 16,
        ThreshDocumentIqa = 17,
        ThreshDateIqa = 18,
        ThreshGeneralIqa = 19,
        ThreshEnd = 20,
        ThreshText = 21,
        /// <summary>
        /// ThreshSize jumps from 21 to 100, so it is not the count of the members above it.
        /// </summary>
        ThreshSize = 100,
    }
}
