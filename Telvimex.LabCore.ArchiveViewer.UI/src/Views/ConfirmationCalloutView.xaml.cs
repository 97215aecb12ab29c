/*
 * Code-behind for the confirmation callout view; its constructor only loads the components defined
 * in XAML.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConfirmationCalloutView.xaml
    /// </summary>
    public partial class ConfirmationCalloutView : UserControl
    {
        public ConfirmationCalloutView()
        {
            InitializeComponent();
        }
    }
}
