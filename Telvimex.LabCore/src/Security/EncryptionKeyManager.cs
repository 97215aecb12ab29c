/*
 * Creates, stores and loads a 256-bit AES key derived from a password, and builds AesManaged
 * instances from it. CreateKey draws a random 16-byte salt and derives the key with PBKDF2 through
 * Rfc2898DeriveBytes. It wraps the key with DPAPI in local-machine scope and writes key and salt
 * as dash-separated hex into an XML EncryptionInfo file through IFileSystemAdapter. GetKey and
 * GetSalValueFromKeyFile read that file back and parse the hex; GetKey also undoes the DPAPI
 * protection. IsKeyValid and the private guards check existence, non-empty fields, a non-empty
 * parsed key and the exact version string before a key is used.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Security.Cryptography;
using Telvimex.LabCore.IO;
using Telvimex.LabCore.Util;

namespace Telvimex.LabCore.Security
{
    public class EncryptionKeyManager : IEncryptionKeyManager
    {
        /// <summary>
        /// Written into every key file; IsEncryptionInfoValid rejects any file whose Version
        /// differs from this value by ordinal comparison.
        /// </summary>
        private const string EncryptionInfoVersion = "1.0";
        /// <summary>
        /// PBKDF2 iteration count used by CreateKey(password, salt) and exposed through
        /// IterationCount.
        /// </summary>
        private const int DefaultIterationCount = 100000;

        private readonly IFileSystemAdapter fileSystemAdapter;

        public EncryptionKeyManager(IFileSystemAdapter fileSystemAdapter)
        {
            Guard.ArgumentIsNotNull(fileSystemAdapter, nameof(fileSystemAdapter));

            this.fileSystemAdapter = fileSystemAdapter;
        }

        /// <summary>
        /// Writes a new key file. Each call uses a fresh salt, so the same password yields a
        /// different key each time, and the file holds the DPAPI-protected key rather than the raw
        /// one.
        /// </summary>
        public void CreateKey(string password, string keyFilePath)
        {
            Guard.ArgumentIsNotNull(password, nameof(password));
            Guard.ArgumentIsNotNull(keyFilePath, nameof(keyFilePath));

            byte[] salt = CreateRandomValue();
            byte[] key = CreateKey(password, salt);

            // Protection uses local-machine scope, so the stored key can only be unprotected on
            // the same machine.
            key = ProtectAesKey(key);

            // BitConverter.ToString writes bytes as upper-case hex pairs joined by dashes, e.g.
            // {0x0A, 0xFF} becomes "0A-FF"; StringToBitConverter parses this form back.
            var encryptionInfo = new EncryptionInfo
            {
                Version = EncryptionInfoVersion,
                Key = BitConverter.ToString(key),
                Salt = BitConverter.ToString(salt)
            };

            CreateKeyFile(encryptionInfo, keyFilePath);
        }

        public byte[] CreateKey(string password, byte[] salt)
        {
            Guard.ArgumentIsNotNull(password, nameof(password));
            Guard.ArgumentIsNotNull(salt, nameof(salt));

            // Always DefaultIterationCount iterations; packages store the count they were written
            // with and derive their keys with it, so changing it leaves older packages readable.
            return CreateKey(password, salt, IterationCount);
        }

        /// <summary>
        /// Lets callers pass the iteration count that data was written with instead of the current
        /// default.
        /// </summary>
        public byte[] CreateKey(string password, byte[] salt, int iterationCount)
        {
            Guard.ArgumentIsNotNull(password, nameof(password));
            Guard.ArgumentIsNotNull(salt, nameof(salt));

            return DeriveAesKey(password, salt, iterationCount);
        }

        /// <summary>
        /// Returns the raw key by parsing the stored hex and reversing the DPAPI protection, which
        /// fails with CryptographicException when the data cannot be unprotected on this machine.
        /// </summary>
        public byte[] GetKey(string keyFilePath)
        {
            Guard.ArgumentIsNotNullOrEmpty(keyFilePath, () => keyFilePath);

            EncryptionInfo encryptionInfo = ReadEncryptionInfo(keyFilePath);

            byte[] key = StringToBitConverter(encryptionInfo.Key);
            key = UnprotectAesKey(key);

            return key;
        }

        /// <summary>
        /// The salt is stored without DPAPI protection, so only hex parsing is needed.
        /// </summary>
        public byte[] GetSalValueFromKeyFile(string keyFilePath)
        {
            Guard.ArgumentIsNotNullOrEmpty(keyFilePath, () => keyFilePath);

            EncryptionInfo encryptionInfo = ReadEncryptionInfo(keyFilePath);

            byte[] salt = StringToBitConverter(encryptionInfo.Salt);

            return salt;
        }

        public int IterationCount => DefaultIterationCount;

        /// <summary>
        /// A missing file gives false without any read; otherwise the file is read and checked by
        /// IsEncryptionInfoValid.
        /// </summary>
        public bool IsKeyValid(string keyFilePath)
        {
            Guard.ArgumentIsNotNullOrEmpty(keyFilePath, () => keyFilePath);

            if (!KeyExist(keyFilePath))
            {
                return false;
            }

            EncryptionInfo encryptionInfo = ReadEncryptionInfo(keyFilePath);
            return IsEncryptionInfoValid(encryptionInfo);
        }

        /// <summary>
        /// Determines whether [is key structure valid] [the specified key].
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if [is key structure valid] [the specified key]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsKeyStructureValid(byte[] key)
        {
            bool isKeyValid = key != null && key.Length > 0;

            return isKeyValid;
        }

        /// <summary>
        /// Checks structure only: the key is parsed from hex but not unprotected here.
        /// </summary>
        internal static bool IsEncryptionInfoValid(EncryptionInfo encryptionInfo)
        {
            if (encryptionInfo == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(encryptionInfo.Key) || string.IsNullOrEmpty(encryptionInfo.Salt))
            {
                return false;
            }

            // A key string of "0" parses to zero bytes ((1 + 1) / 3 = 0), so it is rejected here
            // even though the string is not empty.
            byte[] key = StringToBitConverter(encryptionInfo.Key);
            if (!IsKeyStructureValid(key))
            {
                return false;
            }

            if (string.IsNullOrEmpty(encryptionInfo.Version) || string.Compare(EncryptionInfoVersion, encryptionInfo.Version, StringComparison.Ordinal) != 0)
            {
                return false;
            }
            return true;
        }

        public bool KeyExist(string keyFilePath)
        {
            Guard.ArgumentIsNotNullOrEmpty(keyFilePath, () => keyFilePath);

            return fileSystemAdapter.FileExists(keyFilePath);
        }

        /// <summary>
        /// Existence is checked first (FileNotFoundException) and structure second
        /// (FileFormatException) before the key is read, so a missing file is reported separately
        /// from a malformed one.
        /// </summary>
        public AesManaged GetAesManaged(string keyFilePath, byte[] iv)
        {
            Guard.ArgumentIsNotNull(iv, nameof(iv));

            GuardKeyIsValid(keyFilePath);

            byte[] key = GetKey(keyFilePath);

            return GetAesManaged(key, iv);
        }

        public AesManaged GetAesManaged(byte[] key, byte[] iv)
        {
            Guard.ArgumentIsNotNull(key, nameof(key));
            Guard.ArgumentIsNotNull(iv, nameof(iv));

            GuardKeyIsValid(key);

            // AesManaged keeps its default CBC mode, with PKCS7 padding set here; the caller
            // supplies the IV, and decryption needs the same key and IV.
            return new AesManaged { Key = key, IV = iv, Padding = PaddingMode.PKCS7 };
        }

        /// <summary>
        /// Returns 16 bytes from a cryptographic random generator; CreateKey uses it as the salt,
        /// and 16 bytes is also the AES block size an IV needs.
        /// </summary>
        public byte[] CreateRandomValue()
        {
            byte[] salt = new byte[16];

            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }

            return salt;
        }

        private void GuardKeyIsValid(string keyFilePath)
        {
            if (!KeyExist(keyFilePath))
            {
                throw new FileNotFoundException(@"Key doesn't exist " + keyFilePath);
            }
            // IsKeyValid checks existence again, then reads and parses the file.
            if (!IsKeyValid(keyFilePath))
            {
                throw new FileFormatException(@"Key doesn't have a valid structure " + keyFilePath);
            }
        }

        private static void GuardKeyIsValid(byte[] key)
        {
            if (!IsKeyStructureValid(key))
            {
                throw new FileFormatException(@"Key doesn't have a valid structure " + key);
            }
        }

        private static byte[] DeriveAesKey(string password, byte[] salt, int iterationCount)
        {
            using (var rfc2898 = new Rfc2898DeriveBytes(password, salt, iterationCount))
            {
                // 32 bytes gives an AES-256 key.
                return rfc2898.GetBytes(32); //256 bits
            }
        }

        private void CreateKeyFile(EncryptionInfo encryptionInfo, string keyFilePath)
        {
            try
            {
                using (Stream outputStream = fileSystemAdapter.OpenWriteStream(keyFilePath))
                {
                    XmlSerializerHelper.Serialize(outputStream, encryptionInfo);
                }
            }
            catch (IOException e)
            {
                // The rethrown IOException keeps the original as its inner exception; other
                // exceptions, such as those from serialization, propagate unchanged.
                throw new IOException("An io exception has occurred opening the Stream.", e);
            }
        }

        private EncryptionInfo ReadEncryptionInfo(string keyFilePath)
        {
            try
            {
                using (Stream inputStream = fileSystemAdapter.OpenReadStream(keyFilePath))
                {
                    return XmlSerializerHelper.Deserialize<EncryptionInfo>(inputStream);
                }
            }
            catch (IOException e)
            {
                throw new IOException("An io exception has occurred opening the Stream.", e);
            }
        }

        private static byte[] ProtectAesKey(byte[] key)
        {
            return ProtectedData.Protect(key, null, DataProtectionScope.LocalMachine);
        }

        private static byte[] UnprotectAesKey(byte[] key)
        {
            return ProtectedData.Unprotect(key, null, DataProtectionScope.LocalMachine);
        }

        /// <summary>
        /// Parses dash-separated hex as produced by BitConverter.ToString. Each byte takes two hex
        /// digits plus one dash, except the last, so n bytes need 3n - 1 characters and (length +
        /// 1) / 3 recovers n. For "0A-FF", length 5 gives 2 bytes, read from offsets 0 and 3 as
        /// 0x0A and 0xFF.
        /// </summary>
        private static byte[] StringToBitConverter(string bitConvertedString)
        {
            int numberOfBytes = (bitConvertedString.Length + 1) / 3;
            byte[] key = new byte[numberOfBytes];
            for (int i = 0; i < numberOfBytes; i++)
            {
                key[i] = Convert.ToByte(bitConvertedString.Substring(3 * i, 2), 16);
            }
            return key;
        }
    }
}
