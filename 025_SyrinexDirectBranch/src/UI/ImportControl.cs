/*
 * Provides the import screen, the counterpart of the extraction screen with the label roles
 * swapped. Its source grid lists the runs in the import file, and its destination grid lists the
 * runs imported to the Capture Engine. The nested StateAdapter maps each RunViewState to import
 * wording for the run summary control. The source label's tooltip starts disabled and is enabled
 * once SetZipFileDescription names the file. A press of the Go button goes through
 * OnProcessRequested.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;

using Syrinex.Direct.Branch.Extract;

namespace Syrinex.Direct.Branch.UI
{
    public class ImportControl : ProcessControl, IExtractionScreen
    {
        /// <summary>
        /// Uses the same scheme as the extraction adapter but with import wording; states not
        /// listed give an empty string.
        /// </summary>
        public class StateAdapter : IRunStateUIAdapter
        {
            public string GetDescription(RunViewState state)
            {
                switch (state.Current)
                {
                    case RunStates.Init:
                        return "Init";
                    case RunStates.Ready:
                        return "Ready for Import";
                    case RunStates.Failure:
                        return "Unable to Import Run";
                    case RunStates.Error:
                        return "Error";
                    case RunStates.Completed:
                        return "Imported to Capture Engine";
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
        }

        public ImportControl()
        {
            ButtonText = "Import";
            // This is placeholder text until SetZipFileDescription replaces it with the file name.
            lblSourceGrid.Text = "Runs in file: ";
            lblDestGrid.Text = "Runs Imported to Capture Engine";

            // Selects the Import button; unlike the extraction screen, no image is passed to a
            // base constructor here.
            this.GoButton = UserButtons.Import;

            Adapter = new StateAdapter();
            this.runSummaryControl1.StateAdapter = Adapter;


            // Disables the tooltip so the source label shows none until a file has been described.
            if (ultraToolTipManager1.GetUltraToolTip(lblSourceGrid) != null)
                ultraToolTipManager1.GetUltraToolTip(lblSourceGrid).Enabled = DefaultableBoolean.False;
        }

        #region Control event handlers
        protected override void btnGo_Click(object sender, EventArgs e)
        {
            // Exceptions from the request are traced under Debug and shown as a generic error
            // instead of propagating.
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
            this.sourceViewBindingSource.DataSource = data;
        }

        public void SetDestinationData(BindingList<IRunView> data)
        {
            this.runViewBindingSource.DataSource = data;
        }

        public void SetZipFileDescription(string desc, string toolTipText)
        {
            // Here the file name goes on the source label, because the file is where the runs are
            // imported from.
            lblSourceGrid.Text = desc; //file name

            // The tooltip text is set and enabled only if a tooltip is registered for the label,
            // which undoes the constructor's disabling.
            if (ultraToolTipManager1.GetUltraToolTip(lblSourceGrid) != null)
            {
                ultraToolTipManager1.GetUltraToolTip(lblSourceGrid).ToolTipText = toolTipText;
                ultraToolTipManager1.GetUltraToolTip(lblSourceGrid).Enabled = DefaultableBoolean.True;
            }
        }
        #endregion
    }
}
