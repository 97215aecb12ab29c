namespace Telvimex.LC120.InstrumentManager.Model
{
    using System.ComponentModel;

    /// <summary>
    /// This enumeration defines the various state of experiment sync with instrument.
    /// </summary>
    public enum SyncState
    {
        /// <summary>
        /// Indicates that experiment is synchronized with instrument.
        /// </summary>
        [Description("sync")]
        Sync,

        /// <summary>
        /// Indicates that experiment is not synchronized with instrument.
        /// </summary>
        [Description("async")]
        Async
    }
}
