/*
 * Declares string constants whose values match their own identifiers, so code that refers to these
 * page names shares one spelling instead of repeating literals.
 */
using Syrinex.Gui.Wizard;

namespace Syrinex.Install.Gui
{
    public static class BasePageNames
    {
        public const string ComponentPage = "ComponentPage";
        
        public const string ConfigurationPage = "ConfigurationPage";
        
        public const string FinishPage = "FinishPage";
        
        public const string InstallPage = "InstallPage";
        
        public const string LicensePage = "LicensePage";
        
        public const string ProductPage = "ProductPage";
        
        public const string QualificationPage = "QualificationPage";
        
        public const string StatusPage = "StatusPage";
        
        public const string SummaryPage = "SummaryPage";
        
        public const string TierPage = "TierPage";
        
        public const string WelcomePage = "WelcomePage";

        /// <summary>
        /// The save and load installation page names follow the same pattern, with each value equal
        /// to its constant's name.
        /// </summary>
        public const string SaveInstallationPage = "SaveInstallationPage";
        
        public const string LoadInstallationPage = "LoadInstallationPage";
    }
}
