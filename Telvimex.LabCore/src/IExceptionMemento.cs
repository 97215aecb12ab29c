using System;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Defines a memento for an <see cref="Exception"/>.
    /// </summary>
    public interface IExceptionMemento
    {
        /// <summary>
        /// Gets or sets the type name of the exception.
        /// </summary>
        string TypeName { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Exception.Message"/> of the exception.
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Exception.StackTrace"/> of the exception.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720", Justification = "Intended exactly here.")]
        string StackTrace { get; set;}

        /// <summary>
        /// Gets or sets the <see cref="Exception.Source"/> of the exception.
        /// </summary>
        string Source { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Exception.HelpLink"/> of the exception.
        /// </summary>
        string HelpLink { get; set;}
    }
}
