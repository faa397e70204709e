/*
 * Signals that a user has exceeded the daily password-change limit, as a
 * MembershipPasswordException subtype.
 */
using System.Web.Security;

namespace Syrinex.Membership.Common
{
  public class PasswordChangesByUserPerDayLimitExhaustionException : MembershipPasswordException
  {
    /// <summary>
    /// Builds the message from the count, so 2 gives "Password can only be changed '2' times per
    /// day."
    /// </summary>
    public PasswordChangesByUserPerDayLimitExhaustionException(int passwordChangesByUserPerDay) : base(string.Format("Password can only be changed '{0}' times per day.", passwordChangesByUserPerDay)) { }

    /// <summary>
    /// Passes a caller-supplied message through unchanged.
    /// </summary>
    public PasswordChangesByUserPerDayLimitExhaustionException(string exceptionMsg) : base(exceptionMsg) { }
  }
}
