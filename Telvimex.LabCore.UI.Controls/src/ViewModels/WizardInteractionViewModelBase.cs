namespace Telvimex.LabCore.UI.Controls.ViewModels
{
  using System.Linq.Expressions;
  using Telvimex.LabCore.ComponentModel;

  /// <summary>
  /// Abstract base class for wizard interaction view models.
  /// </summary>
  public abstract class WizardInteractionViewModelBase : ObservableObject
  {
    /// <summary>
    /// Backward starts enabled and forward starts disabled, so a step must opt in before the user
    /// can advance.
    /// </summary>
    private bool canGoBackward = true;

    private bool canGoForward;

    /// <summary>
    /// Gets or sets a value indicating whether this instance can go forward.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance can go forward; otherwise, <c>false</c>.
    /// </value>
    public bool CanGoForward
    {
      get
      {
        return this.canGoForward;
      }

      set
      {
        // The equality check keeps bindings from getting a change notification when the value did
        // not change.
        if (this.canGoForward != value)
        {
          this.canGoForward = value;
          this.OnPropertyChanged(() => this.CanGoForward); 
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance can go backward.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance can go backward; otherwise, <c>false</c>.
    /// </value>
    public bool CanGoBackward
    {
      get
      {
        return this.canGoBackward;
      }

      set
      {
        // Same rule as forward: notify only on a real change, so setting the same value twice
        // raises nothing.
        if (this.canGoBackward != value)
        {
          this.canGoBackward = value;
          this.OnPropertyChanged(() => this.CanGoBackward);
        }
      }
    }
  }
}
