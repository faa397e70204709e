/*
 * Polls whether the engine connection is available and reports the result to a viewer, but only
 * while that viewer is shown. The viewer's VisibleChanged event starts or stops a thread-pool
 * timer, and FormClosing stops it. Each tick asks the BranchManager for availability and passes
 * the answer to the viewer. Dispose releases the timer and unhooks both viewer events.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Syrinex.Direct.Gui.Forms;

namespace Syrinex.Direct.Branch
{
    public class ConnectionListener : IDisposable
    {
        public IEngineConnectionViewer ConnectionViewer;
        public BranchManager Manager;
        public Control Owner;
        
        /// <summary>
        /// Created disabled in the constructor and only armed through Start, so nothing polls until
        /// the viewer becomes visible.
        /// </summary>
        private System.Threading.Timer _engineStatusTimer;

        public ConnectionListener(BranchManager mgr, IEngineConnectionViewer viewer, Control owner)
        {
            Owner = owner;
            Manager = mgr;
            // Passing -1 for both due time and period creates the timer without scheduling any
            // callback.
            _engineStatusTimer = new System.Threading.Timer(EngineTimerCallback, null, -1, -1);

            ConnectionViewer = viewer;
            ConnectionViewer.FormClosing += ConnectionViewer_FormClosing;
            ConnectionViewer.VisibleChanged += ConnectionViewer_VisibleChanged;
        }

        /// <summary>
        /// Runs on a thread-pool thread, so any exception is logged here rather than left to escape
        /// the callback.
        /// </summary>
        protected virtual void EngineTimerCallback(object state)
        {
            try
            {
                // Skips the check while the owner is missing or hidden, or when no manager is set.
                if (Owner == null || !Owner.Visible || Manager == null)
                {
                    return;
                }
                bool engineAvailable = Manager.IsConnectionAvailable();
                ConnectionViewer.SetEngineStatus(engineAvailable);
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
            }
        }

        private void ConnectionViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Stop();
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
            }
        }

        private void ConnectionViewer_VisibleChanged(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                if (((Control)sender).Visible)
                {
                    Start();
                }
                else
                {
                    Stop();
                }
            }
        }

        public void Stop()
        {
            if (_engineStatusTimer != null)
            {
                _engineStatusTimer.Change(-1, -1);
            }
        }
        public void Start()
        {
            if (_engineStatusTimer != null)
            {
                // First check after 1000 ms, then once every 60000 ms (one minute) while visible.
                _engineStatusTimer.Change(1000, 60000);
            }
        }

        public void Dispose()
        {
            if (_engineStatusTimer != null)
            {
                _engineStatusTimer.Dispose();
                ConnectionViewer.FormClosing -= ConnectionViewer_FormClosing;
                ConnectionViewer.VisibleChanged -= ConnectionViewer_VisibleChanged;
            }
        }
    }
}
