/*
 * Reads capture-device settings and the remote device endpoint from the application's .config
 * file. CaptureDeviceAppSettings exposes static typed views of appSettings keys, each passing a
 * key and a default value to FrameworkHelpers. RemoteDeviceConfiguration is a plain address/port
 * pair. The two ConfigurationSection classes both implement IFactory<RemoteDeviceConfiguration>
 * and differ only in where the address comes from. WFRemoteDeviceConfigurationSection asks a
 * CitrixApi session for the client address and keeps the result. RemoteDeviceConfigurationSection
 * reads the address from its own "address" attribute.
 */
namespace Syrinex.Direct.Client.Device {
    using System;
    using System.Configuration;
    using System.Text;
    using Syrinex.Capture.Interop;
    using Syrinex.Direct.Utility;

    public class CaptureDeviceAppSettings {
        public static String VirtualInputFilePath {
            get {
                // None of these getters keep the value in this class, so each property access
                // reads the AppSettings collection again and passes its third argument to
                // FrameworkHelpers as the default.
                return FrameworkHelpers.GetString(ConfigurationManager.AppSettings, "VirtualInputFilePath", String.Empty);
            }
        }

        public static String VirtualCaptureTemplateBack {
            get {
                return FrameworkHelpers.GetString(ConfigurationManager.AppSettings, "VirtualCaptureTemplateBack", "VDP");
            }
        }

        public static Boolean UseVirtualDevice {
            get {
                return FrameworkHelpers.TryParse(ConfigurationManager.AppSettings, "UseVirtualDevice", false);
            }
        }

        public static Boolean VirtualDeviceCaptureGui {
            get {
                return FrameworkHelpers.TryParse(ConfigurationManager.AppSettings, "VirtualDeviceCaptureGui", true);
            }
        }

        public static String ICServer {
            get {
                return FrameworkHelpers.GetString(ConfigurationManager.AppSettings, "ICServer", String.Empty);
            }
        }

        public static String ICDeviceId {
            get {
                return FrameworkHelpers.GetString(ConfigurationManager.AppSettings, "ICDeviceId", String.Empty);
            }
        }

        public static Int32 ICPort {
            get {
                // The default of 0 matches the port carried by RemoteDeviceConfiguration.Empty.
                return FrameworkHelpers.TryParse(ConfigurationManager.AppSettings, "ICPort", 0);
            }
        }

        /// <summary>
        /// Gets a property indicating whether Bundles should preserve the original Capture XML
        /// on each CaptureItem throughout processing. NOTE: Normally you want this setting to remain
        /// false because enabling it will pollute CaptureItems with contents that are only valid for
        /// on specific type of device configuration.
        /// </summary>
        public static Boolean PreserveXCaptureItemXML {
            get {
                return FrameworkHelpers.TryParse(ConfigurationManager.AppSettings, "PreserveXCaptureItemXML", false);
            }
        }
    }

    public class RemoteDeviceConfiguration {
        public RemoteDeviceConfiguration() {
            Address = String.Empty;
            Port = 0;
        }

        public String Address { get; set; }

        public Int32 Port { get; set; }

        /// <summary>
        /// This is one shared, settable instance. Both sections hand it out when disabled, so
        /// changing its Address or Port would change it for every other caller holding it.
        /// </summary>
        public static RemoteDeviceConfiguration Empty =
            new RemoteDeviceConfiguration { Port = 0, Address = string.Empty };
    }

    /// <inheritdoc />
    public class WFRemoteDeviceConfigurationSection : ConfigurationSection, IFactory<RemoteDeviceConfiguration> {
        /// <summary>
        /// Caches the first configuration built by Create, per section instance. It stays null
        /// while the section is disabled.
        /// </summary>
        private RemoteDeviceConfiguration _Config;

        [ConfigurationProperty("enabled", IsRequired = false, DefaultValue = true)]
        public Boolean Enabled {
            get { return (Boolean)this["enabled"]; }
        }

        [ConfigurationProperty("port", IsRequired = true)]
        public Int32 Port {
            get { return (Int32)this["port"]; }
        }

        public RemoteDeviceConfiguration Create() {
            // The Enabled check runs before the cache check. A disabled section therefore never
            // opens the api and never fills _Config.
            if (!Enabled) {
                return RemoteDeviceConfiguration.Empty;
            }

            // Once filled, the same object is returned on every call, so the client address is
            // read only once per section instance.
            if (_Config != null) {
                return _Config;
            }

            // The api object is disposed when the using block ends, including on the return path.
            // The address has already been copied into the new configuration by then.
            using (var api = new CitrixApi()) {
                api.Open();
                var configuration = new RemoteDeviceConfiguration {
                    Address = api.GetClientAddress(),
                    Port = Port
                };

                _Config = configuration;
                return configuration;
            }
        }
    }

    /// <inheritdoc />
    public class RemoteDeviceConfigurationSection : ConfigurationSection, IFactory<RemoteDeviceConfiguration> {
        [ConfigurationProperty("enabled", IsRequired = false, DefaultValue = true)]
        public Boolean Enabled {
            get { return (Boolean)this["enabled"]; }
        }

        [ConfigurationProperty("port", IsRequired = true)]
        public Int32 Port {
            get { return (Int32)this["port"]; }
        }

        [ConfigurationProperty("address", IsRequired = true)]
        public String Address {
            get { return (String)this["address"]; }
        }

        public RemoteDeviceConfiguration Create() {
            if (!Enabled) {
                return RemoteDeviceConfiguration.Empty;
            }

            // Unlike the WF variant, nothing is cached here, so each call returns a distinct
            // object built from the current attribute values.
            return new RemoteDeviceConfiguration {
                Address = Address,
                Port = Port
            };
        }
    }
}
