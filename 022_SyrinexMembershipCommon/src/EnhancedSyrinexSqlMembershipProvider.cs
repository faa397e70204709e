/*
 * Adds configurable password rules on top of SyrinexSqlMembershipProvider: counts per character
 * class, an upper length limit, a set of allowed special characters, and a ban on three-character
 * runs taken from the user name. Initialize reads and strips the extra settings before handing the
 * rest to the base, then checks that they fit together. Every password path (create, change, admin
 * change, generate) first calls ValidPassword, which tests the length limit and then one anchored
 * regex built by PasswordRulesRegex. PasswordRulesString describes the same rules in text.
 * GeneratePassword builds candidates from random class counts and retries until one passes
 * ValidPassword.
 */
using System;
using System.Configuration.Provider;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Security;

namespace Syrinex.Membership.Common
{
    /// <summary>
    /// Adds configurable password rules on top of SyrinexSqlMembershipProvider. Each numeric
    /// setting defaults to 0, meaning the rule is off.
    /// </summary>
    public class EnhancedSyrinexSqlMembershipProvider : SyrinexSqlMembershipProvider
    {
        private int _maxAllowedPasswrdLength = 0;
        private bool _requireUpperAndLowerCase = false;
        private int _maxUpperCaseChars = 0;
        private int _maxLowerCaseChars = 0;
        private int _minRequiredNumericChars = 0;
        private int _minRequiredSpecialChars = 0;
        private string _allowedSpecialChars = "";

        // public members

        public int MaxAllowedPasswordLength
        {
            // The backing fields are private and only Initialize assigns them, so these read-only
            // values stay fixed after configuration.
            get { return _maxAllowedPasswrdLength; }
        }

        public bool RequireUpperAndLowerCase
        {
            get { return _requireUpperAndLowerCase; }
        }

        public int MaxUpperCaseChars
        {
            get { return _maxUpperCaseChars; }
        }

        public int MaxLowerCaseChars
        {
            get { return _maxLowerCaseChars; }
        }

        public int MinRequiredNumericChars
        {
            get { return _minRequiredNumericChars; }
        }

        public string AllowedSpecialChars
        {
            get { return _allowedSpecialChars; }
        }

        public int MinRequiredSpecialChars
        {
            get { return _minRequiredSpecialChars; }
        }

        // public methods

        public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config)
        {
            // Each value falls back to its field's current value, 0 or false, when the key is
            // absent or empty.
            _maxAllowedPasswrdLength = GetIntValue("maxAllowedPasswordLength", config, _maxAllowedPasswrdLength);
            _requireUpperAndLowerCase = GetBoolValue("requireUpperAndLowerCase", config, _requireUpperAndLowerCase);
            _maxUpperCaseChars = GetIntValue("maxUpperCaseChars", config, _maxUpperCaseChars);
            _maxLowerCaseChars = GetIntValue("maxLowerCaseChars", config, _maxLowerCaseChars);
            _minRequiredNumericChars = GetIntValue("minRequiredNumericChars", config, _minRequiredNumericChars);
            _minRequiredSpecialChars = GetIntValue("minRequiredSpecialChars", config, _minRequiredSpecialChars);

            // An empty or missing value leaves the allowed set empty, which
            // ThrowIfInvalidConfiguration rejects when MinRequiredSpecialChars is above 0.
            string tmp = config["allowedSpecialChars"];
            if (!String.IsNullOrEmpty(tmp))
            {
                _allowedSpecialChars = tmp;
            }

            // The extra keys are removed so that base.Initialize receives only the remaining
            // settings.
            config.Remove("maxAllowedPasswordLength");
            config.Remove("requireUpperAndLowerCase");
            config.Remove("maxUpperCaseChars");
            config.Remove("maxLowerCaseChars");
            config.Remove("minRequiredNumericChars");
            config.Remove("minRequiredSpecialChars");
            config.Remove("allowedSpecialChars");

            base.Initialize(name, config);

            // Runs after base initialization because the checks read MinRequiredPasswordLength,
            // which comes from the base class.
            ThrowIfInvalidConfiguration();
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            // The rules are checked before the base change runs; a failure throws instead of
            // returning false.
            if (ValidPassword(username, GetDecryptedPassword(newPassword)))
            {
                return base.ChangePassword(username, oldPassword, newPassword);
            }

            throw new MembershipPasswordException(_membershipPasswordExceptionMessage);
        }

