/*
 * Exposes the Branch manager's application settings by reading each value from the configuration
 * file's appSettings every time a property is read, so nothing is cached and each property has its
 * own fallback value.
 */
namespace Syrinex.Direct.Branch {
    using Syrinex.Direct.Gui.Forms;

    /// <summary>
    /// consolidated reader for application settings specific to Branch manager.  Do not subsume more settings than
    /// those applicable to Branch manager.
    /// </summary>
    public class BranchAppSettingsReader : IBranchAppSettings {
        public int SubmitBufferInterval { get { return System.Configuration.ConfigurationManager.AppSettings.TryParse("SubmitBufferInterval", 3000); } }
        /// <summary>
        /// Enabled whenever the SubmitBufferInterval key has any non-empty value, whether or not
        /// that value parses as a number, so the interval property above may still fall back to
        /// 3000 while buffering reports enabled.
        /// </summary>
        public bool SubmitBufferEnabled { get { return !string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["SubmitBufferInterval"]); } }
        public bool EnableLogging { get { return System.Configuration.ConfigurationManager.AppSettings.TryParse("EnableLogging", false); } }
        public bool SupportMode { get { return System.Configuration.ConfigurationManager.AppSettings.TryParse("SupportMode", false); } }
        public bool PreserveXCaptureItemXML { get { return System.Configuration.ConfigurationManager.AppSettings.TryParse("PreserveXCaptureItemXML", false); } }
        public bool EnableTransactionSupport { get { return System.Configuration.ConfigurationManager.AppSettings.TryParse("EnableTransactionSupport", true); } }
        public Syrinex.Direct.Gui.Forms.VirtualItemForm.ItemPlacement DefaultVirtualItemLocation { get { return System.Configuration.ConfigurationManager.AppSettings.TryParseEnum("DefaultVirtualItemLocation", VirtualItemForm.ItemPlacement.Clearline); } }
    }
}
