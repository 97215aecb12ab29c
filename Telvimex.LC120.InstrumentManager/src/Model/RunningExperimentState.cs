namespace Telvimex.LC120.InstrumentManager.Model
{
    using System.ComponentModel;

    /// <summary>
    /// This enumeration defines the various state in which running experiments can be.
    /// </summary>
    public enum RunningExperimentState
    {
        /// <summary>
        /// Indicates that experiment is running.
        /// </summary>
        [Description("running")]
        Running,

        /// <summary>
        /// Indicates that experiment is aborted.
        /// </summary>
        [Description("aborted")]
        Aborted,

        /// <summary>
        /// Indicates that experiment is completed.
        /// </summary>
        [Description("completed")]
        Completed
    }
}
