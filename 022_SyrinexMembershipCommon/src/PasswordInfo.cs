/*
 * Pairs a password change reason with the number of days left until the password expires.
 */
namespace Syrinex.Membership.Common
{
    public class PasswordInfo
    {
        #region Public Properties

        public PasswordChangeReason PasswordChangeReason { get; set; }

        public int DaysToPasswordExpiration { get; set; }

        #endregion
    }
}
