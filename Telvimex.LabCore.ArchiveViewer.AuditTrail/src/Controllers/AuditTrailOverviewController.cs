/*
 * Navigation controller registered under the name AuditTrailOverview that reuses
 * GenericOverviewController and reports AuditTrail as its data processor name.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.Controllers;

using Telvimex.LabCore.ArchiveViewer.DataProcessor.UI.Controllers;
using Telvimex.LabCore.UI.Navigation;

[Controller(ControllerName)]
public class AuditTrailOverviewController : GenericOverviewController
{
    private const string ControllerName = "AuditTrailOverview";

    public override string DataProcessorName
    {
        get { return "AuditTrail"; }
    }
}
