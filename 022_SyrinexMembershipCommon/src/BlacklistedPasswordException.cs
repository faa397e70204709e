/*
 * Defines a MembershipPasswordException subtype whose message quotes the blacklisted word found in
 * a password.
 */
using System.Web.Security;

namespace Syrinex.Membership.Common
{
  public class BlacklistedPasswordException : MembershipPasswordException
  {
    #region Constructors [ 2 - document ]

    public BlacklistedPasswordException(string blacklistedWord) : base(string.Format("The password contains a blacklisted word: '{0}'", blacklistedWord)) { }
    #endregion
  }
}
