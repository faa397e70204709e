/*
 * Checks packing digit strings and digit arrays into packed BCD, unpacking them, and the length
 * checks.
 */
using System;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class PackedBcdTests
    {
        [Fact]
        public void PackAndUnpackDigits()
        {
            // "12345" at length 6 is padded on the left to "012345" and packed two digits per byte
            // into 01 23 45. Unpacking returns all six digits, including the pad.
            byte[] packed = PackedBcd.Pack("12345", 6);
            Assert.Equal(new byte[] { 0x01, 0x23, 0x45 }, packed);
            Assert.Equal("012345", PackedBcd.Unpack(packed));
            Assert.Equal(new byte[] { 0x98 }, PackedBcd.Pack(new byte[] { 9, 8 }));
            // Hex letters are accepted in either case: "Abf" is padded to "0Abf" and packed into
            // 0A BF.
            Assert.Equal(new byte[] { 0x0A, 0xBF }, PackedBcd.Pack("Abf", 4));
        }

        [Fact]
        public void PackRejectsOddOrTooShortLengths()
        {
            // An odd target length, a length shorter than the digits, or an odd number of digits
            // in the array each throws ArgumentException.
            Assert.Throws<ArgumentException>(() => PackedBcd.Pack("123", 3));
            Assert.Throws<ArgumentException>(() => PackedBcd.Pack("12345", 4));
            Assert.Throws<ArgumentException>(() => PackedBcd.Pack(new byte[] { 1 }));
        }
    }
}
