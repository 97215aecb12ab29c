/*
 * Base for modules that read a typed configuration section while being constructed. The
 * constructor requires the ConfigurationResolution extension on the container, asks it for the
 * TSection, and exposes the result as Section. Configuration is optional unless the subclass
 * passes true, so Section can be null and subclasses must allow for that.
 */
namespace Telvimex.LabCore.Modularity
{
    using System;
    using System.Configuration;
    using System.Globalization;
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Configuration;
    using Telvimex.LabCore.Configuration.Unity;
    using Telvimex.LabCore.Unity;

    public abstract class ConfigurableModuleBase<TSection> : ModuleBase
        where TSection : SectionBase
    {
        protected ConfigurableModuleBase(IUnityContainer container)
            : this(container, false)
        {
        }

        protected ConfigurableModuleBase(IUnityContainer container, Boolean requiresConfiguration)
            : base(container)
        {
            Guard.ArgumentIsNotNull(container, "container");
            // Checked before Configure<ConfigurationResolution>() is called, so a missing
            // extension gives an error naming the extension type.
            Guard
                .OperationIsValid(
                    container
                        .IsExtensionConfigured<ConfigurationResolution>(),
                    String
                        .Format(
                            CultureInfo.InvariantCulture,
                            "The required Unity Container Extension '{0}' is not configured.",
                            typeof(ConfigurationResolution)));

            this.Section =
                container
                    .Configure<ConfigurationResolution>()
                    .GetSection<TSection>();
            
            // A missing section with requiresConfiguration true throws
            // ConfigurationErrorsException naming TSection; with false the module is built with a
            // null Section.
            if (ReferenceEquals(this.Section, null)
                && requiresConfiguration)
            {
                throw
                    new ConfigurationErrorsException(
                        String
                            .Format(
                                CultureInfo.InvariantCulture,
                                "The required configuration for the section '{0}' is missing.",
                                typeof(TSection)));
            }
        }

        protected TSection Section { get; private set; }
    }
}
