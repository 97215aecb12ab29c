using System;

using Microsoft.Practices.ObjectBuilder2;

namespace Telvimex.LabCore.Configuration.Unity
{
    /// <summary>
    /// Strategy that defines resolution for decorated types with <see cref="ConfigurationSectionAttribute"/>.
    /// </summary>
    /// <seealso cref="ConfigurationSectionAttribute"/>
    public class ConfigurationSectionResolutionStrategy
    :
        BuilderStrategy
    {
        #region Public Methods

        /// <summary>
        /// Called to initialize the resolution before build-up of data.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="context"/> is <see langword="null"/>.
        /// </exception>
        public override void PreBuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");
            
            // retrieve the ConfigurationSectionAttribute
            ConfigurationSectionAttribute attribute = context.BuildKey.Type.GetCustomAttribute<ConfigurationSectionAttribute>();

            // Types without the attribute, or with an empty name, are left to the container's
            // normal build. The plan is stored in the persistent policies, so only the first
            // resolve of a type creates it, and later resolves find it and skip this branch.
            if (attribute != null && !String.IsNullOrEmpty(attribute.Name))
            {
                // ensure no other resolution is registered for this build key
                if (context.Policies.Get<IBuildPlanPolicy>(context.BuildKey) == null)
                {
                    // retrieve the configuration source policy for this build key
                    IConfigurationSourcePolicy configurationSourcePolicy = context.Policies.Get<IConfigurationSourcePolicy>(context.BuildKey);

                    // only act if we know this ConfigurationSource
                    if (configurationSourcePolicy != null && configurationSourcePolicy.Configuration != null)
                    {
                        // create the build plan policy
                        IBuildPlanPolicy buildPlanPolicy = new ConfigurationSectionBuildPlanPolicy(configurationSourcePolicy.Configuration, attribute.Name);

                        // configure the persistent policies, because otherwise we will not get a
                        // persistent singleton behavior
                        context.PersistentPolicies.Set<IBuildPlanPolicy>(buildPlanPolicy, context.BuildKey);
                    }
                }
            }
        }
        #endregion
    }
}
