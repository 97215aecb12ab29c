namespace Telvimex.LabCore.UI.Controls.Gesture.Inertia
{
    public interface IInertiaProcessor
    {
    }

    public interface ISingleTouchPointHandler
    {
    }

}
