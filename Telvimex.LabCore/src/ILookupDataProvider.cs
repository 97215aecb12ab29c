namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides access to lookup data.
    /// </summary>
    /// <typeparam name="TData">The type of the lookup data.</typeparam>
    public interface ILookupDataProvider<out TData>
    {
        /// <summary>
        /// Gets the lookup data.
        /// </summary>
        /// <returns>The lookup data.</returns>
        TData GetLookupData();
    }
}
