namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for TmCount provider in data model.
    /// </summary>
    public interface ITmCountProvider : IRemovableItem
    {
        /// <summary>
        /// Gets a value that represents the peaks of melting curve for experiment.
        /// </summary>
        int TmCount { get; }
    }
}
