namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// This will be used as an adapter between the WorkItem which contains the Shell and the WorkItem which contains the tool box.
    /// </summary>
    public interface IToolBoxSensitiveItemsManager
    {
        /// <summary>
        /// Implement a way of keeping track of elements to be enabled on tool boxes.
        /// </summary>
        void ManageContentSensitiveItems();
    }
}
