namespace Telvimex.MP24.ArchiveViewer.Purification
{
    using System.Diagnostics.CodeAnalysis;

    using Telvimex.LabCore;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.UI;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Wrappers;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Navigation.Controllers;

    /// <summary>
    /// The PurificationResultDetails controller.
    /// </summary>
    [Controller(ControllerName)]
    public class DetailsController : Controller
    {
        /// <summary>
        /// The controller name.
        /// </summary>
        private const string ControllerName = "PurificationResultDetails";

        /// <summary>
        /// Gets the result details view.
        /// </summary>
        /// <param name="archiveEntityProvider">The archive entity provider.</param>
        /// <param name="saveFileWrapper">The save file dialog wrapper.</param>
        /// <param name="calloutService">The service for callout management.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "No need to mark the method as static")]
        public IActionResult GetDetailsView(
            [Resolve]IArchiveEntityProvider<Result> archiveEntityProvider,
            [Resolve]ISaveFileWrapper saveFileWrapper,
            [Resolve]ICalloutService calloutService)
        {
            // Only the entity provider is checked here; the save-file wrapper and callout service
            // go to the view model unchecked.
            Guard.ArgumentIsNotNull(archiveEntityProvider, () => archiveEntityProvider);

            // A new view model is made on each request, so no details state carries over between
            // views.
            var viewModel = new DetailsViewModel(archiveEntityProvider, saveFileWrapper, calloutService);

            return View(typeof(DetailsView)).WithViewModel(viewModel);
        }
    }
}
