/*
 * Covers password encryption tied to the user name, a DPAPI round trip with entropy, protecting
 * and unprotecting a config section, offline login through GateKeeperBase's credential cache, and
 * SecurityTicket's HMAC signature. The tests that touch the file system use a temp file or folder
 * and remove it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Syrinex.Direct.Security;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void PasswordEncryptionDependsOnTheUserName()
        {
            // The stored form starts with BEP= and hides the password. Decrypting under another
            // user name does not give the password back, and text without the prefix decrypts to
            // an empty string.
            string stored = EncryptDecryptPassword.GetEncryptedPassword("bob", "Pa55word");
            Assert.StartsWith("BEP=", stored);
            Assert.DoesNotContain("Pa55word", stored);
            Assert.Equal("Pa55word", EncryptDecryptPassword.GetDecryptedPassword("bob", stored));
            Assert.NotEqual("Pa55word", EncryptDecryptPassword.GetDecryptedPassword("alice", stored));
            Assert.Equal(string.Empty, EncryptDecryptPassword.GetDecryptedPassword("bob", "Pa55word"));
        }

        [Fact]
        public void DpapiRoundTripNeedsTheSameEntropy()
        {
            var dpapi = new MicrosoftDPAPI();
            byte[] entropy = { 1, 2, 3 };
            // The entropy 1,2,3 is needed to decrypt. Any other entropy throws
            // CryptographicException instead of returning wrong bytes.
            byte[] secret = dpapi.EncryptData(Encoding.UTF8.GetBytes("secret"), entropy, DPScope.UserLevel);
            Assert.Equal("secret", Encoding.UTF8.GetString(dpapi.DecryptData(secret, entropy, DPScope.UserLevel)));
            Assert.Throws<CryptographicException>(() => dpapi.DecryptData(secret, new byte[] { 9 }, DPScope.UserLevel));
        }

        [Fact]
        public void ProtectConfigurationEncryptsAndRestoresASection()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            // The test's own App.config registers the DPAPI stand-in as DataProtectionConfigurationProvider.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"Password\" value=\"s3cret\" /></appSettings></configuration>");
            try
            {
                // Protecting replaces the plain value in the file, and unprotecting writes it
                // back, both checked by reading the raw file.
                ProtectConfiguration.ProtectConfigFile(file, "appSettings");
                Assert.True(ProtectConfiguration.IsConfigEncrypted(file, "appSettings"));
                Assert.DoesNotContain("s3cret", File.ReadAllText(file));

                ProtectConfiguration.UnprotectConfigFile(file, "appSettings");
                Assert.False(ProtectConfiguration.IsConfigEncrypted(file, "appSettings"));
                Assert.Contains("s3cret", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// MasterValidate accepts only the password "right" and grants one privilege. When Online
        /// is false it throws CredentialValidationException, so the base class has to answer from
        /// its cache.
        /// </summary>
        private class GateKeeper : GateKeeperBase
        {
            public bool Online = true;

            protected override UserInfo MasterValidate(string username, string pwd)
            {
                if (!Online)
                    throw new CredentialValidationException("System of record unreachable");
                var user = new UserInfo { Status = pwd == "right" ? UserStatus.Valid : UserStatus.Invalid };
                user.Privileges = new List<string> { "Items_InsertPhysicalItem" };
                return user;
            }

            /// <summary>
            /// The login tests never call this.
            /// </summary>
            public override PasswordChangeInfo ChangeUserPassword(string username, string oldPwd, string newPwd)
            {
                throw new NotSupportedException();
            }
        }

        [Fact]
        public void OfflineLoginUsesTheCredentialCache()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // A successful online login writes the cache into the folder, and the offline
                // keeper later reads it from the same folder.
                var keeper = new GateKeeper { CacheDirectory = folder };
                Assert.Equal(UserStatus.Valid, keeper.ValidateCredentials("bob", "right").Status);

                var offline = new GateKeeper { CacheDirectory = folder, Online = false };
                // "BOB" finds the entry cached for "bob", so the cache lookup ignores case.
                // Offline, a wrong password or an uncached user throws rather than returning
                // Invalid.
                UserInfo cached = offline.ValidateCredentials("BOB", "right");
                Assert.Equal(UserStatus.Valid, cached.Status);
                Assert.Contains("Items_InsertPhysicalItem", cached.Privileges);
                Assert.Throws<CredentialValidationException>(() => offline.ValidateCredentials("bob", "wrong"));
                Assert.Throws<CredentialValidationException>(() => offline.ValidateCredentials("carol", "right"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SecurityTicketSignsTicketAndDataWithTheSessionKey()
        {
            // FormsAuthentication.Encrypt needs an ASP.NET host; the signature needs only the ticket text and key.
            var ticket = new SecurityTicket { Ticket = "ABCDEF", SessionKey = Convert.ToBase64String(new byte[] { 1, 2, 3, 4 }) };
            // The expected hash is the Base64 HMAC-SHA256, keyed by the decoded SessionKey, of the
            // UTF-16 bytes of Ticket followed by the data ("ABCDEFpayload"). A different key gives
            // a different hash.
            string hash = ticket.ComputeHash<HMACSHA256>("payload");
            var key = new HMACSHA256(new byte[] { 1, 2, 3, 4 });
            Assert.Equal(Convert.ToBase64String(key.ComputeHash(Encoding.Unicode.GetBytes("ABCDEFpayload"))), hash);
            Assert.NotEqual(hash, new SecurityTicket { Ticket = "ABCDEF", SessionKey = Convert.ToBase64String(new byte[] { 9 }) }.ComputeHash<HMACSHA256>("payload"));
        }
    }
}
