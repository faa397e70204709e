/*
 * Two ASCII tables: AsciiCharGroup gives one flag bit to each group of characters, so any set of
 * allowed groups fits in one long, and AsciiCodes names single characters by their numeric code. A
 * group can cover several codes, such as PoundDollar for codes 35 and 36, or Paranthesis for 40
 * and 41, so one bit stands for every character its name lists.
 */
using System;

namespace Syrinex.EvvaDex
{
    /// <summary>
    /// Groups of ASCII characters that an input type allows; Anything holds every group.
    /// </summary>
    [Flags]
    public enum AsciiCharGroup : long
    {
        None = 0,
        /// <summary>
        /// One bit covers three control codes, 9, 10 and 13; no other control code has a group.
        /// </summary>
        TabLfCr = 1L << 0,
        Space = 1L << 1,
        Exclamation = 1L << 2,
        Quotes = 1L << 3,
        PoundDollar = 1L << 4,
        Percent = 1L << 5,
        Ampersand = 1L << 6,
        SingleQuote = 1L << 7,
        Paranthesis = 1L << 8,
        Asterik = 1L << 9,
        Plus = 1L << 10,
        Comma = 1L << 11,
        Hyphen = 1L << 12,
        Period = 1L << 13,
        ForwardSlash = 1L << 14,
        /// <summary>
        /// Digits have no AsciiCodes member; they lie in the gap between SlashForward (47) and
        /// Colon (58).
        /// </summary>
        Numeric = 1L << 15,
        Colon = 1L << 16,
        SemiColon = 1L << 17,
        LessThan = 1L << 18,
        Equal = 1L << 19,
        GreaterThan = 1L << 20,
        Question = 1L << 21,
        At = 1L << 22,
        /// <summary>
        /// Letters likewise have no AsciiCodes member; they fill the gaps 65 to 90 and 97 to 122.
        /// </summary>
        Alpha = 1L << 23,
        SquareBrackets = 1L << 24,
        BackSlash = 1L << 25,
        Carat = 1L << 26,
        Underscore = 1L << 27,
        Apos = 1L << 28,
        CurleyBrace = 1L << 29,
        Pipe = 1L << 30,
        Tilde = 1L << 31,
        /// <summary>
        /// (1L &lt;&lt; 32) - 1 sets bits 0 through 31, which are exactly the 32 groups above; a
        /// group added at bit 32 or higher would fall outside Anything.
        /// </summary>
        Anything = (1L << 32) - 1
    }

    /// <summary>
    /// ASCII codes of the characters ParameterValidator tells apart; each value is the code itself.
    /// </summary>
    public enum AsciiCodes
    {
        Null = 0,
        Tab = 9,
        LineFeed = 10,
        CarriageReturn = 13,
        Space = 32,
        Exclamation = 33,
        Quotes = 34,
        Pound = 35,
        Dollar = 36,
        Percent = 37,
        Ampersand = 38,
        SingleQuote = 39,
        ParanthesisOpen = 40,
        ParanthesisClose = 41,
        Asterik = 42,
        Plus = 43,
        Comma = 44,
        Hyphen = 45,
        Period = 46,
        SlashForward = 47,
        Colon = 58,
        SemiColon = 59,
        LessThan = 60,
        Equal = 61,
        GreaterThan = 62,
        Question = 63,
        At = 64,
        SquareBracketOpen = 91,
        BackSlash = 92,
        SquareBracketClose = 93,
        Angle = 94,
        Underscore = 95,
        Apos = 96,
        CurleyBraceOpen = 123,
        Pipe = 124,
        CurleyBraceClose = 125,
        Tilde = 126
    }
}
