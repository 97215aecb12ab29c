namespace Telvimex.MP24.ArchiveViewer.Purification
{
    using System.Windows.Controls;

    /// <summary>
    /// The purification details view.
    /// </summary>
    public partial class DetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetailsView"/> class.
        /// </summary>
        public DetailsView()
        {
            // Loads the XAML; the DataContext comes from the controller's view model, not from
            // this constructor.
            InitializeComponent();
        }
    }
}
