/*
 * Immutable two-dimensional vector used for touch deltas and positions. Operators carry the
 * arithmetic, and each named static method forwards to its matching operator. Equality compares
 * both components with double.Equals, and the hash code combines the same two values.
 */
using System;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Gesture
{
    public struct TouchVector
    {
        private readonly double x;
        private readonly double y;

        public TouchVector(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X => x;

        public double Y => y;

        /// <summary>
        /// Euclidean length; (3,4) gives 5.
        /// </summary>
        public double Magnitude => Math.Sqrt((X * X) + (Y * Y));

        public TouchVector Direction
        {
            get
            {
                var magnitude = Magnitude;
                // A zero vector has no direction, so Zero is returned instead of dividing by zero.
                if (magnitude == 0d)
                {
                    return Zero;
                }
                // Unit vector; (3,4) becomes (0.6,0.8).
                return new TouchVector(X / magnitude, Y / magnitude);
            }
        }

        public static TouchVector Zero => new TouchVector(0, 0);

        /// <summary>
        /// Order matters: the result points from point1 to point2, so (1,1) to (4,5) gives (3,4).
        /// </summary>
        public static TouchVector Difference(Point point1, Point point2)
        {
            return new TouchVector(point2.X - point1.X, point2.Y - point1.Y);
        }

        public static TouchVector operator +(TouchVector vector1, TouchVector vector2)
        {
            return new TouchVector(vector1.X + vector2.X, vector1.Y + vector2.Y);
        }

        public static TouchVector Add(TouchVector vector1, TouchVector vector2)
        {
            return vector1 + vector2;
        }

        public static TouchVector operator -(TouchVector vector1, TouchVector vector2)
        {
            return new TouchVector(vector1.X - vector2.X, vector1.Y - vector2.Y);
        }

        public static TouchVector Subtract(TouchVector vector1, TouchVector vector2)
        {
            return vector1 - vector2;
        }

        /// <summary>
        /// Vector times vector is the dot product and yields a scalar; (1,2)*(3,4) gives 11.
        /// </summary>
        public static double operator *(TouchVector vector1, TouchVector vector2)
        {
            return vector1.X * vector2.X + vector1.Y * vector2.Y;
        }

        public static double DotProduct(TouchVector vector1, TouchVector vector2)
        {
            return vector1 * vector2;
        }

        public static TouchVector operator *(double factor, TouchVector vector)
        {
            return new TouchVector(factor * vector.X, factor * vector.Y);
        }

        public static TouchVector Multiply(double factor, TouchVector vector)
        {
            return factor * vector;
        }

        public static TouchVector operator *(TouchVector vector, double factor)
        {
            // Scaling is commutative, so this reuses the factor-first operator.
            return factor * vector;
        }

        public static TouchVector Multiply(TouchVector vector, double factor)
        {
            return factor * vector;
        }

        public static TouchVector operator /(TouchVector vector, double quotient)
        {
            // Plain double division applies, so a zero quotient gives infinite or NaN components.
            return new TouchVector(vector.X / quotient, vector.Y / quotient);
        }

        public static TouchVector Divide(TouchVector vector, double quotient)
        {
            return vector / quotient;
        }

        public bool Equals(TouchVector other)
        {
            // double.Equals treats NaN as equal to NaN, so == on vectors with NaN components
            // returns true.
            return y.Equals(other.y) && x.Equals(other.x);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            // Boxed values of any other type, and null, are never equal.
            return obj is TouchVector && Equals((TouchVector)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication may overflow; unchecked lets it wrap instead of throwing in a checked
            // build.
            unchecked
            {
                return (y.GetHashCode() * 397) ^ x.GetHashCode();
            }
        }

        public static bool operator ==(TouchVector left, TouchVector right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TouchVector left, TouchVector right)
        {
            return !left.Equals(right);
        }
    }
}
