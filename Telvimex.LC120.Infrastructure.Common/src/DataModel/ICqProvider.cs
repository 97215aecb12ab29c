namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for cq provider in data model.
    /// </summary>
    public interface ICqProvider : IRemovableItem
    {
        /// <summary>
        /// Gets a value that represents the crossing point in amplification curve.
        /// </summary>
        double? Cq { get; }
    }
}
