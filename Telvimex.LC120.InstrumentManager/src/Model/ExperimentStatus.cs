namespace Telvimex.LC120.InstrumentManager.Model
{
    using System.ComponentModel;

    /// <summary>
    /// This enumeration defines the states which an experiment can have.
    /// </summary>
    public enum ExperimentStatus
    {
        /// <summary>
        /// Indicates that status is undefined
        /// </summary>
        [Description("undefined")]
        Undefined,

        /// <summary>
        /// Indicates that status is running.
        /// </summary>
        [Description("running")]
        Running,

        /// <summary>
        /// Indicates that status is aborted
        /// </summary>
        [Description("aborted")]
        Aborted,

        /// <summary>
        /// Indicates that status is completed and results are imported to instrument.
        /// </summary>
        [Description("processed")]
        Processed,

        /// <summary>
        /// Indicates that experiment is completed, but results are not imported to instrument.
        /// </summary>
        [Description("unprocessed")]
        Unprocessed,

        /// <summary>
        /// Indicates internal error
        /// </summary>
        [Description("error")]
        Error,

        /// <summary>
        /// Indicates that the experiment is being started on the instrument.
        /// </summary>
        [Description("starting")]
        Starting
    }
}
