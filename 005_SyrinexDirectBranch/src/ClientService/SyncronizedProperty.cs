/*
 * Wraps a value so that reads and writes happen under one private lock.
 */
using System;

namespace Syrinex.Direct.Branch.ClientService
{
    /// <summary>
    /// Simple utility class to syncronize property access
    /// </summary>
    public class SyncronizedProperty<T>
    {
        private object SyncRoot = new object();

        public SyncronizedProperty(T initialValue)
        {
            this.Value = initialValue;
        }

        private T Value { get; set; }

        public void SetWhileLocked(T value)
        {
            lock (SyncRoot)
            {
                this.Value = value;
            }
        }

        public T GetWhileLocked()
        {
            lock (SyncRoot)
            {
                return this.Value;
            }
        }

        public T GetWhileLocked(Action<T> action)
        {
            lock (SyncRoot)
            {
                // The action runs while the lock is held. Because C# locks are reentrant, it may
                // call SetWhileLocked on the same thread, and the value returned is read
                // afterward, so it reflects that change.
                action(Value);
                return this.Value;
            }
        }
    }
}
