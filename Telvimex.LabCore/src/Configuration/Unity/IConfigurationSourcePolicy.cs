using Microsoft.Practices.ObjectBuilder2;
using Telvimex.LabCore.Configuration.Sources;

namespace Telvimex.LabCore.Configuration.Unity
{
    /// <summary>
    /// Defines a default build policy interface for configuration sources.
    /// </summary>
    public interface IConfigurationSourcePolicy : IBuilderPolicy
    {
        /// <summary>
        /// Gets the configuration source.
        /// </summary>
        IConfigurationSource Configuration { get; }
    }
}
