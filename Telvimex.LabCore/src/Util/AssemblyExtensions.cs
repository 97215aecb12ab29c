using System.Reflection;

namespace Telvimex.LabCore.Util
{
    /// <summary>
    /// Provides extensions methods for instance of type <see cref="Assembly"/>.
    /// </summary>
    public static class AssemblyExtensions
    {
        #region GetPublicKeyTokenString

        /// <summary>
        /// Gets the public key token as hexadecimal string.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>The public key token as a string.</returns>
        public static string GetPublicKeyTokenString(this Assembly assembly)
        {
            Guard.ArgumentIsNotNull(assembly, "assembly");
            // An unsigned assembly has an empty token, which gives an empty string.
            return assembly.GetName().GetPublicKeyToken().ToHexString();
        }

        #endregion
    }
}
