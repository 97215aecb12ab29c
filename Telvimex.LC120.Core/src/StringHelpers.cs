namespace Telvimex.LC120.Core
{
    /// <summary>
    /// Provides <see cref="System.String"/> helper methods.
    /// </summary>
    public static class StringHelpers
    {
        /// <summary>
        /// \r\n
        /// </summary>
        private const string NewLine = "\r\n";

        /// <summary>
        /// \n
        /// </summary>
        private const string SimpleNewLine = "\n";

        /// <summary>
        /// Normalizes new line characters in a string to CR LF (\r\n).
        /// </summary>
        /// <param name="text">The text in which new lines should be normalized.</param>
        /// <returns>Text string with new line characters replaced by CR LF pairs.</returns>
        public static string NormalizeNewLines(string text)
        {
            string normalizedText = null;
            if (text != null)
            {
                // CR LF pairs are first reduced to LF so that the second pass does not turn them
                // into CR CR LF. A lone CR is left unchanged, and null input returns null.
                normalizedText = text.Replace(StringHelpers.NewLine, StringHelpers.SimpleNewLine);
                normalizedText = normalizedText.Replace(StringHelpers.SimpleNewLine, StringHelpers.NewLine);
            }

            return normalizedText;
        }
    }
}
