namespace Telvimex.LC120.Analysis.BatchExporter.Interface.Constants
{
    /// <summary>
    /// Holds fixed texts for the checked and unchecked states, so both sides of a comparison use
    /// the same spelling.
    /// </summary>
    public class BatchExportConstants
    {
        /// <summary>
        /// Check constant text.
        /// </summary>
        public const string CheckedText = "Checked";

        /// <summary>
        /// Uncheck constant text.
        /// </summary>
        public const string UncheckedText = "Unchecked"; 
    }
}
