namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Represents a source incorporating multiple <see cref="IConfigurationSource">sub configuration sources</see>.
    /// </summary>
    public class ComposableConfigurationSource
    :
        ContainerConfigurationSourceBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ComposableConfigurationSource"/> class.
        /// </summary>
        public ComposableConfigurationSource()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the specified <see cref="IConfigurationSource"/> to the internal collection.
        /// </summary>
        /// <param name="configurationSource"><see cref="IConfigurationSource"/> to add.</param>
        /// <returns>A reference to itself to allow fluent configuration.</returns>
        public ComposableConfigurationSource Add(IConfigurationSource configurationSource)
        {
            Guard.ArgumentIsNotNull(configurationSource, "configurationSource");

            // Sources added earlier take precedence in ContainsSection and GetSection. The same
            // instance may be added more than once.
            ConfigurationSources.Add(configurationSource);
            
            // Returning this lets calls chain, for example new
            // ComposableConfigurationSource().Add(a).Add(b), where a wins over b.
            return this;
        }
        #endregion
    }
}
