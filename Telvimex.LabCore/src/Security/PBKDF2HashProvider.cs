namespace Telvimex.LabCore.Security
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// PBKDF2 (RFC 2898) key derivation with any HMAC as the pseudo-random function: the HMAC is
    /// keyed with the password; each output block is the XOR of the iterated HMACs of the salt
    /// followed by the block number.
    /// </summary>
    public class PBKDF2HashProvider : IPBKDF2HashProvider
    {
        public byte[] GetBytes(HMAC hmac, byte[] password, byte[] salt, int iterationCount, int outputLength)
        {
            Guard.ArgumentIsNotNull(hmac, nameof(hmac));
            Guard.ArgumentIsNotNull(password, nameof(password));
            Guard.ArgumentIsNotNull(salt, nameof(salt));
            Guard.ArgumentIsInRange(iterationCount > 0, iterationCount, nameof(iterationCount), "The iteration count must be positive.");
            Guard.ArgumentIsNotNegative(outputLength, nameof(outputLength));

            hmac.Key = password;
            var output = new byte[outputLength];
            var blockInput = new byte[salt.Length + 4];
            Buffer.BlockCopy(salt, 0, blockInput, 0, salt.Length);

            int offset = 0;
            for (uint block = 1; offset < outputLength; block++)
            {
                blockInput[salt.Length] = (byte)(block >> 24);
                blockInput[salt.Length + 1] = (byte)(block >> 16);
                blockInput[salt.Length + 2] = (byte)(block >> 8);
                blockInput[salt.Length + 3] = (byte)block;

                byte[] u = hmac.ComputeHash(blockInput);
                var t = (byte[])u.Clone();
                for (int iteration = 1; iteration < iterationCount; iteration++)
                {
                    u = hmac.ComputeHash(u);
                    for (int i = 0; i < t.Length; i++)
                    {
                        t[i] ^= u[i];
                    }
                }

                int count = Math.Min(t.Length, outputLength - offset);
                Buffer.BlockCopy(t, 0, output, offset, count);
                offset += count;
            }

            return output;
        }
    }

    /// <summary>
    /// The SHA-1 hash of a text (UTF-8), in Base64.
    /// </summary>
    public class SHA1HashProvider : IHashProvider
    {
        public string ComputeHash(string plaintext)
        {
            Guard.ArgumentIsNotNull(plaintext, nameof(plaintext));

            using (var sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(plaintext)));
            }
        }
    }
}
