namespace Telvimex.LC120.InstrumentManager.Model
{
    using System.ComponentModel;

    /// <summary>
    /// This enumeration defines the various states which instrument can have. 
    /// </summary>
    public enum InstrumentStatus
    {
        /// <summary>
        /// Indicates that InstrumentManager is looking for instrument.
        /// </summary>
        [Description("Looking for instrument...")]
        Looking,

        /// <summary>
        /// Indicates that instrument is in state Offline.
        /// Offline is state of instrument when instrument is switched off.
        /// </summary>
        [Description("Offline")]
        Offline,

        /// <summary>
        /// Indicates that instrument is in state RemoteMonitoringDeactivated.
        /// RemoteMonitoringDeactivated is state of instrument when remote monitoring on instrument is disabled.
        /// </summary>
        [Description("Offline")]
        RemoteMonitoringDeactivated,

        /// <summary>
        /// Indicates that instrument is in state VersionMismatch.
        /// VersionMismatch is state of InstrumentManager when instrument software version is not compatible with InstrumentManager version.
        /// </summary>
        [Description("Offline")]
        VersionMismatch,

        /// <summary>
        /// Indicates that instrument is in state NotConnected.
        /// NotConnected is state of instrument when connection to instrument is not established (eg. instrument is not connected to ethernet).
        /// </summary>
        [Description("Not connected")]
        NotConnected,

        /// <summary>
        /// Indicates that instrument is in unknown state.
        /// Undefined is state of instrument when instrument software has been updated and new instrument status is not supported in InstrumentManager.
        /// </summary>
        [Description("Undefined")]
        Undefined,

        /// <summary>
        /// Indicates that instrument is in state Initializing.
        /// Initialization is part of startup in initialization is not performed.
        /// </summary>
        [Description("Initializing")]
        Initializing,

        /// <summary>
        /// Indicates that instrument is in state Startup.
        /// Startup is initial state instrument. Means instrument is starting.
        /// </summary>
        [Description("Startup")]
        Startup,

        /// <summary>
        /// Indicates that instrument is in state Ready.
        /// Ready is state of instrument is ready for run.
        /// </summary>
        [Description("Ready")]
        Ready,

        /// <summary>
        /// Indicates that instrument is in state Running.
        /// Running is state of when instrument is running experiment.
        /// </summary>
        [Description("Running")]
        Running,

        /// <summary>
        /// Indicates that instrument is in state Aborting.
        /// Aborting is state of instrument when experiment is aborted.
        /// </summary>
        [Description("Aborting")]
        Aborting,

        /// <summary>
        /// Indicates that instrument is in state Parking.
        /// Parking is state of instrument when parking is processed.
        /// </summary>
        [Description("Parking")]
        Parking,

        /// <summary>
        /// Indicates that instrument is in state Parked.
        /// Parked is state of instrument when parking is completed.
        /// </summary>
        [Description("Parked")]
        Parked,

        /// <summary>
        /// Indicates that instrument is in state Standby.
        /// Standby is state of instrument when instrument is switched off by remote command.
        /// </summary>
        [Description("Standby")]
        Standby,

        /// <summary>
        /// Indicates that instrument is in state Drawer Open.
        /// Drawer Open is state of instrument when drawer is opened. 
        /// </summary>
        [Description("Drawer Open")]
        DrawerOpen,

        /// <summary>
        /// Indicates that instrument is in state Error.
        /// Error is state of instrument when instrument error occured.
        /// </summary>
        [Description("Error")]
        Error,

        /// <summary>
        /// Indicates that instrument is in state Lid Reheating.
        /// Lid Reheating is state of instrument when instrument is performing reheating of lid.
        /// </summary>
        [Description("Lid Reheating")]
        LidReheating
    }
}
