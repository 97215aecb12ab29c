/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined content when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator
{
    /// <summary>
    /// Interaction logic for PositiveFeedbackListView.xaml
    /// </summary>
    public partial class PositiveFeedbackListView : UserControl
    {
        public PositiveFeedbackListView()
        {
            // Loads the control's markup; without this call the control shows no content.
            InitializeComponent();
        }
    }
}
