/*
 * Data access provider with no restriction: every user association is accepted, and Filter returns
 * the input sequence itself without checking any item.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Configuration.Provider;

namespace Syrinex.Membership.Common.Security
{
    public class DefaultAccessProvider : DataAccessProviderBase
    {
        public override bool ValidateUserAssociation(string userSource, string userTarget)
        {
            return true;
        }

        public override IEnumerable<T> Filter<T>(String source,IEnumerable<T> source1, Func<T, String> keySelector)
        {
            return source1;
        }

    }
}
