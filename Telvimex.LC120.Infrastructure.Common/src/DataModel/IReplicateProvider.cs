namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for replicate provider in data model.
    /// </summary>
    public interface IReplicateProvider
    {
        /// <summary>
        /// Gets or sets a value that represents a group identifier.
        /// </summary>
        string Replicate { get; set; }
    }
}
