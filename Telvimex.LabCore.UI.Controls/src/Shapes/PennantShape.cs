/*
 * Draws a closed, filled triangle. Its apex sits at the top middle of the shape's box, and its
 * base runs along the bottom edge.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telvimex.LabCore.UI.Controls.Shapes
{
    /// <summary>The pennant of a callout: a triangle pointing up from the middle of its base.</summary>
    public class PennantShape : Shape
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                // An unset Width or Height is NaN, so the laid-out size is used instead; for
                // example, width 40 and height 20 give the points (0,20), (20,0) and (40,20).
                double width = double.IsNaN(Width) ? ActualWidth : Width;
                double height = double.IsNaN(Height) ? ActualHeight : Height;
                var figure = new PathFigure { StartPoint = new Point(0, height), IsClosed = true, IsFilled = true };
                figure.Segments.Add(new LineSegment(new Point(width / 2, 0), true));
                figure.Segments.Add(new LineSegment(new Point(width, height), true));
                var geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                return geometry;
            }
        }
    }
}
