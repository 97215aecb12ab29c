namespace Telvimex.MP24.ArchiveViewer.Purification
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Windows.Input;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.UI;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Wrappers;

    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;
    using Telvimex.LabCore.UI;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Renderer.ViewModels;

    /// <summary>
    /// The purification details view model class.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", 
        MessageId = "System.Text.StringBuilder.Append(System.String)", Justification = "Translations don't work for bindings in XAML. But all bindings should be localized.")]
    public class DetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetailsViewModel"/> class.
        /// </summary>
        /// <param name="archiveEntityProvider">The archive entity provider.</param>
        /// <param name="saveFileWrapper">The wrapper to the save file dialog.</param>
        /// <param name="calloutService">The service for callout management.</param>
        public DetailsViewModel(
            IArchiveEntityProvider<Result> archiveEntityProvider,
            ISaveFileWrapper saveFileWrapper,
            ICalloutService calloutService)
        {
            // The instance lets XAML bind to the labels, which the Localized attribute marks for
            // localization.
            Labels = new PurificationLabels();
            GenericDetailsViewModel = new GenericDetailsViewModel(archiveEntityProvider, saveFileWrapper, calloutService);
        }

        /// <summary>
        /// Gets the generic details view model.
        /// </summary>
        public GenericDetailsViewModel GenericDetailsViewModel { get; private set; }

        /// <summary>
        /// Gets the purification labels.
        /// </summary>
        [Localized]
        public PurificationLabels Labels { get; private set; }

        /// <summary>
        /// Gets the caption text.
        /// </summary>
        public string CaptionText
        {
            get { return BuildCaptionText(); }
        }

        /// <summary>
        /// Gets a value indicating whether the print button is visible.
        /// </summary>
        public bool IsPrintButtonVisible
        {
            // Printing needs a loaded result, so the button stays hidden until SetModel has
            // supplied one.
            get { return GenericDetailsViewModel.Result != null; }
        }

        /// <summary>
        /// Gets the print detail report command.
        /// </summary>
        public ICommand PrintDetailReportCommand
        {
            // Workaround: WPF has a problem with handling a DelegateCommand as a resource. 
            // So a new instance is constructed on each request, even if it has the exact same functionality.
            get { return new DelegateCommand<object>(print => GenericDetailsViewModel.PrintDetailReport()); }
        }

        /// <summary>
        /// Sets the entity the view models uses.
        /// </summary>
        /// <param name="archiveIndex">The archive index.</param>
        [Channel("SelectedArchiveIndex", AutoUpdate = true)]
        [Parameter("SelectedArchiveIndexValue")]
        public void SetModel(ArchiveIndex archiveIndex)
        {
            // The caption depends on the result just loaded, so its change notice must follow this
            // call.
            GenericDetailsViewModel.SetModel(archiveIndex);
            OnPropertyChanged(() => CaptionText);
        }

        /// <summary>
        /// Builds the caption text.
        /// </summary>
        /// <returns>The caption text.</returns>
        private string BuildCaptionText()
        {
            // Reading the caption also raises IsPrintButtonVisible, so the button state refreshes
            // whenever the caption is rebound.
            StringBuilder builder = new StringBuilder();

            builder.Append(PurificationLabels.PurificationDetails_Caption);

            if (GenericDetailsViewModel.Result != null)
            {
                // The sample ID is added only when a result is present; otherwise the caption is
                // just the details heading.
                builder.Append(", ").Append(PurificationLabels.SampleId).Append(": ").Append(GenericDetailsViewModel.Result.SampleId);
            }

            OnPropertyChanged("IsPrintButtonVisible");

            return builder.ToString();
        }
    }
}
