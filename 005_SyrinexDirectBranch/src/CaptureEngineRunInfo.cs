using System;
using System.Collections.Generic;
using System.IO;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// A <see cref="CaptureRunInfo"/> class that retrieves data from the Capture Engine.
    /// </summary>
    public class CaptureEngineRunInfo : CaptureRunInfo
    {
        #region Private Members
        /// <summary>
        /// Empty marks the path as not yet computed; GetFileName fills it on first use.
        /// </summary>
        private string FilePath = string.Empty;
        private CaptureEngineAdapter Adapter;                   //! The engine adapter
        private BranchManager Manager;
        #endregion Private Members

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="adapter">The <see cref="CaptureEngineAdapter"/> used to retrieve run data.</param>
        /// <param name="mgr">The <see cref="BranchManager"/> object containing shared data.</param>
        public CaptureEngineRunInfo(CaptureEngineAdapter adapter, BranchManager mgr)
        {
            Adapter = adapter;
            Manager = mgr;
        }
        #endregion Constructor

        #region Static Methods
        /// <summary>
        /// Returns an array of CaptureEngineRunInfo given
        /// an array of CaptureRunInfo.
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="adapter"></param>
        /// <param name="mgr"></param>
        /// <returns></returns>
        public static CaptureEngineRunInfo[] FromArray(CaptureRunInfo[] infos,
                                                        CaptureEngineAdapter adapter,
                                                        BranchManager mgr)
        {
            List<CaptureEngineRunInfo> engineInfos = new List<CaptureEngineRunInfo>();

            // Throws if infos is null; an empty array gives an empty result.
            foreach (CaptureRunInfo info in infos)
            {
                CaptureEngineRunInfo cenInfo = new CaptureEngineRunInfo(adapter, mgr);
                // Copies the server-side values, including Id, which names the cache file.
                cenInfo.CopyFrom(info);
                engineInfos.Add(cenInfo);
            }

            return engineInfos.ToArray();
        }
        #endregion Static Methods

        #region CaptureRunInfo Overrides
        /// <summary>
        /// Override GetCaptureRun to get it from the Capture Engine
        /// if it wasn't cached yet.
        /// </summary>
        /// <returns></returns>
        public override CaptureRun GetCaptureRun()
        {
            CaptureRunSerializer serializer = new CaptureRunSerializer();
            serializer.EnableDataProtection = Manager.DataRepository.Cache.EnableDataProtection;
            serializer.DataProtectionEntropy = Manager.DataRepository.Cache.DataProtectionEntropy;

            CaptureRun run = null;

            try
            {
                // A cached copy on disk is used first; any read or rebuild failure is logged and
                // falls back to the server.
                if (File.Exists(GetFileName()))
                {
                    run = serializer.Deserialize(GetFileName());
                    // A deserialized run needs rebuilding against the adapter before it can load
                    // data from the server.
                    CaptureEngineAdapter.BuildClientInstance(run, this.Adapter);
                }
            }
            catch (Exception e)
            {
                Auditor.LogEvent("Cannot read cached run from disk, server will be used instead. " + e.Message, System.Diagnostics.EventLogEntryType.Warning);
                run = null;
            }

            // Also reached when the file exists but deserializing it threw.
            if (run == null)
            {
                using (new ProgressFormWrapper(Manager.SplashImage))
                {
                    // The fetched run is written to disk, so the next call reads it from the
                    // cache. Errors here are not caught and reach the caller.
                    run = Adapter.GetCaptureRun(this.Id);

                    // cache the data
                    if (!Directory.Exists(Path.GetDirectoryName(GetFileName())))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(GetFileName()));
                    }
                    // Uses the same data-protection settings as the reader above, so the cached
                    // file can be read back.
                    serializer.Serialize(GetFileName(), run);
                }
            }

            return run;
        }

        private string GetFileName()
        {
            if (FilePath == string.Empty)
            {
                // Cache file is the run id plus ".xml" inside the engine cache directory, and is
                // fixed once computed.
                FilePath = Path.Combine(CaptureEngineCacheDirectoryInfo.GetDirectoryFull(), this.Id.ToString() + ".xml");
            }
            
            return FilePath;
        }
        #endregion CaptureRunInfo Overrides
    }
}
