/*
 * Base class for data access providers. Its Filter keeps the items whose key, taken through
 * keySelector, ValidateUserAssociation accepts for source.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Configuration.Provider;

namespace Syrinex.Membership.Common.Security
{
    public class DataAccessProviderBase : ProviderBase, IDataAccessProvider
    {
        public virtual Boolean ValidateUserAssociation(String userSource, String userTarget)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Where runs lazily, so the checks happen only on enumeration. The base
        /// ValidateUserAssociation throws NotSupportedException, so subclasses must override it
        /// before Filter is used.
        /// </summary>
        public virtual IEnumerable<T> Filter<T>(String source, IEnumerable<T> source1, Func<T, String> keySelector)
        {
            return source1.Where<T>(w => 
                ValidateUserAssociation(source, keySelector.Invoke(w) )
                );
        }
    }
}
