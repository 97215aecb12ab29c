using System;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Defines an interface to inspect argument values.
    /// </summary>
    public interface IGuardArgument
    {
        /// <summary>
        /// Gets the argument's name.
        /// </summary>
        string ArgumentName { get; }

        /// <summary>
        /// Gets the argument's current value.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Gets the argument's type.
        /// </summary>
        Type ArgumentType { get; }
    }
}
