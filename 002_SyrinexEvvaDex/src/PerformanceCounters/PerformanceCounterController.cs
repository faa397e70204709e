/*
 * Keeps one shared controller that creates a counter category when it is missing, opens its
 * counters for writing, and then sets or increments them by name. InitializeCounters must run
 * before any write takes effect. Write looks the counter up under the dictionary lock and then
 * writes outside that lock. It does nothing for unknown names or while collection is off. Failures
 * while creating, opening or writing counters are caught and sent to Trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Syrinex.EvvaDex.PerformanceCounters
{
    /// <summary>
    /// Process-wide writer of the product's performance counters. Counters are written only while
    /// PerformanceCollectionEnabled is set and only after InitializeCounters has opened them.
    /// </summary>
    public class PerformanceCounterController
    {
        /// <summary>
        /// Created once when the type initialises; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static readonly PerformanceCounterController _instance = new PerformanceCounterController();
        /// <summary>
        /// Keyed by counter name; every read and write of it takes a lock on the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, PerformanceCounter> _counters = new Dictionary<string, PerformanceCounter>();

        private PerformanceCounterController()
        {
        }

        public static PerformanceCounterController Instance
        {
            get { return _instance; }
        }

        public bool PerformanceCollectionEnabled { get; set; }

        /// <summary>
        /// Creates the category with the named counters when it is missing and opens them for
        /// writing. False when that fails, e.g. without the rights to create a category.
        /// </summary>
        public bool InitializeCounters(string[] counterNames, string categoryName)
        {
            try
            {
                if (!PerformanceCounterCategory.Exists(categoryName))
                {
                    var data = new CounterCreationDataCollection();
                    foreach (string name in counterNames)
                        data.Add(new CounterCreationData(name, name, PerformanceCounterType.NumberOfItems64));
                    // SingleInstance counters have no instance name, so the constructor below
                    // passes none.
                    PerformanceCounterCategory.Create(categoryName, categoryName, PerformanceCounterCategoryType.SingleInstance, data);
                }
                lock (_counters)
                {
                    foreach (string name in counterNames)
                        _counters[name] = new PerformanceCounter(categoryName, name, false);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Performance counters of '{0}' are not available: {1}", categoryName, ex.Message));
                return false;
            }
        }

        public void SetPerformanceCounterValue(string counterName, long value)
        {
            // Sets the counter outright: a value of 42 gives 42, whatever increments came before.
            Write(counterName, c => c.RawValue = value);
        }

        public void UpdatePerformanceCounter(string counterName)
        {
            UpdatePerformanceCounter(counterName, 1);
        }

        public void UpdatePerformanceCounter(string counterName, long increment)
        {
            // IncrementBy adds the increment as an atomic step; a negative increment lowers the
            // count.
            Write(counterName, c => c.IncrementBy(increment));
        }

        private void Write(string counterName, Action<PerformanceCounter> write)
        {
            PerformanceCounter counter;
            lock (_counters)
            {
                // The flag and the lookup are checked together under the lock; a disabled
                // controller or an unknown name returns silently.
                if (!PerformanceCollectionEnabled || !_counters.TryGetValue(counterName, out counter))
                    return;
            }
            try
            {
                // Runs outside the lock, so a slow counter write does not hold up lookups for
                // other counters.
                write(counter);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Performance counter '{0}' not written: {1}", counterName, ex.Message));
            }
        }
    }
}