        public override bool ChangePasswordAdmin(string username, string oldPassword, string newPassword)
        {
            bool isVal = true;

            // Unlike ChangePassword, a rule failure here returns false instead of throwing.
            if (ValidPassword(username, GetDecryptedPassword(newPassword)))
            {
                isVal = base.ChangePasswordAdmin(username, oldPassword, newPassword);
                if (isVal == true)
                {
                    // Runs only after a successful base change, recording the change with the
                    // AdminForced reason.
                    base.UpdateUserPasswordInfo(username, true, PasswordChangeReason.AdminForced);
                }
            }
            else
            {
                isVal = false;
            }

            return isVal;
        }

        public override MembershipUser CreateUser(string username,
                                                 string password,
                                                 string email,
                                                 string passwordQuestion,
                                                 string passwordAnswer,
                                                 bool isApproved,
                                                 object providerUserKey,
                                                 out MembershipCreateStatus status)
        {
            if (ValidPassword(username, GetDecryptedPassword(password)))
            {
                return base.CreateUser(username,
                                       password,
                                       email,
                                       passwordQuestion,
                                       passwordAnswer,
                                       isApproved,
                                       providerUserKey,
                                       out status);
            }

            // A rule failure reports InvalidPassword through the out status and creates no user.
            status = MembershipCreateStatus.InvalidPassword;
            return null;
        }

        public override string GeneratePassword()
        {
            // An empty user name makes GetUsernameRequirementRegex add no user-name rule.
            return GeneratePassword(string.Empty);
        }

        public string GeneratePassword(string username)
        {
            // At most three candidates are tried. An ApplicationException from the helper means
            // that candidate failed ValidPassword; any other exception propagates at once.
            for (int i = 0; i < 3; i++)
            {
                string retPass;
                try
                {
                    retPass = GeneratePasswordHelper(username);
                }
                catch (ApplicationException)
                {
                    continue;
                }
                return retPass;
            }
            throw new ProviderException("Unable to generate new password.  Verify provider configuration.");
        }

        private string GeneratePasswordHelper(string username)
        {
            int totalChars = GetPasswordLength();
            // The special characters meet both the special and the nonalphanumeric minimum. With no
            // allowed special characters none are drawn, and a candidate that then fails the rules
            // ends in the retry loop's configuration error.
            int numSpecialChars = String.IsNullOrEmpty(AllowedSpecialChars) ? 0 : Math.Max(MinRequiredSpecialChars, base.MinRequiredNonAlphanumericCharacters);
            // Example with no maximum, minimum length 8, 2 special, 3 numeric and upper/lower
            // required: GetPasswordLength gives 12, so 12 - 3 - 2 = 7 letters are split into 3
            // upper and 3 lower.
            int numAlphaChars = totalChars - MinRequiredNumericChars - numSpecialChars;
            int numCapChars = numAlphaChars / 2;
            int numLowerChars = numAlphaChars / 2;

            // A case cap of 0 is off, as in PasswordRulesRegex.
            if (MaxUpperCaseChars != 0 && numCapChars > MaxUpperCaseChars)
            {
                numCapChars = MaxUpperCaseChars;
            }

            if (MaxLowerCaseChars != 0 && numLowerChars > MaxLowerCaseChars)
            {
                numLowerChars = MaxLowerCaseChars;
            }

            // Digits absorb whatever the letters do not take. Continuing the example, 12 - 3 - 3 -
            // 2 = 4 digits, one more than required. A MaxUpperCaseChars of 2 would cut upper to 2
            // and raise digits to 5.
            int numNumericChars = totalChars - numCapChars - numLowerChars - numSpecialChars;

            StringBuilder sb = new StringBuilder();
            sb.Append(GetRandomCapsLetter(numCapChars));
            sb.Append(GetRandomLowerLetter(numLowerChars));
            sb.Append(GetRandomIntegerString(numNumericChars));
            sb.Append(GetRandomSpecialChar(numSpecialChars));

            // The class blocks are appended in a fixed order, so they are reordered before
            // validation.
            string retPass = RandomizeString(sb.ToString());

            // The candidate is checked against the same rules as user passwords, including the
            // user-name rule.
            if (ValidPassword(username, retPass))
            {
                return retPass;
            }

            throw new ApplicationException("Failed to generate valid password");
        }

