using System;
using Syrinex.Direct.Gui.Forms;
using System.Threading;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Class that updates a <see cref="CaptureItemCollectionForm"/> on the availability of the Capture Engine
    /// on a background thread while the form is loaded in memory.
    /// </summary>
    internal class CaptureEngineStatusUpdater : IDisposable
    {
        #region Private Members
        private CaptureItemCollectionForm _form;
        private BranchManager _mgr;
        private Timer _engineStatusTimer = null;
        #endregion Private Members

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mgr">The branch manager.</param>
        /// <param name="form">The form to update.</param>
        public CaptureEngineStatusUpdater(BranchManager mgr, CaptureItemCollectionForm form)
        {
            _mgr = mgr;
            _form = form;
            // Created stopped; it starts only when the form loads.
            _engineStatusTimer = new Timer(EngineTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
            _form.Load += this._form_Load;
        }
        #endregion Constructor

        #region Private Methods
        private void _form_Load(object sender, EventArgs e)
        {
            // First check after 1 second, then once a minute.
            _engineStatusTimer.Change(1000, 60000);
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread, so SetEngineStatus is called from off
        /// the UI thread.
        /// </summary>
        private void EngineTimerCallback(object state)
        {
            try
            {
                // if the form isn't loaded and visible then
                // don't waste time
                if ((_form == null) || (_form.Visible == false) || (_mgr == null) || !_form.IsHandleCreated)
                {
                    // Skips polling while the form is hidden or has no window handle yet.
                    return;
                }

                bool status = _mgr.IsConnectionAvailable();
                _form.SetEngineStatus(status);
            }
            catch (Exception e)
            {
                // Exceptions are logged, because an unhandled exception on a timer thread would
                // end the process.
                Auditor.LogError(e);
            }
        }
        #endregion Private Methods

        #region IDisposable Members
        public void Dispose()
        {
            // A callback already running may still finish after the timer is disposed.
            _engineStatusTimer.Dispose();
            _form.Load -= this._form_Load;
        }
        #endregion
    }
}
