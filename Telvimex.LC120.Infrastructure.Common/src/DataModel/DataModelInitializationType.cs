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
        Update,

        /// <summary>
        /// Data model built again after the experiment changed (as the Abs Quant analysis names an update).
        /// </summary>
        General = Update,

        // The same, as the Qual Detection, Rel Quant and Tm Calling analyses name it.
        StaticStructure = Update,
        Updating = Update,
        RequestNewAnalysisDataFromListeners = Update,

        // The same, as the HRM analysis names it.
        All = Update
    }
}
