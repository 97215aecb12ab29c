namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Provides a list of available methods for calculation manager. 
    /// </summary>
    public interface ICalculationManager
    {
        /// <summary>
        /// Performs instance initialization when a new instance is loaded.
        /// </summary>
        void InitializeLoadedInstance();

        /// <summary>
        /// Performs instance initialization when the new instance is initialized.
        /// </summary>
        void InitializeNewInstance();

        /// <summary>
        /// Performs instance updates.
        /// </summary>
        void UpdateInstance();
    }    
}
