using System.Diagnostics.CodeAnalysis;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.Configuration;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Wrappers;
using Telvimex.LabCore.ArchiveViewer.Reporting;
using Telvimex.LabCore.Filter;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.UI.Controllers
{
    /// <summary>
    ///     Base controller that opens the overview of a data processor.
    /// </summary>
    public abstract class GenericOverviewController : Controller
    {
        /// <summary>
        /// Subclasses supply the registry key that picks the data processor shown in this overview.
        /// </summary>
        public abstract string DataProcessorName
        {
            get;
        }

        /// <summary>
        ///     Returns the propper overview view for a controller.
        /// </summary>
        /// <param name="archiveDataProcessorRegistry">The registration of this DataProcessor</param>
        /// <param name="archiveLoader">Archive loader.</param>
        /// <param name="section">Section with configuration.</param>
        /// <param name="saveFileWrapper">wrapper to open the save file dialog</param>
        /// <param name="calloutService">Service used to show the errors</param>
        /// <param name="tracer">Tracer.</param>
        /// <param name="uiBlockingService">Blocks the UI while the report is printing.</param>
        /// <param name="settingsProvider">The setting provider.</param>
        /// <returns>The overview view.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification =
                "Because the component is using the guard to validate the parameters and it throws an exception")]
        public IActionResult GetDataProcessorOverviewView([Resolve] IDataProcessorRegistry archiveDataProcessorRegistry,
            [Resolve] IArchiveLoader archiveLoader, [Resolve] ArchiveViewerSection section,
            [Resolve] ISaveFileWrapper saveFileWrapper, [Resolve] ICalloutService calloutService,
            [Resolve] ITracer tracer, [Resolve] IUIBlockingService uiBlockingService,
            [Resolve] IArchiveViewerSettingsProvider settingsProvider)
        {
            // Only the dependencies used directly here are guarded. The others are checked by the
            // view model's constructor, which throws if any is null.
            Guard.ArgumentIsNotNull(archiveDataProcessorRegistry, () => archiveDataProcessorRegistry);
            Guard.ArgumentIsNotNull(archiveLoader, () => archiveLoader);
            Guard.ArgumentIsNotNull(section, () => section);
            Guard.ArgumentIsNotNull(saveFileWrapper, () => saveFileWrapper);

            // Each call builds a new view model, so its subscriptions to the loader and the save
            // file wrapper are added once more for every view opened.
            var genericOverviewViewModel = new GenericOverviewViewModel(
                archiveDataProcessorRegistry.GetDataProcessor(DataProcessorName), archiveLoader, section,
                saveFileWrapper, calloutService, tracer, uiBlockingService, settingsProvider);

            return View(typeof(GenericOverviewView))
                .WithViewModel(genericOverviewViewModel);
        }
    }
}
