using Syrinex.EvvaDex;
using Syrinex.Install;

namespace DirectInstaller {
    /// <summary>
    /// Constants refering to the supported configuration parameters. This includes UI controls.
    /// </summary>
    public static class DSIConfigParameterTypes {
        /// <summary>
        /// Maps to the corresponding type in the Configuration.xml. Used for DSIConfigurationInputHandler.cs
        /// </summary>
        public const string MachineKey = "MachineKey";
    }

    /// <summary>
    /// Constants referring to the supported configuration parameters.
    /// </summary>
    public static class DSIConfigParameters {
        /// <summary>
        /// These values must match parameter names in the configuration file; MachineKey shares its
        /// text with DSIConfigParameterTypes.MachineKey but names a parameter, not a type.
        /// </summary>
        public const string MachineKey = "MachineKey";
        public const string MachineKeyFile = "MachineKeyFile";
        public const string InstallDrive = "InstallDrive";
        public const string DataConfigPath = "DataConfigPath";
    }

    /// <summary>
    /// Constants referring to the supported global setting values. 
    /// </summary>
    public static class DSIGlobalSettings {
        /// <summary>
        /// Enables demo mode so users can step through the installer without installing.
        /// </summary>
        public const string DemoMode = "DemoMode";
    }

    /// <summary>
    /// Constants referring to the supported component values. This must match the values in the Configuration.xml.
    /// </summary>
    public static class DSIComponentNames {
        // General
        public const string MerchantSmartProxy = "Merchant Smart Deposit Proxy";
    }

    /// <summary>
    /// Constants referring to the supported Application Settings. This must match the values listed in the DirectInstaller.exe.config file.
    /// </summary>
    public static class AppSettings {
        /// <summary>
        /// The configuration file-path - relative to the current execution directory.
        /// </summary>
        public const string ConfigurationFile = "ConfigurationFile";

        /// <summary>
        /// Contains the internal name of the control resource index (usually ControlResource.xml).
        /// </summary>
        public const string ResourceIndexFile = "ResourceIndexFile";
    }

    /// <summary>
    /// Product type names compared as plain strings; spelling and case must match the values they
    /// are checked against.
    /// </summary>
    public static class ProductTypes {
        public const string Merchant = "Merchant";
        public const string Branch = "Branch";
        public const string Dashboard = "Dashboard";
        public const string MFA = "MFA";
        public const string ATM = "ATM";
    }
}
