/*
 * Content control that reports content actions in two ways: through a CLR event and through a
 * bindable command.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class RscbActionContentControl : ContentControl
  {
    public static readonly DependencyProperty ContentActionOccurredCommandProperty =
      DependencyProperty.Register("ContentActionOccurredCommand", typeof(ICommand), typeof(RscbActionContentControl));

    public ICommand ContentActionOccurredCommand
    {
      get { return (ICommand)GetValue(ContentActionOccurredCommandProperty); }
      set { SetValue(ContentActionOccurredCommandProperty, value); }
    }

    public event EventHandler<ContentActionEventArgs> ContentActionOccurred;

    /// <summary>
    /// Event handlers run first, then the command, both with the same args instance, so a
    /// ContentUpdateHandled value set by a handler is seen by the command. The delegate is copied
    /// to a local before the null check, so an unsubscribe in between cannot lead to a null call.
    /// </summary>
    protected void RaiseContentActionOccurred(ContentActionEventArgs args)
    {
      var handler = ContentActionOccurred;
      if (handler != null)
        handler(this, args);

      var cmd = ContentActionOccurredCommand;
      if (cmd != null)
        cmd.Execute(args);
    }
  }
}
