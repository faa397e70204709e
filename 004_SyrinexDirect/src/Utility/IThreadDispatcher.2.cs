/*
 * Work-dispatch contract: DoWork takes a sequence or a function that produces one, and Invoke
 * takes an action, optionally with a completion callback that receives an Exception.
 */
using System;
using System.Collections.Generic;

namespace Syrinex.Direct.Utility
{
    public interface IThreadDispatcher
    {
        void DoWork<T>(Func<IEnumerable<T>> func);
        void DoWork<T>(IEnumerable<T> e);
        void Invoke(Action action);
        void Invoke(Action work, Action<Exception> workCompleted);
    }
}
