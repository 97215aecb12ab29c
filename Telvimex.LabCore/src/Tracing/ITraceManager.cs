namespace Telvimex.LabCore.Tracing {
    /// <summary>
    /// Contructs an instance that can be used to manage trace sources.
    /// </summary>
    public interface ITraceManager {
        #region Methods

        /// <summary>
        /// Configure the default system trace source to the specified categories. 
        /// If that source is already configured, then it will retain its existing listeners.
        /// </summary>
        /// <param name="category">The category to turn on.</param>
        void Configure(Category category);

        /// <summary>
        /// Configure the given trace source to the specified categories. If that source is already configured, then
        /// it will retain its existing listeners.
        /// </summary>
        /// <param name="source">The name of the system source to configure</param>
        /// <param name="category">The category to turn on.</param>
        void Configure(string source, Category category);
        #endregion
    }
}
