using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for group provider in data model.
    /// </summary>
    public interface IGroupProvider : IRemovableItem
    {
        /// <summary>
        /// Gets a value that represents the group type.
        /// </summary>
        GroupType CalculatedGroupType { get; }

        /// <summary>
        /// Gets Genotype info for sample.
        /// </summary>
        string Genotype { get; }
    }
}
