/*
 * Lists why a password changed; None, zero, is the default value.
 */
namespace Syrinex.Membership.Common
{
	public enum PasswordChangeReason
	{
		None = 0,
		NewAccount = 1,
		AdminForced = 2,
		ExpiredPassword = 3
	}
}
