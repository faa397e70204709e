using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    /// <summary>
    /// Asks the server to replace the user's password with one it generates; the encrypted old
    /// password serves as the password in the base credentials.
    /// </summary>
    [Serializable]
    [CEContractXmlType]
    public class ChangeUserPasswordEnhancedRequest : CaptureEngineRequest
    {
        public ChangeUserPasswordEnhancedRequest() { }

        public ChangeUserPasswordEnhancedRequest(string userName, string encryptedOldPassword)
            : base(userName, encryptedOldPassword, string.Empty, string.Empty)
        {
        }
    }
}
