namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface to get info whether item is removed in the current moment.
    /// </summary>
    public interface IRemovableItem
    {
        /// <summary>
        /// Gets a value indicating whether item is excluded by user.
        /// </summary>
        bool Excluded { get; }

        /// <summary>
        /// Gets a value indicating whether the iten is removed by threshold or by std curve.
        /// </summary>
        bool RemovedBySettings { get; }
    }
}
