/*
 * Client update settings with defaults: both prompts on, maintenance every 720 minutes, and client
 * override off.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    /// <summary>
    /// [Serializable] together with public get/set properties lets both binary and XML serializers
    /// round-trip these settings inside DeploymentClientConfiguration.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/updates/common")]
    public class UpdateServiceConfiguration
    {
        #region Properties

        public bool PromptForDownload
        {
            get { return _promptForDownload; }
            set { _promptForDownload = value; }
        }

        public bool PromptForInstall
        {
            get { return _promptForInstall; }
            set { _promptForInstall = value; }
        }

        public int MaintenanceIntervalMinutes
        {
            get { return _maintenanceIntervalMinutes; }
            set { _maintenanceIntervalMinutes = value; }
        }

        public bool AllowClientOverride
        {
            get { return _allowClientOverride; }
            set { _allowClientOverride = value; }
        }
        #endregion

        #region Data Members

        private bool _promptForDownload = true;
        private bool _promptForInstall = true;
        /// <summary>
        /// 12 * 60 = 720 minutes; the setter has no lower bound, so a zero or negative interval is
        /// stored unchanged.
        /// </summary>
        private int _maintenanceIntervalMinutes = 12 * 60;   // 12 Hours
        private bool _allowClientOverride = false;
        
        #endregion
    }
}
