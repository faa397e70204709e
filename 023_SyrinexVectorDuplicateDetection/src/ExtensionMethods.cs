/*
 * Runs a delegate on the thread pool via BeginInvoke; EndInvoke rethrows any exception from it
 * before the callback gets the result.
 */
using System;

namespace Syrinex.VectorDuplicateDetection
{
    public static class ExtensionMethods
    {
        public static void DoAsync<TInput, TResult>(this Func<TInput, TResult> f, TInput arg, Action<TResult> callback)
        {
            f.BeginInvoke(arg, ar =>
            {
                callback(f.EndInvoke(ar));
            }, null);
        }

    }
}
