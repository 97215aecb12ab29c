/*
 * Extends the shared infrastructure command names with one batch-export command name, so inherited
 * and module names are reachable through one class.
 */
namespace Telvimex.LC120.Analysis.BatchExporter.Interface.Constants
{
    /// <summary>
    /// Commands names.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors",
        Justification = "Not private constructor is needed, because of inheritance.")]
    public class CommandNames : Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames
    {
        /// <summary>
        /// The value is the same as the constant's own name.
        /// </summary>
        public const string BatchExportCommand = "BatchExportCommand";
    }
}
