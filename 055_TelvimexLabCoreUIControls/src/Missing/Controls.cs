namespace Telvimex.LabCore.UI.Controls
{
    public interface ICalloutService
    {
    }

}
