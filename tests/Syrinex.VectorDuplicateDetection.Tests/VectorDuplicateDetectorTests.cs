/*
 * Exercises VectorDuplicateDetector against the server named in app settings: it connects, sends
 * three items, reads the results in send order and is disposed. Against a host that cannot be
 * resolved, Initialize keeps retrying until it throws TimeoutException. The items share account,
 * routing, serial and amount and differ by sequence and by an id in UnMatchedAlternativeField, so
 * a duplicate result can be traced to the earlier item.
 */
using System;
using Syrinex.VectorDuplicateDetection;
using Xunit;

namespace Syrinex.VectorDuplicateDetection.Tests
{
    public class VectorDuplicateDetectorTests
    {
        /// <summary>
        /// IgnoreSequence is set, so items that differ only in sequence are expected to match. The
        /// id lets a result name the item it matched.
        /// </summary>
        private static DuplicateRequest Item(string sequence, string id)
        {
            var request = new DuplicateRequest { Date = new DateTime(2024, 3, 5), Insert = VectorInsertOptions.Insert };
            request.MatchingFields = new DuplicateRequestMatchingFields
            {
                Account = "12345", TransRouting = "011000015", Serial = "1001", Amount = "2500", Sequence = sequence, IgnoreSequence = true
            };
            request.OptionalFields.UnMatchedAlternativeField = id;
            return request;
        }

        [Fact]
        public void ConnectSendReadAndRelease()
        {
            var detector = new VectorDuplicateDetector(VectorDuplicateServerConfiguration.FromAppSettings());
            detector.Initialize();
            Assert.False(detector.IsDisposed);

            Assert.Equal(VectorStatusCodes.OK, detector.SendRequest(Item("1", "first")));
            Assert.Equal(VectorStatusCodes.OK, detector.SendRequest(Item("2", "second")));
            var other = Item("3", "third");
            // A different serial makes the third item unlike the other two, so its result is not a
            // duplicate.
            other.MatchingFields.Serial = "1002";
            Assert.Equal(VectorStatusCodes.OK, detector.SendRequest(other));

            // Results come one per request in send order: the first item has nothing earlier, the
            // second matches the first and the third matches nothing. A fourth call returns null
            // once none remain.
            Assert.False(detector.GetResult().IsDuplicate);
            var second = detector.GetResult();
            Assert.True(second.IsDuplicate);
            Assert.Equal("first", second.DuplicateItem.UnmatchedAlternativeField);
            Assert.Equal("1", second.DuplicateItem.Sequence);
            // The submitted date comes back as eight digits: year, then month, then day.
            Assert.Equal("20240305", second.SubmittedItem.Date);
            Assert.Equal("2", second.SubmittedItem.Sequence);
            Assert.False(detector.GetResult().IsDuplicate);
            Assert.Null(detector.GetResult());

            detector.Dispose();
            Assert.True(detector.IsDisposed);
        }

        [Fact]
        public void InitializeRetriesUntilTimeoutWhenServerCannotBeReached()
        {
            // The reserved .invalid domain never resolves, and the 300 ms timeout keeps the test
            // short.
            var config = new VectorDuplicateServerConfiguration { ServerName = "no-such-host.invalid", RequestTimeout = TimeSpan.FromMilliseconds(300) };
            var codes = 0;
            using (var detector = new VectorDuplicateDetector(config))
            {
                detector.RequestCompleted += (s, e) => { if (e.Status == VectorStatusCodes.UNABLE_TO_CONNECT) codes++; };
                Assert.Throws<TimeoutException>(() => detector.Initialize());
            }
            // More than one UNABLE_TO_CONNECT event shows that Initialize retried within the
            // timeout instead of giving up after one attempt.
            Assert.True(codes > 1);
        }
    }
}
