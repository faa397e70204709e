using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.EvvaDex;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.Approval
{
    /*
     * A means of constructing an ApprovalState instance 
     * incrementally using a Build type of methodology
     */
    public class ApprovalStateFactory
    {
        DepositTransmissionApprovalState State{ get; set; }

        Direct.Deposit Deposit { get; set; }


        /// <summary>
        /// Default mask with the lowest bit cleared, so that code is never reported from items.
        /// </summary>
        public FIApprovalCodes FailureMask = (FIApprovalCodes)0x3FFFFE;
        public ApprovalStateFactory(Direct.Deposit deposit)
        {
            State = new DepositTransmissionApprovalState();
            Deposit = deposit;

            // Deposit-level failures are recorded unmasked at construction; only item results pass
            // through FailureMask.
            if (Deposit.AmountLimitExceeded)
            {
                State.Failures.Add(new GenericPair<Guid, FIApprovalCodes>(
                    deposit.DepositId, FIApprovalCodes.AmountLimitExceeded));
            }

            if (Deposit.EditFlags.Has(EditFlags.DepositTotalAmountEdited))
            {
                State.Failures.Add(new GenericPair<Guid, FIApprovalCodes>(deposit.DepositId,
                    FIApprovalCodes.DepositAmountEdited));
            }
        }

        public void AddItem(CaptureItemBase captureItem)
        {
            var item = captureItem as PhysicalItem;

            // Only non-virtual physical items are tested. Each one adds an entry even when its
            // failure value is zero.
            if (item != null && item.IsVirtual == 0)
            {
                var test = new CaptureItemApprovalStateAdapter(item).GetFailures();
                State.Failures.Add(new GenericPair<Guid, FIApprovalCodes>(test.Key, test.Value & FailureMask));
            }
        }

        public void AddItems(IEnumerable<CaptureItemBase> captureItems)
        {
            if (captureItems != null)
            {
                captureItems.ToList().ForEach(AddItem);
            }
        }

        public ApprovalStateFactory AddItems(DepositTransmission transmission)
        {
            AddItems(transmission.Items);
            return this;
        }

        public DepositTransmissionApprovalState GetState()
        {
            // return an instance of one of these disposable x.burns a few milliseconds of
            // performance, but beats having to do more work later. Basically it keeps re-nullifying
            // otherwise the build state will get re-used later
            return State.Clone() as DepositTransmissionApprovalState;
        }
    }
}
