using System;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    /// <summary>An element that takes children into its logical tree on request.</summary>
    public interface ILogicalTreeManager
    {
        void AddToLogicalTree(object child);

        void RemoveFromLogicalTree(object child);
    }

    /// <summary>An element that takes children into its visual tree on request.</summary>
    public interface IVisualTreeManager
    {
        void AddToVisualTree(System.Windows.Media.Visual child);

        void RemoveFromVisualTree(System.Windows.Media.Visual child);
    }


    /// <summary>Comparisons of layout values with the tolerance of floating point arithmetic.</summary>
    public static class DoubleUtil
    {
        private const double Epsilon = 2.2204460492503131e-016;

        public static bool IsZero(double value)
        {
            return Math.Abs(value) < 10.0 * Epsilon;
        }

        public static bool AreClose(double value1, double value2)
        {
            if (value1 == value2)
            {
                return true;
            }
            double eps = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * Epsilon;
            double delta = value1 - value2;
            return -eps < delta && eps > delta;
        }
    }

    /// <summary>Boxed booleans shared so that property metadata does not box again and again.</summary>
    public static class BooleanBoxes
    {
        public static readonly object TrueBox = true;

        public static readonly object FalseBox = false;

        public static object Box(bool value)
        {
            return value ? TrueBox : FalseBox;
        }
    }
}
