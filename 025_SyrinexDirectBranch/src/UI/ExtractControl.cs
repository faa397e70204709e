/*
 * Provides the extraction screen: a ProcessControl whose Go button reads Extract, whose source
 * grid lists runs on the Capture Engine and whose destination label shows the output file. The
 * nested StateAdapter turns each run's RunViewState into the name and description that the run
 * summary control displays. Callers fill the two grids and the file label through the
 * IExtractionScreen methods. A press of the Go button is passed on through OnProcessRequested,
 * with any failure reported to the user.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

using Syrinex.Direct.Branch.Extract;

namespace Syrinex.Direct.Branch.UI
{

    public class ExtractControl : ProcessControl, IExtractionScreen
    {

        /// <summary>
        /// Maps the five listed RunStates to extraction wording; any other value gives an empty
        /// string for both the name and the description.
        /// </summary>
        public class StateAdapter : IRunStateUIAdapter
        {
            public string GetDescription(RunViewState state)
            {
                switch (state.Current)
                {
                    case RunStates.Init:
                        return "Initializing";
                    case RunStates.Ready:
                        return "Ready to Extract";
                    case RunStates.Failure:
                        return "Unable to Extract Run";
                    case RunStates.Error:
                        return "Error";
                    case RunStates.Completed:
                        return "Extracted to file";
                    default:
                        return "";
                }
            }
            public string GetName(RunViewState state)
            {
                switch (state.Current)
                {
                    case RunStates.Init:
                        return "Init";
                    case RunStates.Ready:
                        return "Ready";
                    case RunStates.Failure:
                        return "Failure";
                    case RunStates.Error:
                        return "Error";
                    case RunStates.Completed:
                        return "Imported";
                    default:
                        return "";
                }
            }

            /// <summary>
            /// Neither method reads this property; both use the state passed to them.
            /// </summary>
            public RunViewState State { get; set; }
        }

        /// <summary>
        /// Hands the Alert resource image to the base constructor, then gives the summary control
        /// the same adapter instance so its labels use extraction wording.
        /// </summary>
        public ExtractControl() : base(Syrinex.Direct.Branch.App.Properties.Resources.Alert.ToBitmap())
        {
            ButtonText = "Extract";
            lblSourceGrid.Text = "Runs Available on Capture Engine";
            Adapter = new StateAdapter();
            this.runSummaryControl1.StateAdapter = Adapter;
        }
        #region Control event handlers
        protected override void btnGo_Click(object sender, EventArgs e)
        {
            // Any exception from the request handlers is written to the Debug trace category and
            // reported in a generic error box, so it never escapes the click handler.
            try
            {
                OnProcessRequested();
            }
            catch (Exception se)
            {
                Trace.WriteLine(se.ToString(), "Debug");
                Syrinex.Gui.Forms.GenericMessageBox.Show(this,
                    "Error Processing Request.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

        }

        #endregion


        #region IExtractionScreen Members

        public void SetSourceData(BindingList<IRunView> data)
        {
            // Setting DataSource replaces whatever list the source grid was bound to before.
            this.sourceViewBindingSource.DataSource = data;
        }

        public void SetDestinationData(BindingList<IRunView> data)
        {
            this.runViewBindingSource.DataSource = data;
        }

        public void SetZipFileDescription(string desc, string toolTipText)
        {
            lblDestGrid.Text = desc; //file name

            // The text is updated only when a tooltip is already registered for the label;
            // otherwise the tooltip argument is ignored.
            if (ultraToolTipManager1.GetUltraToolTip(lblDestGrid) != null)
                ultraToolTipManager1.GetUltraToolTip(lblDestGrid).ToolTipText = toolTipText;
        }
        #endregion
    }
}
