/*
 * Declares a control name and six image key strings, each equal to its own identifier, like the
 * keys nested in ConfigurationInputHandler that index a control resource.
 */
namespace Syrinex.Install.Gui.Pages
{
    internal static class ResourceSettings
    {
        public const string ControlName = "InstallPage";

        public const string PendingImage = "PendingImage";
        public const string InstallingImage = "InstallingImage";
        public const string CompletedImage = "CompletedImage";
        public const string SuccessImage = "SuccessImage";
        public const string FailedImage = "FailedImage";
        public const string WarningImage = "WarningImage";
    }
}
