/*
 * Amount kinds with single-bit values and alias names, plus a callback signature taking one amount
 * kind.
 */
using System;

namespace Syrinex.Direct
{
    [Serializable]
    public enum AmountType : int
    {
		None		= 0x00,
        Debit		= 0x01,
        Credit		= 0x02,
        /// <summary>
        /// Both is Debit (1) plus Credit (2), so it equals 3.
        /// </summary>
        Both		= 0x03,
        Batch		= 0x04,
		CourtesyAmount = 0x08,
		Undefined	= None,
		CreditAndDebit = Both,
		NotApplicable = None
    }

    public delegate void AmountTypeDeserializedHandler(AmountType amountType);
}
