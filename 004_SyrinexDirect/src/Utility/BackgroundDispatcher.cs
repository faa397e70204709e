/*
 * Runs work on thread-pool threads through delegate BeginInvoke and reports the outcome through an
 * optional callback. The DoWork overloads reduce to Invoke(Action), which calls the two-argument
 * Invoke with no callback.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides basic implementation of dispatching work to one thread in a
    /// dispatcher pool
    /// </summary>
    public class BackgroundDispatcher : IThreadDispatcher
    {
        #region Methods

        /// <summary>
        /// Runs the lazy sequence that func produces to its end on a thread-pool thread.
        /// </summary>
        public void DoWork<T>(Func<IEnumerable<T>> func)
        {
            // The empty foreach body drives the lazy sequence to its end, because an iterator's
            // steps run only while it is enumerated.
            this.Invoke(() => { foreach (T step in func()) { } });
        }

        public void DoWork<T>(IEnumerable<T> e)
        {
            // The sequence is wrapped in a lambda, so enumeration happens on the worker thread and
            // not on the caller's.
            this.DoWork(() => e);
        }

        public void Invoke(Action action)
        {
            this.Invoke(action, null);
        }

        public void Invoke(Action work, Action<Exception> workCompleted)
        {
            work.BeginInvoke(ar =>
            {
                if (ar.IsCompleted)
                {
                    Exception workException = null;

                    try
                    {
                        // EndInvoke rethrows any exception the work threw. With no callback it is
                        // rethrown inside the completion callback; otherwise it goes to
                        // workCompleted, which receives null when the work succeeded.
                        work.EndInvoke(ar);
                    }
                    catch (Exception e)
                    {
                        if (workCompleted == null)
                        {
                            throw;
                        }
                        else
                        {
                            workException = e;
                        }
                    }

                    if (workCompleted != null)
                    {
                        workCompleted(workException);
                    }
                }
            }, null);
        }

        #endregion Methods
    }
}
