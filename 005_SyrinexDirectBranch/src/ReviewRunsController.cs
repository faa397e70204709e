using System;
using System.Collections.Generic;
using Syrinex.Direct.Gui.Controls;
using System.Windows.Forms;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Gui.Forms;
using DeviceConfiguration = Syrinex.Direct.Configuration.DeviceConfiguration;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Controller for the review control. This contains common logic between
    /// controlling the review control in a form as well as an ActiveX control.
    /// </summary>
    public class ReviewRunsController : IDisposable
    {
        #region Public Members
        public BranchManager Manager;

        public CaptureRunCollectionReviewControl ReviewControl;
        #endregion Public Members

        #region Private Members
        private bool _disposed = false;
        #endregion Private Members

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="control"></param>
        public ReviewRunsController(BranchManager manager, CaptureRunCollectionReviewControl control)
        {
            Manager = manager;
            ReviewControl = control;
            try
            {
                // A MissingMethodException here is logged as a warning and construction continues,
                // leaving the control without a device configuration.
                this.updateDeviceConfiguration(manager.DeviceConfiguration);
            }
            catch (MissingMethodException ex)
            {
                Auditor.LogEvent(ex.ToString(), System.Diagnostics.EventLogEntryType.Warning);
            }

            // Unsubscribed again in Dispose; searches after disposal return early.
            ReviewControl.SearchRequested += ReviewForm_SearchRequested;

            ReviewControl.GuiConfig = manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
            ReviewControl.CaptureRunControlConfig = manager.Configs.CaptureRunControlConfiguration;
            // Only ImageType.Generated maps to BestFit; every other configured type shows the
            // original format.
            ReviewControl.DefaultImageFormat = manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.DefaultImageFormat == DepositGateway.Configuration.ImageType.Generated ? ImageFormat.BestFit : ImageFormat.OriginalFormat;
        }
        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// Updates the device configuration in the controls.
        /// </summary>
        /// <param name="config"></param>
        private void updateDeviceConfiguration(DeviceConfiguration config)
        {
            ReviewControl.DeviceConfig = config;
        }

        /// <summary>
        /// This function is called when the form wants to retrieve review data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReviewForm_SearchRequested(object sender, EventArgs e)
        {
            OnSearchRequested();
        }

        /// <summary>
        /// Loads all the runs for the selected date and status.
        /// </summary>
        private void OnSearchRequested()
        {
            // The control may still raise SearchRequested after Dispose, so a disposed controller
            // ignores it.
            if (_disposed == true)
            {
                return;
            }

            CaptureRunCollection cachedRuns = new CaptureRunCollection();
            CaptureRunInfo[] reviewableRuns = null;

            // Always clear the current run first.
            // Clear just to save memory.
            if (ReviewControl.Runs != null)
            {
                // Drops the previous results before loading, so an error path below leaves the
                // control empty rather than showing stale runs.
                ReviewControl.Runs = null;
            }

            // If the user is requesting completed runs, we already have it in the cache so don't even bother asking for it off the engine.
            if (ReviewControl.SelectedRunStatus == CaptureRunReviewStatus.Complete || ReviewControl.SelectedRunStatus == CaptureRunReviewStatus.All)
            {
                try
                {
                    // Completed runs come only from the local cache, so Complete and All both read
                    // it here.
                    cachedRuns = Manager.DataRepository.Cache.RetrieveCachedRuns(ReviewControl.SelectedProcessingDate, CaptureRun.DefaultBranchName, true);
                }
                catch
                {
                    // A cache failure aborts the whole search; no server call is made and the list
                    // stays empty.
                    GenericMessageBox.Show(ReviewControl, Properties.Resources.MessageCannotRetreiveRunsFromCache, Properties.Resources.TitleSearchError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewControl.Runs = null;
                    return;
                }
            }

            // No need to call the engine if the request is just for complete items, since they're all in the cache
            if (ReviewControl.SelectedRunStatus != CaptureRunReviewStatus.Complete)
            {
                // Every status except Complete goes to the server; All therefore reads both cache
                // and server.
                try
                {
                    using (new ProgressFormWrapper(Manager.SplashImage))
                    {
                        // Server results are wrapped as CaptureEngineRunInfo so that opening a run
                        // later fetches and caches it on demand. The adapter is cast, so it must
                        // be a CaptureEngineAdapter.
                        reviewableRuns = CaptureEngineRunInfo.FromArray(Manager.DataRepository.Adapter.GetReviewableCaptureRunInfos(
                                                                        this.ReviewControl.SelectedRunStatus,                               // status of runs to retrieve
                                                                        this.ReviewControl.SelectedProcessingDate,                          // the processing date
                                                                        CaptureRun.DefaultBranchName,                                       // the retail unit = branch
                                                                        false), (CaptureEngineAdapter)this.Manager.DataRepository.Adapter, Manager);         // do not include pictures
                    }
                }
                catch
                {
                    // Any server error, including a failed cast, discards the cached runs already
                    // read and shows nothing.
                    GenericMessageBox.Show(ReviewControl, Properties.Resources.MessageCannotRetrieveRunsFromCE, Properties.Resources.TitleSearchError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewControl.Runs = null;
                    return;
                }
            }

            // Merge the results into the final collection
            List<CaptureRunInfo> runs = new List<CaptureRunInfo>();
            // Stays an empty collection when the status is not Complete or All, so this loop then
            // adds nothing.
            if (cachedRuns != null)
            {
                foreach (CaptureRun run in cachedRuns)
                {
                    // Cached runs and server runs are appended without removing duplicates.
                    runs.Add(new CaptureRunInfo(run));
                }
            }

            if (reviewableRuns != null)
            {
                foreach (CaptureRunInfo run in reviewableRuns)
                {
                    runs.Add(run);
                }
            }

            // Sort the results so they're in chronological order
            runs.Sort(CaptureRunInfo.CreatedComparison);

            // Assigned even when empty, so an empty array here means the search ran and found no
            // runs.
            ReviewControl.Runs = runs.ToArray();
        }
        #endregion Private Methods

        #region IDisposable Members
        public void Dispose()
        {
            // Guarded so repeated Dispose calls unsubscribe and reset only once.
            if (_disposed == false)
            {
                ReviewControl.SearchRequested -= ReviewForm_SearchRequested;

                // Clear the current run.
                ReviewControl.Reset();

                // Set last, so a failing Reset leaves the controller marked as not disposed.
                _disposed = true;
            }
        }
        #endregion IDisposable Members
    }
}
