/*
 * Resolves a single named value for the installer from one of several kinds of source: an XML file
 * queried by XPath, a SystemCFG-style text file, an app or web .config section, the scalar result
 * of a SQL stored procedure, or a literal. GetValue picks the reader from Type, and each reader
 * pulls its inputs from the Arguments list through GetArgumentValue. That method first expands any
 * {Name} encodings in an argument by calling GetValue on the matching entry in SubInputSources, so
 * values can be chained through nested sources. The expanded text is written back into the
 * argument's ResolvedValue, so later reads of the same argument start from it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Web.Configuration;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Implements ICloneable through Copy, so Clone yields a separate tree of arguments and sub
    /// sources.
    /// </summary>
    public class InputSource : ICloneable
    {
        /// <summary>
        /// The defaults give an unnamed XmlFile source with empty argument and sub-source lists, so
        /// GetValue and PrintInfo can iterate them even when nothing was set.
        /// </summary>
        public InputSource()
        {
            Arguments = new List<InputSourceArgument>();
            SubInputSources = new InputSourceList();
            Name = string.Empty;
            Type = InputType.XmlFile;
        }

        /// <summary>
        /// Name of this InputSource.  This value is used in resolving encodings {} to this value.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type of this InputSource.  Must be one of Syrinex.Install.InputType. 
        /// </summary>
        public InputType Type { get; set; }

        /// <summary>
        /// Collection of Arguments (key value paris) that are specific to the type of the InputSource and are used for finding the inputsource value.
        /// For example: An inputsource with a type XmlFile must have arguments of the filename and xpath to the value.
        /// </summary>
        [XmlArrayItem("Argument")]
        public List<InputSourceArgument> Arguments { get; set; }

        /// <summary>
        /// Collection of InputSources used for resolving encoded values {} to actual values.
        /// </summary>
        public InputSourceList SubInputSources { get; set; }

        /// <summary>
        /// Gets the value of this InputSource using the Arguments provided.
        /// </summary>
        /// <returns></returns>
        public string GetValue()
        {
            // Dispatches on Type; every branch either returns or throws, so nothing falls through
            // the switch.
            switch (Type)
            {
                case InputType.SystemCFG: return GetValueFromSystemCFG();
                case InputType.XmlFile: return GetValueFromXmlFile();
                // AppConfig and WebConfig share one reader, and Type is passed along so
                // GetConfigSection can pick the matching configuration loader.
                case InputType.AppConfig:
                case InputType.WebConfig:
                    return GetValueFromDotNetConfig(Type);
                case InputType.SQL: return GetValueFromSQL();
                case InputType.Literal: return GetValueFromLiteral();
                // Any InputType value not listed above ends here as an ArgumentException naming
                // the type.
                default: throw new ArgumentException("InputSource Type: " + Type.ToString() + " does not have a defined implementation.");
            }
        }

        /// <summary>
        /// Returns a string version of this InputSource.
        /// </summary>
        /// <returns></returns>
        public string PrintInfo()
        {
            // Starts the dump with Source: and lists each argument on its own line as Name =
            // "value", using ResolvedValue, which shows the raw Value until GetArgumentValue has
            // rewritten it.
            var result = new StringBuilder("Source:");

            foreach (var arg in Arguments)
            {
                result.Append("\n");
                result.Append(arg.Name);
                result.Append(" = \"");
                result.Append(arg.ResolvedValue);
                result.Append("\"");
            }

            // Sub-source dumps are gathered separately so they can be indented as one block: every
            // newline in them becomes newline plus tab, and the block starts on a new tabbed line.
            // With one argument A=1 and one sub source holding B=2, the result is Source:, then A
            // = "1", then a tabbed Source: and a tabbed B = "2", each on its own line.
            var subResult = new StringBuilder();

            foreach (var input in SubInputSources)
            {
                subResult.Append(input.PrintInfo());
            }
            if (subResult.Length > 0)
            {
                result.Append("\n");
                result.Append("\t");
                result.Append(subResult.ToString().Replace("\n", "\n\t"));
            }

            return result.ToString();
        }

        /// <summary>
        /// Member names double as argument names: GetArgument compares each argument's Name with
        /// the member's ToString text, so renaming a member changes which configured argument it
        /// finds.
        /// </summary>
        protected enum ArgumentType
        {
            /// <summary>
            /// Path and filename of the XmlFile to look in.
            /// </summary>
            FilePath,
            /// <summary>
            /// The XPath of the value in the xml file.
            /// </summary>
            XPath,
            /// <summary>
            /// The key or unique identifier in the Config File.
            /// </summary>
            Key,
            /// <summary>
            /// The section in the config file in the event that appSettings/connectionStrings is a config section.
            /// </summary>
            Section,
            /// <summary>
            /// For SQL Inputs, the stored procedure to execute to generate a value.
            /// </summary>
            StoredProcedure,
            /// <summary>
            /// For SQL Inputs, the connection string to the database.
            /// </summary>
            ConnectionString
        }
        private string GetValueFromSQL()
        {
            string connectionString = string.Empty;
            string procedureName = string.Empty;

            // Both arguments are resolved before the try, so errors raised while resolving them,
            // including errors from nested sources, propagate without the SQL message below.
            connectionString = GetArgumentValue(ArgumentType.ConnectionString);
            procedureName = GetArgumentValue(ArgumentType.StoredProcedure);

            try
            {
                // The connection and command are disposed once the value has been read.
                using (var conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    using (var command = new SqlCommand(procedureName, conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // ExecuteScalar returns the first column of the first row. A database NULL
                        // becomes an empty string, while an empty result set gives null and the
                        // ToString call throws, which the catch below rewraps.
                        return command.ExecuteScalar().ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message names the stored procedure but leaves out the connection string.
                throw new Exception(String.Format("InputSource: Type=SQL, StoredProcedure={0}, Error={1}",
                    procedureName, ex.Message));
            }
        }
        /// <summary>
        /// Reads FilePath, Section and Key, opens the configuration file and fetches the named
        /// section, then hands it to a reader chosen by the section's runtime type. The appSettings
        /// and connectionStrings readers return the entry for Key, while the membership,
        /// roleManager and profile readers return one parameter of the provider named by Key.
        /// </summary>
        private string GetValueFromDotNetConfig(InputType type)
        {
            string value = string.Empty;
            string filePath = string.Empty;
            string section = string.Empty;
            string key = string.Empty;
            FileInfo fileInfo = null;
            
            // Argument resolution can run nested sources, and FileInfo rejects malformed paths, so
            // both are wrapped here with the values gathered so far; an argument not yet read
            // still shows as empty in the message.
            try
            {
                filePath = GetArgumentValue(ArgumentType.FilePath);
                section = GetArgumentValue(ArgumentType.Section);
                key = GetArgumentValue(ArgumentType.Key);
                fileInfo = new FileInfo(filePath);

            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("An InputSource exception occurred: Type={0}, FilePath={1}, Section={2}, Key={3}",
                    new object[] { type.ToString(), filePath, section, key, ex.Message }), ex);
            }

            // A missing file is reported before any configuration API is called.
            if (fileInfo.Exists)
            {
                var configSection = GetConfigSection(type, section, fileInfo);
                if (configSection != null)
                {
                    var configType = configSection.GetType();
                    // Types are compared with Equals, so a section class derived from one of these
                    // falls through to the unspecified-type error instead of matching its base.
                    if (configType.Equals(typeof(AppSettingsSection)))
                    {
                        value = GetAppSettingsValue(configSection, key, section, fileInfo);
                    }
                    else if (configType.Equals(typeof(MembershipSection)))
                    {
                        value = GetMembershipSectionValue(configSection, key, section, fileInfo);
                    }
                    else if (configType.Equals(typeof(RoleManagerSection)))
                    {
                        value = GetRoleManagerSectionValue(configSection, key, section, fileInfo);
                    }
                    else if (configType.Equals(typeof(ProfileSection)))
                    {
                        value = GetProfileSectionValue(configSection, key, section, fileInfo);
                    }
                    else if (configType.Equals(typeof(ConnectionStringsSection)))
                    {
                        value = GetConnectionStringsSectionValue(configSection, key, section, fileInfo);
                    }
                    else
                    {
                        throw new Exception(String.Format("InputSource: Section {0} is of unspecified type {1}", section, configType.ToString()));
                    }
                }
                else
                {
                    throw new Exception(String.Format("InputSource: Section {0} could not be loaded from Configuration file {1}", section, fileInfo.FullName));
                }

            }
            else
            {
                throw new Exception("InputSource: File does not exist: " + fileInfo.FullName);
            }
            return value;
        }
        /// <summary>
        /// Loads the whole configuration with the loader that fits the type and returns the named
        /// section; a section name not present in the file comes back as null, which the caller
        /// reports.
        /// </summary>
        private ConfigurationSection GetConfigSection(InputType type, string section, FileInfo fileInfo)
        {
            System.Configuration.Configuration config = null;
            try
            {
                switch (type)
                {
                    case InputType.AppConfig: config = GetAppConfig(fileInfo); break;
                    case InputType.WebConfig: config = GetWebConfig(fileInfo); break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("InputSource: Error retrieving DotNet Configuration: Type={0}, FilePath={1}\nError: {2}", type.ToString(), fileInfo.FullName, ex.Message), ex);
            }
            if (config != null)
            {
                return config.GetSection(section);
            }
            throw new Exception("InputSource: Configuration file could not be loaded: " + fileInfo.FullName);

        }
        /// <summary>
        /// Settings[key] gives null for a missing key, and that case is raised as an error naming
        /// the key, section and file rather than returned as an empty value.
        /// </summary>
        private string GetAppSettingsValue(ConfigurationSection configSection, string key, string section, FileInfo fileInfo)
        {
            if (configSection is AppSettingsSection)
            {
                var setting = ((AppSettingsSection)configSection).Settings[key];
                if (setting != null)
                {
                    return setting.Value;
                }
                throw new Exception(String.Format("InputSource: Key {0} could not be found in App Settings Section {1} of Configuration file {2}", key, section, fileInfo.FullName));
            }
            throw new Exception(String.Format("InputSource: Section {0} does not exist in Configuration file {1}", section, fileInfo.FullName));

        }
        /// <summary>
        /// Looks up the provider named by key and returns its membershipUrl attribute; if the
        /// provider exists but lacks that attribute, the Parameters lookup yields null, which is
        /// returned as is.
        /// </summary>
        private string GetMembershipSectionValue(ConfigurationSection configSection, string key, string section, FileInfo fileInfo)
        {
            if (configSection is MembershipSection)
            {
                ProviderSettings setting = ((MembershipSection)configSection).Providers[key];
                if (setting != null)
                {
                    return setting.Parameters["membershipUrl"];
                }
                throw new Exception(String.Format("InputSource: Key {0} could not be found in Section {1} of Configuration file {2}", key, section, fileInfo.FullName));
            }
            throw new Exception(String.Format("InputSource: Membership Section {0} could not be loaded from Configuration file {1}", section, fileInfo.FullName));
        }
        /// <summary>
        /// Same lookup as the membership reader, but over the roleManager providers and returning
        /// the rolesUrl attribute.
        /// </summary>
        private string GetRoleManagerSectionValue(ConfigurationSection configSection, string key, string section, FileInfo fileInfo)
        {
            if (configSection is RoleManagerSection)
            {
                ProviderSettings setting = ((RoleManagerSection)configSection).Providers[key];
                if (setting != null)
                {
                    return setting.Parameters["rolesUrl"];
                }
                throw new Exception(String.Format("InputSource: Key {0} could not be found in Section {1} of Configuration file {2}", key, section, fileInfo.FullName));
            }
            throw new Exception(String.Format("InputSource: Membership Section {0} could not be loaded from Configuration file {1}", section, fileInfo.FullName));
        }

        /// <summary>
        /// Same pattern for the profile providers, returning the profileUrl attribute.
        /// </summary>
        private String GetProfileSectionValue(ConfigurationSection configSection, string key, string section, FileInfo fileInfo)
        {
            if (configSection is ProfileSection)
            {
                ProviderSettings setting = ((ProfileSection)configSection).Providers[key];
                if (setting != null)
                {
                    return setting.Parameters["profileUrl"];
                }
                throw new Exception(String.Format("InputSource: Key {0} could not be found in Section {1} of Configuration file {2}", key, section, fileInfo.FullName));
            }
            throw new Exception(String.Format("InputSource: Membership Section {0} could not be loaded from Configuration file {1}", section, fileInfo.FullName));
        }
        /// <summary>
        /// Returns the full connection string of the entry named by key.
        /// </summary>
        private String GetConnectionStringsSectionValue(ConfigurationSection configSection, string key, string section, FileInfo fileInfo)
        {
            if (configSection is ConnectionStringsSection)
            {
                ConnectionStringSettings setting = ((ConnectionStringsSection)configSection).ConnectionStrings[key];
                if (setting != null)
                {
                    return setting.ConnectionString;
                }
                throw new Exception(String.Format("InputSource: Key {0} could not be found in Section {1} of Configuration file {2}", key, section, fileInfo.FullName));
            }
            throw new Exception(String.Format("InputSource: Membership Section {0} could not be loaded from Configuration file {1}", section, fileInfo.FullName));
        }
        /// <summary>
        /// A literal is the Key argument itself, so it still goes through encoding expansion: a Key
        /// of {Db} with a sub source named Db yields that source's value.
        /// </summary>
        private string GetValueFromLiteral()
        {
            return GetArgumentValue(ArgumentType.Key);
        }
        /// <summary>
        /// Reads FilePath and XPath, loads the file as XML and returns the InnerXml of the first
        /// node the XPath selects.
        /// </summary>
        private string GetValueFromXmlFile()
        {
            string result = string.Empty;
            string filePath = string.Empty;
            string xpath = string.Empty;

            filePath = GetArgumentValue(ArgumentType.FilePath);
            xpath = GetArgumentValue(ArgumentType.XPath);

            if (File.Exists(filePath))
            {
                XmlNode node = null;
                try
                {
                    string xml = File.ReadAllText(filePath);
                    var doc = new XmlDocument();
                    doc.LoadXml(xml);
                    // Invalid XPath syntax also throws inside this try, so it is reported with the
                    // same could-not-load message as malformed XML.
                    node = doc.SelectSingleNode(xpath);
                }
                catch (Exception ex)
                {
                    throw new Exception("InputSource: Could not load xml from file " + filePath, ex);
                }
                if (node != null)
                {
                    // InnerXml keeps child markup, so an element that holds other elements returns
                    // their XML text, not just their text content.
                    result = node.InnerXml;
                }
                else
                {
                    throw new Exception(string.Format("InputSource: No results for XPath {0} in file {1}.", xpath, filePath));
                }
            }
            else
            {
                throw new Exception("InputSource: File does not exist: " + filePath);
            }
            return result;
        }
        /// <summary>
        /// Scans the file line by line for SERVER. entries and joins them as name=host pairs
        /// separated by commas; a file with no such lines yields an empty string.
        /// </summary>
        private string GetValueFromSystemCFG()
        {
            string result = string.Empty;
            string filePath = GetArgumentValue(ArgumentType.FilePath);

            if (File.Exists(filePath))
            {
                try
                {
                    string[] lines = File.ReadAllLines(filePath);
                    foreach (string lineIn in lines)
                    {
                        int commentLoc;
                        string line = lineIn;
                        // Everything from the first semicolon onward is a comment and is cut off
                        // before searching, so a SERVER. entry after a semicolon is ignored.
                        if ((commentLoc = lineIn.IndexOf(';')) >= 0)
                        {
                            line = lineIn.Remove(commentLoc);
                        }
                        int loc;
                        // The match is case-sensitive and may start anywhere in the line; the
                        // entry name runs from SERVER. up to the equals sign.
                        if ((loc = line.IndexOf(@"SERVER.")) >= 0)
                        {
                            int eqLoc = line.IndexOf('=');
                            // Split never returns an empty array, so this length check always
                            // passes. The value is trimmed first, so "SERVER.A= host" yields "host".
                            string[] serverName = line.Substring(eqLoc + 1).Trim().Split(new char[] { ' ', ':', '\t' });
                            if (serverName.Length > 0)
                            {
                                // For the line SERVER.DB = host1:1433 the name is SERVER.DB and
                                // the first token after the equals sign is host1, so
                                // SERVER.DB=host1 followed by a comma is appended and the port
                                // after the colon is dropped.
                                result += line.Substring(loc, eqLoc - loc).Trim() + @"=";
                                result += serverName[0] + @",";
                            }
                        }
                    }
                    // Drops the comma left by the last entry, so two entries give
                    // SERVER.A=x,SERVER.B=y.
                    if (result.Length >= 1 && result[result.Length - 1] == ',')
                    {
                        result = result.Substring(0, result.Length - 1);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("An exception occurred when reading InputSource type SystemCFG at " + filePath + "\nError: " + ex.Message, ex);
                }
            }
            else
            {
                throw new Exception("InputSource: File does not exist: " + filePath);
            }
            return result;
        }
        /// <summary>
        /// Returns the first argument whose Name equals the enum member name, ignoring case (for
        /// example filepath matches FilePath), or null if none does.
        /// </summary>
        protected InputSourceArgument GetArgument(ArgumentType argType)
        {
            return this.Arguments.Find(
                delegate(InputSourceArgument a)
                {
                    return a.Name.Equals(argType.ToString(), StringComparison.CurrentCultureIgnoreCase);
                });
        }
        /// <summary>
        /// Returns the argument's value after expansion, or an empty string when the argument is
        /// absent. The expanded text is stored back in ResolvedValue, so later calls start from it.
        /// </summary>
        protected virtual string GetArgumentValue(ArgumentType argType)
        {
            var ulc = new UpgradeLogicController();
            var argument = GetArgument(argType);
            if (argument != null)
            {
                // A value containing a .NET special folder or an environment variable is expanded
                // as a path, and in that case any {} encodings in the same value are not resolved.
                if (ulc.ContainsDotNetSpecialFolder(argument.ResolvedValue) || ulc.ContainsEnvironmentVariable(argument.ResolvedValue))
                {
                    argument.ResolvedValue = ulc.ResolveFullPath(argument.ResolvedValue);
                }
                else
                {
                    // Each encoding is matched by name, ignoring case, against this source's own
                    // SubInputSources; an encoding with no matching sub source stays in the text
                    // unchanged.
                    string[] encodings = UpgradeLogicController.GetEncodings(argument.ResolvedValue);
                    foreach (var encoding in encodings)
                    {
                        string s = encoding.Trim(new char[] { '{', '}' });
                        var inputSource = this.SubInputSources.Find((InputSource input) => { return input.Name.Equals(s, StringComparison.CurrentCultureIgnoreCase); });
                        if (inputSource != null)
                        {
                            // Every occurrence of the encoding is replaced with the sub source's
                            // value, which may itself expand further encodings. For a FilePath of
                            // {Dir}\app.xml and a sub source Dir returning C:\Data, the result is
                            // C:\Data\app.xml.
                            argument.ResolvedValue = argument.ResolvedValue.Replace(encoding, inputSource.GetValue());
                        }
                    }
                }
                // ResolvedValue falls back to Value only when it is null or empty, so an expansion
                // that yields an empty string makes the next call start again from the raw Value.
                return argument.ResolvedValue;
            }
            return string.Empty;
        }
        /// <summary>
        /// Maps the file's directory as the root application "/" and opens the web configuration
        /// for that path, so the configuration is read from that directory and the file's own name
        /// is not used.
        /// </summary>
        private System.Configuration.Configuration GetWebConfig(FileInfo fileInfo)
        {
            var virt = new VirtualDirectoryMapping(fileInfo.DirectoryName, true);
            var wcfm = new WebConfigurationFileMap();
            wcfm.VirtualDirectories.Add("/", virt);
            System.Configuration.Configuration webConfig = WebConfigurationManager.OpenMappedWebConfiguration(wcfm, "/");
            return webConfig;
        }
        private System.Configuration.Configuration GetAppConfig(FileInfo fileInfo)
        {
            string path = fileInfo.FullName;
            // An app.exe.config path is cut back to app.exe when that file exists, because
            // OpenExeConfiguration takes the executable path rather than the config path;
            // otherwise the given path is used unchanged.
            if (fileInfo.Extension.Equals(".config", StringComparison.CurrentCultureIgnoreCase))
            {
                path = path.Remove(path.LastIndexOf(fileInfo.Extension), fileInfo.Extension.Length);
                if (File.Exists(path))
                {
                    fileInfo = new FileInfo(path);
                }
            }

            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(fileInfo.FullName);
            return config;
        }

        /// <summary>
        /// Builds a deep copy. Arguments become new InputSourceArgument objects carrying only Name
        /// and Value, so no ResolvedValue is copied and the copy resolves again, and sub sources
        /// are copied recursively.
        /// </summary>
        public InputSource Copy()
        {
            InputSource source = new InputSource();
            foreach (Argument arg in this.Arguments)
            {
                source.Arguments.Add(new InputSourceArgument(arg));
            }
            source.Name = this.Name;
            foreach (InputSource input in SubInputSources)
            {
                source.SubInputSources.Add(input.Copy());
            }
            source.Type = this.Type;
            return source;
        }

        /// <summary>
        /// ICloneable entry point that returns the same deep copy as Copy, typed as object.
        /// </summary>
        public object Clone()
        {
            return Copy();
        }
    }
}
