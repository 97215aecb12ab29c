namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    public interface IWizardInteractionViewModel
    {
    }

    public class TelvimexWizardItem : System.Windows.Controls.ContentControl
    {
    }

    public class ViewModelAttribute : System.Attribute
    {
    }

    public enum WizardReturnResult
    {
        Aborted,
        Finished
    }

}
