/*
 * Maps the dataAccessProvider configuration section: a providers list and a defaultProvider name.
 * That name defaults to "dataAccessProvider" and must be at least one character long. Provider
 * builds the default provider from its configured type name.
 */
using System.Configuration;
using System.Configuration.Provider;
using System.Collections.Specialized;
using System.Security.Permissions;
using System.Security;

namespace Syrinex.Membership.Common.Security
{
    public class DataAccessProviderSection : ConfigurationSection
    {
        public const string SectionName = "dataAccessProvider";

        [ConfigurationProperty("providers")]
        public ProviderSettingsCollection Providers
        {
            get { return (ProviderSettingsCollection)base["providers"]; }
        }

        [StringValidator(MinLength = 1)]
        [ConfigurationProperty("defaultProvider", DefaultValue = "dataAccessProvider")]
        public string DefaultProvider
        {
            get { return (string)base["defaultProvider"]; }
            set { base["defaultProvider"] = value; }
        }

        /// <summary>
        /// Each read creates and initializes a new instance, and it returns null when no provider
        /// has the default name. Type.GetType throws when the type cannot be loaded, and the final
        /// cast throws when the type does not implement IDataAccessProvider.
        /// </summary>
        public IDataAccessProvider Provider
        {
            get
            {
                ProviderSettings settings = Providers[DefaultProvider];
                if (settings == null) return null;
                object instance = System.Activator.CreateInstance(System.Type.GetType(settings.Type, true));
                ProviderBase providerBase = instance as ProviderBase;
                // The parameters are copied into a new collection, so entries that Initialize
                // removes do not change the configured settings.
                if (providerBase != null) providerBase.Initialize(settings.Name, new NameValueCollection(settings.Parameters));
                return (IDataAccessProvider)instance;
            }
        }
    }
}
