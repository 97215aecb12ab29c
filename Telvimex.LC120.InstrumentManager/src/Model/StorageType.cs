namespace Telvimex.LC120.InstrumentManager.Model
{
    using System.ComponentModel;

    /// <summary>
    /// This enumeration defines the storage of the experiment.
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// Indicates that status is undefined
        /// </summary>
        [Description("undefined")]
        Undefined,

        /// <summary>
        /// Indicates that experiment is stored on instrument usb device.
        /// </summary>
        [Description("usb")]
        Usb,

        /// <summary>
        /// Indicates that experiment is stored on instrument hard disc.
        /// </summary>
        [Description("hdd")]
        Hdd,

        /// <summary>
        /// Indicates that experiment is represented in all storages
        /// </summary>
        [Description("all")]
        All,

        /// <summary>
        /// Indicates that experiment is not synchronized with instrument.
        /// </summary>
        [Description("async")]
        Async,

        /// <summary>
        /// Indicates that experiment is in no storage of the instrument.
        /// </summary>
        [Description("none")]
        None
    }
}
