using System;
using System.ComponentModel;

namespace Syrinex.Direct.Branch.Extract
{
    public enum RunStates { Init, Ready, Failure, Error, Completed }

    /// <summary>
    /// The state of one run on the extract or import screen; Message holds the reason of a
    /// failure or error.
    /// </summary>
    public class RunViewState
    {
        public RunStates Current { get; set; }
        public string Message { get; set; }
        public override string ToString() { return Current.ToString(); }
    }

    /// <summary>
    /// One row of the source or destination grid.
    /// </summary>
    public interface IRunView
    {
        Guid Id { get; }
        string Branch { get; }
        DateTime ProcessingDate { get; }
        int Items { get; }
        decimal Amount { get; }
        RunViewState State { get; }
    }

    public class RunView : IRunView
    {
        public RunView(CaptureRun run, RunStates state)
        {
            Run = run;
            State = new RunViewState { Current = state };
        }
        [Browsable(false)]
        public CaptureRun Run { get; set; }
        public Guid Id { get { return Run.Id; } }
        public string Branch { get { return Run.BranchName; } }
        public DateTime ProcessingDate { get { return Run.ProcessingDate; } }
        public int Items { get { return Run.ItemCount; } }
        public decimal Amount { get { return (decimal)Run.TotalDebits.Value; } }
        public RunViewState State { get; private set; }
    }

    /// <summary>
    /// The screen of the extract and import panes: the file it works on, the source runs and the
    /// runs already moved.
    /// </summary>
    public interface IExtractionScreen
    {
        event EventHandler<EventArgs<bool>> OpenFileRequested;
        event EventHandler ClearRequested;
        event EventHandler LoadRunsRequested;
        event EventHandler ProcessRequested;

        /// <summary>Asks for the run file and its password; null when the user cancels.</summary>
        CaptureRunZipInfo AskZipFile(bool newFile);
        void ShowError(string message);
        void SetSourceData(BindingList<IRunView> data);
        void SetDestinationData(BindingList<IRunView> data);
        void SetZipFileDescription(string desc, string toolTipText);
    }
}
