/*
 * Carries a password change for one user: the user name and old password go to the base request
 * constructor, and both passwords are also kept as properties here.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class ChangeUserPasswordRequest : CaptureEngineRequest
    {
        public string NewPassword { get; set; }
        public string OldPassword { get; set; }
        public ChangeUserPasswordRequest() { }
        public ChangeUserPasswordRequest(string userName, string oldPassword, string newPassword)
            : base(userName, oldPassword, string.Empty, string.Empty)
        {
            // The old password is stored here in addition to being passed to the base constructor.
            OldPassword = oldPassword;
            NewPassword = newPassword;
        }
    }
}
