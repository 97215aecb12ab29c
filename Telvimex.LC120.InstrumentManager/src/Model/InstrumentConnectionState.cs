namespace Telvimex.LC120.InstrumentManager.Model
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines instrument connection states.
    /// </summary>
    public enum InstrumentConnectionState
    {
        /// <summary>
        /// Indicates that connection to instrument is not established
        /// </summary>
        Offline,

        /// <summary>
        /// Indicates that connection to instrument is not established; the name the connection test
        /// reads for <see cref="Offline"/>.
        /// </summary>
        NotConnected = Offline,

        /// <summary>
        /// Indicates that connection to instrument is not established because of instrument software version mistmatch
        /// </summary>
        VersionMismatch,

        /// <summary>
        /// Indicates that connnection to instrument is established but InstrumentManager can not process data from instrument.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "CanNot", Justification = "Also 'can not' is acceptable in english grammar.")]
        ConnectedCanNotProcessStatusInfo,

        /// <summary>
        /// Indicates that remote monitoring to instrument is disabled on instrument.
        /// </summary>
        ConnectedRemoteMonitoringDisabled,

        /// <summary>
        /// Indicates that connection to instrument is established, but data from instrument were not obtained yet.
        /// </summary>
        ConnectedNoStatusInfoAvailable,

        /// <summary>
        /// Indicates that connection to instrument is established
        /// </summary>
        Connected
    }
}
