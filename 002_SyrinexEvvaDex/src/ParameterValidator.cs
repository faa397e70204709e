/*
 * Cleans string parameters by rebuilding them one character at a time, keeping only the characters
 * whose group is enabled for the parameter's ParameterInputType. It also converts between plain
 * strings and SecureString. Sanitize is the public entry point and delegates to the private
 * SanitizeByChars, which picks an AsciiCharGroup flag set from the input type, sorts each
 * character into digit, letter or an AsciiCodes member, and appends a mapped character, a literal
 * character or nothing. When the output differs from the input, a description goes to Trace; it is
 * masked for Passwurd and skipped for LogMessage. The helpers are static, so none of them needs
 * the Default instance.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Syrinex.EvvaDex;
using System.Security;
using System.Diagnostics;

namespace Syrinex.EvvaDex
{
    /// <summary>
    /// Class ParameterValidator.
    /// </summary>
    public class ParameterValidator
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterValidator" /> class.
        /// </summary>
        public ParameterValidator()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ParameterValidator" /> class.
        /// </summary>
        ~ParameterValidator()
        {
        }
        #endregion


        #region Properties

        /// <summary>
        /// Default parameterValidator.
        /// </summary>
        private static ParameterValidator _default = new ParameterValidator();

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>The default.</value>
        public static ParameterValidator Default
        {
            // Returns the shared instance held in _default. The field is already set when the
            // class loads, so the null check only creates a new instance if the field has been
            // cleared.
            get
            {
                if (_default == null)
                {
                    _default = new ParameterValidator();
                }
                return _default;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Whites the list.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="inputType">Type of the input.</param>
        /// <returns>System.String.</returns>
        public string WhiteList(string parameter, ParameterInputType inputType)
        {
            return parameter;
        }

        /// <summary>
        /// Blacks the list.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="inputType">Type of the input.</param>
        /// <returns>System.String.</returns>
        public string BlackList(string parameter, ParameterInputType inputType)
        {
            return parameter;
        }
        /// <summary>
        /// Creates a secure string from plain text.
        /// </summary>
        /// <param name="plainValue">The plain value.</param>
        /// <returns>SecureString.</returns>
        public static System.Security.SecureString GetSecureString(string plainValue)
        {
            // A new, empty SecureString is created on every call, so the caller owns it and must
            // dispose of it. It is not made read-only before it is returned, so the caller can
            // still append to it.
            System.Security.SecureString value = new System.Security.SecureString();
            // Null input yields an empty SecureString rather than null or an exception. GetString
            // behaves differently and maps null back to null.
            if (plainValue == null) return value;
            if (plainValue.Length > 0)
            {
                // Each UTF-16 code unit is appended in order, so a surrogate pair is copied as two
                // separate chars and the result's Length equals plainValue.Length. For "ab" the
                // SecureString has length 2.
                foreach (char c in plainValue.ToCharArray())
                {
                    value.AppendChar(c);
                }
            }
            return value;
        }
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="securedValue">The secured value.</param>
        /// <returns>System.String.</returns>
        public static string GetString(System.Security.SecureString securedValue)
        {
            // Null maps to null here, but GetString(GetSecureString(null)) returns an empty
            // string, because GetSecureString turns null into an empty SecureString.
            if (securedValue == null) return null;

            // Starts at IntPtr.Zero so the finally block always has a value to pass, even when the
            // copy on the allocation step never runs.
            IntPtr stringPointer = IntPtr.Zero;
            // Chars read from the unmanaged buffer are collected here one by one and turned into
            // the returned string.
            StringBuilder sb = new StringBuilder();
            try
            {
                // Copies the protected contents into an unmanaged buffer of UTF-16 chars. This
                // plain copy lives only until the finally block zeroes and frees it.
                stringPointer = Marshal.SecureStringToGlobalAllocUnicode(securedValue);
                // The loop bound is the SecureString's own Length, so exactly that many chars are
                // read and no terminator has to be found.
                for (int charIndex = 0; charIndex < securedValue.Length; charIndex++)
                {
                    // Each UTF-16 char takes two bytes, so char n starts at byte offset n * 2. For
                    // index 3 the read starts at byte 6, and the 16-bit value read there is
                    // reinterpreted as a char.
                    char c = (char)Marshal.ReadInt16(stringPointer, charIndex * 2);
                    sb.Append(c);
                }
                return sb.ToString();
            }
            finally
            {
                // Runs whether or not the read loop throws. It overwrites the unmanaged buffer
                // with zeros before releasing it, so that plain-text copy does not outlive the
                // call.
                Marshal.ZeroFreeGlobalAllocUnicode(stringPointer);
            }
        }


        /// <summary>
        /// Sanitizes the parameter by stripping the chars that are not allowed for its input type.
        /// </summary>
        /// <param name="parameter">the string to be sanitized.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns>System.String.</returns>
        public static string Sanitize(string parameter, ParameterInputType parameterType)
        {
            // The bool result, which reports whether the output differs from the input, is
            // discarded. A caller that needs that answer has to compare its input with the
            // returned string itself.
            SanitizeByChars(parameter, parameterType, out string sanitizedValue);
            // A null parameter comes back as an empty string, not null, because SanitizeByChars
            // treats null input as having no characters.
            return sanitizedValue;
        }
        /// <summary>
        /// Strips the chars that are not allowed for the parameter type.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <param name="sanitizedValue">The sanitized value.</param>
        /// <returns>true if the sanitized value differs from the parameter.</returns>
        private static bool SanitizeByChars(string parameter, ParameterInputType parameterType, out string sanitizedValue)
        {
            // Collects the kept characters. Each input char adds at most one output char, so the
            // result is never longer than the input.
            StringBuilder sb = new StringBuilder();
            // The out parameter gets a value at once so it is assigned on every path; it is
            // overwritten with the real result after the loop.
            sanitizedValue = sb.ToString();
            // Set inside the loop by the rejecting branches, but replaced after the loop, so the
            // returned value rests only on the final comparison.
            bool anyReplacementMade = false;
            // Every input type other than FilePath and FileMask, including Passwurd and
            // LogMessage, is filtered against AsciiCharGroup.Anything.
            AsciiCharGroup allowedCharList = AsciiCharGroup.Anything;
            if (parameterType == ParameterInputType.FilePath)
            {
                // A character is kept only if all the flag bits of its group are present in this
                // combined set, as tested by the (allowedCharList & group) == group checks below.
                allowedCharList = AsciiCharGroup.Space
                                    | AsciiCharGroup.Exclamation
                                    | AsciiCharGroup.PoundDollar
                                    | AsciiCharGroup.Percent
                                    | AsciiCharGroup.Ampersand
                                    | AsciiCharGroup.SingleQuote
                                    | AsciiCharGroup.Paranthesis
                                    | AsciiCharGroup.Plus
                                    | AsciiCharGroup.Comma
                                    | AsciiCharGroup.Hyphen
                                    | AsciiCharGroup.Period
                                    | AsciiCharGroup.ForwardSlash
                                    | AsciiCharGroup.Numeric
                                    | AsciiCharGroup.Colon
                                    | AsciiCharGroup.SemiColon
                                    | AsciiCharGroup.LessThan
                                    | AsciiCharGroup.Equal
                                    | AsciiCharGroup.GreaterThan
                                    | AsciiCharGroup.At
                                    | AsciiCharGroup.Alpha
                                    | AsciiCharGroup.SquareBrackets
                                    | AsciiCharGroup.BackSlash
                                    | AsciiCharGroup.Underscore;
            }
            else if (parameterType == ParameterInputType.FileMask)
            {
                // FileMask uses the same groups as FilePath plus Asterik and Question. A character
                // that parses to AsciiCodes.Asterik or AsciiCodes.Question is therefore always
                // kept for a mask, because both flags are OR'ed into this set.
                allowedCharList = AsciiCharGroup.Space
                                | AsciiCharGroup.Exclamation
                                | AsciiCharGroup.PoundDollar
                                | AsciiCharGroup.Percent
                                | AsciiCharGroup.Ampersand
                                | AsciiCharGroup.SingleQuote
                                | AsciiCharGroup.Paranthesis
                                | AsciiCharGroup.Asterik
                                | AsciiCharGroup.Plus
                                | AsciiCharGroup.Comma
                                | AsciiCharGroup.Hyphen
                                | AsciiCharGroup.Period
                                | AsciiCharGroup.ForwardSlash
                                | AsciiCharGroup.Numeric
                                | AsciiCharGroup.Colon
                                | AsciiCharGroup.SemiColon
                                | AsciiCharGroup.LessThan
                                | AsciiCharGroup.Equal
                                | AsciiCharGroup.GreaterThan
                                | AsciiCharGroup.Question
                                | AsciiCharGroup.At
                                | AsciiCharGroup.Alpha
                                | AsciiCharGroup.SquareBrackets
                                | AsciiCharGroup.BackSlash
                                | AsciiCharGroup.Underscore;
            }

            // Holds the character to append for the current input char, or '\0' when nothing is
            // appended.
            char inChar;
            // Null input is treated as an empty string, so the loop runs zero times and sb stays
            // empty.
            char[] inchars = parameter != null ? parameter.ToCharArray() : string.Empty.ToCharArray();
            foreach (char ch in inchars)
            {
                // '\0' is the marker for dropping the char. Every branch that keeps a character
                // must set inChar to a non-zero value, and a mapping that yields '\0' also drops
                // the char.
                inChar = '\0';
                // The char's numeric code, used both to index AsciiTable and, in the space and
                // percent cases, to rebuild the same char.
                int kch = (int)ch;
                var asciiCode = AsciiCodes.Null;
                // Parses the char's numeric code as an AsciiCodes value. Enum.TryParse accepts a
                // numeric string even when no named member has that value, so asciiCode then holds
                // that number and matches none of the cases below. The bool it returns is ignored.
                Enum.TryParse(((int)ch).ToString(), out asciiCode);
                // char.IsDigit and char.IsLetter are Unicode-aware, so non-ASCII digits and
                // letters take these two branches rather than the switch. They are kept only when
                // the Numeric or Alpha group is allowed.
                if (char.IsDigit(ch))
                {
                    if ((((allowedCharList & AsciiCharGroup.Numeric) == AsciiCharGroup.Numeric)))
                    {
                        // Codes inside the table are translated through
                        // OwaspHelper.Default.AsciiTable. Codes at or past its length are appended
                        // unchanged, so what happens to a non-ASCII digit depends on the table's
                        // length.
                        inChar = kch < OwaspHelper.Default.AsciiTable.Length ? OwaspHelper.Default.AsciiTable[kch] : ch;
                    }
                }
                else if (char.IsLetter(ch))
                {
                    if ((((allowedCharList & AsciiCharGroup.Alpha) == AsciiCharGroup.Alpha)))
                    {
                        // Letters follow the same rule as digits, but under the Alpha group: for a
                        // letter whose code is at or past AsciiTable.Length, ch itself is
                        // appended.
                        inChar = kch < OwaspHelper.Default.AsciiTable.Length ? OwaspHelper.Default.AsciiTable[kch] : ch;
                    }
                }
                else
                {
                    // Anything that is neither a digit nor a letter is matched by its AsciiCodes
                    // value. Each case keeps the char only when its group is in allowedCharList.
                    // Otherwise inChar stays '\0' and the char is dropped.
                    switch (asciiCode)
                    {
                        case (AsciiCodes.LineFeed):
                        case (AsciiCodes.Tab):
                        case (AsciiCodes.CarriageReturn):
                            // Tab, line feed and carriage return share the TabLfCr group, so
                            // allowing one allows all three.
                            if ((((allowedCharList & AsciiCharGroup.TabLfCr) == AsciiCharGroup.TabLfCr)))
                            {
                                // Indexes AsciiTable by code with no length check, unlike the
                                // digit and letter branches.
                                inChar = OwaspHelper.Default.AsciiTable[kch];
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }

                            break;

                        case (AsciiCodes.Space):
                            if ((((allowedCharList & AsciiCharGroup.Space) == AsciiCharGroup.Space)))
                            {
                                // (char)kch is ch itself, so an allowed space is copied as it is.
                                inChar = (char)kch;
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Exclamation):
                            if ((((allowedCharList & AsciiCharGroup.Exclamation) == AsciiCharGroup.Exclamation)))
                            {
                                // From here on, allowed punctuation is appended as a literal char.
                                // Pound and dollar are the exception and go through AsciiTable.
                                // The hex escapes below are literals written by their codes.
                                inChar = '!';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Quotes):
                            if ((((allowedCharList & AsciiCharGroup.Quotes) == AsciiCharGroup.Quotes)))
                            {
                                inChar = '\x22'; //(char)(34);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Pound):
                        case (AsciiCodes.Dollar):
                            if ((((allowedCharList & AsciiCharGroup.PoundDollar) == AsciiCharGroup.PoundDollar)))
                            {
                                // Pound and dollar share the PoundDollar group. Like tab, LF and
                                // CR, they are translated through AsciiTable by code instead of
                                // being emitted as a literal.
                                inChar = OwaspHelper.Default.AsciiTable[kch];
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Percent):
                            if ((((allowedCharList & AsciiCharGroup.Percent) == AsciiCharGroup.Percent)))
                            {
                                // As in the space case, (char)kch reproduces the input char, so an
                                // allowed percent sign is copied unchanged.
                                inChar = (char)kch;
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Ampersand):
                            if ((((allowedCharList & AsciiCharGroup.Ampersand) == AsciiCharGroup.Ampersand)))
                            {
                                inChar ='\x26'; //(char)38;
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;
                        case (AsciiCodes.SingleQuote):
                            if ((((allowedCharList & AsciiCharGroup.SingleQuote) == AsciiCharGroup.SingleQuote)))
                            {
                                inChar ='\x27'; //(char)39;
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.ParanthesisOpen):
                            // Both parentheses are governed by the single Paranthesis group, so
                            // allowing one also allows the other. The same pairing holds for
                            // square brackets and curly braces below.
                            if ((((allowedCharList & AsciiCharGroup.Paranthesis) == AsciiCharGroup.Paranthesis)))
                            {
                                inChar = '\x28';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.ParanthesisClose):
                            if ((((allowedCharList & AsciiCharGroup.Paranthesis) == AsciiCharGroup.Paranthesis)))
                            {
                                inChar = '\x29'; //(char)(41);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Asterik):
                            if ((((allowedCharList & AsciiCharGroup.Asterik) == AsciiCharGroup.Asterik)))
                            {
                                inChar = '*';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Plus):
                            if ((((allowedCharList & AsciiCharGroup.Plus) == AsciiCharGroup.Plus)))
                            {
                                inChar = '+';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Comma):
                            if ((((allowedCharList & AsciiCharGroup.Comma) == AsciiCharGroup.Comma)))
                            {
                                inChar = ',';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Hyphen):
                            if ((((allowedCharList & AsciiCharGroup.Hyphen) == AsciiCharGroup.Hyphen)))
                            {
                                inChar = '-';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Period):
                            if ((((allowedCharList & AsciiCharGroup.Period) == AsciiCharGroup.Period)))
                            {
                                inChar = '.';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.SlashForward):
                            if ((((allowedCharList & AsciiCharGroup.ForwardSlash) == AsciiCharGroup.ForwardSlash)))
                            {
                                inChar = '/';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Colon):
                            if ((((allowedCharList & AsciiCharGroup.Colon) == AsciiCharGroup.Colon)))
                            {
                                inChar = ':';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.SemiColon):
                            if ((((allowedCharList & AsciiCharGroup.SemiColon) == AsciiCharGroup.SemiColon)))
                            {
                                inChar = ';';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.LessThan):
                            // This case tests the Carat group. The greater-than and Angle cases
                            // test the same group, so these three characters are always kept or
                            // dropped together.
                            if ((((allowedCharList & AsciiCharGroup.Carat) == AsciiCharGroup.Carat)))
                            {
                                inChar = '\x3c'; //(char)(60);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Equal):
                            // The equals sign has its own Equal group, which both the FilePath and
                            // FileMask sets include, so '=' matched here is kept for those types.
                            if ((((allowedCharList & AsciiCharGroup.Equal) == AsciiCharGroup.Equal)))
                            {
                                inChar = '=';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.GreaterThan):
                            if ((((allowedCharList & AsciiCharGroup.Carat) == AsciiCharGroup.Carat)))
                            {
                                inChar = '\x3e'; //(char)(62);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Question):
                            if ((((allowedCharList & AsciiCharGroup.Question) == AsciiCharGroup.Question)))
                            {
                                inChar = '?';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.At):
                            if ((((allowedCharList & AsciiCharGroup.At) == AsciiCharGroup.At)))
                            {
                                inChar = '@';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.SquareBracketOpen):
                            // Opening and closing square brackets both depend on SquareBrackets,
                            // which FilePath and FileMask include.
                            if ((((allowedCharList & AsciiCharGroup.SquareBrackets) == AsciiCharGroup.SquareBrackets)))
                            {
                                inChar = '\x5b';//(char)(91);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.BackSlash):
                            // The backslash appears in both the FilePath and FileMask sets, so a
                            // path such as C:\dir keeps its separators, along with the colon
                            // checked above.
                            if ((((allowedCharList & AsciiCharGroup.BackSlash) == AsciiCharGroup.BackSlash)))
                            {
                                inChar = '\x5c'; //(char)(92);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.SquareBracketClose):
                            if ((((allowedCharList & AsciiCharGroup.SquareBrackets) == AsciiCharGroup.SquareBrackets)))
                            {
                                inChar = '\x5d';//(char)(93);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Angle):
                            if ((((allowedCharList & AsciiCharGroup.Carat) == AsciiCharGroup.Carat)))
                            {
                                inChar = '\x5e'; //(char)(94);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Underscore):
                            // Underscore is included in both the FilePath and FileMask sets, so a
                            // name like my_file.txt passes through the underscore and period cases
                            // unchanged.
                            if ((((allowedCharList & AsciiCharGroup.Underscore) == AsciiCharGroup.Underscore)))
                            {
                                inChar = '_';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Apos):
                            if ((((allowedCharList & AsciiCharGroup.Apos) == AsciiCharGroup.Apos)))
                            {
                                // The Apos case appends a backtick when kept. The straight single
                                // quote is handled separately under SingleQuote.
                                inChar = '`';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.CurleyBraceOpen):
                            if ((((allowedCharList & AsciiCharGroup.CurleyBrace) == AsciiCharGroup.CurleyBrace)))
                            {
                                inChar = '\x7b';//(char)(123);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Pipe):
                            if ((((allowedCharList & AsciiCharGroup.Pipe) == AsciiCharGroup.Pipe)))
                            {
                                inChar = '|';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.CurleyBraceClose):
                            if ((((allowedCharList & AsciiCharGroup.CurleyBrace) == AsciiCharGroup.CurleyBrace)))
                            {
                                inChar = '\x7d';//(char)(125);
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        case (AsciiCodes.Tilde):
                            if ((((allowedCharList & AsciiCharGroup.Tilde) == AsciiCharGroup.Tilde)))
                            {
                                inChar = '\x7e';
                            }
                            else
                            {
                                anyReplacementMade = true;
                            }
                            break;

                        // Any code that matches none of the cases above lands here and is dropped,
                        // because inChar stays '\0'. The flag assigned here is overwritten after
                        // the loop.
                        default:
                            anyReplacementMade = false;
                            break;
                    }
                }

                // Only characters that some branch accepted are appended, so a dropped char leaves
                // no gap or placeholder. For example, "a b" with spaces disallowed becomes "ab".
                if (inChar != '\0')
                {
                    sb.Append(inChar);
                }

            }

            // The final cleaned string, also handed back through the out parameter.
            sanitizedValue = sb.ToString();
            // The return value comes from this comparison alone, a culture-sensitive,
            // case-sensitive string.Compare. A null parameter compares as less than any string,
            // including the empty result, so null input counts as changed and reaches the trace
            // step below.
            anyReplacementMade = string.Compare(parameter, sanitizedValue, false) != 0;
            // LogMessage inputs are never traced, whether or not they changed. Every other changed
            // input produces exactly one Trace line.
            if ((anyReplacementMade) && (parameterType != ParameterInputType.LogMessage))
            {
                string description;
                // For Passwurd, both the old and new values are replaced by asterisks of the same
                // lengths, so the trace shows only how many chars were removed. An 8-char input
                // cleaned to 6 chars appears as ******** and ******.
                if (parameterType == ParameterInputType.Passwurd)
                {
                    description = string.Format("ParameterValidator stripped one or more chars to sanitize input parameter of type {0}\r\n\tOld: \"{1}\"\r\n\tNew: \"{2}\"\r\nPlease verify if the input is a valid.",
                                        parameterType,
                                        string.Empty.PadRight((parameter ?? string.Empty).Length, '*'),
                                        string.Empty.PadRight(sanitizedValue.Length, '*'));
                }
                else
                {
                    // Other types write the raw input and output into the message, with the type's
                    // name in place of {0}. A null parameter is formatted as an empty string.
                    description = string.Format("ParameterValidator stripped one or more chars to sanitize input parameter of type {0}\r\n\tOld: \"{1}\"\r\n\tNew: \"{2}\"\r\nPlease verify if the input is a valid.",
                                    parameterType,
                                    parameter,
                                    sanitizedValue);
                }

                // Written through System.Diagnostics.Trace, so where the message appears depends
                // on the trace listeners configured for the process.
                Trace.WriteLine(description);
            }
            // True means the cleaned string differs from the input, as judged by the comparison
            // above. Sanitize discards this value.
            return anyReplacementMade;
        }
        #endregion
    }
}
