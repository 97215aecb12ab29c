namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AboutTabView.xaml
    /// </summary>
    public partial class AboutTabView : UserControl
    {
        public AboutTabView()
        {
            InitializeComponent();
        }
    }
}
