/*
 * Lists password status values; None, zero, is the default for an unset field.
 */
namespace Syrinex.Membership.Common
{
	public enum PasswordStatus
	{
		None = 0,
		WarnPasswordAboutToExpire = 1,
		ForcePasswordChange = 2
	}
}
