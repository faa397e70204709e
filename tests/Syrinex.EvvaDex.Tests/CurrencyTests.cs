/*
 * Checks Currency parsing, formatting, rounding, arithmetic, comparison, the precision limit and
 * culture-bound formatting, using values whose results can be worked out by hand.
 */
using System.Globalization;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class CurrencyTests
    {
        [Fact]
        public void ParsesFormatsRoundsAddsAndCompares()
        {
            var amount = new Currency("$1,234.50");
            Assert.Equal(1234.5, amount.Value);
            Assert.Equal("$1,234.50", amount.ToString());
            // Without the symbol the value is written as digits in minor units: 1,234.50 becomes
            // "123450".
            Assert.Equal("123450", amount.ToString(false));

            var rounded = new Currency(2.125);
            // 2.125 rounds up to 2.13, not to the even 2.12.
            Assert.Equal(2.13, rounded.Value);

            // The implicit conversion from long reads the value in cents: 12345 becomes 123.45.
            Currency fromMinorUnits = 12345L;
            Assert.Equal(123.45, fromMinorUnits.Value);

            var sum = amount + rounded;
            // 1234.50 + 2.13 = 1236.63, then subtracting "$0.63" leaves 1236.00, whose whole part
            // is 1236.
            Assert.Equal(1236.63, sum.Value);
            sum.Subtract("$0.63");
            Assert.Equal(1236.0, sum.Value);
            Assert.Equal(1236L, sum.WholeValue);

            Assert.True(rounded < amount);
            Assert.True(new Currency(2.13) == rounded);
            Assert.Equal(1, amount.CompareTo(rounded));
            // Comparing with null gives false instead of throwing.
            Assert.False(amount < null);
        }

        [Fact]
        public void ValueOverThePrecisionMaximumThrowsAndKeepsTheOldValue()
        {
            // A precision of 5 caps the value at 999.99. Adding 0.01 would reach 1000.00, so Add
            // throws, reports the cap and leaves the value unchanged.
            var amount = new Currency(999.99, 5);
            Assert.Equal(999.99, Currency.CreateMax(5).Value);
            var error = Assert.Throws<CurrencyException>(() => amount.Add(0.01));
            Assert.Equal(999.99, error.MaximumValue);
            Assert.Equal(error.Message, string.Format("{0}", error));
            Assert.Equal(999.99, amount.Value);
            Assert.Throws<CurrencyException>(() => new Currency(1000.0, 5));
        }

        [Fact]
        public void FormatsInTheCultureItWasParsedIn()
        {
            var culture = new CultureInfo("fr-FR", false);
            // The culture given at construction decides how ToString formats the value.
            var amount = new Currency(1234.5, 15, culture);
            Assert.Equal(1234.5.ToString("C", culture), amount.ToString());
        }
    }
}
