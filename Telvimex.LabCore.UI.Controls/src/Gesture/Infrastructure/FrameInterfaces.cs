using System;

namespace Telvimex.LabCore.UI.Controls.Gesture.Infrastructure
{
    /// <summary>Tells when a frame is rendered.</summary>
    public interface ICompositionTarget
    {
        event EventHandler Rendering;
    }

    /// <summary>Reports the touch frames of the application.</summary>
    public interface ITouchFrameReporter
    {
        event EventHandler<TelvimexTouchFrameEventArgs> FrameReported;
    }
}
