using System;
using System.Configuration;
using System.Globalization;

using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.ObjectBuilder;

using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Configuration.Unity
{
    /// <summary>
    /// Sets up the relationship between the Unity container and the underlying LabCore.Configuration.
    /// </summary>
    public class ConfigurationResolution
    :
        UnityContainerExtension
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationResolution"/> class.
        /// </summary>
        /// <param name="configuration">Configuration source which provides all LabCore.Configuration.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="configuration"/> is <see langword="null"/>.
        /// </exception>
        public ConfigurationResolution(IConfigurationSource configuration)
        {
            // A null source is rejected here because the strategy and the build plan policies all
            // read sections through it.
            Guard.ArgumentIsNotNull(configuration, "configuration");

            Configuration = configuration;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the configuration source.
        /// </summary>
        /// <value>
        /// The configuration source.
        /// </value>
        public IConfigurationSource Configuration
        {
            get;

            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the LabCore.Configuration section to use when creating type <typeparamref name="TSection"/>.
        /// </summary>
        /// <typeparam name="TSection"><see cref="ConfigurationSection"/> type to set up with <paramref name="sectionName"/>.</typeparam>
        /// <param name="sectionName">Name of the section to look for.</param>
        /// <returns>
        /// This <see cref="UnityContainerExtension"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sectionName"/> is <see langword="null"/>.
        /// </exception>
        public ConfigurationResolution SetSectionNameFor<TSection>(String sectionName)
            where TSection : ConfigurationSection
        {
            return SetSectionNameFor(typeof(TSection), sectionName);
        }

        /// <summary>
        /// Sets the LabCore.Configuration section to use when creating type <paramref name="sectionType">section type</paramref>.
        /// </summary>
        /// <param name="sectionType"><see cref="ConfigurationSection"/> type to set up with <paramref name="sectionName"/>.</param>
        /// <param name="sectionName">Name of the section to look for.</param>
        /// <returns>
        /// This <see cref="UnityContainerExtension"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sectionName"/> is <see langword="null"/>.
        /// </exception>
        public ConfigurationResolution SetSectionNameFor(Type sectionType, String sectionName)
        {
            // A name set here overrides ConfigurationSectionAttribute. The PreCreation strategy
            // only adds its own plan when no IBuildPlanPolicy exists for the key. Calling again
            // for the same type replaces the earlier name.
            Guard.ArgumentTypeIsAssignable(typeof(ConfigurationSection), sectionType, "sectionType");
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            // Create a build key for the provided <paramref name="sectionType"/>.
            NamedTypeBuildKey buildKey = new NamedTypeBuildKey(sectionType);

            // Now we have to overwrite any build strategy registered for this type.
            Context.Policies.Clear<IBuildPlanPolicy>(buildKey);

            // Create the build plan policy that actually resolves the section.
            IBuildPlanPolicy buildPlanPolicy = new ConfigurationSectionBuildPlanPolicy(Configuration, sectionName);

            // Set this policy.
            Context.Policies.Set<IBuildPlanPolicy>(buildPlanPolicy, buildKey);

            // This returns the extension itself, so several SetSectionNameFor calls can chain.
            return this;
        }

        /// <summary>
        /// Retrieves a configuration section by using the <typeparamref name="TSection">specified section type</typeparamref>.
        /// </summary>
        /// <typeparam name="TSection">The configuration <paramref name="TSection">section type</paramref> to retrieve.</typeparam>
        /// <returns>
        /// An instance of the requested section type and populated with a value from the LabCore.Configuration.
        /// </returns>
        public TSection GetSection<TSection>()
            where TSection : ConfigurationSection
        {
            // The cast follows from the guard in GetSection(Type), which only accepts
            // ConfigurationSection types.
            return (TSection)GetSection(typeof(TSection));
        }

        /// <summary>
        /// Retrieves a configuration section by using the provided <paramref name="sectionType"/>.
        /// </summary>
        /// <param name="sectionType">Type of the LabCore.Configuration section to retrieve.</param>
        /// <returns>
        /// An instance of the requested section type and populated with a value from the LabCore.Configuration.
        /// </returns>
        public ConfigurationSection GetSection(Type sectionType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(ConfigurationSection), sectionType, "sectionType");

            ConfigurationSection section = null;

            try
            {
                // resolve the section using the extension container
                section = (ConfigurationSection)Container.Resolve(sectionType);
            }
            catch (ResolutionFailedException ex)
            {
                String message = String.Format(CultureInfo.InvariantCulture,
                                                "Exception on reading configuration for section '{0}'.", sectionType);

                throw new ConfigurationErrorsException(message, ex);
            }

            return section;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Initial the container with this extension's functionality.
        /// </summary>
        protected override void Initialize()
        {
            // configuring the policies inside the unity builder context
            IConfigurationSourcePolicy configurationSourcePolicy = new ConfigurationSourcePolicy(Configuration);

            // set the defined configuration source policy default, | default all resolutions work with the supplied configuration source
            Context.Policies.SetDefault<IConfigurationSourcePolicy>(configurationSourcePolicy);

            // defines the DefaultConfigurationSectionStrategy as the BuildUp strategy
            // for pre instantiation ensure all types decorated with the ConfigurationSectionAttribute are created
            Context.Strategies.AddNew<ConfigurationSectionResolutionStrategy>(UnityBuildStage.PreCreation);
        }
        #endregion
    }
}
