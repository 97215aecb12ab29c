using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for combined call provider in data model.
    /// </summary>
    public interface ICombinedCallProvider : IRemovableItem
    {
        /// <summary>
        /// Gets a value that represents the combined call value.
        /// </summary>
        CombinedResult? CombinedResult { get; }
    }
}
