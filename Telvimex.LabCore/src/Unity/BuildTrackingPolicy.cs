namespace Telvimex.LabCore.Unity
{
    using System.Collections.Generic;
    using Microsoft.Practices.ObjectBuilder2;

    /// <summary>
    /// Build tracking policy.
    /// </summary>
    public class BuildTrackingPolicy : IBuildTrackingPolicy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BuildTrackingPolicy"/> class.
        /// </summary>
        public BuildTrackingPolicy()
        {
            // The build stack is a plain Stack, so builds running at the same time on other
            // threads share it without synchronisation.
            BuildKeys = new Stack<NamedTypeBuildKey>();
        }

        /// <summary>
        /// Gets the build keys.
        /// </summary>
        /// <value>The build keys.</value>
        public Stack<NamedTypeBuildKey> BuildKeys
        {
            get;
            private set;
        }
    }
}
