/*
 * Adapts a WPF TouchPoint to ITouchPoint, forwarding its position and action and exposing the id
 * of the device that produced it.
 */
using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Gesture;

namespace Telvimex.LabCore.UI.Controls.Gesture
{
    /// <see cref="ITouchPoint"/>
    public sealed class TouchPointWrapper : ITouchPoint
    {
        private readonly TouchPoint touchPoint;

        public TouchPointWrapper(TouchPoint touchPoint)
        {
            // The field is assigned inside the argument and that value is then null-checked, the
            // lambda naming the parameter.
            Guard.ArgumentIsNotNull(this.touchPoint = touchPoint, () => touchPoint);
        }

        /// <see cref="ITouchPoint.Position"/>
        public Point Position
        {
            get { return touchPoint.Position; }
        }

        /// <see cref="ITouchPoint.Action"/>
        public TouchAction Action
        {
            get { return touchPoint.Action; }
        }

        /// <see cref="ITouchPoint.DeviceId"/>
        public int DeviceId
        {
            get { return touchPoint.TouchDevice.Id; }
        }
    }
}
