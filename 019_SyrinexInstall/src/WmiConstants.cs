/*
 * Names used in WMI queries about a report server: two MSReportServer_ class names, the
 * GetReportServerUrls method, and property or key names. Each value equals its identifier, so
 * lookups by these strings are exact text matches.
 */
namespace Syrinex.Install
{
    public static class WmiConstants
    {
        public const string InstanceName = "InstanceName";
        public const string PathName = "PathName";
        public const string DatabaseName = "DatabaseName";
        public const string MSReportServer_ConfigurationSetting = "MSReportServer_ConfigurationSetting";
        public const string GetReportServerUrls = "GetReportServerUrls";
        public const string ReportManager = "ReportManager";
        public const string ReportServerWebService = "ReportServerWebService";
        public const string ReportManagerUrl = "ReportManagerUrl";
        public const string ReportServerUrl = "ReportServerUrl";
        public const string MSReportServer_Instance = "MSReportServer_Instance";
    }
}
