/*
 * Finds an item's images without being told its run. It searches when Date and RunId are both
 * unset, or when the current run folder has no file for the item. The search scans date-shaped
 * folders, then GUID-shaped run folders under BaseDirectory, for a file starting with the item id.
 * GetFileName adopts the found date and run before building the name. The values stay on the
 * instance, so later items in the same run skip the search.
 */
using System;
using System.IO;

namespace Syrinex.Direct.Imaging
{
    public class SearchingImageProvider : LocalFileImageProvider
    {
        /// <summary>
        /// Wildcard masks shaped like a yyyyMMdd date folder name, a hyphenated GUID run folder
        /// name, and any file-name tail.
        /// </summary>
        private const string DateDirMask = "????????";
        private const string ItemImageMask = "*";
        private const string RunDirMask = "????????-????-????-????-????????????";

        public SearchingImageProvider()
            : base(
                Guid.Empty,
                DateTime.MinValue)
        {
        }

        public SearchingImageProvider(Guid id, DateTime processingDate) : base(id, processingDate)
        {
        }

        public override string GetFileName(ImageType type, CaptureItemBase item)
        {
            if ((Date == DateTime.MinValue && RunId == Guid.Empty) ||
                ContainsImages(GetRunDirectory(), item.Id) == false)
            {
                // If nothing is found, both fields reset to their unset values and
                // base.GetFileName throws "Invalid Date".
                FindDirectory(item.Id, out Date, out RunId);
            }

            return base.GetFileName(type, item);
        }

        /// <summary>
        /// Returns the first match in the order Directory.GetDirectories lists the folders.
        /// </summary>
        private void FindDirectory(Guid itemId, out DateTime date, out Guid runId)
        {
            string dir = BaseDirectory;
            string[] dirs = Directory.GetDirectories(dir, DateDirMask);

            foreach (string dateDir in dirs)
            {
                if (FindRun(dateDir, itemId, out runId))
                {
                    string dateDirName = Path.GetFileName(dateDir);
                    // A folder that fits the mask but is not a yyyyMMdd date makes ParseExact
                    // throw FormatException. A non-GUID run folder makes new Guid throw in the
                    // same way.
                    date = DateTime.ParseExact(dateDirName, DateFormat, System.Globalization.CultureInfo.CurrentCulture);
                    return;
                }
            }
            date = DateTime.MinValue;
            runId = Guid.Empty;
        }

        private bool FindRun(string dateDir, Guid itemId, out Guid runId)
        {
            string[] runDirs = Directory.GetDirectories(dateDir, RunDirMask);
            foreach (string runDir in runDirs)
            {
                if (ContainsImages(runDir, itemId))
                {
                    string runIdString = Path.GetFileName(runDir);
                    runId = new Guid(runIdString);
                    return true;
                }
            }
            runId = Guid.Empty;
            return false;
        }

        private bool ContainsImages(string runDir, Guid itemId)
        {
            if (!Directory.Exists(runDir))
                return false;
            // The mask "<itemId>*" matches any file whose name begins with the item id, whatever
            // the type or extension.
            string[] files = Directory.GetFiles(runDir, itemId + ItemImageMask);
            if (files != null && files.Length > 0)
                return true;
            return false;
        }
    }
}
