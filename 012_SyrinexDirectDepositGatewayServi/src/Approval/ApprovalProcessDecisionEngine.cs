/*
 * Decides whether a deposit transmission must go through approval, based on the schema type of its
 * approval profile. ICL deposits run the merchant approval engine and need approval when it
 * reports any failure. ATM deposits need approval whenever the profile's criteria are enabled, and
 * the deposit is stamped with the profile's id and name along the way. The XML overload
 * deserializes the transmission and uses the same logic.
 */
using System;
using System.Linq;
using System.Xml;

using Syrinex.EvvaDex;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.Approval
{
    public static class ApprovalProcessDecisionEngine
    {
        public static bool IsApprovalRequired(ApprovalProfile approvalProfile, DepositTransmission depositTransmission)
        {
            bool needsApproval = false;
            if (null != approvalProfile)
            {
                switch (approvalProfile.SchemaType)
                {
                    case ApprovalProfile.DepositSchemaType.Icl:
                        // GetFailuresForDeposit is lazy, so ToList forces the whole run, including
                        // its event and item side effects. If the criteria is not an
                        // FIMerchantApprovalCriteria, the cast yields null, the engine yields
                        // nothing and the result is false.
                        needsApproval =
                            new MerchantApprovalEngine(
                                approvalProfile.FIApprovalCriteria as FIMerchantApprovalCriteria, null).GetFailuresForDeposit(depositTransmission)
                                .ToList().Count > 0;
                        break;
                    case ApprovalProfile.DepositSchemaType.Atm:
                        needsApproval = IsApprovalRequiredForATM(approvalProfile, depositTransmission);
                        break;
                    default:
                        // Unknown schema types throw instead of falling back to no approval.
                        throw new Exception("Invalid Deposit Schema Name");
                }
                return needsApproval;
            }
            
            // A null profile means no approval is needed.
            return false;
        }

        public static bool IsApprovalRequired(ApprovalProfile approvalProfile, XmlNode depositTransmissionXml)
        {
            return IsApprovalRequired(approvalProfile, depositTransmissionXml.DeserializeAs<DepositTransmission>());
        }
        
        static bool IsApprovalRequiredForATM(ApprovalProfile approvalProfile, DepositTransmission depositTransmission)
        {
            // These writes change the caller's deposit even though the method only answers a
            // question.
            depositTransmission.Deposit.ApprovalProfileId = approvalProfile.ApprovalProfileId;
            depositTransmission.Deposit.ApprovalProfileName = ((DepositGatewayObjectBase)approvalProfile).Name;
            return approvalProfile.FIApprovalCriteria.Enabled;
        }
    }
}
