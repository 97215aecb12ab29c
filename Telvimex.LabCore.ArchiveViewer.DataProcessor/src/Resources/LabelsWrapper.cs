/*
 * Wraps a Labels resource through ResourceWrapper, either one passed in or a new instance when
 * none is given.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources
{
    using Telvimex.LabCore.UI;

    public class LabelsWrapper : ResourceWrapper<Labels>
    {
        public LabelsWrapper() : base(new Labels())
        {
        }

        public LabelsWrapper(Labels resource) : base(resource)
        {
        }
    }
}
