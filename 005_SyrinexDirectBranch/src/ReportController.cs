/*
 * Lists the report definitions (.rdlc files) in a directory inside a reports control and handles
 * the control's requests to run reports. Each report or sub-report runs through the branch
 * manager's adapter while a progress form is shown. The resulting data set, the report path and
 * the branch name are then pushed back into the control to be rendered. Failures are logged and
 * shown in a message box instead of being thrown.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Syrinex.Direct.Gui.Controls;
using Syrinex.Gui.Forms;

using Syrinex.Direct.Branch.Properties;

namespace Syrinex.Direct.Branch
{
    public class ReportController
    {
        public BranchManager Manager;
        public ReportsControl ReportsControl;
        public string ReportsDirectory;

        public ReportController( BranchManager manager, ReportsControl control, string reportsDirectory )
        {
            Manager = manager;
            ReportsControl = control;
            ReportsDirectory = reportsDirectory;
        }


        /// <summary>
        /// Safe to call more than once: each handler is detached before it is attached, so it is
        /// never subscribed twice.
        /// </summary>
        public void Activate()
        {
            ReportsControl.Enabled = false;

            ReportsControl.ClearReportNames();
            ReportsControl.GenerateReport -= ReportsControl_GenerateReport;
            ReportsControl.GenerateReport += ReportsControl_GenerateReport;
            ReportsControl.GenerateSubReportData -= ReportsControl_GenerateSubReportData;
            ReportsControl.GenerateSubReportData += ReportsControl_GenerateSubReportData;

            DirectoryInfo di = new DirectoryInfo( ReportsDirectory );
            // A missing directory shows a message. An existing directory with no .rdlc files
            // leaves the control disabled without any message.
            if ( di.Exists )
            {
                FileInfo[] files = di.GetFiles( "*.rdlc" );
                foreach ( FileInfo file in files )
                {
                    // "Daily.rdlc" is listed as "Daily". GenerateReport adds ".rdlc" back to
                    // rebuild the path. Replace removes every occurrence of ".rdlc", not just the
                    // extension.
                    ReportsControl.AddReportName( file.Name.Replace( ".rdlc", String.Empty ) );
                    if ( !ReportsControl.Enabled ) ReportsControl.Enabled = true;
                }
            }
            else
                GenericMessageBox.Show( Resources.MessageNoReportsFound );
        }

        /// <summary>
        /// On any exception the error is traced and shown, and null is returned to the control
        /// instead of data.
        /// </summary>
        private DataSet ReportsControl_GenerateSubReportData( string subReportName, Guid id, DateTime startDate, DateTime endDate, string branchName )
        {
            try
            {
                using ( new ProgressFormWrapper( Manager.SplashImage ) )
                    return Manager.Adapter.ExecuteSubReport( subReportName, id, startDate, endDate, branchName );
            }
            catch ( Exception ex )
            {
                Trace.WriteLine( ex.ToString() );
                GenericMessageBox.Show( ReportsControl, Resources.MessageReportExecutionException, Resources.TitleError, MessageBoxButtons.OK, MessageBoxIcon.Error );
                return null;
            }
        }

        /// <summary>
        /// Branch and institution names come from the CaptureRun defaults, not from the control.
        /// </summary>
        private void ReportsControl_GenerateReport( string reportName, DateTime startDate, DateTime endDate )
        {
            DataSet ds;
            try
            {
                using ( new ProgressFormWrapper( Manager.SplashImage ) )
                    ds = Manager.Adapter.ExecuteReport( reportName, startDate, endDate, CaptureRun.DefaultBranchName, CaptureRun.DefaultInstitutionName );
            }
            catch ( Exception ex )
            {
                Trace.WriteLine( ex.ToString() );
                GenericMessageBox.Show( ReportsControl, Resources.MessageReportExecutionException, Resources.TitleError, MessageBoxButtons.OK, MessageBoxIcon.Error );
                // Returns before refreshing, so the report already on screen stays unchanged after
                // a failure.
                return;
            }

            string reportPath = Path.Combine( ReportsDirectory, reportName + ".rdlc" );
            RefreshReport( reportPath, ds, CaptureRun.DefaultBranchName );
        }

        /// <summary>
        /// Public, so any report path and data set can be displayed, not only those produced by
        /// GenerateReport.
        /// </summary>
        public void RefreshReport( string reportPath, DataSet reportData, string branchName )
        {
            ReportsControl.Branch = branchName;
            ReportsControl.ReportPath = reportPath;
            ReportsControl.ReportData = reportData;
            ReportsControl.RefreshReport();
        }
    }
}
