namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Commands are matched by these strings. OpenAnalysisSettingsCommand's value lacks the
    /// "Command" suffix, so always use the constant rather than typing its name.
    /// </summary>
    public class CommandNames
    {
        /// <summary>
        /// Close experiment and return to home screen.
        /// </summary>
        public const string CloseAnalysisCommand = "CloseAnalysisCommand";

        /// <summary>
        /// Edit experiment properties
        /// </summary>
        public const string ExperimentPropertiesCommand = "ExperimentPropertiesCommand";

        /// <summary>
        /// Open analysis settings
        /// </summary>
        public const string OpenAnalysisSettingsCommand = "OpenAnalysisSettings";

        /// <summary>
        /// Open new analysis
        /// </summary>
        public const string OpenNewAnalysisCommand = "OpenNewAnalysisCommand";
    }
}
