namespace Telvimex.LabCore.Modularity {
    /// <summary>
    /// Defines a module interface.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Initializes the module.
        /// </summary>
        void Configure();

        /// <summary>
        /// Post configuration initialization.
        /// </summary>
        void PostConfigure();
    }
}
