using System.Security.Cryptography;

namespace Syrinex.Direct.Utility
{
    /// <summary>
	/// Classes and methods to encrypt and decrypt a particular piece of content
	/// using the Windows data protection API and a byte array of optional entropy as input.
	/// </summary>
	public class MicrosoftDPAPI
	{


        /// <summary>
        /// Encrypts the plainText using System.Security.Cryptography - ProtectData
        /// </summary>
        /// <param name="userData"></param>
        /// <param name="optionalEntropy"></param>
        /// <param name="dataProtectionScope"></param>
        /// <returns></returns>
        public byte[] EncryptData(byte[] userData, byte[] optionalEntropy, DPScope dataProtectionScope)
        {
            //Specify a DataProtectionScope value.
            DataProtectionScope dpScope = DataProtectionScope.CurrentUser;
            //checks if the data protection scope is local machine
            if (dataProtectionScope == DPScope.LocalMachine)
            {
                // LocalMachine scope: data encrypted here can be decrypted by any account on
                // the same machine and by no other machine.
                dpScope = DataProtectionScope.LocalMachine;
            }
            //Encrypt the data.
            byte[] encryptedData = ProtectedData.Protect(userData, optionalEntropy, dpScope);
                
            // ProtectedData.Protect throws on a null userData; a null optionalEntropy means no
            // entropy is used.
            return encryptedData;
        }

        /// <summary>
        /// Decrypts the data using System.Security.Cryptography 
        /// </summary>
        /// <param name="encryptedData"></param>
        /// <param name="optionalEntropy"></param>
        /// <param name="dataProtectionScope"></param>
        /// <returns></returns>
        public byte[] DecryptData(byte[] encryptedData, byte[] optionalEntropy, DPScope dataProtectionScope)
        {
            //Specify a DataProtectionScope value.
            DataProtectionScope dpScope = DataProtectionScope.CurrentUser;
            //checks if the data protection scope is local machine
            if (dataProtectionScope == DPScope.LocalMachine)
            {
                // Decryption must use the same scope, and exactly the same entropy bytes, as
                // encryption, or Unprotect throws CryptographicException.
                dpScope = DataProtectionScope.LocalMachine;
            }
            //Decrypt the data in memory.
            byte[] rawData = ProtectedData.Unprotect(encryptedData, optionalEntropy, dpScope);
            return rawData;
            
        }

	}
}
