namespace Telvimex.LabCore.Security {
    using System.IO;
    using System.Security.Cryptography;

    /// <summary>
    /// IEncryptionManager provides methods to encrypt/decrypt streams with AES implementation.
    /// </summary>
    public interface IEncryptionManager {
        /// <summary>
        /// Encrypt unencrypted stream by using AES algorithm
        /// </summary>
        /// <param name="unencryptedStream">Stream that contatins unencrypted data</param>
        /// <param name="key">Symmetric encryption algorithm</param>
        /// <param name="encryptedStream">Encrypted stream that will hold encrypted data</param>
        void Encrypt(Stream unencryptedStream, AesManaged key, Stream encryptedStream);

        /// <summary>
        /// Decrypt encrypted stream by using AES algorithm
        /// </summary>
        /// <param name="encryptedStream">encrypted stream that contatins unencrypted data</param>
        /// <param name="key">Symmetric encryption algorithm</param>
        /// <param name="unencryptedStream">unencrypted stream that will hold unencrypted data</param>
        void Decrypt(Stream encryptedStream, AesManaged key, Stream unencryptedStream);

        /// <summary>
        /// Create Encryption stream to encrypt data automatically when we write to encryptedstream.
        /// Its usefull when we pass stream as inputstream.
        /// </summary>
        /// <param name="stream">encrypted stream to encrypt data</param>
        /// <param name="key">Symmetric encryption algorithm</param>
        /// <returns>new stream that will encrypt data automatically</returns>
        Stream CreateStreamForEncryption(Stream stream, AesManaged key);

        /// <summary>
        /// Create Decryption stream to encrypt data automatically when we read from encryptedstream.
        /// Its usefull when we pass stream as inputstream.
        /// </summary>
        /// <param name="stream">encrypted stream to encrypt data</param>
        /// <param name="key">Symmetric encryption algorithm</param>
        /// <returns>new stream that will encrypt data automatically</returns>
        Stream CreateStreamForDecryption(Stream stream, AesManaged key);
    }
}
