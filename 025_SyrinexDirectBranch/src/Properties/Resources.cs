/*
 * Serves the application's named strings from the embedded resource table in the culture set on
 * Culture, plus a fixed set of images and one system icon. Every string property makes the same
 * GetString call with its own name. Every image property builds a fresh square bitmap of its size
 * on each read rather than loading stored image data. Nothing here holds state besides the cached
 * ResourceManager and Culture.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Syrinex.Direct.Branch.App.Properties
{
    /// <summary>
    /// The application's strings (Resources.resx) and images; the images are blank placeholders
    /// of their sizes.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager
        {
            // Created on the first read of any string and reused afterwards; the base name has to
            // equal the embedded resource's full name, or lookups throw a
            // MissingManifestResourceException.
            get { return resourceMan ?? (resourceMan = new ResourceManager("Syrinex.Direct.Branch.App.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// When left null, ResourceManager looks strings up in the current thread's UI culture and
        /// falls back to the neutral resources.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        private static string GetString(string name)
        {
            // Returns null for a name the resource table lacks, so a missing entry shows up as a
            // null string rather than an exception.
            return ResourceManager.GetString(name, Culture);
        }

        private static Bitmap Blank(int size)
        {
            // Each call allocates a new size-by-size bitmap, for example Blank(16) yields 16 by 16
            // pixels, so every property read returns a separate object that the caller owns and
            // should dispose.
            return new Bitmap(size, size);
        }

        public static string ApplicationRunningHeaderMessage { get { return GetString("ApplicationRunningHeaderMessage"); } }

        public static string ApplicationRunningMessage { get { return GetString("ApplicationRunningMessage"); } }

        public static string BranchConfigFileMissing { get { return GetString("BranchConfigFileMissing"); } }

        public static string CaptureEngineVersionWrong { get { return GetString("CaptureEngineVersionWrong"); } }

        public static string LogoutYesNo { get { return GetString("LogoutYesNo"); } }

        public static string RunningInSupportMode { get { return GetString("RunningInSupportMode"); } }

        public static string UnableToInitializeLoggingMessageFormat { get { return GetString("UnableToInitializeLoggingMessageFormat"); } }

        public static string UnableToInitializeVirtualEndorsement { get { return GetString("UnableToInitializeVirtualEndorsement"); } }

        public static string UpdateNotInstalledContinue { get { return GetString("UpdateNotInstalledContinue"); } }

        /// <summary>
        /// Returns the shared system warning icon, not a new object.
        /// </summary>
        public static Icon Alert { get { return SystemIcons.Warning; } }

        public static Bitmap DirectBranch { get { return Blank(320); } }

        public static Bitmap Server_16 { get { return Blank(16); } }

        public static Bitmap ServerDisconnect_16 { get { return Blank(16); } }

        public static Bitmap Open { get { return Blank(16); } }

        public static Bitmap newfolder { get { return Blank(16); } }

        public static Bitmap support { get { return Blank(16); } }

        public static Bitmap appearance9_Image { get { return Blank(16); } }

        public static Bitmap appearance24_Image { get { return Blank(16); } }

        public static Bitmap appearance34_Image { get { return Blank(16); } }

        public static Bitmap Extract32x32 { get { return Blank(32); } }

        public static Bitmap Import32x32 { get { return Blank(32); } }

        public static Bitmap Messages32x32 { get { return Blank(32); } }

        public static Bitmap Refresh_32_h_i32 { get { return Blank(32); } }

        public static Bitmap SubmitToBank { get { return Blank(32); } }
    }
}
