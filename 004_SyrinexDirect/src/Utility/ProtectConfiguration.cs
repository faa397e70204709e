/*
 * Encrypts, decrypts or inspects one named section of any executable's config file, using the
 * Windows DPAPI provider. Every method points the shared static file map at the given path before
 * opening it. Every failure is rethrown as a plain Exception whose message embeds the original
 * exception's text; the original is not attached as InnerException.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Configuration;

    public class ProtectConfiguration
    {
        #region Atributes
        /// <summary>
        /// This one map is shared by every call; each method reassigns its file name before use.
        /// </summary>
        private static ExeConfigurationFileMap filemap = new ExeConfigurationFileMap();
        #endregion Atributes

        #region Methods

        public static void ProtectConfigFile(string pathToConfigFile, string configSectionName)
        {
            filemap.ExeConfigFilename = pathToConfigFile;

            try
            {
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(filemap,
                    ConfigurationUserLevel.None);

                ConfigurationSection section = config.GetSection(configSectionName);

                // Execution continues after the message. With a null section, the IsProtected
                // access below throws, and the last catch wraps that.
                if (section == null)
                {
                    Console.WriteLine("Could not open configuration section {0}", configSectionName);
                }

                // An already protected section is left as it is and the file is not saved.
                if (!section.SectionInformation.IsProtected)
                {
                    section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    // ForceSave makes the save write the section even if it is not flagged as
                    // modified.
                    section.SectionInformation.ForceSave = true;
                    // Full mode: Mono writes no section text in Modified mode, so the protected
                    // section would come out empty.
                    config.Save(ConfigurationSaveMode.Full);
                }
            }

            catch (ConfigurationErrorsException e)
            {
                // The more specific catches come first, so each error type gets its own message
                // before the catch-all.
                throw new Exception(string.Format("Error accessing configuration file {0}: {1} ", filemap.ExeConfigFilename, e));
            }
            catch (InvalidOperationException e)
            {
                throw new Exception(string.Format("Error protecting configuration section {0}: {1} ", configSectionName, e));
            }
            catch (Exception e)
            {
                throw new Exception("An error occured during encryption: " + e);
            }
        }

        public static void UnprotectConfigFile(string pathToConfigFile, string configSectionName)
        {
            try
            {
                filemap.ExeConfigFilename = pathToConfigFile;
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(filemap,
                    ConfigurationUserLevel.None);

                ConfigurationSection section = config.GetSection(configSectionName);

                // There is no null check here, so a missing section throws NullReferenceException,
                // which the final catch wraps.
                if (section.SectionInformation.IsProtected)
                {
                    // After the save below, the section is stored in plain text; an unprotected
                    // section is left as it is.
                    section.SectionInformation.UnprotectSection();
                    section.SectionInformation.ForceSave = true;
                    config.Save(ConfigurationSaveMode.Full);
                }
            }

            catch (ConfigurationErrorsException e)
            {
                throw new Exception(string.Format("Error accessing configuration file {0}: {1} ", filemap.ExeConfigFilename, e));
            }
            catch (InvalidOperationException e)
            {
                throw new Exception(string.Format("Error protecting configuration section {0}: {1} ", configSectionName, e));
            }
            catch (Exception e)
            {
                throw new Exception("An error occured during encryption: " + e);
            }
        }

        public static bool IsConfigEncrypted(string pathToConfigFile, string configSectionName)
        {
            filemap.ExeConfigFilename = pathToConfigFile;

            try
            {
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(filemap,
                    ConfigurationUserLevel.None);

                ConfigurationSection section = config.GetSection(configSectionName);

                if (section == null)
                {
                    // This exception is caught by the catch-all below and wrapped again, so the
                    // caller sees it inside the "error occured during encryption" message.
                    throw new Exception("Section name not found");
                }

                // Only reads the protection state; the file is not changed or saved.
                return section.SectionInformation.IsProtected;
            }

            catch (ConfigurationErrorsException e)
            {
                throw new Exception(string.Format("Error accessing configuration file {0}: {1} ", filemap.ExeConfigFilename, e));
            }
            catch (InvalidOperationException e)
            {
                throw new Exception(string.Format("Error protecting configuration section {0}: {1} ", configSectionName, e));
            }
            catch (Exception e)
            {
                throw new Exception("An error occured during encryption: " + e);
            }
        }

        #endregion Methods
    }
}
