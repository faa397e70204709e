/*
 * Declares a contract for checking a caller's link to a user and filtering items per user.
 */
using System;
using System.Collections.Generic;

namespace Syrinex.Membership.Common.Security
{
    public interface IDataAccessProvider
    {
        bool ValidateUserAssociation(string caller, string targetUser);
        /// <summary>
        /// userNameSelector maps each item of e to a user name string.
        /// </summary>
        IEnumerable<T> Filter<T>(string caller, IEnumerable<T> e, Func<T, string> userNameSelector);
    }
}
