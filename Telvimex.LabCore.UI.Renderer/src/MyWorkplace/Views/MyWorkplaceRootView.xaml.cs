using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.MyWorkplace.Views
{
  /// <summary>
  /// Interaction logic for MyWorkplaceRootView.xaml
  /// </summary>
  public partial class MyWorkplaceRootView : UserControl
  {
    public MyWorkplaceRootView()
    {
      // Builds the visual tree from XAML; named elements are unset before this call.
      this.InitializeComponent();
    }
  }
}
