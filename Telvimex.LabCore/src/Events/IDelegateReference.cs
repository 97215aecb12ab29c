using System;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// Defines an interface for a delegate reference.
    /// </summary>
    public interface IDelegateReference
    {
        /// <summary>
        /// Gets the <see cref="Delegate"/> referenced.
        /// </summary>
        /// <remarks>
        /// If the <see cref="Delegate"/> is a static method or its target is garbage collected,
        /// then this property returns <c>null</c>.
        /// </remarks>
        Delegate Target { get; }
    }
}
