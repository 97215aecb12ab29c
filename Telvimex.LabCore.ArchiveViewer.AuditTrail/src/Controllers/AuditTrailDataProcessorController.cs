namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.Controllers;

using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;

/// <summary>
/// Data processor container controller.
/// </summary>
[Controller("AuditTrailDataProcessor")]
public class AuditTrailDataProcessorController : EmptyContentController
{
}
