using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Provides an interface for failure provider in data model.
    /// </summary>
    public interface IFailureProvider
    {
        /// <summary>
        /// Gets a value that represents a regulation's violation.
        /// </summary>
        FailureStates FailureState { get; }

        /// <summary>
        /// Gets all failure message in full.
        /// </summary>
        string FailureFull { get; }
    }
}
