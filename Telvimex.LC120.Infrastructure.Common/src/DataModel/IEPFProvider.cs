namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for EPF provider in data model.
    /// </summary>
    public interface IEPFProvider : IRemovableItem
    {
        /// <summary>
        /// Gets a percent of product to the size of PCR template.
        /// </summary>
        double? EPF { get; }
    }
}
