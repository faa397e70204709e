using System;
using System.Collections.Generic;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.Approval
{
    /// <summary>
    /// The approval failures found for a deposit and its items, each keyed by deposit or item id.
    /// </summary>
    public class DepositTransmissionApprovalState : ICloneable
    {
        public List<GenericPair<Guid, FIApprovalCodes>> Failures { get; private set; } = new List<GenericPair<Guid, FIApprovalCodes>>();

        public object Clone()
        {
            DepositTransmissionApprovalState state = new DepositTransmissionApprovalState();
            state.Failures.AddRange(Failures);
            return state;
        }
    }

    /// <summary>
    /// Reads the approval failures of one capture item.
    /// </summary>
    public interface IApprovalStateReader
    {
        GenericPair<Guid, FIApprovalCodes> GetFailures();
    }
}
