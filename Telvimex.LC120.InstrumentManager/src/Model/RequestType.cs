namespace Telvimex.LC120.InstrumentManager.Model
{
    /// <summary>
    /// This enumeration defines the various request types. 
    /// </summary>
    internal enum RequestType
    {
        /// <summary>
        /// Indicates request to upload experiment on instrument.
        /// </summary>
        Upload = 0,

        /// <summary>
        /// Indicates request to download experiment from instrument.
        /// </summary>
        Download = 1,

        /// <summary>
        /// Indicates request to delete experiment on instrument.
        /// </summary>
        Delete = 2
    }
}
