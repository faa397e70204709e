/*
 * Writes one setting into the running executable's configuration file and saves the file. The
 * named section must be an appSettings section that already holds the key; if the section is
 * missing, nothing is written.
 */
using System.Configuration;

namespace Syrinex.Direct.Utility
{
    public class ConfigHelper
    {
        public static void UpdateConfig(string section, string key, string value)
        {
            System.Configuration.Configuration config =
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config != null)
            {
                AppSettingsSection appsection = (AppSettingsSection)config.GetSection(section);
                if (appsection != null)
                {
                    appsection.Settings[key].Value = value;
                    config.Save();
                }

            }

        }
    }
}
