/*
 * Adapts a WinForms control to IThreadDispatcher. Background work is written as a lazy sequence
 * whose enumeration does the work. That sequence is wrapped in a cancellable BackgroundWorker and
 * handed to WorkerOpForm.ShowForm with a "Working..." caption. Invoke calls go through
 * Parent.InvokeIfRequired.
 */
using Syrinex.Direct.Gui;
using Syrinex.Direct.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Syrinex.Direct.Branch.UI
{
    public class UIDispatcher : IThreadDispatcher
    {
        /// <summary>
        /// Public and settable, so each dispatch and dialog uses whatever control this field holds
        /// when it is called.
        /// </summary>
        public Control Parent;

        public UIDispatcher(Control parent)
        {
            Parent = parent;
        }

        public void DoWork<T>(Func<IEnumerable<T>> func)
        {
            var worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += (s, args) =>
            {
                // The items are discarded, because iterating is what drives the work. Cancellation
                // is checked only between items, so a long step runs to its end before the loop
                // returns.
                foreach (var dummy in func())
                {
                    if (((BackgroundWorker)s).CancellationPending)
                        return;
                }
            };

            WorkerOpForm.ShowForm(Parent, worker, "Working...");
        }

        public void DoWork<T>(IEnumerable<T> e)
        {
            var worker = NewWorker(e);
            WorkerOpForm.ShowForm(Parent, worker, "Working...");
        }

        private BackgroundWorker NewWorker<T>(IEnumerable<T> e)
        {
            var worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += (s, args) =>
            {
                // ToList forces the sequence returned by While to be enumerated; without it the
                // handler would finish having done no work.
                e.While(() => !((BackgroundWorker)s).CancellationPending).ToList();
            };
            return worker;
        }

        public void Invoke(Action action)
        {
            Parent.InvokeIfRequired(action);
        }

        /// <summary>
        /// Runs the work on the UI thread and hands any exception to workCompleted, which gets
        /// null on success; with no workCompleted the exception is rethrown.
        /// </summary>
        public void Invoke(Action work, Action<Exception> workCompleted)
        {
            Exception error = null;
            try
            {
                Parent.InvokeIfRequired(work);
            }
            catch (Exception e)
            {
                if (workCompleted == null)
                    throw;
                error = e;
            }
            if (workCompleted != null)
                workCompleted(error);
        }
    }
}
