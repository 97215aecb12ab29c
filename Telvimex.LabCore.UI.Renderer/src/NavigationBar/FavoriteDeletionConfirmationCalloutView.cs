/*
 * WPF user control registered through the View attribute under LookupName; its constructor only
 * loads its markup-defined content.
 */
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.NavigationBar
{
  [View(LookupName)]
  public partial class FavoriteDeletionConfirmationCalloutView : UserControl
  {
    internal const string LookupName = "FavoriteDeletionConfirmation";

    public FavoriteDeletionConfirmationCalloutView()
    {
      InitializeComponent();
    }
  }
}
