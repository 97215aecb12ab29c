namespace Telvimex.LabCore.UI.Controls.ViewModels
{
  /// <summary>
  /// Abstract base class for wizard related help topic view models.
  /// </summary>
  public abstract class WizardRelatedHelpTopicViewModelBase
  {
  }
}
