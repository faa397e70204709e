/*
 * Collects the branch proxy's configuration files and reports when any of them last changed. The
 * per-kind readers each check that their configured path is non-empty and exists, then list
 * matching files: SQL engine reports, RDLC client reports and XML resources from their whole
 * directory trees, all files directly inside the institution directory, and at most the one
 * sort-pattern zip. GetAllFiles joins those lists, and GetLastModified compares the newest file
 * time with the newest time on the directories themselves. A missing or unset path gives an empty
 * list rather than an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.DepositGateway.Services.BranchProxy
{
    public class BranchProxyConfigFileReader
    {
        /// <summary>
        /// Read on every call, so assigning new paths changes what the next listing or timestamp
        /// check sees.
        /// </summary>
        public BranchProxyConfigurationPaths Paths { get; set; }

        public BranchProxyConfigFileReader(BranchProxyConfigurationPaths paths)
        {
            this.Paths = paths;
        }

        /// <summary>
        /// Newest write time across all watched files and the report, resource and institution
        /// directories with their subfolders. Max throws when no directory is configured.
        /// </summary>
        public DateTime GetLastModified()
        {
            // Empty or null entries are filtered out first; when no file is found at all,
            // DefaultIfEmpty supplies DateTime.MinValue, so any directory time wins the final
            // comparison.
            DateTime fileDate = this.GetAllFiles()
                .Where(file => !String.IsNullOrEmpty(file))
                .Select(path => new FileInfo(path))
                .Select(fi => fi.LastWriteTime).DefaultIfEmpty(DateTime.MinValue).Max();

            // Directory write times are included because adding, removing or renaming a file
            // changes the directory's time even when no remaining file is newer. A directory that
            // does not exist still adds its own LastWriteTime, which .NET reports as a fixed early
            // value instead of throwing.
            DateTime dirDate = new string[]
            { this.Paths.BranchClientReportsDirectory
            , this.Paths.EngineReportsDirectory
            , this.Paths.ResourceDirectory
            , this.Paths.InstitutionDirectory }
            .Where(dir => !String.IsNullOrEmpty(dir))
            .Select(dir => new DirectoryInfo(dir))
            .SelectMany(dir => dir.Exists
                ? new[] { dir }.Concat(dir.GetDirectories("*", SearchOption.AllDirectories))
                : new[] { dir })
            .Select(dir => dir.LastWriteTime).Max();

            // Example: newest file at 10:05 and newest directory at 10:07 gives 10:07.
            return fileDate > dirDate ? fileDate : dirDate;
        }

        /// <summary>
        /// Concatenates the five listings in order: engine reports, client reports, resources,
        /// institution files, sort-pattern zip.
        /// </summary>
        public IEnumerable<string> GetAllFiles()
        {
            return new IEnumerable<string>[] 
              { GetEngineReports()
              , GetBranchClientReports()
              , GetResources()
              , GetInstitutionFiles()
              , GetSortPatternFiles()

              }.SelectMany(e => e);
        }

        /// <summary>
        /// Yields the zip path only when it is set, passes ThrowIfNotValidFilePath, and the file
        /// exists, so the sequence has zero or one element.
        /// </summary>
        public IEnumerable<string> GetSortPatternFiles()
        {
            if (!String.IsNullOrEmpty(this.Paths.SortPatternZip)
                && File.Exists(this.Paths.SortPatternZip.ThrowIfNotValidFilePath()))
                yield return this.Paths.SortPatternZip;
        }

        public IEnumerable<string> GetEngineReports()
        {
            if (!String.IsNullOrEmpty(this.Paths.EngineReportsDirectory))
            {
                DirectoryInfo reportsDir = new DirectoryInfo(this.Paths.EngineReportsDirectory);
                if (reportsDir.Exists)
                {
                    // Refresh reloads the cached directory state before the recursive search.
                    reportsDir.Refresh();
                    return reportsDir.GetFiles("*.sql", SearchOption.AllDirectories).Select(fi => fi.FullName);
                }
            }

            return new string[0];
        }

        public IEnumerable<string> GetBranchClientReports()
        {
            if (!String.IsNullOrEmpty(this.Paths.BranchClientReportsDirectory))
            {
                DirectoryInfo reportsDir = new DirectoryInfo(this.Paths.BranchClientReportsDirectory);
                if (reportsDir.Exists)
                {
                    reportsDir.Refresh();
                    return reportsDir.GetFiles("*.rdlc", SearchOption.AllDirectories).Select(fi => fi.FullName);
                }
            }

            return new string[0];
        }

        public IEnumerable<string> GetResources()
        {
            if (!String.IsNullOrEmpty(this.Paths.ResourceDirectory))
            {
                DirectoryInfo resDir = new DirectoryInfo(this.Paths.ResourceDirectory);
                if (resDir.Exists)
                {
                    resDir.Refresh();
                    return resDir.GetFiles("*.xml", SearchOption.AllDirectories).Select(fi => fi.FullName);
                }
            }

            return new string[0];
        }
        
        /// <summary>
        /// Unlike the other readers, this lists only the top level of the directory and applies no
        /// file pattern.
        /// </summary>
        public IEnumerable<string> GetInstitutionFiles()
        {
            if (!String.IsNullOrEmpty(this.Paths.InstitutionDirectory)
                    && Directory.Exists(this.Paths.InstitutionDirectory))
            {
                return Directory.GetFiles(this.Paths.InstitutionDirectory);
            }

            return new string[0];
        }
    }
}
