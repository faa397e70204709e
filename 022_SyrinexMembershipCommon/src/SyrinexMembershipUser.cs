/*
 * A serializable MembershipUser that adds the password status and a PasswordInfo with the change
 * reason and the days until the password expires. Both constructors pass the standard fields to
 * MembershipUser unchanged. The long one chains to the short one and then fills the extra fields.
 */
using System;
using System.Web.Security;

namespace Syrinex.Membership.Common
{
    /// <summary>
    /// Membership user with the password status and expiry details the providers work out.
    /// </summary>
    [Serializable]
    public class SyrinexMembershipUser : MembershipUser
    {
        /// <summary>
        /// The extra fields keep their defaults here: PasswordStatus is the enum's zero value and
        /// PasswordInfo is a new, empty object.
        /// </summary>
        public SyrinexMembershipUser(string providerName, string name, object providerUserKey, string email,
                                     string passwordQuestion, string comment, bool isApproved, bool isLockedOut,
                                     DateTime creationDate, DateTime lastLoginDate, DateTime lastActivityDate,
                                     DateTime lastPasswordChangedDate, DateTime lastLockoutDate)
            : base(providerName, name, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut,
                   creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate, lastLockoutDate)
        {
            // Created here so that the longer constructor, and any caller, can set its members
            // without a null check.
            PasswordInfo = new PasswordInfo();
        }

        public SyrinexMembershipUser(string providerName, string name, object providerUserKey, string email,
                                     string passwordQuestion, string comment, bool isApproved, bool isLockedOut,
                                     DateTime creationDate, DateTime lastLoginDate, DateTime lastActivityDate,
                                     DateTime lastPasswordChangedDate, DateTime lastLockoutDate,
                                     PasswordStatus passwordStatus, PasswordChangeReason passwordChangeReason, int daysToPasswordExpiration)
            : this(providerName, name, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut,
                   creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate, lastLockoutDate)
        {
            // Runs after the chained constructor has made PasswordInfo, so the two assignments
            // below write into that object.
            PasswordStatus = passwordStatus;
            PasswordInfo.PasswordChangeReason = passwordChangeReason;
            PasswordInfo.DaysToPasswordExpiration = daysToPasswordExpiration;
        }

        public PasswordStatus PasswordStatus { get; set; }

        /// <summary>
        /// Has a public setter, so it can be replaced or set to null after construction.
        /// </summary>
        public PasswordInfo PasswordInfo { get; set; }
    }
}
