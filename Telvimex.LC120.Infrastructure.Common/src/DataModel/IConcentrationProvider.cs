namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for concentration provider in data model.
    /// </summary>
    public interface IConcentrationProvider : IRemovableItem
    {
        /// <summary>
        /// Gets a amount of genetic material.
        /// </summary>
        double? Concentration { get; }
    }
}
