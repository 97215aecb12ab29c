namespace Telvimex.LabCore.Unity {
    using System.Collections.Generic;

    using Microsoft.Practices.ObjectBuilder2;

    /// <summary>
    /// Interface for the build tracking policy that keeps track of objects being built.
    /// </summary>
    public interface IBuildTrackingPolicy : IBuilderPolicy {
        /// <summary>
        /// Gets the keys being built.
        /// </summary>
        Stack<NamedTypeBuildKey> BuildKeys { get; }
    }
}
