namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Reason of reset the data provider.
    /// </summary>
    public enum DataModelInitializationType
    {
        /// <summary>
        /// Data model created.
        /// </summary>
        New,

        /// <summary>
        /// Data model loaded from the file.
        /// </summary>
        Load,

        /// <summary>
        /// Data model updated.
        /// </summary>
        Update
    }
}
