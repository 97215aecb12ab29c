namespace Telvimex.LabCore.Modularity {
    /// <summary>
    /// Defines an Active Module interface.
    /// </summary>
    public interface IActiveModule
    {
        /// <summary>
        /// Starts up the module
        /// </summary>
        /// <param name="progress">Object used to track progress of startup.</param>
        void Startup(IStartupProgress progress);

        /// <summary>
        /// Shuts down the module
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Gets the startup order of the module.
        /// </summary>
        StartupOrder StartupOrder { get; }
    }
}
