namespace Telvimex.LabCore.UI.Controls.Views
{
  using System.Windows;
  using System.Windows.Controls;

  using Telvimex.LabCore.UI.Controls.Tools;

  /// <summary>
  /// Implements a View to define specific table presentation.
  /// </summary>
  public partial class TelvimexFilterConfigureColumnView
  {
    /// <summary>Initializes a new instance of the <see cref="TelvimexFilterConfigureColumnView" /> class.</summary>
    public TelvimexFilterConfigureColumnView()
    {
      this.InitializeComponent();
      // All four buttons share one handler that restores keyboard focus after the click's action.
      this.UpButton.Click += this.OnClick;
      this.DownButton.Click += this.OnClick;
      this.LeftButton.Click += this.OnClick;
      this.RightButton.Click += this.OnClick;
    }

    private void OnClick(object sender, RoutedEventArgs args)
    {
      // Focus is restored later through the dispatcher, after the click's command has changed
      // enabled states.
      this.Dispatcher.BeginInvoke(
        new System.Action(
          () =>
          {
            var currentButton =  sender as Button;

            // A button the action disabled cannot take focus, so focus falls back to Up, or to
            // Down when Up is disabled.
            if (currentButton != null && currentButton.IsEnabled)
            {
              UITools.Focus(currentButton);
            }
            else
            {
              // Fallback in case closing the dialog removed focus
              UITools.Focus(this.UpButton.IsEnabled ? this.UpButton : this.DownButton);
            }
          }));
    }
  }
}
