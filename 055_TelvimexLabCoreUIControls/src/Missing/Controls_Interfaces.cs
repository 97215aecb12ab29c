namespace Telvimex.LabCore.UI.Controls.Interfaces
{
    public interface IBoundingRectProvider
    {
    }

    public interface IWizardInteractionViewModel
    {
    }
}
