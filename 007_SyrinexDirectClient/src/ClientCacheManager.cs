/*
 * Stores capture runs as XML files in a folder tree grouped by processing date and run id, and
 * keeps a separate list of run files waiting for upload. ClientCacheManager holds the runs that
 * are open in memory in a dictionary guarded by a lock. It writes them through
 * CaptureRunSerializer on register, on unregister and on Flush, and answers reads from memory
 * first and from disk otherwise. Date folders are found by parsing folder names, so any folder
 * whose name does not parse is ignored. TemporaryStorageList starts from a saved list file, adds
 * every cached run whose state is pending, and writes only its own list back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Client
{
    /// <summary>
    /// The client's run cache on disk: each run is kept as
    /// CachePath\yyyyMMdd\{runId}\{runId}.xml beside its images.
    /// </summary>
    public interface IClientCacheManager
    {
        bool AllowOfflineRunSubmit { get; set; }
        int CacheLifeDays { get; set; }
        string CachePath { get; set; }
        string DataProtectionEntropy { get; set; }
        bool EnableDataProtection { get; set; }

        void Start();
        void Stop();
        void Flush();
        void RegisterRun(CaptureRun run);
        void Unregister(CaptureRun run);
        void SaveRun(CaptureRun run);
        string GetRunPath(CaptureRun run);
        CaptureRun GetCaptureRun(string path);
        CaptureRun RetrieveCachedRun(Guid runId);
        CaptureRunCollection RetrieveCachedRuns();
        CaptureRunCollection RetrieveCachedRuns(ProcessingStage stage);
        CaptureRunCollection RetrieveCachedRuns(DateTime processingDate, string branchName, bool completedOnly);
        List<string> RetrieveCachedRunFiles(DateTime processingDate);
        List<DateTime> GetCachedDates();
        bool HasBackup(CaptureRun run);
        void RestoreBackup(CaptureRun run);
    }

    /// <summary>
    /// Keeps the registered runs (the ones open in the client) and writes them on Flush. A save
    /// first copies the previous file to a backup that is deleted once the new file is written,
    /// so a backup left behind marks a save that did not finish.
    /// </summary>
    public class ClientCacheManager : IClientCacheManager
    {
        /// <summary>
        /// Appended to the full file name, so the backup of {id}.xml is {id}.xml.bak in the same
        /// folder.
        /// </summary>
        private const string BackupExtension = ".bak";
        /// <summary>
        /// Open runs keyed by run id. The dictionary is also the lock object for every access,
        /// including the saves done inside Flush and Unregister.
        /// </summary>
        private readonly Dictionary<Guid, CaptureRun> _registered = new Dictionary<Guid, CaptureRun>();
        /// <summary>
        /// Null until assigned; the CachePath getter then falls back to the image provider's
        /// default directory.
        /// </summary>
        private string _cachePath;

        public bool AllowOfflineRunSubmit { get; set; }

        /// <summary>
        /// Date folders older than this many days are deleted when the cache starts; 0 keeps all.
        /// </summary>
        public int CacheLifeDays { get; set; }

        public string DataProtectionEntropy { get; set; }

        public bool EnableDataProtection { get; set; }

        public string CachePath
        {
            // Assigning null brings the fallback back.
            get { return _cachePath ?? Imaging.ImageFileProviderBase.DefaultDirectory; }
            set { _cachePath = value; }
        }

        public void Start()
        {
            // Zero or a negative value skips cleaning entirely.
            if (CacheLifeDays > 0)
                DataCacheUtility.CleanCache(CacheLifeDays, CachePath);
        }

        public void Stop()
        {
            // Stopping writes every open run one more time; the runs stay registered.
            Flush();
        }

        public void Flush()
        {
            lock (_registered)
            {
                // ToList snapshots the values before saving. The lock is held throughout, so
                // RegisterRun and Unregister on other threads wait until every run has been
                // written.
                foreach (CaptureRun run in _registered.Values.ToList())
                    SaveRun(run);
            }
        }

        public void RegisterRun(CaptureRun run)
        {
            // A null run is ignored rather than throwing.
            if (run == null)
                return;
            // Registering the same Id again replaces the earlier instance.
            lock (_registered)
                _registered[run.Id] = run;
            // Saved after the lock is released, so the run is on disk as soon as RegisterRun
            // returns.
            SaveRun(run);
        }

        public void Unregister(CaptureRun run)
        {
            if (run == null)
                return;
            lock (_registered)
            {
                // Only a run that was registered gets a final write; unregistering an unknown run
                // leaves the disk untouched.
                if (_registered.Remove(run.Id))
                    SaveRun(run);
            }
        }

        public string GetRunPath(CaptureRun run)
        {
            string id = run.Id.ToString();
            // The folder and the file share the same Guid name. RetrieveCachedRunFiles relies on
            // this when it looks for a file named after its folder.
            return Path.Combine(CachePath, run.ProcessingDate.ToString(DataCacheUtility.DateFormat), id, id + ".xml");
        }

        public void SaveRun(CaptureRun run)
        {
            string path = GetRunPath(run);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // A first save has nothing to back up. If that write fails, no backup exists and
            // HasBackup stays false.
            if (File.Exists(path))
                File.Copy(path, path + BackupExtension, true);
            // If this write throws, the .bak copy stays in place, which is what HasBackup detects.
            NewSerializer().Serialize(path, run);
            // File.Delete does not throw for a missing file, so this step also completes after a
            // first save.
            File.Delete(path + BackupExtension);
        }

        public bool HasBackup(CaptureRun run)
        {
            return File.Exists(GetRunPath(run) + BackupExtension);
        }

        public void RestoreBackup(CaptureRun run)
        {
            string path = GetRunPath(run);
            // Overwrites the current file with the backup. File.Copy throws FileNotFoundException
            // when no backup exists, so check HasBackup first.
            File.Copy(path + BackupExtension, path, true);
            File.Delete(path + BackupExtension);
        }

        public CaptureRun GetCaptureRun(string path)
        {
            // Reads with the protection settings current at call time, not those in force when the
            // file was written.
            return NewSerializer().Deserialize(path);
        }

        /// <summary>
        /// The registered copy when the run is open, else the run read from its file; null when the
        /// cache does not hold it.
        /// </summary>
        public CaptureRun RetrieveCachedRun(Guid runId)
        {
            lock (_registered)
            {
                // An open run comes from memory and can hold changes not yet flushed to its file.
                if (_registered.ContainsKey(runId))
                    return _registered[runId];
            }
            // Searches every date folder in ascending date order and takes the first file whose
            // name matches the id, ignoring case.
            string file = RetrieveCachedRunFiles(DateTime.MinValue)
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), runId.ToString(), StringComparison.OrdinalIgnoreCase));
            return file == null ? null : GetCaptureRun(file);
        }

        public CaptureRunCollection RetrieveCachedRuns()
        {
            // Matches every run, including registered ones, which are returned from memory.
            return ReadRuns(DateTime.MinValue, run => true);
        }

        public CaptureRunCollection RetrieveCachedRuns(ProcessingStage stage)
        {
            return ReadRuns(DateTime.MinValue, run => run.Stage == stage);
        }

        /// <summary>
        /// The runs of one processing date and branch; completedOnly keeps the closed ones.
        /// </summary>
        public CaptureRunCollection RetrieveCachedRuns(DateTime processingDate, string branchName, bool completedOnly)
        {
            // Branch names are compared with ==, so case must match exactly. With completedOnly
            // false, the status is not checked at all.
            return ReadRuns(processingDate, run => run.BranchName == branchName && (!completedOnly || run.Status == CaptureRunStatus.Closed));
        }

        /// <summary>
        /// The run files of one processing date, or of every date for DateTime.MinValue.
        /// </summary>
        public List<string> RetrieveCachedRunFiles(DateTime processingDate)
        {
            var files = new List<string>();
            foreach (DateTime date in GetCachedDates())
            {
                // The comparison uses processingDate.Date, so the time of day is ignored: a value
                // of 14:30 on a given day still matches that day's folder.
                if (processingDate != DateTime.MinValue && date != processingDate.Date)
                    continue;
                foreach (string runDir in Directory.GetDirectories(Path.Combine(CachePath, date.ToString(DataCacheUtility.DateFormat))))
                {
                    // A run folder with no XML file of its own name, for example one holding only
                    // images, is skipped.
                    string file = Path.Combine(runDir, Path.GetFileName(runDir) + ".xml");
                    if (File.Exists(file))
                        files.Add(file);
                }
            }
            return files;
        }

        public List<DateTime> GetCachedDates()
        {
            var dates = new List<DateTime>();
            // A missing cache folder yields an empty list instead of throwing.
            if (!Directory.Exists(CachePath))
                return dates;
            foreach (string dir in Directory.GetDirectories(CachePath))
            {
                DateTime date;
                // Only names that parse exactly in DataCacheUtility.DateFormat count; other
                // folders are skipped.
                if (DateTime.TryParseExact(Path.GetFileName(dir), DataCacheUtility.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    dates.Add(date);
            }
            // Ascending order means RetrieveCachedRun prefers the earliest date when the same run
            // id appears under two dates.
            dates.Sort();
            return dates;
        }

        private CaptureRunCollection ReadRuns(DateTime processingDate, Func<CaptureRun, bool> match)
        {
            var runs = new CaptureRunCollection();
            foreach (string file in RetrieveCachedRunFiles(processingDate))
            {
                // The Guid constructor throws FormatException for a run file whose name is not a
                // Guid, and that aborts the whole read.
                Guid id = new Guid(Path.GetFileNameWithoutExtension(file));
                // Going through RetrieveCachedRun means open runs come from memory, and a file
                // found here is looked up again by id across all dates.
                CaptureRun run = RetrieveCachedRun(id);
                if (run != null && match(run))
                    runs.Add(run);
            }
            return runs;
        }

        private CaptureRunSerializer NewSerializer()
        {
            // A null entropy is passed to the serializer as an empty string.
            return new CaptureRunSerializer { EnableDataProtection = EnableDataProtection, DataProtectionEntropy = DataProtectionEntropy ?? string.Empty };
        }
    }

    /// <summary>
    /// The run files waiting for upload: the list kept in the cache folder, joined with the
    /// cached runs that are pending now. Save keeps the removals.
    /// </summary>
    public class TemporaryStorageList
    {
        public const string FileName = "TemporaryStorageList.xml";
        /// <summary>
        /// Built once and shared by every instance, rather than created for each read or write.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<string>));
        private readonly IClientCacheManager _cache;
        private readonly List<string> _files = new List<string>();

        public TemporaryStorageList(IClientCacheManager cache)
        {
            _cache = cache;
            string listPath = Path.Combine(cache.CachePath, FileName);
            // Without a saved list file, the list starts from the cached runs alone.
            if (File.Exists(listPath))
            {
                using (Stream stream = File.OpenRead(listPath))
                    _files.AddRange((List<string>)Serializer.Deserialize(stream));
            }
            foreach (string file in cache.RetrieveCachedRunFiles(DateTime.MinValue))
            {
                try
                {
                    // Reads each cached run that is not yet listed and adds it only when its state
                    // is pending. A path already in the list is not re-read, even if its run is no
                    // longer pending.
                    if (!_files.Contains(file) && cache.GetCaptureRun(file).State.IsPending())
                        _files.Add(file);
                }
                catch (Exception ex)
                {
                    // A run file that cannot be read is logged and left out, so one bad file does
                    // not stop the list from loading.
                    Auditor.LogError(ex);
                }
            }
        }

        public IEnumerable<string> GetRunFiles()
        {
            // Returns a copy, so a caller may call RemoveRun while looping over it, as
            // ClientRunRepositoryService.RemoveRun does.
            return _files.ToList();
        }

        public bool Contains(Guid runId)
        {
            // Matches on the file name without extension, ignoring case, so a run is found by id
            // whichever date folder holds it.
            return _files.Any(f => string.Equals(Path.GetFileNameWithoutExtension(f), runId.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        public void RemoveRun(string path)
        {
            // Removes the first entry equal to path by exact string comparison; an unknown path
            // does nothing. A removed path whose run is still pending in the cache is added back
            // the next time a list is built.
            _files.Remove(path);
        }

        public void Save()
        {
            Directory.CreateDirectory(_cache.CachePath);
            // Replaces the file with the in-memory list, so the pending runs merged in by the
            // constructor are saved along with the listed ones.
            using (Stream stream = File.Create(Path.Combine(_cache.CachePath, FileName)))
                Serializer.Serialize(stream, _files);
        }
    }
}
