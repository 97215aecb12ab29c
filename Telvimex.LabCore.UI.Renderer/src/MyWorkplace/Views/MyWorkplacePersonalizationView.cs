/*
 * WPF user control whose constructor just builds its markup-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.MyWorkplace.Views
{
  public partial class MyWorkplacePersonalizationView : UserControl
  {
    public MyWorkplacePersonalizationView()
    {
      InitializeComponent();
    }
  }
}
