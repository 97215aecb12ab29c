namespace Telvimex.LabCore.UI.Controls.Gesture.Infrastructure
{
    public interface ICompositionTarget
    {
    }

    public interface ITouchFrameReporter
    {
    }

}
