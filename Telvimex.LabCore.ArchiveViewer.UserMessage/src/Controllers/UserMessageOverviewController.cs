/*
 * Routes the generic archive overview controller, registered as UserMessageOverview, to the data
 * processor named UserMessage; the base class supplies everything else.
 */
using Telvimex.LabCore.ArchiveViewer.DataProcessor.UI.Controllers;
using Telvimex.LabCore.UI.Navigation;


namespace Telvimex.LabCore.ArchiveViewer.UserMessage.Controllers
{
    [Controller(ControllerName)]
    public class UserMessageOverviewController : GenericOverviewController
    {
        private const string ControllerName = "UserMessageOverview";

        public override string DataProcessorName => "UserMessage";

        public UserMessageOverviewController() { }
    }
}
