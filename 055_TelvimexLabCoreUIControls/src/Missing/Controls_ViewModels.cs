namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    public class TelvimexWizardItem : System.Windows.Controls.ContentControl
    {
    }

    public enum WizardReturnResult
    {
        Aborted,
        Finished
    }

}
