/*
 * Wraps the PasswordChangeInfo result of a password change in the shared response type, with Value
 * set from the constructor argument.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class ChangeUserPasswordResponse : CaptureEngineResponse<PasswordChangeInfo>
    {
        public ChangeUserPasswordResponse() { }
        public ChangeUserPasswordResponse(PasswordChangeInfo value)
        {
            Value = value;
        }
    }
}
