/*
 * Searches cached capture runs for the first one matching a predicate, loading each cached run
 * file in turn. A run whose load or predicate throws is logged as a warning and skipped, and null
 * means nothing matched.
 */
using System;
using System.Diagnostics;
using Syrinex.Direct.Client;

namespace Syrinex.Direct.Branch
{
    public static class ICacheExtensions
    {
        public static CaptureRun TryFindRun(this IClientCacheManager cache, Func<CaptureRun, bool> match)
        {
            foreach (var key in cache.RetrieveCachedRunFiles(DateTime.MinValue))
            {
                try
                {
                    var run = cache.GetCaptureRun(key);
                    if (match(run))
                    {
                        return run;
                    }
                }
                catch (Exception x)
                {
                    Auditor.LogEvent(x.ToString(), EventLogEntryType.Warning);
                }
            }
            return null;
        }
    }

}
