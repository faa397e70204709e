/*
 * Reads and changes a capture run's processing stage, status, recall source and submit id through
 * named transitions. IsEngine and IsPending group stages; ReadyForEngineUpdate and
 * ReadyForServerUpdateLocked count as both. The submit and reject transitions test IsEngine first,
 * so a run already at the engine moves to the "update" variant of the next stage. It is built by
 * CaptureRun.State, which caches one instance per run.
 */
using System;

namespace Syrinex.Direct
{
    public class CaptureRunState
    {
        private CaptureRun Run;

        public CaptureRunState(CaptureRun run)
        {
            Run = run;
        }

        public bool IsEngine()
        {
            // True for the Engine stage and for the stages that follow an engine submission:
            // awaiting update, locked for server update, or rejected on update.
            return
                Run.Stage == ProcessingStage.Engine ||
                Run.Stage == ProcessingStage.ReadyForEngineUpdate ||
                Run.Stage == ProcessingStage.ReadyForServerUpdateLocked ||
                Run.Stage == ProcessingStage.RejectedByEngineUpdate;
        }

        public bool IsRecall()
        {
            return Run.RecalledFrom != DepositStageType.None;
        }

        public bool IsPending()
        {
            return
                Run.Stage == ProcessingStage.ReadyForEngine ||
                Run.Stage == ProcessingStage.ReadyForEngineUpdate ||
                Run.Stage == ProcessingStage.ReadyForServerLocked ||
                Run.Stage == ProcessingStage.ReadyForServerUpdateLocked;
        }

        /// <summary>
        /// Marks the run as recalled from the capture engine and closed. It clears SubmitId so a
        /// later submission gets a new one.
        /// </summary>
        public void OnRecalledFromEngine()
        {
            Run.RecalledFrom = DepositStageType.CaptureEngine;
            Run.Stage = ProcessingStage.Engine;
            Run.Status = CaptureRunStatus.Closed;
            Run.SubmitId = Guid.Empty;
        }

        /// <summary>
        /// Reopens the run for the given user and records the local time of activation.
        /// </summary>
        public void OnActivated(string userName)
        {
            Run.Status = CaptureRunStatus.Open;
            Run.LastActivated = System.DateTime.Now;
            Run.UserName = userName;
        }

        /// <summary>
        /// Both paths close the run. Online submission goes straight to Engine. Offline submission
        /// queues ReadyForEngineUpdate when the run is already in an engine stage, and
        /// ReadyForEngine otherwise.
        /// </summary>
        public void OnSubmit(bool online)
        {
            if (online)
            {
                Run.Stage = ProcessingStage.Engine;
                Run.Status = CaptureRunStatus.Closed;
            }
            else
            {
                // Run.State returns the cached instance, so this checks the same run's current
                // stage before it is overwritten.
                if (Run.State.IsEngine())
                {
                    Run.Stage = ProcessingStage.ReadyForEngineUpdate;
                }
                else
                {
                    Run.Stage = ProcessingStage.ReadyForEngine;
                }
                Run.Status = CaptureRunStatus.Closed;
            }
        }

        /// <summary>
        /// A run in an engine stage becomes RejectedByEngineUpdate, which IsEngine still reports;
        /// any other run becomes RejectedByEngine. Status isn't changed.
        /// </summary>
        public void OnReject()
        {
            if (Run.State.IsEngine())
            {
                Run.Stage = ProcessingStage.RejectedByEngineUpdate;
            }
            else
            {
                Run.Stage = ProcessingStage.RejectedByEngine;
            }
        }
    }
}
