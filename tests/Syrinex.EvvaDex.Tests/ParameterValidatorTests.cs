/*
 * Checks which characters ParameterValidator.Sanitize keeps for each input type, including letters
 * and digits outside ASCII, and the round trip between string and SecureString.
 */
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class ParameterValidatorTests
    {
        [Fact]
        public void SanitizeKeepsOnlyWhatTheInputTypeAllows()
        {
            // For file paths the asterisk, pipe and tab are dropped, while backslash, colon, space
            // and the exclamation mark are kept. A null input gives an empty string.
            Assert.Equal(@"C:\logs\a.txt", ParameterValidator.Sanitize(@"C:\logs\a*.txt", ParameterInputType.FilePath));
            Assert.Equal("/tmp/a b/c.log", ParameterValidator.Sanitize("/tmp/a b/c|\t.log", ParameterInputType.FilePath));
            Assert.Equal("/tmp/Hi!.txt", ParameterValidator.Sanitize("/tmp/Hi!.txt", ParameterInputType.FilePath));
            // A file mask keeps the * and ? wildcards, and a log message keeps tabs, pipes, braces
            // and the tilde.
            Assert.Equal("*.lo?", ParameterValidator.Sanitize("*.lo?", ParameterInputType.FileMask));
            Assert.Equal("a\tb|{c}~", ParameterValidator.Sanitize("a\tb|{c}~", ParameterInputType.LogMessage));
            Assert.Equal(string.Empty, ParameterValidator.Sanitize(null, ParameterInputType.FileName));
        }

        [Fact]
        public void SanitizeKeepsLettersAndDigitsOutsideAscii()
        {
            // Accented letters and a non-Latin digit pass through a file path unchanged.
            Assert.Equal("/tmp/résumé٣.txt", ParameterValidator.Sanitize("/tmp/résumé٣.txt", ParameterInputType.FilePath));
        }

        [Fact]
        public void SecureStringRoundTrip()
        {
            using (var secure = ParameterValidator.GetSecureString("pa$$ w0rd"))
            {
                // The length is 9 because the space is counted too. A null input gives an empty
                // SecureString, and GetString of null returns null.
                Assert.Equal(9, secure.Length);
                Assert.Equal("pa$$ w0rd", ParameterValidator.GetString(secure));
            }
            Assert.Equal(0, ParameterValidator.GetSecureString(null).Length);
            Assert.Null(ParameterValidator.GetString(null));
        }
    }
}
