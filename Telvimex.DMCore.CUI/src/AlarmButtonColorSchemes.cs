namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// The different colors for display alarms (<see cref="AlarmButton"/>).
    /// </summary>
    public static class AlarmButtonColorSchemes
    {
        /// <summary>
        /// Color scheme for alarms of lowest severity.
        /// </summary>
        public const string Info = "AlarmButton.Info";
        /// <summary>
        /// Color scheme for alarms of mittle severity.
        /// </summary>
        public const string Warn = "AlarmButton.Warn";
        /// <summary>
        /// Color scheme for alarms of highest severity.
        /// </summary>
        public const string Error = "AlarmButton.Error";
    }
}
