/*
 * Returns whether an update exists as a bool in Value, which the one-argument constructor sets.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class IsUpdateAvailableResponse : CaptureEngineResponse<bool>
    {
        public IsUpdateAvailableResponse()
        {

        }
        public IsUpdateAvailableResponse(bool value)
        {
            Value = value;
        }

    }
}
