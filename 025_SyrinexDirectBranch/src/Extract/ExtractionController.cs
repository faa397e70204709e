/*
 * Drives the extract and import screens. The constructor wires the screen's events to open a run
 * file, clear, reload and process. Opening a file clears both lists, opens a CaptureRunZipFile and
 * lets the subclass fill the lists; processing then sends each Ready run in Source through the
 * subclass's Move and, on success, into Destination. ExtractionController takes runs from the
 * capture engine into the file, and ImportController registers the file's runs with the engine.
 * Zip and the two bound lists are the shared state, and Clear and Dispose release the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch.Extract
{
    /// <summary>
    /// What the extract and import screens share: the open run file and the two run lists.
    /// </summary>
    public abstract class ProcessController : IDisposable
    {
        protected readonly IExtractionScreen Screen;
        protected readonly IThreadDispatcher Dispatcher;
        protected CaptureRunZipFile Zip;
        public BindingList<IRunView> Source = new BindingList<IRunView>();
        public BindingList<IRunView> Destination = new BindingList<IRunView>();

        protected ProcessController(IExtractionScreen screen, IThreadDispatcher dispatcher)
        {
            Screen = screen;
            Dispatcher = dispatcher;
            // Opening a file and loading runs go through Guard, so their exceptions appear as
            // screen errors and do not leave the event handler; Clear and Process are called
            // directly.
            screen.OpenFileRequested += (s, e) => Guard(() => OpenFile(e.EventData));
            screen.ClearRequested += (s, e) => Clear();
            screen.LoadRunsRequested += (s, e) => Guard(LoadRuns);
            screen.ProcessRequested += (s, e) => Process();
            screen.SetSourceData(Source);
            screen.SetDestinationData(Destination);
        }

        protected abstract string EmptyDescription { get; }

        public void OpenFile(bool newFile)
        {
            var info = Screen.AskZipFile(newFile);
            // A null answer from the screen leaves the current file and both lists as they are.
            if (info == null)
                return;
            // Clear disposes the previous file and empties both lists first, so runs from two
            // files never mix.
            Clear();
            Zip = new CaptureRunZipFile(info);
            Screen.SetZipFileDescription(Path.GetFileName(info.FileName), info.FileName);
            FileOpened();
        }

        protected abstract void FileOpened();

        public virtual void LoadRuns() { }

        public void Clear()
        {
            if (Zip != null)
                Zip.Dispose();
            Zip = null;
            Source.Clear();
            Destination.Clear();
            Screen.SetZipFileDescription(EmptyDescription, string.Empty);
        }

        /// <summary>
        /// Moves each ready source run on the dispatcher's worker; a run that fails keeps its
        /// row with the failure and its reason, and the others go on.
        /// </summary>
        public void Process()
        {
            if (Zip == null)
            {
                Screen.ShowError("Open a run file first.");
                return;
            }
            // The ready runs are copied to a list first, because completed runs are removed from
            // Source while the work goes on.
            var ready = Source.OfType<RunView>().Where(r => r.State.Current == RunStates.Ready).ToList();
            // Select is deferred, so Move runs for a run only when DoWork enumerates this
            // sequence.
            Dispatcher.DoWork(ready.Select(r =>
            {
                try
                {
                    Move(r);
                    r.State.Current = RunStates.Completed;
                }
                catch (Exception x)
                {
                    r.State.Current = RunStates.Failure;
                    r.State.Message = x.Message;
                    Auditor.LogError(x);
                }
                // The bound lists change only inside Dispatcher.Invoke: a completed run moves to
                // Destination, and a failed one stays in Source, where ResetItem makes the screen
                // redraw its new state and message.
                Dispatcher.Invoke(() =>
                {
                    if (r.State.Current == RunStates.Completed)
                    {
                        Source.Remove(r);
                        Destination.Add(r);
                    }
                    else
                        Source.ResetItem(Source.IndexOf(r));
                });
                return r;
            }));
        }

        protected abstract void Move(RunView run);

        protected void Guard(Action action)
        {
            // The callback receives the action's exception, if any; only a non-null one is shown.
            Dispatcher.Invoke(action, x => { if (x != null) Screen.ShowError(x.Message); });
        }

        public void Dispose()
        {
            if (Zip != null)
                Zip.Dispose();
        }
    }

    /// <summary>
    /// Extract: runs available on the capture engine are written to a password-protected file.
    /// </summary>
    public class ExtractionController : ProcessController
    {
        private readonly ExtractionRepository _repository;

        public ExtractionController(ExtractionRepository repository, IExtractionScreen screen, IThreadDispatcher dispatcher)
            : base(screen, dispatcher)
        {
            _repository = repository;
        }

        protected override string EmptyDescription { get { return "Runs Extracted to File"; } }

        /// <summary>
        /// The destination lists the runs already in the file; the source is read from the engine.
        /// </summary>
        protected override void FileOpened()
        {
            // Entries without an instance are skipped. The runs already in the file are listed as
            // Completed, and LoadRuns then leaves them out of Source.
            foreach (var si in Zip.GetCaptureRuns().Where(si => si.Instance != null))
                Destination.Add(new RunView(si.Instance, RunStates.Completed));
            LoadRuns();
        }

        public override void LoadRuns()
        {
            Source.Clear();
            // For example, if the engine holds runs A, B and C and the file already holds B,
            // Source lists A and C.
            var inFile = new HashSet<Guid>(Destination.Select(r => r.Id));
            // Without an open file the runs are listed as Init rather than Ready, so Process
            // passes over them.
            foreach (var run in _repository.GetAvailableRuns().Where(r => !inFile.Contains(r.Id)))
                Source.Add(new RunView(run, Zip == null ? RunStates.Init : RunStates.Ready));
        }

        protected override void Move(RunView run)
        {
            var extracted = _repository.ExtractRun(run.Id);
            Zip.AddRun(extracted);
            // The view now holds the run as it was extracted, not the engine's earlier listing.
            run.Run = extracted;
        }
    }

    /// <summary>
    /// Import: the runs of a file are registered with the capture engine.
    /// </summary>
    public class ImportController : ProcessController
    {
        private readonly CEImportRepository _repository;

        public ImportController(CEImportRepository repository, IExtractionScreen screen, IThreadDispatcher dispatcher)
            : base(screen, dispatcher)
        {
            _repository = repository;
        }

        protected override string EmptyDescription { get { return "Runs in file: "; } }

        /// <summary>
        /// A run that cannot be read from the file is listed in the Error state and is not imported.
        /// </summary>
        protected override void FileOpened()
        {
            foreach (var si in Zip.GetCaptureRuns())
            {
                // An unreadable run gets an empty CaptureRun so that it can still be listed; its
                // Error state keeps it out of Process.
                var view = new RunView(si.Instance ?? new CaptureRun(), si.Error == null ? RunStates.Ready : RunStates.Error);
                if (si.Error != null)
                    view.State.Message = si.Error.Message;
                Source.Add(view);
            }
        }

        protected override void Move(RunView run)
        {
            _repository.ImportRun(run.Run);
        }
    }
}
