using System;

namespace Telvimex.LabCore.UI.Controls.Gesture
{
    internal static class TouchScrollableTargetExtensions
    {
        /// <summary>
        /// Positive dy is clamped to the current position and negative dy to position minus
        /// maximum, e.g. position 20, maximum 100: dy 50 gives 20, dy -200 gives -80.
        /// </summary>
        public static double GetScrollableDistanceY(this ITouchScrollableTarget target, double dy)
        {
            double ddy = 0;
            if (dy > 0)
            {
                //be sure not to move more than what remains of the way up
                ddy = Math.Min(target.VerticalPosition, dy);
            }
            else if (dy < 0)
            {
                //or then ensure that downwards is not too high
                ddy = Math.Max(target.VerticalPosition - target.VerticalMaximum, dy);
            }
            return ddy;
        }

        /// <summary>
        /// Same clamping as the vertical case, using the horizontal position and maximum.
        /// </summary>
        public static double GetScrollableDistanceX(this ITouchScrollableTarget target, double dx)
        {
            double ddx = 0;
            if (dx > 0)
            {
                //be sure not to move more than what remains of the way left
                ddx = Math.Min(target.HorizontalPosition, dx);
            }
            else if (dx < 0)
            {
                //or then ensure that right is not too much
                ddx = Math.Max(target.HorizontalPosition - target.HorizontalMaximum, dx);
            }
            return ddx;
        }
    }
}
