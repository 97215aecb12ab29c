namespace Telvimex.LabCore
{
    /// <summary>
    /// Defines an interface for an application info supplier.
    /// </summary>
    public interface IApplicationInfoSupplier
    {
        /// <summary>
        /// Gets the information about the current application.
        /// </summary>
        ApplicationMetadata Metadata { get; }
    }
}
