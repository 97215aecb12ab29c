/*
 * Finishes setting up the main content view after its XAML loads: binds the help column's width,
 * connects the tab control's callout placement to the scroll viewer and navigation bar, and in
 * compact touch mode shifts the grid down.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Renderer.Controls;

namespace Telvimex.LabCore.UI.Renderer.ContentArea
{
    /// <summary>
    /// Interaction logic for ContentAreaMainView.xaml
    /// </summary>
    public partial class ContentAreaMainView
    {
        public ContentAreaMainView()
        {
            // Named elements used below exist only after this call.
            InitializeComponent();

            // The path resolves against the DataContext, so the column follows Sidebar.Width
            // changes.
            BindingOperations.SetBinding(HelpColumnDefinition, ColumnDefinition.WidthProperty, new Binding("Sidebar.Width"));

            TabControlContentArea.CalloutContainerProvider = new ContentAreaCalloutContainerProvider(ScrollViewer, this.NavigationBar);

            if (InteractionModeMapping.Instance.InteractionMode == Telvimex.LabCore.UI.Configuration.InteractionModeKind.CompactTouch)
            {
                // For example, an Svs of 20 gives a top margin of 10.
                Grid.Margin = new System.Windows.Thickness(0, VsgParameterMapping.Instance.Svs * 0.5, 0, 0);
            }
        }
    }
}
