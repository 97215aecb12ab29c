namespace Telvimex.LabCore.UI.Controls.ViewModels
{
  using System;
  using System.Windows.Input;

  /// <summary>
  /// Default implementation for the WizardViewModelBase.
  /// </summary>
  public class DefaultWizardViewModel : WizardViewModelBase
  {
    /// <summary>
    /// Gets the go to next command.
    /// </summary>
    /// <value>The go to next command.</value>
    public override ICommand GoToNextCommand
    {
      get 
      {
        // A new command is created on every read, so bindings that read the property again get a
        // different instance.
        return new DelegateCommand(new Action(this.GoToNext));
      }
    }

    /// <summary>
    /// Gets the go to previous command.
    /// </summary>
    /// <value>The go to previous command.</value>
    public override ICommand GoToPreviousCommand
    {
      get 
      {
        // Navigation rules are enforced inside GoToPrevious, not through CanExecute.
        return new DelegateCommand(new Action(this.GoToPrevious));
      }
    }

    /// <summary>
    /// Gets the abort wizard command.
    /// </summary>
    /// <value>The abort wizard command.</value>
    public override ICommand AbortWizardCommand
    {
      get
      {
        // Abort raises WizardFinished with Aborted; the host decides whether to close.
        return new DelegateCommand(new Action(this.AbortWizard));
      }
    }

    /// <summary>
    /// Gets the return to wizard command.
    /// </summary>
    /// <value>The return to wizard command.</value>
    public override ICommand ReturnToWizardCommand
    {
      get
      {
        // Return re-checks the interaction toggle and so switches back to the step view.
        return new DelegateCommand(new Action(this.ReturnToWizard));
      }
    }

    /// <summary>
    /// Gets the finish wizard command.
    /// </summary>
    /// <value>The finish wizard command.</value>
    public override ICommand FinishWizardCommand
    {
      get
      {
        // Finish raises WizardFinished with Finished and does not check whether the current step
        // allows it.
        return new DelegateCommand(new Action(this.FinishWizard));
      }
    }
  }
}
