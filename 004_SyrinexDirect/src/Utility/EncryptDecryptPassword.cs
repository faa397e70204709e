/*
 * Encrypts and decrypts stored passwords with the SymmetricCryptography AES helpers. The encrypted
 * form is a marker string followed by the cipher text. Each method first sets the shared static
 * SecondaryKey, either to the user name or to a fixed key, and then encrypts or decrypts.
 * Decryption succeeds only with the same marker and key that were used to encrypt.
 */
namespace Syrinex.Direct.Utility
{
    public class EncryptDecryptPassword
    {
        #region Atributes
        /// <summary>
        /// These prefixes mark a value as encrypted. The email marker differs from the general one,
        /// so each method group recognises only its own output.
        /// </summary>
        private static string PasswordEncryptString = "BEP=ÿBEP=ü";
        private static string PasswordEncryptStringForEmailNotifications = "EML=ÿEML=ü";
        #endregion Atributes

        #region Methods

        public static string GetDecryptedPassword(string userName, string password)
        {
            // The user name becomes the key, so decrypting needs the same user name that was
            // passed to GetEncryptedPassword.
            Syrinex.Direct.Utility.SymmetricCryptography.SecondaryKey = userName;

            // Only the text after the first 10 characters is decrypted. A value without the marker
            // returns an empty string rather than throwing, but a null password throws before the
            // check.
            if ((password.Length >= 10) && (password.Substring(0, 10) == PasswordEncryptString))
            {
                return Syrinex.Direct.Utility.SymmetricCryptography.AESDecrypt(password.Substring(10));
            }
            else
            {
                return string.Empty;
            }
        }

        public static string GetEncryptedPassword(string userName, string password)
        {
            Syrinex.Direct.Utility.SymmetricCryptography.SecondaryKey = userName;
            return PasswordEncryptString + Syrinex.Direct.Utility.SymmetricCryptography.AESEncrypt(password);
        }

        // Special functions for EmailNotifications
        public static string GetDecryptedPasswordForEmailNotifications(string password)
        {
            // This key does not depend on any user, so email values decrypt without a user name
            // but only carry the email marker.
            Syrinex.Direct.Utility.SymmetricCryptography.SecondaryKey = "SECONDARY_KEY_PLACEHOLDER";

            if ((password.Length >= 10) && (password.Substring(0, 10) == PasswordEncryptStringForEmailNotifications))
            {
                return Syrinex.Direct.Utility.SymmetricCryptography.AESDecrypt(password.Substring(10));
            }
            else
            {
                return string.Empty;
            }
        }

        // Special functions for EmailNotifications
        public static string GetEncryptedPasswordForEmailNotifications(string password)
        {
            Syrinex.Direct.Utility.SymmetricCryptography.SecondaryKey = "SECONDARY_KEY_PLACEHOLDER";
            return PasswordEncryptStringForEmailNotifications + Syrinex.Direct.Utility.SymmetricCryptography.AESEncrypt(password);
        }

        // These two functions are for Purge Notification Jobs. We are not saving UserName in the database.
        
        public static string GetDecryptedPasswordWithoutUserName(string password)
        {
            Syrinex.Direct.Utility.SymmetricCryptography.SecondaryKey = "SECONDARY_KEY_PLACEHOLDER";

            // This uses the same marker as the user-name methods but a fixed key, so the marker
            // alone does not show which key a stored value needs.
            if ((password.Length >= 10) && (password.Substring(0, 10) == PasswordEncryptString))
            {
                return Syrinex.Direct.Utility.SymmetricCryptography.AESDecrypt(password.Substring(10));
            }
            else
            {
                return string.Empty;
            }
        }

        public static string GetEncryptedPasswordWithoutUserName(string password)
        {
            Syrinex.Direct.Utility.SymmetricCryptography.SecondaryKey = "SECONDARY_KEY_PLACEHOLDER";
            return PasswordEncryptString + Syrinex.Direct.Utility.SymmetricCryptography.AESEncrypt(password);
        }
      

        #endregion Methods
    }
}
