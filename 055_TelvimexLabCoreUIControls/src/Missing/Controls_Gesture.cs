namespace Telvimex.LabCore.UI.Controls.Gesture
{
    public interface ITouchGestureTarget
    {
    }

    public interface ITouchPoint
    {
    }

    public interface ITouchScrollableTarget
    {
    }

}