        /// <summary>
        /// Builds one pattern in which each enabled rule is a lookahead anchored at the start,
        /// followed by a length clause. A match requires every lookahead and the length to hold.
        /// For example, with only a minimum length of 8 and a user name shorter than 3, the result
        /// is ^.{8,}$.
        /// </summary>
        public string PasswordRulesRegex(string username)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("^");

            if (base.MinRequiredNonAlphanumericCharacters != 0)
            {
                // Requires at least N characters matching \W, that is, outside letters, digits and
                // underscore.
                sb.Append("(?=(?:.*\\W){" + MinRequiredNonAlphanumericCharacters + ",})");
            }

            if (RequireUpperAndLowerCase)
            {
                sb.Append("(?=.*[a-z])");
                sb.Append("(?=.*[A-Z])");
            }

            if (MaxUpperCaseChars != 0)
            {
                // Matches from the start to the end with at most N uppercase letters, each
                // surrounded by any non-uppercase run, so a password with N+1 capitals fails.
                sb.Append("(?=([^A-Z]*([A-Z][^A-Z]*){0," + MaxUpperCaseChars + "}$))");
            }

            if (MaxLowerCaseChars != 0)
            {
                sb.Append("(?=([^a-z]*([a-z][^a-z]*){0," + MaxLowerCaseChars + "}$))");
            }

            if (MinRequiredNumericChars != 0)
            {
                sb.Append("(?=(?:.*[0-9]){" + MinRequiredNumericChars + ",})");
            }

            if (MinRequiredSpecialChars != 0)
            {
                // The allowed characters become the contents of a character class. The first
                // lookahead counts them, and the second limits the whole password to letters,
                // digits and that set.
                sb.Append("(?=(?:.*" + String.Format("[{0}]", AllowedSpecialChars) + "){" + MinRequiredSpecialChars + ",})");
                sb.Append("(?=^(" + String.Format("[A-Za-z0-9{0}]*", AllowedSpecialChars) + ")$)");
            }
            sb.Append(GetUsernameRequirementRegex(username));

            if (MaxAllowedPasswordLength == 0)
            {
                // Without a maximum the length clause has no upper bound. ValidPassword also skips
                // its length check in that case.
                sb.Append(".{" + MinRequiredPasswordLength + ",}"); //up to infinity
            } else
            {
                sb.Append(".{" + MinRequiredPasswordLength + "," + MaxAllowedPasswordLength + "}");
            }

            sb.Append("$");

