/*
 * Encrypts or decrypts one named section of a .NET configuration file given on the command line.
 * Main stores the three arguments in static fields, then dispatches on the switch to
 * ProtectConfiguration or UnprotectConfiguration. Both workers read those fields and the shared
 * file map. Every path ends the process with Environment.Exit, so the exit code is the result: 0
 * for done or nothing to do, 1 for a wrong argument count or missing section, 2 for a bad switch
 * or configuration error, 3 for an InvalidOperationException and 4 for any other exception.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace ProtectConfig
{
    class Program
    {
        /// <summary>
        /// Main sets these fields before either worker runs, and the workers read them instead of
        /// taking parameters, so Main must assign them first.
        /// </summary>
        static string pathToConfigFile = String.Empty;
        static string configSectionName = String.Empty;
        static string methodToRun = String.Empty;
        static string usage = "Usage: ProtectConfig -e (to encrypt) or -d (to decrypt) <PathToConfigFile> <ConfigSectionToEncrypt>";
        /// <summary>
        /// Each worker sets ExeConfigFilename on this shared map, so OpenMappedExeConfiguration
        /// opens the file named on the command line rather than the running program's own config.
        /// </summary>
        static ExeConfigurationFileMap filemap = new ExeConfigurationFileMap();

        static void Main(string[] args)
        {
            int numberOfArgs = args.Length;
            // The three arguments must come in the order switch, path, section name, for example
            // `-e app.config connectionStrings`; any other count prints usage and exits with 1.
            if (numberOfArgs == 3)
            {
                methodToRun = args[0];
                pathToConfigFile = args[1];
                configSectionName = args[2];
                // Lower-casing the switch makes it case-insensitive, so -E and -D also work.
                switch (methodToRun.ToLower())
                {
                    case "-e":
                        ProtectConfiguration();
                        break;
                    case "-d":
                        UnprotectConfiguration();
                        break;
                    default:
                        Console.WriteLine("Invalid method switch: " + usage);
                        Environment.Exit(2);
                        break;
                }
            }
            else
            {
                Console.WriteLine(usage);
                Environment.Exit(1);
            }
        }

        private static void ProtectConfiguration()
        {
            filemap.ExeConfigFilename = pathToConfigFile;
            try
            {
                Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(filemap, ConfigurationUserLevel.None);
                ConfigurationSection section = configuration.GetSection(configSectionName);
                // GetSection returns null for an unknown section name, and Exit ends the process
                // here, so a null section is never dereferenced below.
                if (section == null)
                {
                    Console.WriteLine("Could not open configuration section {0}", configSectionName);
                    Environment.Exit(1);
                }
                // A section that is already protected is left unchanged and still counts as
                // success with exit code 0.
                if (!section.SectionInformation.IsProtected)
                {
                    // The section is encrypted through the provider named
                    // DataProtectionConfigurationProvider, and ForceSave with Full save mode makes
                    // Save write the section back to the file.
                    section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    section.SectionInformation.ForceSave = true;
                    configuration.Save(ConfigurationSaveMode.Full);
                    Console.WriteLine("Encryption Completed");
                    Environment.Exit(0);
                }
                else
                {
                    Console.WriteLine("Section is already protected");
                    Environment.Exit(0);
                }
            }
            catch (ConfigurationErrorsException e)
            {
                // The specific ConfigurationErrorsException and InvalidOperationException handlers
                // must stay ahead of the general Exception handler, which catches everything else
                // with exit code 4.
                Console.WriteLine("Error accessing configuration file {0}: {1} ", filemap.ExeConfigFilename, e);
                Console.WriteLine("Stack: {0} ", e.StackTrace);
                Environment.Exit(2);
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("Error protecting configuration section {0}: {1} ", configSectionName, e);
                Console.WriteLine("Stack: {0}", e.StackTrace);
                Environment.Exit(3);
            }
            catch (Exception e)
            {
                Console.WriteLine("En error occured during encryption: " + e);
                Console.WriteLine("Stack: {0}", e.StackTrace);
                Environment.Exit(4);
            }
        }

        private static void UnprotectConfiguration()
        {
            try
            {
                //Open the configuration specified in the configuration section specified
                filemap.ExeConfigFilename = pathToConfigFile;
                Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(filemap, ConfigurationUserLevel.None);
                ConfigurationSection section = configuration.GetSection(configSectionName);
                if (section == null)
                {
                    Console.WriteLine("Could not open configuration section {0}", configSectionName);
                    Environment.Exit(1);
                    return;
                }
                // This mirrors the encrypt path: only a protected section is decrypted and saved,
                // while a plain section exits with 0 without writing anything.
                if (section.SectionInformation.IsProtected)
                {
                    // No provider name is passed here; the section's existing protection is
                    // removed.
                    section.SectionInformation.UnprotectSection();
                    section.SectionInformation.ForceSave = true;
                    configuration.Save(ConfigurationSaveMode.Full);
                    Console.WriteLine("Decryption Completed");
                    Environment.Exit(0);
                }
                else
                {
                    Console.WriteLine("Section is already decrypted");
                    Environment.Exit(0);
                }
            }
            catch (ConfigurationErrorsException e)
            {
                Console.WriteLine("Error accessing configuration file {0}: {1} ", filemap.ExeConfigFilename, e);
                Console.WriteLine("Stack: {0}", e.StackTrace);
                Environment.Exit(2);
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("Error protecting configuration section {0}: {1} ", configSectionName, e);
                Console.WriteLine("Stack: {0}", e.StackTrace);
                Environment.Exit(3);
            }
            catch (Exception e)
            {
                Console.WriteLine("En error occured during encryption: " + e);
                Console.WriteLine("Stack: {0}", e.StackTrace);
                Environment.Exit(4);
            }

        }
    }
}
