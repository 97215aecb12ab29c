using System.Windows;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Gesture
{
    /// <summary>An element a touch gesture can act on.</summary>
    public interface ITouchGestureTarget
    {
        /// <summary>Whether the gesture on the given element is meant for this target.</summary>
        bool IsTargetForElement(object element);
    }

    /// <summary>A point of a touch frame.</summary>
    public interface ITouchPoint
    {
        Point Position { get; }

        TouchAction Action { get; }

        int DeviceId { get; }
    }

    /// <summary>A target that touch gestures scroll.</summary>
    public interface ITouchScrollableTarget
    {
        double HorizontalPosition { get; set; }

        double VerticalPosition { get; set; }

        double HorizontalMaximum { get; }

        double VerticalMaximum { get; }

        void StartManipulation();

        void StopManipulation();
    }
}
