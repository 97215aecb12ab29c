/*
 * Tab header view code-behind. The view model resolves it by view name and sets its data context
 * to the tab's navigation display info.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Telvimex.LabCore.UI.Renderer.ContentArea {
    [View("ContentAreaTabHeader")]
    public partial class ContentAreaTabHeader : UserControl {

        public ContentAreaTabHeader() {
            InitializeComponent();
        }
    }
}
