using System;
using System.Collections.Generic;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Gesture.Inertia
{
    /// <summary>Continues a movement after the touch ended, slowing it down.</summary>
    public interface IInertiaProcessor
    {
        event EventHandler Stopped;

        event EventHandler<InertiaManipulationEventArgs> InertiaManipulation;

        void StartInertia(TouchVector velocity);

        void StopInertia();
    }

    /// <summary>Turns the movement of one touch point into scrolling of the gesture targets.</summary>
    public interface ISingleTouchPointHandler
    {
        /// <summary>The touch starts; returns whether a target takes it.</summary>
        bool TouchPointDown(Point position, IEnumerable<ITouchGestureTarget> gestureTargets);

        void TouchPointMove(TouchVector delta);

        void TouchPointUp();
    }
}
