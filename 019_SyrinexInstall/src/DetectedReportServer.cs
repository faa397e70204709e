using System;


namespace Syrinex.Install
{
    public class DetectedReportServer
    {
        public string InstanceName { get; set; }
        public string ReportManagerUrl { get; set; }
        public string ReportServerWebServiceUrl { get; set; }
        public bool UseForPublish { get; set; }
        public string ParentNamespacePath { get; set; }
        /// <summary>
        /// Derived from ParentNamespacePath. Example: \Syrinex gives \Syrinex\Admin; a null
        /// parent gives \Admin.
        /// </summary>
        public string AdminNamespacePath { get { return String.Format(@"{0}\Admin", ParentNamespacePath); } }
        public string ConfigFilePath { get; set; }
        public string DatabaseName { get; set; }
    }
}
