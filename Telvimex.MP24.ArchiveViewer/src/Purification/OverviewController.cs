namespace Telvimex.MP24.ArchiveViewer.Purification
{
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.UI;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.UI.Controllers;
    using Telvimex.LabCore.UI.Navigation;

    /// <summary>
    /// The purification overview controller.
    /// </summary>
    [Controller(ControllerName)]
    public class OverviewController : GenericOverviewController
    {
        /// <summary>
        /// Gets the name of the data processor.
        /// </summary>
        public override string DataProcessorName
        {
            // Ties the overview to the purification processor through the shared constant, not a
            // repeated literal.
            get { return DataProcessor.DataProcessorName; }
        }

        /// <summary>
        /// The controller name.
        /// </summary>
        private const string ControllerName = "PurificationOverview";
    }
}
