namespace Telvimex.LabCore.Security {
    using System.Security.Cryptography;

    /// <summary>
    /// Manages encryption manager and verify encrypted key file.
    /// </summary>
    public interface IEncryptionKeyManager {
        /// <summary>
        /// Create key file from password
        /// </summary>
        /// <param name="password">password that stored in keyPath</param>
        /// <param name="keyFilePath">file path of key file</param>
        void CreateKey(string password, string keyFilePath);

        /// <summary>
        /// Create hashed password, using salt array.
        /// </summary>
        /// <param name="password">password that will be hashed</param>
        /// <param name="salt">salt array that will used to hash password</param>
        /// <returns>hashed password</returns>
        byte[] CreateKey(string password, byte[] salt);

        /// <summary>
        /// Create hashed password, using salt array.
        /// </summary>
        /// <param name="password">password that will be hashed</param>
        /// <param name="salt">salt array that will used to hash password</param>
        /// <returns>hashed password</returns>
        byte[] CreateKey(string password, byte[] salt, int iterationCount);

        /// <summary>
        /// Check if the key file exists
        /// </summary>
        /// <param name="keyFilePath">key file path to be check</param>
        bool KeyExist(string keyFilePath);

        /// <summary>
        /// Check if the file path is valid
        /// </summary>
        /// <param name="keyFilePath">key file path to be check</param>
        bool IsKeyValid(string keyFilePath);

        /// <summary>
        /// Get password from key file and concatenate with initialization vector array and create new AES managed object
        /// </summary>
        /// <param name="keyFilePath">key file path</param>
        /// <param name="iv">initialization vector array of AES</param>
        /// <returns>return new AES managed object that initialized with password</returns>
        AesManaged GetAesManaged(string keyFilePath, byte[] iv);

        /// <summary>
        /// Get concatenation of key and initialization vector array and create new AES managed object
        /// </summary>
        /// <param name="key">concatenation of key</param>
        /// <param name="iv">initialization vector array of AES</param>
        /// <returns>return new AES managed object that initialized with password</returns>
        AesManaged GetAesManaged(byte[] key, byte[] iv);

        /// <summary>
        /// Create cryptographically strong random value of bytes
        /// </summary>
        /// <returns>random salt value</returns>
        byte[] CreateRandomValue();

        /// <summary>
        /// Retrieve salt value of a key file
        /// </summary>
        byte[] GetSalValueFromKeyFile(string keyFilePath);

        /// <summary>
        /// Number of iteration for key
        /// </summary>        
        int IterationCount { get; }
    }
}
