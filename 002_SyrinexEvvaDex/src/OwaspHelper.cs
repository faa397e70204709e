/*
 * Builds two character lookup tables for screening input: one holding every 7-bit ASCII code point
 * and one holding only the printable range. A shared instance is created when the type initializes
 * and is handed out through Default. The public constants combine AsciiCharGroup flags into named
 * sets of character groups for file names, file paths and file search masks, each set widening the
 * one before it.
 */
using System;

namespace Syrinex.EvvaDex
{
    /// <summary>OWASP Help Class for Tainted inputs.
    /// </summary>
    public class OwaspHelper
    {
        /// <summary>
        /// ASCII character table provided by OWASP.
        /// </summary>
        private char[] _asciiTable;
        /// <summary>
        /// Printable ASCII character table provided by OWASP. 
        /// </summary>
        private char[] _asciiPrintable;
        /// <summary>
        /// Created eagerly at type initialization, so every caller of Default normally receives
        /// this same instance and its tables.
        /// </summary>
        private static OwaspHelper _default = new OwaspHelper();
        /// <summary>
        /// Character groups that are not valid in file names.
        /// </summary>
        public const AsciiCharGroup FileNameInvalidChars =
            AsciiCharGroup.TabLfCr |
            AsciiCharGroup.Quotes |
            AsciiCharGroup.Asterik |
            AsciiCharGroup.ForwardSlash |
            AsciiCharGroup.Colon |
            AsciiCharGroup.Question |
            AsciiCharGroup.BackSlash |
            AsciiCharGroup.Carat |
            AsciiCharGroup.Pipe;
        /// <summary>
        /// Groups permitted in a file name; none of them appears in FileNameInvalidChars, so the
        /// two sets do not overlap.
        /// </summary>
        public const AsciiCharGroup FileName =
            AsciiCharGroup.Space |
            AsciiCharGroup.Exclamation |
            AsciiCharGroup.PoundDollar |
            AsciiCharGroup.Percent |
            AsciiCharGroup.Ampersand |
            AsciiCharGroup.SingleQuote |
            AsciiCharGroup.Paranthesis |
            AsciiCharGroup.Plus |
            AsciiCharGroup.Comma |
            AsciiCharGroup.Hyphen |
            AsciiCharGroup.Period |
            AsciiCharGroup.Numeric |
            AsciiCharGroup.SemiColon |
            AsciiCharGroup.LessThan |
            AsciiCharGroup.Equal |
            AsciiCharGroup.GreaterThan |
            AsciiCharGroup.At |
            AsciiCharGroup.Alpha |
            AsciiCharGroup.SquareBrackets |
            AsciiCharGroup.Underscore;

        /// <summary>
        /// Same groups as FileName plus ForwardSlash, Colon and BackSlash, the separators a path
        /// needs between its parts.
        /// </summary>
        public const AsciiCharGroup FilePath =
            AsciiCharGroup.Space |
            AsciiCharGroup.Exclamation |
            AsciiCharGroup.PoundDollar |
            AsciiCharGroup.Percent |
            AsciiCharGroup.Ampersand |
            AsciiCharGroup.SingleQuote |
            AsciiCharGroup.Paranthesis |
            AsciiCharGroup.Plus |
            AsciiCharGroup.Comma |
            AsciiCharGroup.Hyphen |
            AsciiCharGroup.Period |
            AsciiCharGroup.ForwardSlash |
            AsciiCharGroup.Numeric |
            AsciiCharGroup.Colon |
            AsciiCharGroup.SemiColon |
            AsciiCharGroup.LessThan |
            AsciiCharGroup.Equal |
            AsciiCharGroup.GreaterThan |
            AsciiCharGroup.At |
            AsciiCharGroup.Alpha |
            AsciiCharGroup.SquareBrackets |
            AsciiCharGroup.BackSlash |
            AsciiCharGroup.Underscore;

        /// <summary>
        /// Same groups as FilePath plus Asterik and Question, the wildcard groups a search mask
        /// needs.
        /// </summary>
        public const AsciiCharGroup FileSearchMask =
            AsciiCharGroup.Space |
            AsciiCharGroup.Exclamation |
            AsciiCharGroup.PoundDollar |
            AsciiCharGroup.Percent |
            AsciiCharGroup.Ampersand |
            AsciiCharGroup.SingleQuote |
            AsciiCharGroup.Paranthesis |
            AsciiCharGroup.Asterik |
            AsciiCharGroup.Plus |
            AsciiCharGroup.Comma |
            AsciiCharGroup.Hyphen |
            AsciiCharGroup.Period |
            AsciiCharGroup.ForwardSlash |
            AsciiCharGroup.Numeric |
            AsciiCharGroup.Colon |
            AsciiCharGroup.SemiColon |
            AsciiCharGroup.LessThan |
            AsciiCharGroup.Equal |
            AsciiCharGroup.GreaterThan |
            AsciiCharGroup.Question |
            AsciiCharGroup.At |
            AsciiCharGroup.Alpha |
            AsciiCharGroup.SquareBrackets |
            AsciiCharGroup.BackSlash |
            AsciiCharGroup.Underscore;

        public OwaspHelper()
        {
            // The index equals the code point, so all 128 entries from 0x00 to 0x7f are filled;
            // for example, _asciiTable[0x41] holds 'A'.
            _asciiTable = new Char[0x80];
            int maxValue, minValue;
            for (int i = 0; i < 0x80; i++)
            {
                _asciiTable[i] = (char)i;
            }
            minValue = 0x20;
            // The upper bound is exclusive, so the array length is 0x7f - 0x20 = 95, covering
            // space (0x20) through '~' (0x7e) and leaving out DEL.
            maxValue = 0x7f;
            _asciiPrintable = new Char[maxValue - minValue];
            // j counts the offset from minValue, so _asciiPrintable[0] is the space and
            // _asciiPrintable[94] is '~'.
            for (int i = minValue, j = 0; i < maxValue; i++, j++)
            {
                _asciiPrintable[j] = (char)i;
            }
        }

        /// <summary>
        /// Gets the default instance of the class.
        /// </summary>
        /// <value>The default instance of the class.</value>
        public static OwaspHelper Default
        {
            get
            {
                // Builds a new instance only if the static field is null; the field initializer
                // normally leaves it set.
                if (_default == null)
                {
                    _default = new OwaspHelper();
                }
                return _default;
            }
        }

        /// <summary>
        /// Array of ASCII characters provided by OWASP.
        /// </summary>
        public Char[] AsciiTable
        {
            // Returns the array itself, so writes by a caller change the table that every user of
            // this instance sees.
            get { return _asciiTable; }
        }

        /// <summary>
        /// Array of printable ASCII characters provided by OWASP.
        /// </summary>
        public Char[] AsciiPrintable
        {
            get { return _asciiPrintable; }
        }
    }
}
