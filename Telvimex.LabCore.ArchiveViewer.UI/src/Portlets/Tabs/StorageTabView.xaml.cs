namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StorageTabView.xaml
    /// </summary>
    public partial class StorageTabView : UserControl
    {
        public StorageTabView()
        {
            InitializeComponent();

            // The storage tab makes this view without a view model; it is taken from the container.
            DataContext = ServiceLocator.Current.Resolve<StorageTabViewModel>();
        }
    }
}
