namespace Telvimex.LC120.Analysis.BatchExporter.Interface
{
    /// <summary>
    /// Represents a batch result type.
    /// </summary>
    public interface IBatchResultType
    {
        /// <summary>
        /// Gets the module id.
        /// </summary>
        string ModuleId
        {
            // Read-only; ModuleId and Name are the only members, so implementations are told apart
            // by these values alone.
            get;
        }

        /// <summary>
        /// Gets the batch result type name.
        /// </summary>
        string Name
        {
            // Paired with ModuleId to identify a result type.
            get;
        }
    }
}
