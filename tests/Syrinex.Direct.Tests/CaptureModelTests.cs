/*
 * Tests the capture model, whose runs hold groups of items, total their credits and debits, check
 * balance and a control total, and survive an XmlSerializer round trip. They also test that amount
 * and count limits replace zero values with maximums, and that adding an item to a group raises
 * ItemAdded on both the group and its run. NewRun builds each fixture as a single group of items.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syrinex.Direct;
using Syrinex.EvvaDex;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class CaptureModelTests
    {
        /// <summary>
        /// Puts every item into one Transaction group, so run-level figures such as run.Items and
        /// the totals come from that group alone; with no arguments the run has one empty group.
        /// </summary>
        internal static CaptureRun NewRun(params (AmountType type, double amount)[] items)
        {
            var run = new CaptureRun();
            var group = new Transaction();
            run.Groups.Add(group);
            foreach (var (type, amount) in items)
                group.Items.Add(new PhysicalItem(type) { Amount = new Currency(amount) });
            return run;
        }

        [Fact]
        public void RunTotalsBalanceAndSurviveXml()
        {
            // Credits total 150.25 and debits total 100 + 50.25 = 150.25, so the run balances and
            // a control total of 150.25 matches.
            CaptureRun run = NewRun((AmountType.Credit, 150.25), (AmountType.Debit, 100), (AmountType.Debit, 50.25));
            Assert.Equal(150.25, run.GetTotalCredits().Value);
            Assert.Equal(150.25, run.GetTotalDebits().Value);
            Assert.True(run.IsBalanced());

            run.SetDepositControlTotal(new Currency(150.25));
            Assert.True(run.IsControlTotalMatched());

            var serializer = new XmlSerializer(typeof(CaptureRun));
            var xml = new StringWriter();
            serializer.Serialize(xml, run);
            var copy = (CaptureRun)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal(run.Id, copy.Id);
            // run.Items is read across groups and still counts all three items after
            // deserialization, so the group and its items are serialized along with the run.
            Assert.Equal(3, copy.Items.Count);
            Assert.Equal(150.25, copy.GetTotalDebits().Value);
            Assert.True(copy.IsBalanced());
        }

        [Fact]
        public void UnbalancedOrEmptyRunIsNotBalanced()
        {
            // An empty run has zero credits and zero debits, yet it does not count as balanced.
            Assert.False(NewRun().IsBalanced());
            CaptureRun run = NewRun((AmountType.Credit, 100), (AmountType.Debit, 90));
            Assert.False(run.IsBalanced());
            // The balance is credits minus debits: 100 - 90 = 10.
            Assert.Equal(10, run.GetBalance().Value);
        }
    
        [Fact]
        public void SetZeroAsMaxReplacesOnlyZeroLimits()
        {
            var limits = new AmountLimits();
            limits.DepositLimit.Hard = new Currency(500.0);
            limits.ItemLimit.Hard = new Currency(0.0);
            // A hard limit of 500 is kept, while a hard limit of exactly 0 is replaced by the
            // matching value in AmountLimits.Max.
            limits.SetZeroAsMax();
            Assert.Equal(500.0, limits.DepositLimit.Hard.Value);
            Assert.Equal(AmountLimits.Max.ItemLimit.Hard.Value, limits.ItemLimit.Hard.Value);
            // A hard limit that was never set stays null, because null is not treated as zero.
            Assert.Null(limits.DailyLimit.Hard);

            var counts = new CountLimits();
            counts.ItemCountLimit.Soft = 7;
            counts.SetZeroAsMax();
            // The deposit count's hard limit was left at its default and becomes 999999999, while
            // a soft count of 7 is not zero and stays unchanged.
            Assert.Equal(999999999, counts.DepositCountLimit.Hard);
            Assert.Equal(7, counts.ItemCountLimit.Soft);
        }

        [Fact]
        public void GroupReportsAnAddOnceAndInsertsAtItsEnd()
        {
            CaptureRun run = NewRun((AmountType.Credit, 100));
            CaptureGroup group = run.Groups[0];
            int groupAdds = 0, runAdds = 0;
            group.ItemAdded += (s, e) => groupAdds++;
            run.ItemAdded += (s, e) => runAdds++;
            // Inserting at index 1 of a one-item list appends the item; it is reported once to the
            // group's handler and once to the run's handler.
            group.Items.Insert(1, new PhysicalItem(AmountType.Debit) { Amount = new Currency(100.0) });
            Assert.Equal(1, groupAdds);
            Assert.Equal(1, runAdds);
            Assert.Equal(2, run.Items.Count);
        }
    }
}
