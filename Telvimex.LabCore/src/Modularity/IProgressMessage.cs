namespace Telvimex.LabCore.Modularity {
    using System.Globalization;

    /// <summary>
    /// Interface for progress messages.
    /// </summary>
    public interface IProgressMessage {
        /// <summary>
        /// Retriever the message that can be displayed to the user.
        /// </summary>
        /// <param name="cultureInfo">The locale of the message that should be returned</param>
        /// <returns>The message.</returns>
        string GetMessage(CultureInfo cultureInfo);
    }
}
