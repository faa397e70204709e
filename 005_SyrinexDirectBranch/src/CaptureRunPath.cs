/*
 * Parses a capture run file path laid out as cache folder, a date-named folder, one more folder,
 * then a file named by the run's GUID, into its run id, processing date and cache root.
 */
using System;
using System.IO;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch
{
    [System.Diagnostics.DebuggerDisplay("RunId = {RunId} FullPath = {FullPath} ProcessingDate = {ProcessingDate} FileName = {FileName} CachePath = {CachePath}")]
    public class CaptureRunPath
    {
        public Guid RunId { get; set; }
        public string FullPath { get; set; }
        public DateTime ProcessingDate { get; set; }
        public string FileName { get; set; }
        public string CachePath { get; set; }

        /// <summary>
        /// Constructs a CaptureRun Path from the specified path.
        /// throws exception if the file is not available.
        /// </summary>
        /// <param name="fullPath">The path to the CaptureRun.</param>
        public CaptureRunPath(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
            // Throws if the file name without extension is not a GUID.
            RunId = new Guid(Path.GetFileNameWithoutExtension(fullPath));
            // The grandparent folder's name is the processing date and its own parent is the cache
            // root; for X\D\S\G.run, CachePath is X and the date is parsed from D.
            var parent = Path.GetDirectoryName(Path.GetDirectoryName(fullPath));
            CachePath = Path.GetDirectoryName(parent);
            ProcessingDate = DateTime.ParseExact(Path.GetFileName(parent),
                                                 DataCacheUtility.DateFormat,
                                                 System.Globalization.CultureInfo.CurrentCulture);
        }

        public bool Exists()
        {
            return File.Exists(FullPath);
        }

        /// <summary>
        /// Returns null instead of throwing when any part of the path fails to parse.
        /// </summary>
        public static CaptureRunPath TryParse(string path)
        {
            try
            {
                var p = new CaptureRunPath(path);
                return p;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
