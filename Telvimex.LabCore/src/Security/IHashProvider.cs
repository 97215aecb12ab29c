namespace Telvimex.LabCore.Security {
    /// <summary>
    ///     Consumers of this interface use it to retrieve a hash for a given plaintext.
    /// </summary>
    public interface IHashProvider {
        /// <summary>
        /// Encodes a plaintext to a hash using a specific algorithm.
        /// </summary>
        /// <param name="plaintext">The plaintext.</param>
        /// <returns>The encoded hash as string.</returns>
        string ComputeHash(string plaintext);
    }
}
