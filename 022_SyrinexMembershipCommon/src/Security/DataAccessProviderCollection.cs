/*
 * Provider collection that accepts only DataAccessProviderBase instances. It throws
 * ArgumentNullException for null and ArgumentException for other types, so the typed indexer's
 * cast can rely on the stored type.
 */
using System;
using System.Configuration.Provider;

namespace Syrinex.Membership.Common.Security
{
    public class DataAccessProviderCollection : ProviderCollection
    {
        public override void Add(ProviderBase provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");

            if (!(provider is DataAccessProviderBase))
                throw new ArgumentException("Invalid provider type", "provider");

            base.Add(provider);
        }

        public new DataAccessProviderBase this[string name]
        {
            get { return (DataAccessProviderBase)base[name]; }
        }
    }
}
