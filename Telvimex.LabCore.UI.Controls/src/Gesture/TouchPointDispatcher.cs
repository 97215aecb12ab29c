/*
 * Turns raw touch frames into single-pointer gesture calls. Each reported frame first updates a
 * per-device table of positions and movement deltas, then compares "any finger present" with the
 * stored down flag. That comparison decides whether the handler gets a down, move or up call. On
 * down, the averaged finger position is hit-tested, and the elements found are mapped to
 * subscribed targets. The handler's answer then decides whether later moves and the up reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Gesture.Infrastructure;
using Telvimex.LabCore.UI.Controls.Gesture.Inertia;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.Util;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls.Gesture
{
    public class TouchPointDispatcher
    {
        /// <summary>
        /// Shared instance, created lazily by Instance unless SetInstance has set one first.
        /// </summary>
        private static TouchPointDispatcher instance;

        private readonly List<ITouchGestureTarget> subscribedTargets;
        /// <summary>
        /// Keyed by device id; an entry lives from that device's Down action until its Up action.
        /// </summary>
        private readonly Dictionary<int, GestureTouchPoint> touchPoints;
        private readonly ISingleTouchPointHandler touchPointHandler;
        private readonly ITelvimexVisualTreeHelper visualTreeHelper;

        /// <summary>
        /// True while at least one touch point was present at the end of the previous frame.
        /// </summary>
        private bool isDown;
        /// <summary>
        /// Result of the last TouchPointDown call; moves and the up are only forwarded while it is
        /// true.
        /// </summary>
        private bool isHandled;

        public TouchPointDispatcher() : this(new TouchFrameReporter(), new TelvimexVisualTreeHelper(), new SingleTouchPointHandler(new DateTimeSupplier(), () => new InertiaProcessor(new DateTimeSupplier(), new TelvimexCompositionTarget())))
        {
        }

        public TouchPointDispatcher(ITouchFrameReporter frameReporter, ITelvimexVisualTreeHelper telvimexVisualTreeHelper, ISingleTouchPointHandler touchPointHandler)
        {
            subscribedTargets = new List<ITouchGestureTarget>();
            touchPoints = new Dictionary<int, GestureTouchPoint>();
            Guard.ArgumentIsNotNull(frameReporter, () => frameReporter);
            Guard.ArgumentIsNotNull(telvimexVisualTreeHelper, () => telvimexVisualTreeHelper);
            Guard.ArgumentIsNotNull(touchPointHandler, () => touchPointHandler);
            this.touchPointHandler = touchPointHandler;
            visualTreeHelper = telvimexVisualTreeHelper;
            // Subscribing here means frames flow in as soon as construction finishes.
            frameReporter.FrameReported += OnFrameReported;
        }

        public static TouchPointDispatcher Instance => instance ?? (instance = new TouchPointDispatcher());

        internal static void SetInstance(TouchPointDispatcher touchPointDispatcher)
        {
            instance = touchPointDispatcher;
        }

        public void HookTouchEvents(ITouchGestureTarget target)
        {
            subscribedTargets.Add(target);
        }

        public void UnhookTouchEvents(ITouchGestureTarget target)
        {
            subscribedTargets.Remove(target);
        }

        private void OnFrameReported(object sender, TelvimexTouchFrameEventArgs e)
        {
             ProcessTouchPoints(e.TouchPoints);
        }

        private void ProcessTouchPoints(IEnumerable<ITouchPoint> allTouchPoints)
        {
            UpdateTouchPoints(allTouchPoints);

            CheckTouchPointState();
        }

        /// <summary>
        /// The branch order means the last branch only runs while points are still present. So
        /// CurrentDelta never averages an empty table, where Average would throw. A frame that
        /// starts a touch raises only the down call, not a move.
        /// </summary>
        private void CheckTouchPointState()
        {
            var touch = touchPoints.Any();
            if (touch && !isDown)
            {
                HandleTouchDown();
                isDown = true;
            }
            else if (!touch && isDown)
            {
                HandleTouchUp();
                isDown = false;
            }
            else if (isDown)
            {
                HandleTouchMove();
            }
        }

        private void HandleTouchDown()
        {
            var currentPosition = CurrentPosition;
            var targetsAtPosition = FindTargetsAtPosition(currentPosition).ToList();
            isHandled = touchPointHandler.TouchPointDown(currentPosition, targetsAtPosition);
        }

        private void HandleTouchUp()
        {
            // An up is forwarded only when the handler accepted the down.
            if (isHandled)
            {
                touchPointHandler.TouchPointUp();
                isHandled = false;
            }
        }

        private void HandleTouchMove()
        {
            if (isHandled)
            {
                touchPointHandler.TouchPointMove(CurrentDelta);
            }
        }
      
        /// <summary>
        /// Centroid of all active points; for example, points at (0,0) and (10,20) give (5,10).
        /// </summary>
        private Point CurrentPosition => new Point(touchPoints.Average(d => d.Value.Position.X), touchPoints.Average(d => d.Value.Position.Y));

        /// <summary>
        /// Mean of the per-point deltas. Points that did not move this frame count as zero, so one
        /// finger moving (6,0) while a second stays still gives (3,0).
        /// </summary>
        private TouchVector CurrentDelta => new TouchVector(touchPoints.Average(d => d.Value.Delta.X), touchPoints.Average(d => d.Value.Delta.Y));

        private void UpdateTouchPoints(IEnumerable<ITouchPoint> allTouchPoints)
        {
            // Clearing deltas first keeps a stale movement from an earlier frame out of this
            // frame's average.
            foreach (var data in touchPoints)
            {
                data.Value.Delta = TouchVector.Zero;
            }

            foreach (var touchPoint in allTouchPoints)
            {
                switch (touchPoint.Action)
                {
                    case TouchAction.Down:
                        // A repeated Down for the same id replaces the entry and starts it with a
                        // zero delta.
                        touchPoints[touchPoint.DeviceId] = new GestureTouchPoint(touchPoint.DeviceId) {Position = touchPoint.Position};
                        break;
                    case TouchAction.Up:
                        touchPoints.Remove(touchPoint.DeviceId);
                        break;
                    case TouchAction.Move:
                        GestureTouchPoint currentTouchPoint;
                        // Moves for ids without a prior Down are ignored.
                        if (touchPoints.TryGetValue(touchPoint.DeviceId, out currentTouchPoint))
                        {
                            // Delta is new minus old position, so a move from (10,10) to (14,7)
                            // gives (4,-3).
                            currentTouchPoint.Delta = TouchVector.Difference(currentTouchPoint.Position, touchPoint.Position);
                            currentTouchPoint.Position = touchPoint.Position;
                        }
                        break;
                }
            }
        }

        private IEnumerable<ITouchGestureTarget> FindTargetsAtPosition(Point touchPointPosition)
        {
            // Walking stops at the first element that refuses scroll gestures, so nothing behind
            // it is considered. Each remaining element maps to the first subscribed target that
            // claims it, and elements that no target claims are dropped.
            return visualTreeHelper.FindElementsOnHitLayer(touchPointPosition).TakeWhile(AllowsScrollGesture)
                                   .Select(element => subscribedTargets.FirstOrDefault(t => t.IsTargetForElement(element))).Where(target => target != null);
        }

        private static bool AllowsScrollGesture(object element)
        {
            var elementType = element.GetType();
            // Refuses elements whose type carries NonTouchScrollableAttribute, whose type full
            // name is "MS.Internal.TextBoxView", or that are a ScrollBar.
            return elementType.GetCustomAttribute<NonTouchScrollableAttribute>() == null && elementType.FullName != "MS.Internal.TextBoxView" && !(element is ScrollBar);
        }
    }
}
