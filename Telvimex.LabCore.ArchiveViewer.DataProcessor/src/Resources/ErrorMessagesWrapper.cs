/*
 * Wraps an ErrorMessages resource through ResourceWrapper; the parameterless constructor creates
 * its own instance, and the other constructor takes one that is passed in.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources
{
    using Telvimex.LabCore.UI;

    public class ErrorMessagesWrapper : ResourceWrapper<ErrorMessages>
    {
        public ErrorMessagesWrapper(ErrorMessages resource)
            : base(resource)
        {
        }

        public ErrorMessagesWrapper()
            : base(new ErrorMessages())
        {
        }
    }
}
