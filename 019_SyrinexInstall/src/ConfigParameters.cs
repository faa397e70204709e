/*
 * Names of fixed configuration parameters, held as string constants. Each value is the same as its
 * identifier. MachineKey has the same text as ConfigParameterTypes.MachineKey, so the bare string
 * "MachineKey" alone does not show which of the two was meant.
 */
namespace Syrinex.Install
{
    //Hardcoded Config Parameters
    public static class ConfigParameters
    {
        public const string InstallPath = "InstallPath";
        public const string WindowsUsername = "WindowsUsername";
        public const string WindowsPassword = "WindowsPassword";
        public const string DatabaseServerName = "DatabaseServerName";
        public const string RsInstanceName = "RsInstanceName";
        public const string RsInstancePath = "RsInstancePath";
        public const string ReportServerName = "ReportServerName";
        public const string ReportServerWebServiceUrl = "ReportServerWebServiceUrl";
        public const string InstallDir = "InstallDir";

        
        public const string MachineKeyFile = "MachineKeyFile";

        public const string MachineKey = "MachineKey";
        public const string DatabaseName = "DatabaseName";
    }
}