            return sb.ToString();
        }

        /// <summary>
        /// Text counterpart of PasswordRulesRegex; it also lists the history settings, which the
        /// regex does not test.
        /// </summary>
        public string PasswordRulesString(string username)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("A valid password must meet the following requirements:");
            if (base.MinRequiredNonAlphanumericCharacters != 0)
            {
                sb.AppendLine(String.Format("- contains {0} or more nonalphanumeric characters.", MinRequiredNonAlphanumericCharacters));
            }

            if (RequireUpperAndLowerCase)
            {
                sb.AppendLine("- contains upper and lower case letters.");
            }

            if (MaxUpperCaseChars != 0)
            {
                sb.AppendLine(String.Format("- does not contain more than {0} upper case letters.", MaxUpperCaseChars));
            }

            if (MaxLowerCaseChars != 0)
            {
                sb.AppendLine(String.Format("- does not contain more than {0} lower case letters.", MaxLowerCaseChars));
            }

            if (MinRequiredNumericChars != 0)
            {
                sb.AppendLine(String.Format("- contains {0} or more numeric characters.", MinRequiredNumericChars));
            }

            if (MinRequiredSpecialChars != 0)
            {
                sb.AppendLine(String.Format("- contains {0} or more of the following characters '{1}'.", MinRequiredSpecialChars, AllowedSpecialChars));
                sb.AppendLine("  and no other special characters.");
            }

            if (PasswordHistoryCount > 0)
            {
                sb.AppendLine(String.Format("- not any of the last {0} passwords used.", PasswordHistoryCount));
            }

            if (PasswordHistoryDays > 0)
            {
                sb.AppendLine(String.Format("- not a password used in the past {0} days.", PasswordHistoryDays));
            }

            if (MaxAllowedPasswordLength > 0)
            {
                sb.AppendLine(String.Format("- no more than {0} characters.", MaxAllowedPasswordLength));
            }

            sb.AppendLine(String.Format("- at least {0} characters.", MinRequiredPasswordLength));
            sb.AppendLine("- does not contain 3 consecutive characters from the user name.");

            return sb.ToString();
        }

        private string GetUsernameRequirementRegex(string username)
        {
            string retval = string.Empty;

            // Names of length 0 to 2 yield an empty string, so no user-name lookahead is added.
            if (username.Length > 2)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("(?=^((?!.*(");
                // Each three-character window becomes one escaped alternative. For "alice" the
                // alternatives are ali, lic and ice, and the lookahead fails if the password
                // contains any of them, case-sensitively.
                for (int i = 0; i <= username.Length - 3; i++)
                {
                    sb.Append(Regex.Escape(username.Substring(i, 3)));
                    if (i < username.Length - 3) sb.Append("|");
                }
                sb.Append(")).*)$)");

                retval = sb.ToString();
            }

            return retval;
        }

        // private member functions

        private void ThrowIfInvalidConfiguration()
        {
            // A maximum of 0 means no limit, so the comparisons against it apply only when it is
            // set.
            if (MaxAllowedPasswordLength != 0)
            {
                if (MaxAllowedPasswordLength < MinRequiredPasswordLength)
                {
                    throw new ProviderException("MaxAllowedPasswordLength must be greater or equal to MinRequiredPasswordLength.");
                }
            }

            // Upper/lower counts as 2 because it needs at least one of each. Example: special 2,
            // numeric 3 and upper/lower give 7, so a minimum length of 6 throws. The
            // nonalphanumeric minimum is not part of this sum.
            if (MinRequiredPasswordLength < (MinRequiredSpecialChars + MinRequiredNumericChars + (RequireUpperAndLowerCase ? 2 : 0)))
            {
                throw new ProviderException("MinRequiredPasswordLength must be greater or equal to the sum of all minimum required characters.");
            }

            if (MaxAllowedPasswordLength != 0)
            {
                if (MinRequiredSpecialChars != 0 || MinRequiredNumericChars != 0)
                {
                    if ((MinRequiredNumericChars + MinRequiredSpecialChars) > MaxAllowedPasswordLength)
                    {
                        throw new ProviderException("MaxAllowedPasswordLength must be greater or equal to the combination of MinRequiredNumericChars and MinRequiredSpecialChars.");
                    }

                }
            }

            if (MinRequiredSpecialChars > 0)
            {
                if (String.IsNullOrEmpty(AllowedSpecialChars))
                {
                    throw new ProviderException("If MinRequiredSpecialChars is used, AllowedSpecialChars cannot be empty.");
                }
            }

        }

        /// <summary>
        /// Reads a non-negative integer setting. An absent or empty value returns the default.
        /// </summary>
        private int GetIntValue(string name, System.Collections.Specialized.NameValueCollection config, int defaultValue)
        {
            int retVal = defaultValue;
            string tmp;

            tmp = config[name];
            if (!string.IsNullOrEmpty(tmp))
            {
                try
                {
                    retVal = Int32.Parse(tmp);
                    // The negative-value exception is caught by the handler below and replaced
                    // with one naming the key and the supplied text, as is any parse failure such
                    // as "abc" or an overflowing value.
                    if (retVal < 0) throw new ProviderException();
                }
                catch (Exception)
                {
                    throw new ProviderException(String.Format("{0} must a number greater than or equal to zero. Supplied value: {1}", name, tmp));
                }
            }

            return retVal;
        }

        private bool GetBoolValue(string name, System.Collections.Specialized.NameValueCollection config, bool defaultValue)
        {
            bool retVal = defaultValue;
            string tmp = config[name];

            if (!string.IsNullOrEmpty(tmp))
            {
                try
                {
                    // Boolean.Parse accepts "true" or "false" in any letter case, with surrounding
                    // whitespace; anything else becomes a ProviderException.
                    retVal = Boolean.Parse(tmp);
                }
                catch (Exception)
                {
                    throw new ProviderException(String.Format(@"{0} must ""true"" or ""false"". Supplied value: {1}.", name, tmp));
                }
            }

            return retVal;
        }

        private bool ValidPassword(string username, string password)
        {
            // Null and empty passwords fail before the regex is built.
            if (String.IsNullOrEmpty(password) == true)
            {
                return false;
            }

            // Example: with a maximum of 10, an 11-character password fails here and the regex is
            // never run.
            bool isValid = (password.Length <= MaxAllowedPasswordLength);
            if (MaxAllowedPasswordLength == 0)
            {
                isValid = true;
            }

            if (isValid)
            {
                // The pattern is rebuilt on each call from the current settings and the given user
                // name.
                Regex regex = new Regex(PasswordRulesRegex(username));
                isValid = regex.IsMatch(password);
            }

            return isValid;
        }

        private bool MeetsUsernameRequirement(string username, string password)
        {
            bool isValid = false;

            // A three-character name must not appear in full. Longer names are checked one window
            // at a time, stopping at the first window found in the password, and shorter names
            // always pass. String.Contains compares ordinally, so letter case matters.
            if (username.Length == 3)
            {
                isValid = !password.Contains(username);
            }
            else if (username.Length > 3)
            {
                int i = 0;
                while (i <= username.Length - 3)
                {
                    isValid = !password.Contains(username.Substring(i, 3));
                    i++;
                    if (!isValid)
                    {
                        break;
                    }
                }
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        private bool MeetsUpperLowerRequirement(string password)
        {
            // With the rule off the result is true. With it on, the regex matches a lowercase
            // letter followed later by an uppercase one or the reverse, so both cases must occur.
            bool isValid = RequireUpperAndLowerCase;

            if (isValid)
            {
                Regex regex = new Regex("[a-z].*[A-Z]|[A-Z].*[a-z]");
                isValid = regex.IsMatch(password);
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        private bool MeetsUpperCaseRequirement(string password)
        {
            // A cap of 0 turns the check off. Otherwise the count of A to Z matches must not
            // exceed the cap.
            bool isValid = MaxUpperCaseChars > 0;

            if (isValid)
            {
                Regex regex = new Regex("[A-Z]");
                isValid = regex.Matches(password).Count <= MaxUpperCaseChars;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        private bool MeetsLowerCaseRequirement(string password)
        {
            // Same scheme as the uppercase check, applied to a to z.
            bool isValid = MaxLowerCaseChars > 0;

            if (isValid)
            {
                Regex regex = new Regex("[a-z]");
                isValid = regex.Matches(password).Count <= MaxLowerCaseChars;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        private bool MeetsNumericRequirement(string password)
        {
            // A minimum of 0 turns the check off. Otherwise at least that many digits 0 to 9 must
            // be present.
            bool isValid = MinRequiredNumericChars > 0;

            if (isValid)
            {
                Regex regex = new Regex("[0-9]");
                isValid = regex.Matches(password).Count >= MinRequiredNumericChars;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        private bool MeetsSpecialCharsRequirement(string password)
        {
            bool isValid = MinRequiredSpecialChars > 0;

            if (isValid)
            {
                // The allowed characters form a character class, and at least
                // MinRequiredSpecialChars matches are needed.
                Regex regex = new Regex(String.Format("[{0}]", AllowedSpecialChars));
                isValid = regex.Matches(password).Count >= MinRequiredSpecialChars;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// A configured maximum becomes the exact generated length. Otherwise the length is the sum
        /// of the minimum counts or MinRequiredPasswordLength, whichever is larger, with a floor of
        /// 12, so 4 + 3 + 2 = 9 becomes 12.
        /// </summary>
        private int GetPasswordLength()
        {
            int length = MaxAllowedPasswordLength;

            if (length == 0)
            {
                length = Math.Max(MinRequiredPasswordLength, MinRequiredSpecialChars + MinRequiredNumericChars + (RequireUpperAndLowerCase ? 2 : 0));
                if (length < 12)
                {
                    length = 12;
                }
            }

            return length;
        }

        private string RandomizeString(string str)
        {
            // The array starts as the identity order 0..n-1; the output reads the input characters
            // in the final order of the array.
            int[] positions = new int[str.Length];

            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = i;
            }

            // Only the first half of the indexes is visited. Each visited index swaps with a
            // random index from itself to the end; for length 12, index 0 draws from 0 to 11 and
            // index 5 from 5 to 11.
            for (int i = 0; i < positions.Length / 2; i++)
            {
                int swap = positions[i];
                int other = GetRandomInteger(positions.Length - i) + i;
                positions[i] = positions[other];
                positions[other] = swap;
            }

            StringBuilder sb = new StringBuilder();
            foreach (int position in positions)
            {
                sb.Append(str[position]);
            }

            return sb.ToString();
        }

        private string GetRandomIntegerString(int length)
        {
            char[] chars = "1234567890".ToCharArray();
            return GetRandom(chars, length);
        }

        /// <summary>
        /// Builds the strings "0" to "maxValue-1", picks one with GetRandom and parses it back,
        /// giving a value from 0 to maxValue - 1.
        /// </summary>
        private int GetRandomInteger(int maxValue)
        {
            string[] values = new string[maxValue];
            for (int i = 0; i < maxValue; i++)
            {
                values[i] = Convert.ToString(i);
            }

            return Convert.ToInt32(GetRandom(values, 1));
        }

        private string GetRandomCapsLetter(int length)
        {
            char[] chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
            return GetRandom(chars, length);
        }

        private string GetRandomLowerLetter(int length)
        {
            char[] chars = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
            return GetRandom(chars, length);
        }

        private string GetRandomSpecialChar(int length)
        {
            // Draws from the configured set, so an empty set works only when length is 0.
            char[] chars = AllowedSpecialChars.ToCharArray();
            return GetRandom(chars, length);
        }

        private string GetRandom(char[] chars, int length)
        {
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] bytes = new byte[length];
            // GetNonZeroBytes fills each byte with a random value from 1 to 255, so one byte is
            // drawn per output character; length 0 gives an empty string.
            rng.GetNonZeroBytes(bytes);

            StringBuilder sb = new StringBuilder(length);
            foreach (byte b in bytes)
            {
                // The byte is reduced modulo the pool size. With the ten digits "1234567890", a
                // byte of 23 gives index 3, the character '4'.
                sb.Append(chars[b % chars.Length]);
            }

            return sb.ToString();
        }

        private string GetRandom(string[] strings, int length)
        {
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] bytes = new byte[length];
            rng.GetNonZeroBytes(bytes);

            StringBuilder sb = new StringBuilder(length);
            foreach (byte b in bytes)
            {
                // Same byte-per-item selection as the char overload, appending whole strings from
                // the pool.
                sb.Append(strings[b % strings.Length]);
            }

            return sb.ToString();
        }
    }
}
