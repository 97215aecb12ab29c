namespace Telvimex.LabCore.Security {
    using System.Security.Cryptography;

    /// <summary>
    /// Generates a derived key from a password, a salt and the iteration count. 
    /// Contains an implemented version of the PBKDF2 RFC 2898 (http://tools.ietf.org/html/rfc2898).
    /// </summary>
    public interface IPBKDF2HashProvider {
        /// <summary>
        /// Generates a derived key from a password, a salt and the iteration count. 
        /// </summary>
        /// <param name="hmac">hmac algorithm</param>
        /// <param name="password">The password.</param>
        /// <param name="salt">A random salt.</param>
        /// <param name="iterationCount">The iteration count.</param>
        /// <param name="outputLength">The output length.</param>
        /// <returns>The derived key.</returns>
        byte[] GetBytes(HMAC hmac, byte[] password, byte[] salt, int iterationCount, int outputLength);
    }
}
