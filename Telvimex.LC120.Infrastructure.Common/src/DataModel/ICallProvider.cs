using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for call provider in data model.
    /// </summary>
    public interface ICallProvider : IRemovableItem
    {
        /// <summary>
        /// Gets a value that represents the call data.
        /// </summary>
        CallValues? Call { get; }
    }
}
