namespace Telvimex.LC120.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>Simple class exposing X and Y coordinates as double floating point numebers.</summary>
    public class DoublePoint
    {
        /// <summary>
        /// Gets or sets the X coordinate.
        /// </summary>
        /// <value>The X coordinate.</value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "X", Justification = "X component.")]
        public double X { get; set; }

        /// <summary>
        /// XTime takes no part in equality or hashing, so two points that differ only in XTime
        /// compare equal.
        /// </summary>
        public virtual TimeSpan  XTime { get; set; }

        /// <summary>
        /// Gets or sets the Y coordinate.
        /// </summary>
        /// <value>The Y coordinate.</value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Y", Justification = "Y component.")]
        public double Y { get; set; }

        /// <summary>
        /// Compares two object instances using their <c>Equals</c> method.
        /// Safe comparer for object references and nulls.
        /// </summary>
        /// <param name="point1">Instance on the left hand side of comparison.</param>
        /// <param name="point2">Instance on the right hand side of comparison.</param>
        /// <returns><c>true</c> in case of objects are equal.</returns>
        public static bool operator ==(DoublePoint point1, DoublePoint point2)
        {
            bool result = false;

            if (Object.ReferenceEquals(point1, null))
            {
                if (Object.ReferenceEquals(point2, null))
                {
                    result = true;
                }
            }
            else
            {
                if (!Object.ReferenceEquals(point2, null))
                {
                    result = point1.Equals(point2);
                }
            }

            return result;
        }

        /// <summary>
        /// Compares two object instances using their <c>Equals</c> method.
        /// Safe comparer for object references and nulls.
        /// </summary>
        /// <param name="point1">Instance on the left hand side of comparison.</param>
        /// <param name="point2">Instance on the right hand side of comparison.</param>
        /// <returns><c>false</c> in case of objects are equal.</returns>
        public static bool operator !=(DoublePoint point1, DoublePoint point2)
        {
            bool result = true;

            if (Object.ReferenceEquals(point1, null))
            {
                if (Object.ReferenceEquals(point2, null))
                {
                    result = false;
                }
            }
            else
            {
                // point2 may be null here; Equals returns false for null, which makes the result
                // true.
                result = !(point1.Equals(point2));
            }

            return result;
        }

        /// <summary>
        /// Determines whether other object equals to this instance.
        /// Returns <c>false</c> if <paramref name="obj"/> is not <see cref="DoublePoint"/> instance.
        /// Compares x and y properties for equality.
        /// </summary>
        /// <param name="obj">Object to test equality to this instance.</param>
        /// <returns><c>true</c> in case of object are equal.</returns>
        public override bool Equals(object obj)
        {
            bool result = false;
            DoublePoint point = obj as DoublePoint;

            if (!Object.ReferenceEquals(point, null))
            {
                // double.Equals treats NaN as equal to NaN, unlike the == operator on doubles, so
                // points with NaN coordinates can compare equal.
                if (point.X.Equals(this.X))
                {
                    if (point.Y.Equals(this.Y))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Swapped coordinates, such as (1, 2) and (2, 1), produce the same hash code. This is
            // allowed, because equal points still always hash equally.
            return this.X.GetHashCode() + this.Y.GetHashCode();
        }
    }
}
