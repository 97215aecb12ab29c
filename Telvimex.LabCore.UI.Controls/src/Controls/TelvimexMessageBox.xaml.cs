using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  /// <summary>
  /// Interaction logic for TelvimexMessageBox.xaml
  /// </summary>
  public partial class TelvimexMessageBox : UserControl
  {
    /// <summary>
    /// The dialog layout, icon, message and button sets are defined in the XAML; this class only
    /// loads it.
    /// </summary>
    public TelvimexMessageBox()
    {
      // Must run first in the constructor so the named XAML elements exist before use.
      InitializeComponent();
    }
  }
}
