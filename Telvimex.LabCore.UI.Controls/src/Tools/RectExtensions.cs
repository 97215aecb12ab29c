namespace Telvimex.LabCore.UI.Controls.Tools {
    using System;
    using System.Windows;

    /// <summary>
    ///     Extensions for rectangle class.
    /// </summary>
    public static class RectExtensions {
        /// <summary>
        ///     Create a rectangle making sure width and height are not negative.
        /// </summary>
        /// <param name="x">
        ///     The x coordinate of the origin point.
        /// </param>
        /// <param name="y">
        ///     The y coordinate of the origin point.
        /// </param>
        /// <param name="width">
        ///     The desired width.
        /// </param>
        /// <param name="height">
        ///     The desired height.
        /// </param>
        /// <returns>
        ///     The new <see cref="Rect" />.
        /// </returns>
        private static Rect Create(double x, double y, double width, double height) {
            // Negative sizes are clamped to zero because Rect throws on a negative width or
            // height; for example a width of 10 shrunk by 6 and 6 gives 0, not -2.
            return new Rect(x, y, Math.Max(0, width), Math.Max(0, height));
        }

        /// <summary>
        ///     Shrinks a rectangle by a thickness value.
        /// </summary>
        /// <param name="rect">
        ///     The rectangle to modify.
        /// </param>
        /// <param name="thickness">
        ///     The thickness value.
        /// </param>
        /// <returns>
        ///     The shrank rectangle.
        /// </returns>
        public static Rect ShrinkBy(this Rect rect, Thickness thickness) {
            // Both sides of each axis are taken from the size: a 100 by 50 rectangle at 0,0 shrunk
            // by 10 on every side becomes 80 by 30 at 10,10.
            return Create(
                rect.Left + thickness.Left,
                rect.Top + thickness.Top,
                rect.Width - thickness.Right - thickness.Left,
                rect.Height - thickness.Bottom - thickness.Top);
        }

        /// <summary>
        ///     Creates a size from a rectangle.
        /// </summary>
        /// <param name="rect">
        ///     The rectangle to use to create the size.
        /// </param>
        /// <returns>
        ///     The <see cref="Size" />.
        /// </returns>
        public static Size Size(this Rect rect) {
            return new Size(rect.Width, rect.Height);
        }

        /// <summary>
        ///     Takes what is below the given value.
        /// </summary>
        /// <param name="rect">
        ///     The rectangle to operate.
        /// </param>
        /// <param name="value">
        ///     The value to start taking from.
        /// </param>
        /// <returns>
        ///     A rectangle with what is taken from the given rectangle.
        /// </returns>
        public static Rect TakeBelow(this Rect rect, double value) {
            // Nothing changes when the rectangle already starts at or below the value.
            if (rect.Top < value) {
                // The top moves down to the value and the height loses the same amount, keeping
                // the bottom fixed: top 10, height 50, value 30 gives top 30, height 30.
                double shrink = value - rect.Top;
                rect.Y = rect.Y + shrink;
                // The height is clamped at zero when the value lies below the bottom, so the
                // rectangle collapses rather than throwing.
                rect.Height = Math.Max(rect.Height - shrink, 0);
            }

            return rect;
        }

        /// <summary>
        ///     Takes what is above the given value.
        /// </summary>
        /// <param name="rect">
        ///     The rectangle to operate.
        /// </param>
        /// <param name="value">
        ///     The value to start taking from.
        /// </param>
        /// <returns>
        ///     A rectangle with what is taken from the given rectangle.
        /// </returns>
        public static Rect TakeAbove(this Rect rect, double value) {
            double bottomValue = rect.Bottom;
            // Only the height is cut, so the top stays in place: top 0, height 50, value 30 gives
            // height 30.
            if (bottomValue > value) {
                double difference = bottomValue - value;
                rect.Height = Math.Max(rect.Height - difference, 0);
            }

            return rect;
        }

        /// <summary>
        ///     Calculates the center of the given rectangle.
        /// </summary>
        /// <param name="rect">
        ///     The rectangle to calculate the center.
        /// </param>
        /// <returns>
        ///     The <see cref="Point" />.
        /// </returns>
        public static Point Center(this Rect rect) {
            return new Point(rect.X + (rect.Width / 2), rect.Y + (rect.Height / 2));
        }

        /// <summary>
        ///     Flips a rectangle.
        /// </summary>
        /// <param name="rect">
        ///     Rectangle to flip.
        /// </param>
        /// <returns>
        ///     The flipped <see cref="Rect" />.
        /// </returns>
        public static Rect Flip(this Rect rect) {
            // Width and height swap while the origin stays, so the rectangle turns about its
            // top-left corner.
            return new Rect(rect.X, rect.Y, rect.Height, rect.Width);
        }
    }
}
