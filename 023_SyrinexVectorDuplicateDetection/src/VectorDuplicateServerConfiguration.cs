/*
 * Connection settings for the detector's server, read from a named configuration section or from
 * two appSettings keys.
 */
using System;
using System.Configuration;

namespace Syrinex.VectorDuplicateDetection
{
    public class VectorDuplicateServerConfiguration : ConfigurationSection
    {
        /// <summary>
        /// When the section is loaded from a file, a missing required attribute raises
        /// ConfigurationErrorsException; the default only shows on instances built in code.
        /// </summary>
        [ConfigurationProperty("server", DefaultValue = "localhost", IsRequired = true)]
        public String ServerName
        {
            get { return (String)this["server"]; }
            set { this["server"] = value; }
        }

        [ConfigurationProperty("port", DefaultValue = 22022, IsRequired = true)]
        public int Port
        {
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }

        [ConfigurationProperty("enabled", DefaultValue = false, IsRequired = true)]
        public bool Enabled
        {
            get { return (bool)this["enabled"]; }
            set { this["enabled"] = value; }
        }

        /// <summary>
        /// The configuration system converts this string default to a TimeSpan of ten seconds.
        /// </summary>
        [ConfigurationProperty("requestTimeout", IsRequired = false, DefaultValue = "00:00:10")]
        public TimeSpan RequestTimeout
        {
            get { return (TimeSpan)this["requestTimeout"]; }
            set { this["requestTimeout"] = value; }
        }

        /// <summary>
        /// Returns null when no section has that name; a section of another type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public static VectorDuplicateServerConfiguration FromConfigSection(string name)
        {
            return (VectorDuplicateServerConfiguration)ConfigurationManager.GetSection(name);
        }

        /// <summary>
        /// Returns null unless both keys are non-empty; int.Parse throws on a non-numeric or
        /// out-of-range port, and Enabled and RequestTimeout keep their defaults of false and ten
        /// seconds.
        /// </summary>
        public static VectorDuplicateServerConfiguration FromAppSettings()
        {
            string server = ConfigurationManager.AppSettings["EDDServerName"];
            string port = ConfigurationManager.AppSettings["EDDPort"];
            if (!string.IsNullOrEmpty(server) &&!string.IsNullOrEmpty(port))
            {
                return new VectorDuplicateServerConfiguration { ServerName = server, Port = int.Parse(port) };
            }

            return null;
        }
    }
}
