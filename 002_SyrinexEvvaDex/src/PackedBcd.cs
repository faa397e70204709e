namespace Syrinex.EvvaDex
{
    using System;
    using System.Text;

    /// <summary>
    /// Handles Packed BCD format for character strings and enumerations. Packed
    /// BCD will keep digits in the low order 4 bits of each byte of an 8 bit
    /// character. This is usefule to packing and upacking data files without
    /// transfer data type changes in between. 
    /// </summary>
    public sealed class PackedBcd
    {        
        /// <summary>
        /// Unpacks to a string of digits.
        /// </summary>
        /// <param name="packed">Packed data as a byte array.</param>
        /// <returns>Unpacked data as a string.</returns>
        public static string Unpack(byte[] packed)
        {
            // Each input byte yields two digits, high nibble first, so the output string has twice
            // as many digits as the input has bytes; an empty array gives an empty string.
            int j = 0;
            byte[] unpacked = new byte[packed.Length * 2];
            foreach (byte b in packed)
            {
                int i = (b & 0xF0);
                unpacked[j++] = Convert.ToByte(i >> 4);
                i = b & 0x0F;
                unpacked[j++] = Convert.ToByte(i);
            }

            // Make the string.
            StringBuilder sb = new StringBuilder();
            // A nibble above 9 appends two characters, so the string can be longer than twice the
            // byte count; 0x3C unpacks to "312".
            foreach (byte b in unpacked)
            {
                sb.Append(b.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Packs a byte array.
        /// </summary>
        /// <param name="unpacked">Unpacked data as a byte array.</param>
        /// <returns>Packed data as a byte array.</returns>
        public static byte[] Pack(byte[] unpacked)
        {
            // Pairs of digits fill one byte, so an odd count cannot be packed without a pad digit.
            if (unpacked.Length % 2 != 0)
            {
                throw
                    new System.ArgumentException(
                        "Invalid input byte array for pack request",
                        "unpackedByteArray");
            }

            // Allocate storage.
            int allocated = unpacked.Length / 2;
            byte[] packed = new byte[allocated];
            // The loop advances j once in its body and once in its header, so each pass consumes
            // two source bytes; {1, 2, 3, 4} packs to {0x12, 0x34}.
            for (int i = 0, j = 0; i < allocated && j < unpacked.Length; i++, j++)
            {
                // A source byte above 15 shifts past 255 here, and Convert.ToByte then throws
                // OverflowException.
                int x = unpacked[j++] << 4;
                packed[i] = Convert.ToByte(x);
                // The low digit is ORed in unmasked, so it must already be within 0 to 15.
                packed[i] |= unpacked[j];
            }

            return packed;
        }

        /// <summary>
        /// Packs a string. Input string is right justified Hex. It is not validated, and
        /// we assume the string does not contain ':' and is a multiple of 2, so we do
        /// simple conversions.
        /// </summary>
        /// <param name="unpacked">String represtation of an unpacked BCD array.</param>
        /// <param name="unpackedLength">Length of the unpacked BCD array.</param>
        /// <returns>Packed byte array.</returns>
        public static byte[] Pack(string unpacked, int unpackedLength)
        {
            if (unpackedLength % 2 != 0)
            {
                throw
                    new ArgumentException(
                        "Invalid input length for pack request",
                        "unpackedLength");
            }

            if (unpacked.Length > unpackedLength)
            {
                throw new ArgumentException(
                        "Unpacked length is smaller than input string length",
                        "unpackedLength");
            }
            // Right Justify the string
            if (unpacked.Length < unpackedLength)
            {
                // Zeros are padded on the left, so "123" with length 4 becomes "0123" and packs to
                // {0x01, 0x23}.
                unpacked = unpacked.PadLeft(unpackedLength, '0');
            }

            int sourceLength = unpackedLength;
            byte[] unpackedArray = new byte[sourceLength];
            for (int i = 0; i < sourceLength; i++)
            {
                // The low four bits of each character are kept, so '0' to '9' map to 0 to 9,
                // and hex letters 'A' to 'F' (either case) are raised by 9 to their hex values.
                int c = Convert.ToInt32(unpacked[i] & 0x0F)
                    + (Uri.IsHexDigit(unpacked[i]) && unpacked[i] > '9' ? 9 : 0);
                unpackedArray[i] = Convert.ToByte(c);
            }
            return Pack(unpackedArray);
        }
    }
}
