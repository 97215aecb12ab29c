using System;

namespace Telvimex.LabCore.Util
{
    /// <summary>
    /// Provides extension methods for byte arrays.
    /// </summary>
    public static class ByteArrayExtensions
    {
        #region Methods

        /// <summary>
        /// Converts an array of bytes to a string of hexadecimal values.
        /// </summary>
        /// <param name="byteArray">The array of bytes to convert to a hexadecimal string.</param>
        /// <returns>A string of hexadecimal values.</returns>
        public static string ToHexString(this byte[] byteArray)
        {
            if (byteArray == null || byteArray.Length == 0)
            {
                // Null and empty input both give an empty string, never null.
                return string.Empty;
            }

            // ReSharper disable PossibleNullReferenceException
            return BitConverter.ToString(byteArray).Replace("-", string.Empty).ToUpperInvariant();
            // ReSharper restore PossibleNullReferenceException
        }

        #endregion
    }
}
