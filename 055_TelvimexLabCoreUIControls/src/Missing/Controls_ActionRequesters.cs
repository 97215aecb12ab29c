namespace Telvimex.LabCore.UI.Controls.ActionRequesters
{
    public interface IControlNavigationService
    {
    }

}
