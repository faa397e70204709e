/*
 * Returns the user's institution as a LightWeightBranchInstitutionObject in Value. Unlike most
 * responses here, the constructor that takes a value is declared first.
 */
using System;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetUserInstitutionResponse : CaptureEngineResponse<LightWeightBranchInstitutionObject>
    {
        public GetUserInstitutionResponse(LightWeightBranchInstitutionObject institution)
		{
            Value = institution;
		}
        public GetUserInstitutionResponse()
        {   
        }
    }
}
