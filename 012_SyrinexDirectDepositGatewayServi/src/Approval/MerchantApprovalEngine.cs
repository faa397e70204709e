/*
 * Tests a deposit transmission against a financial institution's merchant approval criteria and
 * lazily yields failure pairs, each a deposit or item id with its approval code bits.
 * Deposit-level checks are ORed into one code, filtered by the criteria mask and yielded once
 * under the deposit id; these are the limit flag, the threshold, an edited total, a new merchant
 * and a new account. Each physical item is then checked by a CaptureItemApprovalStateAdapter using
 * the same mask. Nothing runs until the result is enumerated, and the static BeforeDepositTest
 * handler, if set, is raised first on each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Syrinex.EvvaDex;

using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;


namespace Syrinex.Direct.DepositGateway.Services.Approval
{
    /// <summary>
    /// Method with invocation to allow for overriding of default needsTest invocation
    /// </summary>
    public class MerchantApprovalEngine
    {

        /// <summary>
        /// Static, so one handler is shared by every engine instance; it receives the transmission
        /// before any check runs.
        /// </summary>
        public static EventHandler<EventArgs<DepositTransmission>> BeforeDepositTest;

        public FIMerchantApprovalCriteria Criteria { get; set; }

        public Merchant Merchant { get; set; }

        public MerchantApprovalEngine(FIMerchantApprovalCriteria criteria, Merchant merchant)
        {
            Criteria = criteria;
            Merchant = merchant;
        }

        public IEnumerable<GenericPair<Guid, FIApprovalCodes>> GetFailuresForDeposit(DepositTransmission depositTransmission)
        {
            // With no criteria or with disabled criteria the sequence is empty, so the deposit
            // raises no failures.
            if (null != Criteria && Criteria.Enabled)
            {
                OnBeforeDepositTest(depositTransmission);

                // When the mask includes ItemCountEqualsZero and the deposit has no items, that single
                // deposit-level failure is returned and no other check runs.
                if (Criteria.Mask.Has(FIApprovalCodes.ItemCountEqualsZero) && !depositTransmission.Items.Any())
                {
                    yield return new GenericPair<Guid, FIApprovalCodes>(depositTransmission.Deposit.DepositId, FIApprovalCodes.ItemCountEqualsZero);
                    yield break;
                }

                FIApprovalCodes approvalCode = 0;

                if (depositTransmission.Deposit.AmountLimitExceeded)
                {
                    approvalCode = approvalCode | FIApprovalCodes.AmountLimitExceeded;
                }

                // The threshold is inclusive: a 500.00 total against a 500.00 limit sets
                // AmountExceedsLimit.
                if (depositTransmission.Deposit.DepositTotal.Value >= Criteria.DepositAmountThresholdLimit.Value)
                {
                    approvalCode = approvalCode | FIApprovalCodes.AmountExceedsLimit;
                }

                if (depositTransmission.Deposit.EditFlags.Has(EditFlags.DepositTotalAmountEdited))
                {
                    approvalCode = approvalCode | FIApprovalCodes.DepositAmountEdited;
                }


                if (null != Merchant)
                {
                    // A merchant with no first transmission date counts as new. Otherwise it stays
                    // new until NewMerchantForDays days past the last second of its first day,
                    // compared with local time. For example, with 30 days, a merchant first seen
                    // at any hour of day D is new until the end of day D+30.
                    if (!Merchant.FirstTransmissionDate.HasValue || Merchant.FirstTransmissionDate.Value.ToLastSecondOfDay().AddDays(Criteria.NewMerchantForDays) > DateTime.Now)
                    {
                        approvalCode = approvalCode | FIApprovalCodes.NewMerchant;
                    }

                    // Only the account matching the deposit's account id is tested; an empty
                    // account id or no match skips the location check.
                    if (Merchant.Accounts != null && depositTransmission.Deposit.DepositAccountId != Guid.Empty)
                    {
                        MerchantAccount account = Merchant.Accounts.FirstOrDefault(a => a.AccountId == depositTransmission.Deposit.DepositAccountId);
                        if (account != null)
                        {
                            if (!account.FirstTransmissionDate.HasValue ||
                                account.FirstTransmissionDate.Value.ToLastSecondOfDay().AddDays(Criteria.NewMerchantForDays) > DateTime.Now)
                            {
                                approvalCode = approvalCode | FIApprovalCodes.NewMerchantLocation;
                            }
                        }
                    }
                }

                // The compound assignment masks the code in place, so bits the criteria does not
                // select are dropped before the zero test. A deposit-level pair is yielded only
                // when a masked bit remains.
                if ((approvalCode &= Criteria.Mask) != 0)
                {
                    yield return new GenericPair<Guid, FIApprovalCodes>(depositTransmission.Deposit.DepositId, approvalCode);
                }

                foreach (PhysicalItem item in depositTransmission.Items.OfType<PhysicalItem>())
                {
                    CaptureItemApprovalStateAdapter itemState;
                    GenericPair<Guid, FIApprovalCodes> itemApprovalResult;
                    // Items that have analysis but no duplicate result get a non-duplicate result
                    // written onto them, and this change to the caller's item outlasts the
                    // enumeration.
                    if (item.Analysis != null && item.Analysis.EnterpriseDuplicate == null)
                    {
                        item.Analysis.EnterpriseDuplicate = new  EnterpriseDuplicateResults { IsDuplicate = false};
                    }

                    // The criteria mask replaces the adapter's default mask, so item codes are
                    // filtered by the same selection as the deposit code; items left with no bits
                    // are not yielded.
                    itemState = new CaptureItemApprovalStateAdapter(item) { FailureMask = Criteria.Mask };
                    itemApprovalResult = itemState.GetFailures();
                    if (itemApprovalResult.Value != 0)
                    {
                        yield return itemApprovalResult;
                    }
                }
            }
        }

        void OnBeforeDepositTest(DepositTransmission depositTransmission)
        {
            if (BeforeDepositTest != null)
            {
                BeforeDepositTest(this, new EventArgs<DepositTransmission>(depositTransmission));
            }
        }
    }
}
