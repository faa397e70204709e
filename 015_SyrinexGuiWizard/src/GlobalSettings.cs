/*
 * Defines string constants, each equal to its own name, for wizard window title, header, cancel
 * message, banner, box and icon entries.
 */
using System.Windows.Forms;

namespace Syrinex.Gui.Wizard
{
    public static class GlobalSettings
    {
        /// <summary>
        /// Being const, these values are copied into calling assemblies at compile time, so
        /// changing one needs those callers rebuilt.
        /// </summary>
        public const string WindowTitle = "WindowTitle";
        public const string HeaderText = "HeaderText";
        public const string CancelMessageTitle = "CancelMessageTitle";
        public const string CancelMessageText = "CancelMessageText";
        public const string HeaderBanner = "HeaderBanner";
        public const string HeaderBox = "HeaderBox";
        public const string ApplicationIcon = "ApplicationIcon";
    }
}
