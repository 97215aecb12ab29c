namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// Work Item Controller abstraction for intialization methods.
    /// </summary>
    public interface IWorkItemController
    {
        /// <summary>
        /// Runs the work item.
        /// </summary>
        void Run();
    }
}
