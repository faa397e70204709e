/*
 * Holds a provider name and can look up one parameter of a named provider in the
 * dataAccessProvider configuration section.
 */
using System;
using System.Configuration;
using System.Configuration.Provider;
using System.Security.Permissions;
using System.Security;

namespace Syrinex.Membership.Common.Security
{
    public class DataAccessSettings
    {
        private String _providerName = String.Empty;
        public DataAccessSettings(String providerName)
        {
            this._providerName = providerName;
        }

        /// <summary>
        /// Returns the parameter's value, or an empty string when the section or the named provider
        /// is missing; a missing key yields null from the parameters collection. Any failure while
        /// reading configuration is rethrown as a general Exception that wraps the cause.
        /// </summary>
        private String GetProviderSettings(String providerKeyName, String keyName)
        {
            try
            {
                if (ConfigurationManager.GetSection(DataAccessProviderSection.SectionName) != null)
                {
                    DataAccessProviderSection ses = (DataAccessProviderSection)ConfigurationManager.GetSection(DataAccessProviderSection.SectionName);
                    if (ses != null)
                    {
                        ProviderSettings setting = ses.Providers[providerKeyName];
                        if (setting != null)
                            return setting.Parameters[keyName];
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Data Access Provider Configuration not Correct", ex);
            }
            return string.Empty;
        }
    }
}
