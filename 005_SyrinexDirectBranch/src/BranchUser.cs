/*
 * Holds a branch user's name, password and UserInfo. It converts the password with AES through
 * SymmetricCryptography, using the user name as the secondary key.
 */
using Syrinex.Direct.Security;
using Syrinex.Direct.Utility;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Syrinex.Direct.Branch
{
    public class BranchUser
    {
        public string Name;
        public string Password;
        public UserInfo Info;

        public bool HasUserNamePassword()
        {
            return !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Password);
        }

        public string GetEncryptedPassword()
        {
            return GetEncryptedPassword(Name, Password);
        }

        public string GetDecryptedPassword()
        {
            return GetDecryptedPassword(Name, Password);
        }

        public static string GetEncryptedPassword(string userName, string password)
        {
            // SecondaryKey is a static setting, so it is reassigned on every call before
            // encrypting or decrypting.
            SymmetricCryptography.SecondaryKey = userName;
            return SymmetricCryptography.AESEncrypt(password);
        }

        public static string GetDecryptedPassword(string userName, string password)
        {
            try
            {
                SymmetricCryptography.SecondaryKey = userName;
                return SymmetricCryptography.AESDecrypt(password);
            }
            catch
            {
                // Any decryption failure returns the input unchanged, so a value that was never
                // encrypted passes through as is.
                return password;
            }
        }
    }
}
