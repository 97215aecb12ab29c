/*
 * Code-behind of the warning callout view; its constructor only loads the XAML markup through
 * InitializeComponent.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WarningCalloutView.xaml
    /// </summary>
    public partial class WarningCalloutView : UserControl
    {
        public WarningCalloutView()
        {
            InitializeComponent();
        }
    }
}
