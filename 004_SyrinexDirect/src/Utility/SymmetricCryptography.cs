using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Key and IV are derived from _SecondaryKey + _Key through PasswordDeriveBytes. The salt is
    /// the ASCII digits of that combined length, so both peers need the same primary and secondary
    /// keys.
    /// </summary>
    public class SymmetricCryptography
    {
        // This class implements symmetric encryption and decryption using the AES algorithm.
        // It is CRITICAL that both peers have the same key.

        static string _Key = "REPLACE_WITH_ENCRYPTION_KEY";
        /// <summary>
        /// Static and prepended to _Key. Changing it changes every derived key, so earlier
        /// ciphertext no longer decrypts.
        /// </summary>
        static string _SecondaryKey = "";

        public static string SecondaryKey
        {
            set { _SecondaryKey = value; }
        }


        // This method encrypts a string using AES.
        public static string AESEncrypt(string text)
        {
            try
            {
                // Empty text is returned unchanged. Null throws, and that exception is not caught.
                if (!text.Equals(string.Empty))
                {
                    string key = _SecondaryKey + _Key;

                    // Encode message and password
                    byte[] messageBytes = ASCIIEncoding.Unicode.GetBytes(text);
                    // The salt is the decimal text of the combined key length: a length of 27
                    // gives the two bytes "27".
                    byte[] passwordBytes = ASCIIEncoding.ASCII.GetBytes(key.Length.ToString());

                    // Derive the key and IV from the password, using the salt bytes.
                    PasswordDeriveBytes secretKey = new PasswordDeriveBytes(key, passwordBytes);

                    // transform the specified region of bytes array to resultArray
                    using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
                    using (ICryptoTransform Encryptor = rijndaelCipher.CreateEncryptor(secretKey.GetBytes(32), secretKey.GetBytes(16)))
                    // Output memory stream
                    using (MemoryStream msEncrypt = new MemoryStream())
                    // Data buffer
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, Encryptor, CryptoStreamMode.Write))
                    {
                        // Write the encrypted information
                        csEncrypt.Write(messageBytes, 0, messageBytes.Length);
                        csEncrypt.FlushFinalBlock();

                        // Return with Base 64 encode format.
                        return Convert.ToBase64String(msEncrypt.ToArray());
                    }
                }

                // Other exception types propagate to the caller.
                return text;
            }
            catch (CryptographicException)
            {
                // On a cryptographic failure the caller gets the plaintext back instead of an
                // exception.
                return text;
            }
        }
    
        // This method decrypts a string using AES.
        public static string AESDecrypt(string text)
        {
            try
            {
                if (!text.Equals(string.Empty))
                {
                    string key = _SecondaryKey + _Key;

                    // Decode the message text
                    byte[] messageBytes = System.Convert.FromBase64String(text);

                    // Encode the key
                    byte[] passwordBytes = ASCIIEncoding.ASCII.GetBytes(key.Length.ToString());

                    // Derive the key and IV from the password, using the salt bytes.
                    PasswordDeriveBytes secretKey = new PasswordDeriveBytes(key, passwordBytes);

                    // transform the specified region of bytes array to resultArray
                    using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
                    using (ICryptoTransform Decryptor = rijndaelCipher.CreateDecryptor(secretKey.GetBytes(32), secretKey.GetBytes(16)))
                    // Input memory stream (encrypted)
                    using (MemoryStream msDecrypt = new MemoryStream(messageBytes))
                    // Read the encrypted information.
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, Decryptor, CryptoStreamMode.Read))
                    {
                        // Create byte data buffer
                        byte[] textBytes = new byte[messageBytes.Length];

                        // Get the number of elementary encoded chars
                        int decryptCount = csDecrypt.Read(textBytes, 0, textBytes.Length);

                        return ASCIIEncoding.Unicode.GetString(textBytes, 0, decryptCount);
                    }
                }

                return text;
            }
            catch (CryptographicException)
            {
                // When padding or the key does not match, the input text is returned unchanged.
                return text;
            }
        }
    }
}
