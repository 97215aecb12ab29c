/*
 * Turns a single finger's movement into scrolling of one or more scrollable targets, followed by
 * inertia. TouchPointDown picks the scrollable targets and resets the gesture state.
 * TouchPointMove accumulates the position, records velocities per second and scrolls once the
 * finger has moved far enough. TouchPointUp either gives an upper-median velocity to a newly
 * created inertia processor or ends the gesture. Inertia steps go through the same ScrollTarget
 * path as live moves, and the gesture ends on release without inertia or on the processor's
 * Stopped event, when StopManipulation is called on each target that was moved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.Controls.Gesture.Inertia;
using Telvimex.LabCore.Util;

namespace Telvimex.LabCore.UI.Controls.Gesture
{
    public class SingleTouchPointHandler: ISingleTouchPointHandler
    {
        /// <summary>
        /// Number of recent velocity samples kept; older ones are dropped, so the release velocity
        /// reflects only the last few moves.
        /// </summary>
        private const int HistoryCount = 4;

        private readonly Queue<TouchVector> velocityHistory = new Queue<TouchVector>(HistoryCount);
        private readonly IDateTimeSupplier dateTimeSupplier;
        private readonly Func<IInertiaProcessor> inertiaProcessorFactory;

        private Point initialPosition;
        private Point currentPosition;
        private DateTime previousTimestamp;
        /// <summary>
        /// Targets that have received StartManipulation in the current gesture, so each gets it
        /// once and later gets StopManipulation when the gesture ends.
        /// </summary>
        private HashSet<ITouchScrollableTarget> currentTargets = new HashSet<ITouchScrollableTarget>();
        private List<ITouchScrollableTarget> scrollableTargets;
        private IInertiaProcessor inertiaProcessor;
        private bool isScrolling;

        /// <summary>
        /// Axis that scroll deltas are projected onto; null means deltas are applied on both axes
        /// unchanged.
        /// </summary>
        private TouchVector? lockedDirection;
        /// <summary>
        /// Set once the lock has been recomputed from the total movement, so that happens at most
        /// once per gesture.
        /// </summary>
        private bool horizontalScrollingConsidered;

        /// <summary>
        /// Distances from the touch-down point: scrolling starts past the first, and the lock
        /// direction is recomputed past the second.
        /// </summary>
        private const double MarginOfManipulationDetection = 10;
        private const double MarginOfDirectionChangeDetection = 30;
        /// <summary>
        /// Compared with a component of the movement's Direction; e.g. a movement of (10, 40) gives
        /// about (0.24, 0.97), so the Y component passes and the lock becomes vertical.
        /// </summary>
        private const double LockDirectionTolerance = 0.951; // 18 deg

        public SingleTouchPointHandler(IDateTimeSupplier dateTimeSupplier, Func<IInertiaProcessor> inertiaProcessorFactory)
        {
            this.dateTimeSupplier = dateTimeSupplier;
            this.inertiaProcessorFactory = inertiaProcessorFactory;
        }

        public bool TouchPointDown(Point position, IEnumerable<ITouchGestureTarget> gestureTargets)
        {
            // Inertia still running from an earlier flick is stopped before the new touch takes
            // over.
            StopInertia();

            // Only scrollable targets matter; with none the touch is declined and the gesture
            // state is left as it was.
            var targets = gestureTargets.OfType<ITouchScrollableTarget>().ToList();
            if (targets.Any())
            {
                initialPosition = position;
                currentPosition = position;
                scrollableTargets = targets;
                // Until the finger passes the direction margin, only vertical movement is
                // scrolled.
                lockedDirection = new TouchVector(0, 1);
                horizontalScrollingConsidered = false;
                previousTimestamp = dateTimeSupplier.UtcNow;

                return true;
            }

            return false;
        }

        public void TouchPointMove(TouchVector delta)
        {
            currentPosition.X = currentPosition.X + delta.X;
            currentPosition.Y = currentPosition.Y + delta.Y;

            if (!isScrolling && Distance(initialPosition, currentPosition) > MarginOfManipulationDetection)
            {
                isScrolling = true;
            }

            // Movement close to vertical or horizontal locks to that axis; a diagonal movement
            // clears the lock so both axes scroll.
            if (isScrolling && !horizontalScrollingConsidered && Distance(initialPosition, currentPosition) > MarginOfDirectionChangeDetection)
            {
                horizontalScrollingConsidered = true;
                lockedDirection = CalculateLockDirection(TouchVector.Difference(initialPosition, currentPosition));
            }

            // Zero-length deltas are not recorded, and the timestamp is not advanced either, so
            // the next velocity is measured over the longer interval.
            if (delta.Magnitude > 0)
            {
                AddToHistory(delta);
            }

            if (isScrolling)
            {
                // The delta is restricted by the lock before it reaches the targets.
                ScrollTarget(ProjectToDirection(delta, lockedDirection));
            }
        }

        private static TouchVector? CalculateLockDirection(TouchVector movement)
        {
            var normalized = movement.Direction;
            if (Math.Abs(normalized.Y) > LockDirectionTolerance)
            {
                return new TouchVector(0, 1);
            }
            if (Math.Abs(normalized.X) > LockDirectionTolerance)
            {
                return new TouchVector(1, 0);
            }
            return null;
        }

        private static TouchVector ProjectToDirection(TouchVector vector, TouchVector? direction)
        {
            // With no lock the vector passes through unchanged.
            if (direction.HasValue)
            {
                return vector * direction.Value * direction.Value;
            }
            return vector;
        }

        public void TouchPointUp()
        {
            // When inertia starts the gesture stays open and is ended later by the processor's
            // Stopped event.
            bool isInertiaStarted = StartInertiaIfNeeded();
            if (!isInertiaStarted)
            {
                StopGesture();
            }
        }

        private bool StartInertiaIfNeeded()
        {
            var isInertiaStarted = false;

            if (isScrolling && velocityHistory.Count > 0)
            {
                // Upper median of the recorded speeds: with 4 samples it skips 2 and takes the
                // third slowest, with 3 it takes the middle one, so one spike at release has
                // little effect.
                TouchVector velocity =
                    velocityHistory.OrderBy(v => v.Magnitude)
                        .Skip(velocityHistory.Count / 2)
                        .Select(s => s)
                        .First();

                // If the finger never passed the direction margin, the lock is chosen from the
                // release velocity instead of the vertical default.
                if (!horizontalScrollingConsidered)
                {
                    lockedDirection = CalculateLockDirection(velocity);
                }

                // Speeds of 200 or less start no inertia; faster ones are capped at 1000 keeping
                // their direction, e.g. (0, 1500) becomes (0, 1000).
                if (velocity.Magnitude > 200)
                {
                    if (velocity.Magnitude > 1000)
                    {
                        velocity = velocity * 1000 / velocity.Magnitude;
                    }
                    TouchVector inertiaVelocity = ProjectToDirection(velocity, lockedDirection);
                    // If projection leaves nothing, no inertia starts and TouchPointUp ends the
                    // gesture.
                    if (inertiaVelocity.Magnitude > 0)
                    {
                        StartInertia(inertiaVelocity);
                        isInertiaStarted = true;
                    }
                }
            }
            return isInertiaStarted;
        }

        private void StopGesture()
        {
            // Positions and the lock are not reset here; TouchPointDown does that for the next
            // gesture.
            isScrolling = false;
            currentTargets.ForEach(t => t.StopManipulation());
            currentTargets.Clear();
            velocityHistory.Clear();
        }

        private void StartInertia(TouchVector velocity)
        {
            // A new processor for each flick; its events feed ScrollTarget and end the gesture
            // when it stops.
            inertiaProcessor = inertiaProcessorFactory();
            inertiaProcessor.InertiaManipulation += InertiaProcessorInertiaManipulation;
            inertiaProcessor.Stopped += InertiaProcessorStopped;
            inertiaProcessor.StartInertia(velocity);
        }

        private void StopInertia()
        {
            if (inertiaProcessor != null)
            {
                inertiaProcessor.StopInertia();
            }
        }

        private bool ScrollTarget(TouchVector deltaPosition)
        {
            double dx = deltaPosition.X;
            double dy = deltaPosition.Y;
            // Targets share the delta in order: each moves as far as its limits allow and the rest
            // goes on to the next. E.g. dy 8 on a target at VerticalPosition 5 moves it to 0 and
            // leaves 3.
            foreach (var target in scrollableTargets)
            {
                double ddy = target.GetScrollableDistanceY(dy);
                double ddx = target.GetScrollableDistanceX(dx);

                if (Math.Abs(ddx) + Math.Abs(ddy) > 0)
                {
                    EnsureStartManipulationCalledOnTarget(target);

                    if (Math.Abs(ddx) > 0)
                    {
                        // A positive delta lowers the position.
                        target.HorizontalPosition -= ddx;
                    } 
                    if (Math.Abs(ddy) > 0)
                    {
                        target.VerticalPosition -= ddy;
                    }

                    dy -= ddy;
                    dx -= ddx;
                }
            }

            // Reports movement left over on both axes after all targets; inertia uses this to stop
            // early.
            return Math.Abs(dx) > 0 && Math.Abs(dy) > 0;
        }

        private void AddToHistory(TouchVector deltaPosition)
        {
            DateTime currentTimestamp = dateTimeSupplier.UtcNow;
            // The interval is floored at 10 ms, so a 5-unit delta with no measurable time counts
            // as 500 per second instead of dividing by zero.
            double dt = Math.Max((currentTimestamp - previousTimestamp).TotalSeconds, 0.01d);
            var velocity = deltaPosition / dt;

            velocityHistory.Enqueue(velocity);
            if (velocityHistory.Count > HistoryCount)
            {
                velocityHistory.Dequeue();
            }
            previousTimestamp = currentTimestamp;
        }

        private void EnsureStartManipulationCalledOnTarget(ITouchScrollableTarget target)
        {
            if (!currentTargets.Contains(target))
            {
                currentTargets.Add(target);
                target.StartManipulation();
            }
        }

        private void InertiaProcessorStopped(object sender, EventArgs e)
        {
            // Cleared so a later StopInertia does not reach a processor that has already stopped.
            inertiaProcessor = null;
            StopGesture();
        }

        private void InertiaProcessorInertiaManipulation(object sender, InertiaManipulationEventArgs e)
        {
            // Leftover movement on both axes ends the inertia.
            if (ScrollTarget(e.Delta))
            {
                StopInertia();
            }
        }

        /// <summary>
        /// Straight-line distance between the two points.
        /// </summary>
        static double Distance(Point p1, Point p2)
        {
            double dx = p1.X - p2.X;
            double dy = p1.Y - p2.Y;
            return Math.Sqrt(dx*dx + dy*dy);
        }
    }
}
