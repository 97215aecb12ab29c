using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;

namespace Telvimex.LabCore.ArchiveViewer.UI.Controllers
{
    /// <summary>
    /// Sample Tab Controllerfor shell navigation
    /// </summary>
    [Controller(ControllerName)]
    public class SampleTabController : Controller
    {
        /// <summary>
        /// The same name serves as the controller attribute value and as the view name, so renaming
        /// it changes both routing and view lookup.
        /// </summary>
        private const string ControllerName = "SampleTab";
        /// <summary>
        /// GetSampleView For Tab
        /// </summary>
        /// <returns></returns>
        public IActionResult GetSampleView()
        {
            return View(ControllerName);
        }
    }
}
