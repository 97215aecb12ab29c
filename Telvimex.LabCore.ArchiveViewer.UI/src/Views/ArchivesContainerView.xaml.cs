/*
 * Code-behind of the archives container view; its constructor only loads the XAML markup through
 * InitializeComponent.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ArchivesContainerView.xaml
    /// </summary>
    public partial class ArchivesContainerView : UserControl
    {
        public ArchivesContainerView()
        {
            InitializeComponent();
        }
    }
}
