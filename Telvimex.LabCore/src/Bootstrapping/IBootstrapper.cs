namespace Telvimex.LabCore.Bootstrapping
{
    /// <summary>
    /// Defines an interface for an application bootstrapper. A bootstrapper takes care of startup loading and
    /// shutdown unloading of an application.
    /// </summary>
    /// <example>
    ///  <code>
    /// class MyBootstrapper : Bootstrapper
    /// {
    ///     /// <summary>
    ///     /// Loads all available modules into the container.
    ///     /// </summary>
    ///     protected override void LoadModules()
    ///     {
    ///         this.ModuleManager.Load(new PresentationModuleM1(), new BootstrapperModule());
    ///     }
    ///     /// <summary>
    ///     /// Gets an enumeration of modules which are active for the application.
    ///     /// </summary>
    ///     /// <value>The active modules of the application.</value>
    ///     protected override IEnumerable<ImportantModuleBase> ActiveModules
    ///     {
    ///         get
    ///         {
    ///             yield return this.ModuleManager.GetModule<PreAppPresentationModuleM1>();
    ///             yield return this.ModuleManager.GetModule<BootstrapperModule>();
    ///             yield return new BootstrapperModule();
    ///         }
    ///     }
    /// }
    /// </code>
    /// </example>
    public interface IBootstrapper
    {
        /// <summary>
        /// Starts up the application. This method is usually invoked on application startup.
        /// </summary>
        /// <exception cref="BootstrapperException">If active module(s) could not be loaded or any other condition regarding module
        /// loading fails, a <see cref="BootstrapperException"/> is thrown.</exception>
        void Startup();

        /// <summary>
        /// Shuts down the application. This method is usually invoked on application shutdown.
        /// </summary>
        void Shutdown();
    }
}
