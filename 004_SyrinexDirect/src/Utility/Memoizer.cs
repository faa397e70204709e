/*
 * Wraps a function so that its result is computed once per key and then served from a
 * caller-supplied IDictionary. Each Memoize overload builds a delegate that turns the arguments
 * into a key string and hands off to MemoizeCore, which prefixes the instantiator's method name,
 * checks the dictionary, and on a miss locks a per-key object, checks again and invokes the
 * instantiator. The per-key lock objects live in one static table shared by all dictionaries, so
 * different keys do not block each other while one key is computed by one thread at a time.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Syrinex.Direct.Utility
{
    public class Memoizer
    {
        /// <summary>
        /// All members are static; the private constructor prevents instances.
        /// </summary>
        private Memoizer()
        {
        }

        private static Hashtable _syncRoots = null;
        /// <summary>
        /// Created on first use; GetSyncRoot writes to it only while holding _syncRoot.
        /// </summary>
        private static Hashtable SyncRoots
        {
            get 
            {
                if (_syncRoots == null)
                {
                    _syncRoots = new Hashtable();
                }
                return _syncRoots;
            }
        }
        public static Function<TResult> Memoize<TResult>(IDictionary d, Function<TResult> instantiator)
        {
            Function<TResult> function = new Function<TResult>(
                delegate()
                {
                    // With no arguments the key part is empty, so an instantiator method named
                    // Load is cached under "M_Load_".
                    return (TResult)Memoizer.MemoizeCore(d, string.Empty, instantiator);
                });
            return function;
        }
        /// <summary>
        /// Uses GetKey&lt;T&gt;, the argument's ToString, as the key; for argument 7 and an
        /// instantiator method named Load the stored key becomes "M_Load_7".
        /// </summary>
        public static Function<T, TResult> Memoize<T, TResult>(IDictionary storage, Function<T, TResult> instantiator)
        {
            return Memoize(
                   storage,
                   instantiator,
                   new Function<T, string>(GetKey<T>));
        }

        public static Function<T, TResult> Memoize<T, TResult>(IDictionary storage, Function<T, TResult> instantiator, Function<T, string> keyMaker)
        {
            Function<T, TResult> function = new Function<T, TResult>(
                delegate(T arg)
                {
                    return (TResult)Memoizer.MemoizeCore(storage, keyMaker(arg), instantiator, arg);
                });
            return function;
        }
        /// <summary>
        /// Default key joins both arguments with an underscore and writes null as "null": (3, null)
        /// gives "3_null".
        /// </summary>
        public static Function<T1, T2, TResult> Memoize<T1, T2, TResult>(IDictionary storage, Function<T1, T2, TResult> instantiator)
        {
            return Memoize(
                    storage,
                    instantiator,
                    new Function<T1, T2, string>(GetKey<T1, T2>));
        }

        public static Function<T1, T2, TResult> Memoize<T1, T2, TResult>(IDictionary storage, Function<T1, T2, TResult> instantiator, Function<T1, T2, string> keyMaker)
        {
            Function<T1, T2, TResult> function = new Function<T1, T2, TResult>(
                delegate(T1 arg1, T2 arg2)
                {
                    return (TResult)Memoizer.MemoizeCore(storage, keyMaker(arg1, arg2), instantiator, arg1, arg2);
                });
            return function;
        }
        public static Function<T1, T2, T3, TResult> Memoize<T1, T2, T3, TResult>(IDictionary storage, Function<T1, T2, T3, TResult> function)
        {
            return Memoize(
                           storage,
                           function,
                           new Function<T1, T2, T3, string>(GetKey<T1, T2, T3>));
        }

        public static Function<T1, T2, T3, TResult> Memoize<T1, T2, T3, TResult>(IDictionary storage, Function<T1, T2, T3, TResult> function, Function<T1, T2, T3, string> keyMaker)
        {
            Function<T1, T2, T3, TResult> function2 = new Function<T1, T2, T3, TResult>(
                delegate(T1 arg1, T2 arg2, T3 arg3)
                {
                    string key = keyMaker(arg1, arg2, arg3);
                    return (TResult)Memoizer.MemoizeCore(storage, key, function, arg1, arg2, arg3);
                });
            return function2;
        }
        /// <summary>
        /// Builds "M_", the method name, then "_" plus each argument's text; a null argument leaves
        /// an empty segment, so ("Find", 1, null) gives "M_Find_1_".
        /// </summary>
        public static string GetNewKey(string methodName, params object[] p)
        {
            StringBuilder key = new StringBuilder();
            key.Append("M_");
            key.Append(methodName);
            foreach (object o in p)
            {
                key.Append("_");
                if (o != null)
                {
                    key.Append(o.ToString());
                }
            }
            return key.ToString();
        }
        /// <summary>
        /// Writes the thread id, the lock object's hash code and the key, so lock and unlock
        /// entries for the same key can be paired in trace output.
        /// </summary>
        private static void Trace(object syncRoot, string key, string message)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("Memoize::[ Thread = '{0}', Root = '{1}', Key = '{2}' ]: {3}",
                                          (Thread.CurrentThread != null) ? Thread.CurrentThread.ManagedThreadId.ToString() : "null",
                                          (syncRoot != null) ? syncRoot.GetHashCode().ToString() : "null",
                                          key,
                                          message));
        }
        public static object MemoizeCore(IDictionary dictionary, string key, Delegate instantiator, params object[] p)
        {
            if (dictionary == null)
            {
                throw new ArgumentException("IDictionary cannot be null", "dictionary");
            }
            if (instantiator == null)
            {
                throw new ArgumentException("Delegate cannot be null", "instantiator");
            }
            // Keys from different instantiators that share one dictionary are told apart by method
            // name only.
            key = string.Format("M_{0}_{1}", instantiator.Method.Name, key);
            object cachedResult = dictionary[key];
            // The first lookup serves cached values without locking; the second lookup inside the
            // lock catches a value stored by another thread that held the lock first.
            if (cachedResult == null)
            {
                object syncRoot = GetSyncRoot(key);
                Trace(syncRoot, key, "Lock");
                lock (syncRoot)
                {
                    cachedResult = dictionary[key];
                    if (cachedResult == null)
                    {
                        Trace(syncRoot, key, "Before Instantiator");
                        // DynamicInvoke passes p as the arguments; an exception from the
                        // instantiator arrives wrapped in TargetInvocationException and nothing is
                        // stored.
                        cachedResult = instantiator.DynamicInvoke(p);
                        // A null result is not stored, so the instantiator runs again on the next
                        // call with that key.
                        if (cachedResult != null)
                        {
                            dictionary[key] = cachedResult;
                            Trace(syncRoot, key, "After Cache");
                        }
                    }
                    else
                    {
                        Trace(syncRoot, key, "Before Unlock, Return from cache.");
                    }
                }
                Trace(syncRoot, key, "UnLock");
            }
            return cachedResult;
        }
        public static string GetKey<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
        {
            return string.Format("{0}_{1}_{2}", (arg1 == null) ? "null" : arg1.ToString(), (arg2 == null) ? "null" : arg2.ToString(), (arg3 == null) ? "null" : arg3.ToString());
        }

        public static string GetKey<T1, T2>(T1 a1, T2 a2)
        {
            return string.Format("{0}_{1}", (a1 == null) ? "null" : a1.ToString(), (a2 == null) ? "null" : a2.ToString());
        }
        public static string GetKey<T>(T a1)
        {
            return a1.ToString();
        }
        private static object _syncRoot = new object();

        /// <summary>
        /// Returns the same lock object for equal keys: a miss takes the global _syncRoot, rechecks
        /// and creates the entry once, so two threads racing on a new key lock on one object.
        /// </summary>
        private static object GetSyncRoot(string key)
        {
            object root = SyncRoots[key];
            if (root == null)
            {
                lock (_syncRoot)
                {
                    root = SyncRoots[key];
                    if (root == null)
                    {
                        root = new object();
                        SyncRoots[key] = root;
                    }
                }
            }

            return root;
        }
    }
}
