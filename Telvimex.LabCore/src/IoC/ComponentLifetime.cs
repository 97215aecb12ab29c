namespace Telvimex.LabCore.IoC
{
    /// <summary>
    /// Defines all available Application's Lifetimes
    /// </summary>
    public enum ComponentLifetime
    {
        /// <summary>
        /// container controls the lifetime of the component, and returns the same instance on each resolve call.
        /// </summary>
        SingleInstance = 0,

        /// <summary>
        /// Every resolve call yields a new instance of the component.
        /// </summary>
        PerResolveInstance,

        /// <summary>
        /// Same as <see cref="PerResolveInstance"/>.
        /// </summary>
        PerResolve = PerResolveInstance
    }
}
