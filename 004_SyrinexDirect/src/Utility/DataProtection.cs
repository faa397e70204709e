using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Encrypts files, streams and buffers for the current user through ProtectedData (DPAPI),
    /// with the entropy given at construction. Encrypted data is stored as text: the protected
    /// bytes as decimal numbers separated by commas, so encrypted content is told from plain
    /// content by its form.
    /// </summary>
    public class DataProtection
    {
        private const byte Delimiter = (byte)',';
        private readonly byte[] _entropy;

        public DataProtection(string entropy)
        {
            _entropy = Encoding.UTF8.GetBytes(entropy ?? string.Empty);
        }

        /// <summary>
        /// Encrypts the file in place; a file that is already encrypted is left as it is.
        /// </summary>
        public virtual void EncryptFile(string sourceFilePath)
        {
            byte[] plain = File.ReadAllBytes(sourceFilePath);
            if (IsEncrypted(plain))
                return;
            File.WriteAllBytes(sourceFilePath, EncryptTextStream(plain));
        }

        /// <summary>
        /// Replaces the content of the stream with its encrypted form and returns the same stream,
        /// positioned at its start.
        /// </summary>
        public virtual Stream EncryptFile(Stream sourceFileStream)
        {
            sourceFileStream.Position = 0;
            byte[] encrypted = EncryptTextStream(ReadFullStream(sourceFileStream));
            sourceFileStream.SetLength(0);
            PopulateStream(encrypted, sourceFileStream);
            sourceFileStream.Position = 0;
            return sourceFileStream;
        }

        /// <summary>
        /// Returns the decrypted content of the file, or null when the file is not encrypted.
        /// </summary>
        public virtual byte[] DecryptFile(string sourceFilePath)
        {
            byte[] data = File.ReadAllBytes(sourceFilePath);
            return IsEncrypted(data) ? Unprotect(data) : null;
        }

        /// <summary>
        /// Replaces the content of an encrypted file stream with the plain content; returns false
        /// (and leaves the stream) when it is not encrypted.
        /// </summary>
        public virtual bool DecryptFile(FileStream sourceFileStream)
        {
            sourceFileStream.Position = 0;
            byte[] data = ReadFullStream(sourceFileStream);
            if (!IsEncrypted(data))
                return false;
            byte[] plain = Unprotect(data);
            sourceFileStream.SetLength(0);
            PopulateStream(plain, sourceFileStream);
            sourceFileStream.Position = 0;
            return true;
        }

        public virtual MemoryStream EncryptTextStream(MemoryStream sourceText)
        {
            MemoryStream result = new MemoryStream();
            PopulateStream(EncryptTextStream(sourceText.ToArray()), result);
            result.Position = 0;
            return result;
        }

        public virtual byte[] EncryptTextStream(byte[] sourceText)
        {
            byte[] protectedBytes = ProtectedData.Protect(sourceText, _entropy, DataProtectionScope.CurrentUser);
            return Encoding.ASCII.GetBytes(string.Join(",", protectedBytes.Select(b => b.ToString())));
        }

        /// <summary>
        /// Returns the decrypted stream, or null when the stream holds no encrypted data.
        /// </summary>
        public virtual MemoryStream DecryptTextStream(MemoryStream encryptedText)
        {
            byte[] data = encryptedText.ToArray();
            if (!IsEncrypted(data))
                return null;
            MemoryStream result = new MemoryStream();
            PopulateStream(Unprotect(data), result);
            result.Position = 0;
            return result;
        }

        /// <summary>
        /// Writes the bytes to the stream at its current position.
        /// </summary>
        public void PopulateStream(byte[] data, Stream stream)
        {
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Reads length bytes from the stream, starting at offset.
        /// </summary>
        public byte[] ReadStream(Stream stream, int offset, int length)
        {
            byte[] buffer = new byte[length];
            stream.Position = offset;
            int read = 0, n;
            while (read < length && (n = stream.Read(buffer, read, length - read)) > 0)
                read += n;
            return buffer;
        }

        /// <summary>
        /// Reads the stream from its current position to its end.
        /// </summary>
        public byte[] ReadFullStream(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public bool IsStreamEncrypted(Stream stream)
        {
            return IsEncrypted(ReadFullStream(stream));
        }

        private static bool IsEncrypted(byte[] data)
        {
            return data.Length > 0 && data.All(b => b == Delimiter || (b >= (byte)'0' && b <= (byte)'9'));
        }

        private byte[] Unprotect(byte[] data)
        {
            byte[] protectedBytes = Encoding.ASCII.GetString(data).Split(',').Select(byte.Parse).ToArray();
            return ProtectedData.Unprotect(protectedBytes, _entropy, DataProtectionScope.CurrentUser);
        }
    }
}
