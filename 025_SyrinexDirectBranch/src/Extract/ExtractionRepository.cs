using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.Direct.Client;

namespace Syrinex.Direct.Branch.Extract
{
    /// <summary>
    /// The capture engine side of extraction: the runs it holds and the extraction of one run.
    /// </summary>
    public class ExtractionRepository
    {
        private readonly CaptureEngineAdapter _adapter;

        public ExtractionRepository(CaptureEngineAdapter adapter)
        {
            _adapter = adapter;
        }

        public IEnumerable<CaptureRun> GetAvailableRuns()
        {
            return _adapter.GetAvailableRunIds().Select(id => _adapter.GetCaptureRun(id)).Where(r => r != null).ToList();
        }

        public CaptureRun ExtractRun(Guid id)
        {
            return _adapter.ExtractRun(id, DirectClientApplication.BRANCH);
        }
    }

    /// <summary>
    /// The capture engine side of import: a run read from a file is registered with the engine.
    /// </summary>
    public class CEImportRepository
    {
        private readonly CaptureEngineAdapter _adapter;

        public CEImportRepository(CaptureEngineAdapter adapter)
        {
            _adapter = adapter;
        }

        public void ImportRun(CaptureRun run)
        {
            _adapter.RegisterRun(run);
        }
    }
}
