/*
 * Pairs a value with its own lock object, so the value can be replaced or used under that lock by
 * all code that shares the holder.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    public class Synchronizable<T>
    {
        public object SyncRoot { get; private set; }
        public T Target { get; set; }

        public Synchronizable() { SyncRoot = new object(); }

        public Synchronizable(T target)
            : this()
        {
            this.Target = target;
        }

        public void InvokeWithLock(Action action)
        {
            lock (this.SyncRoot)
            {
                action();
            }
        }
    }

    public static class SynchronizableExtensions
    {
        public static Synchronizable<T> AsSynchronizable<T>(this T t)
        {
            // Same result as the constructor that takes a target: a fresh lock object wrapping t.
            return new Synchronizable<T>() { Target = t };
        }
    }
}
