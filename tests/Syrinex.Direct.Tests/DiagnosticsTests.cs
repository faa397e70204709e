/*
 * Tests utility infrastructure. Crash logging writes a minidump to the temp folder.
 * SingleThreadedQueue and SemaphoreThreadedQueue run their handlers on other threads, and
 * BackgroundDispatcher passes a thrown exception to an error callback. Memoizer caches results in
 * a Hashtable, WebCacheDictionary has a default duration, and an OFX report is built from a
 * DataSet. The threaded tests wait on ManualResetEvents with a five-second limit, so a hang shows
 * up as a failed assertion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Syrinex.Direct;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class DiagnosticsTests
    {
        [Fact]
        public void UnhandledExceptionLeavesAMinidumpInTheTempFolder()
        {
            // Lists the dump files that already exist, so the new one can be picked out as the
            // single file that was added; the pattern includes the exception's full type name.
            string[] before = Directory.GetFiles(Path.GetTempPath(), "Direct_System.TimeZoneNotFoundException.*.dmp");
            CrashDumpHandler.LogUnhandledException(new TimeZoneNotFoundException("lost"));
            string dump = Directory.GetFiles(Path.GetTempPath(), "Direct_System.TimeZoneNotFoundException.*.dmp").Except(before).Single();
            try
            {
                byte[] content = File.ReadAllBytes(dump);
                // A minidump file begins with the ASCII signature "MDMP".
                Assert.Equal("MDMP", Encoding.ASCII.GetString(content, 0, 4));
                Assert.Contains("Pid:", Encoding.ASCII.GetString(content));
            }
            finally
            {
                File.Delete(dump);
            }
        }

        [Fact]
        public void QueuesAndDispatcherRunTheWorkOffTheCaller()
        {
            var seen = new List<int>();
            var done = new ManualResetEvent(false);
            // The handler locks seen because it runs on the queue's thread while the test thread
            // reads the list later.
            using (var queue = new SingleThreadedQueue<int>(i => { lock (seen) seen.Add(i); if (i == 3) done.Set(); }))
            {
                queue.Enqueue(1); queue.Enqueue(2); queue.Enqueue(3);
                Assert.True(done.WaitOne(5000));
            }
            // The items come out in the order they were enqueued.
            Assert.Equal(new[] { 1, 2, 3 }, seen);

            int processed = 0;
            var complete = new ManualResetEvent(false);
            using (var parallel = new SemaphoreThreadedQueue<int>(i => Interlocked.Increment(ref processed), 2))
            {
                // ProcessingComplete may be raised more than once, so the event is only set once
                // all four items have been counted.
                parallel.ProcessingComplete += (s, e) => { if (processed == 4) complete.Set(); };
                for (int i = 0; i < 4; i++) parallel.Enqueue(i);
                Assert.True(complete.WaitOne(5000));
            }

            Exception failure = null;
            var finished = new ManualResetEvent(false);
            // The exception thrown by the work is not rethrown to the caller; it arrives in the
            // second delegate.
            new BackgroundDispatcher().Invoke(() => { throw new InvalidOperationException("boom"); }, ex => { failure = ex; finished.Set(); });
            Assert.True(finished.WaitOne(5000));
            Assert.IsType<InvalidOperationException>(failure);
        }

        [Fact]
        public void MemoizerComputesEachArgumentOnce()
        {
            int calls = 0;
            Function<int, int> square = Memoizer.Memoize<int, int>(new Hashtable(), x => { calls++; return x * x; });
            Assert.Equal(16, square(4));
            Assert.Equal(16, square(4));
            Assert.Equal(9, square(3));
            // Two calls to square(4) and one to square(3) reach the function only twice, because
            // the second 4 is served from the Hashtable.
            Assert.Equal(2, calls);
        }

        [Fact]
        public void WebCacheEntriesLiveTheDefaultSeconds()
        {
            Assert.Equal(TimeSpan.FromSeconds(WebCacheDictionary.DefaultCacheSeconds), new WebCacheDictionary(new System.Web.Caching.Cache()).Duration);
        }

        [Fact]
        public void OfxReportListsEachTransaction()
        {
            var table = new DataTable();
            foreach (string column in new[] { "InstitutionName", "DepositID", "RoutingNumber", "Account", "AccountType", "StartDate", "EndDate",
                "IntuitBrandingID", "DefaultRoutingNumber", "AmountType", "TransmissionDate", "Amount", "itemId", "serial" })
                table.Columns.Add(column);
            table.Rows.Add("First Bank", "a-b", "123456789", "555", "checking", "2026-12-01", "2026-12-14", "9", "123456789", "credit", "2026-12-14", "1,234.50", "i-1", "");
            table.Rows.Add("First Bank", "a-b", "123456789", "555", "checking", "2026-12-01", "2026-12-14", "9", "123456789", "debit", "2026-12-14", "20.00", "i-2", "1001");
            var data = new DataSet();
            data.Tables.Add(table);

            var ofx = new OfxReportFormatter(new OfxReportDataStore(data)).FormatReport();
            var transactions = ofx.SelectNodes("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKTRANLIST/STMTTRN");
            Assert.Equal(2, transactions.Count);
            // The thousands separator is dropped from "1,234.50", giving "1234.50".
            Assert.Equal("1234.50", transactions[0].SelectSingleNode("TRNAMT").InnerText);
            // A row with an empty serial gets CHECKNUM "0".
            Assert.Equal("0", transactions[0].SelectSingleNode("CHECKNUM").InnerText);
            // The lower-case "debit" and "checking" values from the data appear in upper case in
            // the OFX output.
            Assert.Equal("DEBIT", transactions[1].SelectSingleNode("TRNTYPE").InnerText);
            Assert.Equal("CHECKING", ofx.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKACCTFROM/ACCTTYPE").InnerText);
        }
    }
}
