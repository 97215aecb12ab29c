using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Controls.Internal;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
  /// <summary>
  ///   The internal stack control for a single Utility film
  /// </summary>
  public partial class UtilityFilmView
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public UtilityFilmView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Handles a click anywhere on an item's transparent layout grid; the transparent background
    /// makes empty areas hit-testable, so the click still reaches this handler.
    /// </summary>
    private void LayoutRoot_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
      if (sender is FrameworkElement fe)
      {
        // Selects the list entry holding the clicked item; nothing happens outside a
        // TelvimexListBoxItem.
        var listBoxItem = fe.FindParent<TelvimexListBoxItem>();
        if (listBoxItem != null)
          listBoxItem.IsSelected = true;
      }
    }
  }
}
