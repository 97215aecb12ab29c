/*
 * Code-behind of the archives details view; its constructor only loads the XAML markup through
 * InitializeComponent.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ArchivesDetailsView.xaml
    /// </summary>
    public partial class ArchivesDetailsView : UserControl
    {
        public ArchivesDetailsView()
        {
            InitializeComponent();
        }
    }
}
