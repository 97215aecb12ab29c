namespace Telvimex.LabCore.UI.Controls.ViewModels
{
  using System.Linq.Expressions;
  using Telvimex.LabCore.ComponentModel;
  using Telvimex.LabCore.UI.Controls.Interfaces;

  /// <summary>
  /// Default implementation for IWizardInteractionViewModel.
  /// </summary>
  public class DefaultInteractionViewModel : ObservableObject, IWizardInteractionViewModel
  {
    private bool canGoForward;

    private bool canGoBackward = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="DefaultInteractionViewModel"/> class.
    /// </summary>
    public DefaultInteractionViewModel()
    {
      // Unlike the abstract base, both directions are enabled here, so steps without their own
      // view model never block navigation.
      this.CanGoBackward = true;
      this.CanGoForward = true;
    }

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
        if (this.canGoBackward != value)
        {
          this.canGoBackward = value;
          this.OnPropertyChanged(() => this.CanGoBackward);
        }
      }
    }
  }
}
