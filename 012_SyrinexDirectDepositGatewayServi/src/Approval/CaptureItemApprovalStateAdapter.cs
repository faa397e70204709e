using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.EvvaDex;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.Approval
{
    /*
     * Adapter class which encapsulates the otherwise frustrating 
     * details of confirming to the approval profile the contents 
     * of a capture item
     */
    public class CaptureItemApprovalStateAdapter 
        : IApprovalStateReader
    {
        public PhysicalItem Item { get; set; }

        /// <summary>
        /// Same default mask as the factory; the lowest bit is excluded.
        /// </summary>
        public FIApprovalCodes FailureMask = (FIApprovalCodes)0x3FFFFE;
        public CaptureItemApprovalStateAdapter(PhysicalItem item)
        {
            Item = item;
        }

        public GenericPair<Guid, FIApprovalCodes> GetFailures()
        {
            /* first start with the underlying encapsulated mapped collection -
             * from this moment forward the FIApprovalCodes pertain only to CarLar
             * rule violations. After these are added to the running tally, additional
             * codes are added pertaining to amount limits on items, edits, and 
             * environment test. probably all of this could be refactored--there
             * is little configuration at this level that should have fluctuation 
             * at the f.i. level. 
             */
            var failures = (FIApprovalCodes)
                          (Item.Analysis != null ? Item.Analysis.GetFailures().AsFIApprovalCodes() : 0);
            
            if (Item.AmountLimitExceeded)
            {
                failures |= FIApprovalCodes.ItemAmountLimitExceeded;
            }

            if (IsMicrEdited)
            {
                failures |= FIApprovalCodes.MicrOverridden;
            }

            // Handle exception for Euro check fields because "PayTo Amount Missing" and "PayTo Amount/MICR Mismatch" carlar rules do not apply to them
            var hasEuroFields = !string.IsNullOrEmpty(Item.RawMicr) ? Item.RawMicr.Contains('$') : false;
            if (hasEuroFields && ((failures & FIApprovalCodes.GeneralError) == FIApprovalCodes.GeneralError))
            {
                // Remove "PayTo Amount Missing"
                failures = failures.Remove(FIApprovalCodes.GeneralError);
            }

            if (IsAmountRecognitionMismatch && !hasEuroFields)
            {
                failures = failures | FIApprovalCodes.AmountRecognitionMismatch;
            }

            if (Item.FlatbedCapture)
            {
                failures = failures | FIApprovalCodes.FlatbedCapture;
            }

            return new GenericPair<Guid, FIApprovalCodes>(Item.Id, failures & FailureMask);
        }

        public bool IsMicrEdited
        {
            get
            {

                // Bit 0x0001 of the numeric EditFlags field marks a MICR edit; empty or
                // non-numeric values count as not edited.
                if (string.IsNullOrEmpty(Item.Fields["EditFlags"]))
                {
                    return false;
                }

                int editFlags = 0;
                return
                    int.TryParse(Item.Fields["EditFlags"], out editFlags)
                        ? ((editFlags & 0x0001) == 0x0001)
                        : false;
            }
        }

        public bool IsAmountRecognitionMismatch
        {
            // A mismatch is reported only when recognition passed and produced a parsable amount
            // that differs exactly from the item amount.
            get
            {
                double amountRec = 0.0;
                return
                    (Item.Analysis != null &&
                     Item.Analysis.RecognitionResults != null &&
                     Item.Analysis.RecognitionResults.Passed &&
                     Double.TryParse(Item.Analysis.RecognitionResults.Amount.Value, out amountRec) &&
                     amountRec != Item.Amount.Value);
            }
        }
    }
}
