using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  /// <summary>
  /// Defines a content control where child controls can be made the default button of the screen part.
  /// </summary>
  public class TelvimexDefaultButtonScope : ContentControl, IDefaultButtonHandler
  {
    private readonly DefaultButtonHandler defaultButtonHandler;

    ///<summary>
    /// Initializes a new instance of the <see cref="TelvimexDefaultButtonScope"/> class.
    ///</summary>
    public TelvimexDefaultButtonScope()
    {
      // The handler is given a scope wrapping this control, so registered buttons are resolved
      // against this subtree.
      defaultButtonHandler = new DefaultButtonHandler(new DefaultButtonHandlerScope(this));
      IsTabStop = false;
      HorizontalContentAlignment = HorizontalAlignment.Stretch;
      VerticalContentAlignment = VerticalAlignment.Stretch;
      HorizontalAlignment = HorizontalAlignment.Stretch;
      VerticalAlignment = VerticalAlignment.Stretch;
    }

    void IDefaultButtonHandler.RegisterDefaultButton(ITelvimexDefaultableButton button)
    {
      defaultButtonHandler.RegisterDefaultButton(button);
    }

    void IDefaultButtonHandler.UnregisterDefaultButton(ITelvimexDefaultableButton button)
    {
      defaultButtonHandler.UnregisterDefaultButton(button);
    }

    protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnIsKeyboardFocusWithinChanged(e);
      // Which child acts as default depends on whether focus is inside this scope, so it is
      // recomputed each time focus enters or leaves.
      defaultButtonHandler.UpdateDefaultButton();
    }
  }
}
