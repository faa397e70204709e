using System;
using System.Security.Cryptography;
using System.Text;

namespace Syrinex.EvvaDex.Encryption
{
    /// <summary>
    /// Decrypts base64 text with a symmetric algorithm keyed by a text key. The key's UTF-8 bytes,
    /// cut or zero-padded to the algorithm's largest key size, give the key, and their first
    /// block gives the IV. Zero padding is used, so a decrypted value may end in '\0' characters.
    /// </summary>
    public class SymmetricEncryption
    {
        public enum Provider
        {
            DES,
            RC2,
            Rijndael,
            TripleDES
        }

        private readonly Provider _provider;

        public SymmetricEncryption(Provider provider)
        {
            _provider = provider;
        }

        public string Key { get; set; }

        public string Decrypt(string encryptedBase64)
        {
            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            {
                byte[] data = Convert.FromBase64String(encryptedBase64);
                using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private SymmetricAlgorithm CreateAlgorithm()
        {
            SymmetricAlgorithm algorithm;
            switch (_provider)
            {
                case Provider.DES: algorithm = DES.Create(); break;
                case Provider.RC2: algorithm = RC2.Create(); break;
                case Provider.Rijndael: algorithm = Rijndael.Create(); break;
                default: algorithm = TripleDES.Create(); break;
            }
            algorithm.Padding = PaddingMode.Zeros;
            byte[] keyBytes = Encoding.UTF8.GetBytes(Key ?? string.Empty);
            int keySize = 0;
            foreach (KeySizes sizes in algorithm.LegalKeySizes)
                keySize = Math.Max(keySize, sizes.MaxSize / 8);
            byte[] key = new byte[keySize];
            Array.Copy(keyBytes, key, Math.Min(keyBytes.Length, keySize));
            byte[] iv = new byte[algorithm.BlockSize / 8];
            Array.Copy(key, iv, iv.Length);
            algorithm.Key = key;
            algorithm.IV = iv;
            return algorithm;
        }
    }
}
