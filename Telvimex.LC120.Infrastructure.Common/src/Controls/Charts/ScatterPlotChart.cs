/*
 * Draws a scatter plot with up to three draggable threshold overlays: two wedge-shaped polygons,
 * each bounded by two rays from the axis origin at angles in degrees, and an arc annotation whose
 * radius is a distance from the origin. Callers place them with SetThresholdArea1,
 * SetThresholdArea2 and SetThresholdCircle. The angles and radius live in fields, and
 * GetPointsFromAngles turns the angles back into pixel vertices whenever the chart lays out,
 * scrolls or zooms, or the pointer moves. A left mouse-down hit-tests the annotations and sets a
 * clicked flag, and mouse-move drags the chosen edge or the arc under clamping rules. The left
 * mouse-up restores colours, raises EndpointGenotypingThresholdChanged if something moved, and
 * clears every flag; a right-click on a series opens a menu that raises SampleExcluded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ChartFX.WinForms.Annotation;
using Telvimex.LC120.ControlKit;

using System.Drawing.Imaging;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Scatter Plot Chart based on LcChart
    /// </summary>
    public class ScatterPlotChart : LcChart
    {
        #region Private Members
        /// <summary>
        /// Chart extension that owns the three threshold annotations; it is added to the chart in
        /// the constructor, and HitTest on it decides which overlay the pointer is on.
        /// </summary>
        private Annotations annotations;
        /// <summary>
        /// Fill colour of the threshold arc, given an alpha of 50 so the points underneath stay
        /// visible; it is read only when the arc is first created.
        /// </summary>
        private Color backgroundColor;
        private Color basicColor;
        /// <summary>
        /// Pixel border width applied when an annotation is created; later changes through
        /// SetScatterPlotSettings do not reach annotations that already exist.
        /// </summary>
        private int borderWidth;
        private ContextMenu contextMenu;
        private Cursor currentCursor;
        private Point currentPosition;
        /// <summary>
        /// The two wedge polygons and the arc; each stays null until its Set method is first called
        /// and returns to null in ClearThresholdAnotations, and every use checks for null first.
        /// </summary>
        private AnnotationPolygon thresholdArea1;
        private AnnotationPolygon thresholdArea2;
        private AnnotationArc thresholdCircle;

        private Color cursorOverColor;

        /// <summary>
        /// Clicked flags are set on a left mouse-down over an overlay (for an area, only the flag
        /// of the edge nearer the pointer), drive dragging in Chart_MouseMove, and are all cleared
        /// on the left mouse-up.
        /// </summary>
        private bool isMarkArea1Line1Clicked;
        private bool isMarkArea1Line2Clicked;
        
        /// <summary>
        /// Moved flags record that a drag actually changed something between mouse-down and
        /// mouse-up, so a click without movement raises no threshold event.
        /// </summary>
        private bool isMarkArea1Moved;
        private bool isMarkArea2Line1Clicked;
        private bool isMarkArea2Line2Clicked;
        private bool isMarkArea2Moved;
        private bool isThresholdCircleClicked;
        private bool isThresholdCircleMoved;
        /// <summary>
        /// Angles in degrees of the two edges of each area. The pair is kept in no fixed order;
        /// OnThresholdChanged reports the smaller as Angle1 and the larger as Unknown.
        /// </summary>
        private double markArea1Angle1;
        private double markArea1Angle2;
        private double markArea2Angle1;
        private double markArea2Angle2;
        /// <summary>
        /// Range that GetAngleFromPoint clamps pointer angles to, and that SetMarkArea1Angle and
        /// SetMarkArea2Angle respect when they push an edge away from its partner.
        /// </summary>
        private double maxAngle;
        private double minAngle;
        /// <summary>
        /// Minimum pixel distance between the outer ends of a wedge's two edges, and the length of
        /// the offset GetCorrectionPoint builds.
        /// </summary>
        private int minDistance;

        /// <summary>
        /// Minimum angular gap in degrees kept between the upper edge of area 1 and the lower edge
        /// of area 2 while dragging.
        /// </summary>
        private double minHeterozygoteAreaAngle;
        /// <summary>
        /// Smallest radius the threshold arc may take, in axis value units.
        /// </summary>
        private double minThreshold;
        /// <summary>
        /// Minimum angular width in degrees of a single area while one of its edges is dragged.
        /// </summary>
        private double minUnknownAngle;
        /// <summary>
        /// Pointer position at the last mouse-down of any button; the right-button path of
        /// Chart_MouseUp hit-tests and places the context menu here rather than at the release
        /// point.
        /// </summary>
        private Point mouseDownPoint;
        private Color movingColor;
        /// <summary>
        /// Series tag captured on right-click; the Exclude Sample menu item passes it to
        /// SampleExcluded.
        /// </summary>
        private ISerieData selectedSerie;
        /// <summary>
        /// Radius last applied to the arc, or null while no arc exists, so OnThresholdChanged
        /// reports a threshold value only once one has been set.
        /// </summary>
        private double? thresholdCircleValue;

        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ScatterPlotChart()
        {
            // Defaults used until SetScatterPlotSettings overrides them; maxAngle 89.9 keeps the
            // clamped angle below 90, where Math.Tan would become huge.
            annotations = new Annotations();
            backgroundColor = Color.FromArgb(50, Color.LightGray);
            basicColor = Color.Black;
            borderWidth = 2;
            cursorOverColor = Color.FromArgb(128, 128, 255);
            maxAngle = 89.9;
            minAngle = 1;
            minDistance = 4;
            minHeterozygoteAreaAngle = 1;
            minThreshold = 0.5;
            minUnknownAngle = 0.5;
            movingColor = Color.FromArgb(128, 128, 255);
            // InitializeComponent configures the chart, so it runs before the annotations
            // extension is added and before the chart's events are subscribed.
            InitializeComponent();
            InitializeContextMenu();
            this.chart.Extensions.Add(annotations);
            SubscribeToEvents();
            // Disposal detaches the chart event handlers that SubscribeToEvents attached.
            this.Disposed += new EventHandler(ScatterPlotChart_Disposed);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settings">Scatter plot settings</param>
        public ScatterPlotChart(IScatterPlotSettings settings)
            : this()
        {
            // Runs after the parameterless constructor, so the settings replace its defaults
            // before any annotation exists and therefore also set the border width and fill used
            // later.
            SetScatterPlotSettings(settings);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the chart is being exported
        /// </summary>
        public bool IsExporting { get; set; }
        #endregion

        #region Private Methods
        private static double AngleDifferenceAbs(double angle1, double angle2)
        {
            // Plain difference without wrap-around; this is enough because all edge angles stay
            // between minAngle and maxAngle.
            return Math.Abs(angle1 - angle2);
        }

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        /// <summary>
        /// Converts a pixel location to its angle in degrees from the origin of the axis values,
        /// using Atan2(y, x). For example, a point at values (1, 1) gives 45. Points left of the Y
        /// axis map to maxAngle, and the result is clamped to minAngle..maxAngle, so with the
        /// defaults a value of 0.3 becomes 1.
        /// </summary>
        private double GetAngleFromPoint(Point point)
        {
            // Refreshes first so that PixelToValue uses the current axis scaling.
            this.chart.Refresh();
            double xValue = chart.AxisX.PixelToValue(point.X);
            double yValue = chart.AxisY.PixelToValue(point.Y);
            double angle = RadianToDegree(Math.Atan2(yValue, xValue));

            if (xValue < 0)
            {
                angle = maxAngle;
            }
            else if (angle > maxAngle)
            {
                angle = maxAngle;
            }
            else if (angle < minAngle)
            {
                angle = minAngle;
            }
            return angle;
        }

        /// <summary>
        /// Builds a pixel offset of length about minDistance whose components are the sine and
        /// cosine of the angle. With angle 30 and minDistance 4, dx = round(cos 60° × 4) = 2 and dy
        /// = round(sin 60° × 4) = 3.
        /// </summary>
        private Point GetCorrectionPoint(double angle)
        {
            int dx = (int)(Math.Round(Math.Cos(DegreeToRadian(90 - angle)) * minDistance, 0));
            int dy = (int)(Math.Round(Math.Sin(DegreeToRadian(90 - angle)) * minDistance, 0));
            return new Point(dx, dy);
        }

        /// <summary>
        /// Pixel distance between two points, rounded up to a whole pixel. Points on the same row
        /// or column take the exact difference; otherwise the Euclidean distance is ceiled, so
        /// (0,0)-(3,4) gives 5 and (0,0)-(1,1) gives 2.
        /// </summary>
        private int GetDistance(Point point1, Point point2)
        {
            int distance;
            if (point1.X == point2.X && point1.Y == point2.Y)
            {
                distance = 0;
            }
            else if (point1.X == point2.X)
            {
                distance = Math.Abs(point1.Y - point2.Y);
            }
            else if (point1.Y == point2.Y)
            {
                distance = Math.Abs(point1.X - point2.X);
            }
            else
            {
                distance = (int)Math.Ceiling(Math.Sqrt(Math.Pow(point1.Y - point2.Y, 2) + Math.Pow(point1.X - point2.X, 2)));
            }
            return distance;
        }

        /// <summary>
        /// Returns the pixel vertices of a wedge: the axis origin, the end of the lower edge, an
        /// optional plot-corner point, and the end of the upper edge, so the result has three or
        /// four points. Each edge is extended to the top or right border of the plot, plus 10
        /// pixels, depending on whether it is steeper than the diagonal to the top-right corner.
        /// </summary>
        private Point[] GetPointsFromAngles(double angle1, double angle2)
        {
            this.chart.Refresh();
            if (IsExporting)
            {
                // While exporting, the chart size is forced up to date first so that the pixel
                // conversions below match the size being rendered.
                this.chart.UpdateSizeNow();
            }
            List<Point> points = new List<Point>();
            // This local shadows the field: it is the angle of the diagonal to the plot's
            // top-right corner, which decides whether an edge leaves through the top or the right
            // border. Because GetAngleFromPoint clamps it, it also stays within
            // minAngle..maxAngle.
            double maxAngle = GetAngleFromPoint(new Point(this.chart.AxisX.ValueToPixel(this.chart.AxisX.Max), this.chart.AxisY.ValueToPixel(this.chart.AxisY.Max)));
            if (double.IsInfinity(maxAngle) || double.IsNaN(maxAngle) || double.IsNegativeInfinity(maxAngle) || double.IsPositiveInfinity(maxAngle))
            {
                // A degenerate axis can make the corner angle undefined; 45 degrees is then used
                // as the split.
                maxAngle = 45;
            }
            double tempAngleDia1;
            double tempAngleDia2;
            double yVal1;
            double yVal2;
            double xVal1;
            double xVal2;
            double minThresholdAngle = Math.Min(angle1, angle2);
            double maxThresholdAngle = Math.Max(angle1, angle2);
            //angle1 diameter is at max location of Y axis only.
            if (minThresholdAngle > maxAngle)
            {
                // Edge steeper than the corner diagonal: fix y 10 pixels above the top of the axis
                // and solve x = y / tan(angle). With an axis maximum of 10, 20 pixels per unit and
                // an angle of 60, y = 10.5 and x ≈ 6.06.
                yVal1 = this.chart.AxisY.Max + 10 / chart.AxisY.PixelsPerUnit;
                tempAngleDia1 = yVal1 / Math.Tan(DegreeToRadian(minThresholdAngle));
            }
            //angle1 diameter is at max location of X axis only.
            else
            {
                // Flatter edge: fix x 10 pixels beyond the right end of the axis and solve y = x ·
                // tan(angle); the edge ends just outside the visible plot.
                tempAngleDia1 = this.chart.AxisX.Max + 10 / chart.AxisX.PixelsPerUnit;
                yVal1 = tempAngleDia1 * Math.Tan(DegreeToRadian(minThresholdAngle));
            }
            //angle2 diameter is at max location of Y axis only.
            if (maxThresholdAngle > maxAngle)
            {
                yVal2 = this.chart.AxisY.Max + 10 / chart.AxisY.PixelsPerUnit;
                tempAngleDia2 = yVal2 / Math.Tan(DegreeToRadian(maxThresholdAngle));
            }
            //angle2 diameter is at max location of X axis only.
            else
            {
                tempAngleDia2 = this.chart.AxisX.Max + 10 / chart.AxisX.PixelsPerUnit;
                yVal2 = tempAngleDia2 * Math.Tan(DegreeToRadian(maxThresholdAngle));
            }
            Point p1 = new Point(chart.AxisX.ValueToPixel(tempAngleDia1), chart.AxisY.ValueToPixel(yVal1));
            Point p2 = new Point(chart.AxisX.ValueToPixel(tempAngleDia2), chart.AxisY.ValueToPixel(yVal2));
            // When the two edge ends fall within minDistance pixels, one end is recomputed from
            // the other by the GetCorrectionPoint offset so that the ends do not coincide. If the
            // lower edge leaves through the right border, the upper end is moved; otherwise both
            // leave through the top and the lower end is moved.
            if (GetDistance(p1, p2) < minDistance)
            {
                if (minThresholdAngle <= maxAngle)
                {
                    Point v = GetCorrectionPoint(minThresholdAngle);
                    p2 = new Point(p1.X - v.X, p1.Y - v.Y);
                }
                else if (maxThresholdAngle > maxAngle)
                {
                    Point v = GetCorrectionPoint(maxThresholdAngle);
                    p1 = new Point(p2.X + v.X, p2.Y + v.Y);
                }
            }
            points.Add(new Point(chart.AxisX.ValueToPixel(0), chart.AxisY.ValueToPixel(0)));
            points.Add(p1);

            // If the edges straddle the corner diagonal, one ends on the right border and the
            // other on the top, so the extended top-right corner is inserted between them to keep
            // the wedge covering the corner region. Taking the larger x and the larger y picks
            // exactly those border coordinates.
            if (minThresholdAngle < maxAngle && maxThresholdAngle > maxAngle)
            {
                double corner = Math.Max(yVal1, yVal2);
                double cornerWidth = Math.Max(tempAngleDia1, tempAngleDia2);
                points.Add(new Point(chart.AxisX.ValueToPixel(cornerWidth), chart.AxisY.ValueToPixel(corner)));
            }

            points.Add(p2);

            return points.ToArray();
        }

        /// <summary>
        /// The menu has a single item, and right-clicks on a series in Chart_MouseUp show it.
        /// </summary>
        private void InitializeContextMenu()
        {
            MenuItem[] menuItems = new MenuItem[]
                {
                    new MenuItem("Exclude Sample", new EventHandler(ContextMenu_ExcludeSample_OnClick))
                };

            this.contextMenu = new ContextMenu(menuItems);
        }

        /// <summary>
        /// True only strictly inside the plot area in pixels; points on the axis lines count as
        /// outside. Pixel Y grows downward, so the pixel of AxisY.Max is the upper bound and the
        /// pixel of AxisY.Min the lower.
        /// </summary>
        private bool IsInsideChartArea(Point point)
        {
            if (point.X < this.chart.AxisX.ValueToPixel(this.chart.AxisX.Max) && point.X > this.chart.AxisX.ValueToPixel(this.chart.AxisX.Min) && point.Y > this.chart.AxisY.ValueToPixel(this.chart.AxisY.Max) && point.Y < this.chart.AxisY.ValueToPixel(this.chart.AxisY.Min))
            {
                return true;
            }
            return false;
        }

        private double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        /// <summary>
        /// Recomputes area 1's vertices from its two angles and repositions the polygon only when
        /// they differ from the current ones. The comparison is made only when the polygon
        /// currently holds three vertices; any other count always triggers a reposition.
        /// </summary>
        private void RefreshThresholdArea1Poisition(bool redrawChart)
        {
            if (this.thresholdArea1 != null)
            {
                Point[] points = GetPointsFromAngles(this.markArea1Angle1, this.markArea1Angle2);
                bool refreshPoints = false;
                if (this.thresholdArea1.Vertices != null && this.thresholdArea1.Vertices.Count == 3)
                {
                    Point[] vertices = new Point[this.thresholdArea1.Vertices.Count];
                    this.thresholdArea1.Vertices.CopyTo(vertices, 0);
                    if (vertices.Length == points.Length)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            if (vertices[i].X != points[i].X || vertices[i].Y != points[i].Y)
                            {
                                refreshPoints = true;
                            }
                        }
                    }
                    else
                    {
                        refreshPoints = true;
                    }
                }
                else
                {
                    refreshPoints = true;
                }
                if (refreshPoints)
                {
                    RepositionPolygonalArea(this.thresholdArea1, points, redrawChart);
                }
            }
        }

        /// <summary>
        /// Same as the area 1 refresh, except that the current vertices are compared for any vertex
        /// count.
        /// </summary>
        private void RefreshThresholdArea2Poisition(bool redrawChart)
        {
            if (this.thresholdArea2 != null)
            {
                Point[] points = GetPointsFromAngles(this.markArea2Angle1, this.markArea2Angle2);
                bool refreshPoints = false;
                if (this.thresholdArea2.Vertices != null)
                {
                    Point[] vertices = new Point[this.thresholdArea2.Vertices.Count];
                    this.thresholdArea2.Vertices.CopyTo(vertices, 0);
                    if (vertices.Length == points.Length)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            if (vertices[i].X != points[i].X || vertices[i].Y != points[i].Y)
                            {
                                refreshPoints = true;
                            }
                        }
                    }
                    else
                    {
                        refreshPoints = true;
                    }
                }
                else
                {
                    refreshPoints = true;
                }
                if (refreshPoints)
                {
                    RepositionPolygonalArea(this.thresholdArea2, points, redrawChart);
                }
            }
        }

        /// <summary>
        /// Refreshes both areas without a full redraw each, then redraws the chart once if either
        /// area exists; layout, scroll, zoom and mouse-move all go through here.
        /// </summary>
        private void RefreshThresholdAreaPositions()
        {
            if (this.thresholdArea1 != null)
            {
                RefreshThresholdArea1Poisition(false);
            }
            if (this.thresholdArea2 != null)
            {
                RefreshThresholdArea2Poisition(false);
            }
            if (this.thresholdArea1 != null || this.thresholdArea2 != null)
            {
                this.chart.Refresh();
            }
        }

        /// <summary>
        /// Replaces the polygon's vertex list with a new list holding the given points, then
        /// redraws either the whole chart or only that annotation.
        /// </summary>
        private void RepositionPolygonalArea(AnnotationPolygon area, Point[] points, bool redrawChart)
        {
            List<Point> vertices = new List<Point>();
            vertices.AddRange(points);
            area.Vertices = vertices;
            if (redrawChart)
            {
                this.chart.Refresh();
            }
            else
            {
                area.Refresh();
            }
        }

        /// <summary>
        /// Moves one edge of area 1 to the pointer's angle. The angle is first capped at area 2's
        /// lower edge minus minHeterozygoteAreaAngle, so area 1 stays below area 2. If the result
        /// lies within minUnknownAngle of the other edge, the edge is placed exactly
        /// minUnknownAngle away on the pointer's side, or on the other side when that would leave
        /// minAngle..maxAngle. Example: other edge 20, gap 0.5, pointer at 20.2 gives 20.5.
        /// </summary>
        private void SetMarkArea1Angle(ref double currentAngleField, Point locationOfNew, double secondAngle)
        {
            double angle = GetAngleFromPoint(locationOfNew);
            if (angle > Math.Min(this.markArea2Angle1, this.markArea2Angle2) - this.minHeterozygoteAreaAngle)
            {
                angle = Math.Min(this.markArea2Angle1, this.markArea2Angle2) - this.minHeterozygoteAreaAngle;
            }
            if (Math.Abs(angle - secondAngle) >= this.minUnknownAngle)
            {
                currentAngleField = angle;
            }
            else if (angle >= secondAngle)
            {
                if (secondAngle + this.minUnknownAngle <= this.maxAngle)
                {
                    currentAngleField = secondAngle + this.minUnknownAngle;
                }
                else
                {
                    currentAngleField = secondAngle - this.minUnknownAngle;
                }
            }
            else
            {
                if (secondAngle - this.minUnknownAngle >= this.minAngle)
                {
                    currentAngleField = secondAngle - this.minUnknownAngle;
                }
                else
                {
                    currentAngleField = secondAngle + this.minUnknownAngle;
                }
            }
        }

        /// <summary>
        /// Mirror of SetMarkArea1Angle for area 2: the pointer angle is raised to at least area 1's
        /// upper edge plus minHeterozygoteAreaAngle, so area 2 stays above area 1. The same
        /// minimum-width rule against the other edge then applies.
        /// </summary>
        private void SetMarkArea2Angle(ref double currentAngleField, Point locationOfNew, double secondAngle)
        {
            double angle = GetAngleFromPoint(locationOfNew);
            if (angle < Math.Max(this.markArea1Angle1, this.markArea1Angle2) + this.minHeterozygoteAreaAngle)
            {
                angle = Math.Max(this.markArea1Angle1, this.markArea1Angle2) + this.minHeterozygoteAreaAngle;
            }
            if (Math.Abs(angle - secondAngle) >= this.minUnknownAngle)
            {
                currentAngleField = angle;
            }
            else if (angle >= secondAngle)
            {
                if (secondAngle + this.minUnknownAngle <= this.maxAngle)
                {
                    currentAngleField = secondAngle + this.minUnknownAngle;
                }
                else
                {
                    currentAngleField = secondAngle - this.minUnknownAngle;
                }
            }
            else
            {
                if (secondAngle - this.minUnknownAngle >= this.minAngle)
                {
                    currentAngleField = secondAngle - this.minUnknownAngle;
                }
                else
                {
                    currentAngleField = secondAngle + this.minUnknownAngle;
                }
            }
        }

        /// <summary>
        /// Colour changes repaint only the annotation, and only when the colour actually differs,
        /// so repeated mouse-move calls with the same colour cost nothing.
        /// </summary>
        private void SetThresholdArea1Color(Color color)
        {
            if (this.thresholdArea1 != null && this.thresholdArea1.Border.Color != color)
            {
                this.thresholdArea1.Border.Color = color;
                this.thresholdArea1.Refresh();
            }
        }

        private void SetThresholdArea2Color(Color color)
        {
            if (this.thresholdArea2 != null && this.thresholdArea2.Border.Color != color)
            {
                this.thresholdArea2.Border.Color = color;
                this.thresholdArea2.Refresh();
            }
        }

        private void SetThresholdCircleColor(Color color)
        {
            if (this.thresholdCircle != null && this.thresholdCircle.Border.Color != color)
            {
                this.thresholdCircle.Border.Color = color;
                this.thresholdCircle.Refresh();
            }
        }

        /// <summary>
        /// Pixel entry point used while dragging: converts the pointer to axis values and moves the
        /// arc only when the pointer is inside the plot area.
        /// </summary>
        private void SetThresholdCirclePosition(Point point)
        {
            double yVal = this.chart.AxisY.PixelToValue(point.Y);
            double xVal = this.chart.AxisX.PixelToValue(point.X);

            if (IsInsideChartArea(point))
            {
                SetThresholdCirclePosition(xVal, yVal);
            }
        }

        private void SetThresholdCirclePosition(double xValue, double yValue)
        {
            // Only points with both values positive move the arc; the radius is their distance
            // from the origin, so (3, 4) gives 5.
            if (xValue > 0 && yValue > 0)
            {
                double pythagorasValue = Math.Sqrt(xValue * xValue + yValue * yValue);
                SetThresholdCirclePosition(pythagorasValue);
            }
        }

        /// <summary>
        /// Clamps the radius before attaching the arc. If minThreshold or the requested value
        /// exceeds both axis maxima, the larger maximum is used; a value below minThreshold becomes
        /// minThreshold. With axis maxima 10 and 8 and minThreshold 0.5, a value of 12 gives 10,
        /// 0.3 gives 0.5 and 9 stays 9.
        /// </summary>
        private void SetThresholdCirclePosition(double value)
        {
            if (this.thresholdCircle != null)
            {
                double circleLocation;
                if (minThreshold > this.chart.AxisY.Max && minThreshold > this.chart.AxisX.Max)
                {
                    circleLocation = Math.Max(this.chart.AxisX.Max, this.chart.AxisY.Max);
                }
                else if (value > this.chart.AxisY.Max && value > this.chart.AxisX.Max)
                {
                    circleLocation = Math.Max(this.chart.AxisX.Max, this.chart.AxisY.Max);
                }
                else if (minThreshold > value)
                {
                    circleLocation = minThreshold;
                }
                else
                {
                    circleLocation = value;
                }
                // The clamped radius is also stored, because OnThresholdChanged reports
                // thresholdCircleValue rather than the arc's geometry.
                this.thresholdCircle.Attach(circleLocation, 0, 0, circleLocation);
                thresholdCircleValue = circleLocation;
                this.chart.Refresh();
            }
        }

        /// <summary>
        /// Handlers are attached with new delegate instances; UnsubscribeFromEvents removes equal
        /// delegates for the same methods, which detaches them.
        /// </summary>
        private void SubscribeToEvents()
        {
            this.chart.MouseDown += new ChartFX.WinForms.HitTestEventHandler(Chart_MouseDown);
            this.chart.MouseUp += new ChartFX.WinForms.HitTestEventHandler(Chart_MouseUp);
            this.chart.MouseMove += new ChartFX.WinForms.HitTestEventHandler(Chart_MouseMove);
            this.chart.Layout += new LayoutEventHandler(Chart_Layout);
            this.chart.UserScroll += new ChartFX.WinForms.AxisEventHandler(Chart_UserScroll);
            this.chart.UserZoom += new EventHandler(Chart_UserZoom);
            this.chart.UserZooming += new ChartFX.WinForms.UserZoomingEventHandler(Chart_UserZooming);
        }

        private void UnsubscribeFromEvents()
        {
            this.chart.MouseDown -= new ChartFX.WinForms.HitTestEventHandler(Chart_MouseDown);
            this.chart.MouseUp -= new ChartFX.WinForms.HitTestEventHandler(Chart_MouseUp);
            this.chart.MouseMove -= new ChartFX.WinForms.HitTestEventHandler(Chart_MouseMove);
            this.chart.Layout -= new LayoutEventHandler(Chart_Layout);
            this.chart.UserScroll -= new ChartFX.WinForms.AxisEventHandler(Chart_UserScroll);
            this.chart.UserZoom -= new EventHandler(Chart_UserZoom);
            this.chart.UserZooming -= new ChartFX.WinForms.UserZoomingEventHandler(Chart_UserZooming);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Renders the whole parent control, then returns a copy that leaves out the upper tool bar
        /// strip at the top. The full render is disposed by the using block; the clone returned is
        /// a separate bitmap that the caller must dispose.
        /// </summary>
        private System.Drawing.Bitmap GetContentAsBitmap()
        {
            int height = base.Parent.Size.Height;
            int width = base.Parent.Size.Width;
            using (Bitmap bmp = new Bitmap(width, height))
            {
                Rectangle cropRect = new Rectangle(0,
                                 0,
                                      width,
                                      height);
                base.Parent.DrawToBitmap(bmp, cropRect);
                //cut the upper tool bar
                cropRect.Height = cropRect.Height - base.UpperToolBarHeight;
                cropRect.Y = cropRect.Y + base.UpperToolBarHeight;

                //clone the section of the bitmap

                return bmp.Clone(cropRect, bmp.PixelFormat);
            }
        }

        /// <summary>
        /// Saves the scatter plot chart to an image file
        /// </summary>
        protected override void Export(string fileName, ImageFormat format)
        {
           // The bitmap is disposed after saving, so nothing is held once the file is written.
           using (Bitmap bitmap = GetContentAsBitmap()) {
               bitmap.Save(fileName, format);
           }
        }

        /// <summary>
        /// Copies the scatter plot chart to clip board
        /// </summary>
        protected override void ExportToClipBoard()
        {            
            // Passing true keeps the image on the clipboard after the application exits.
            Clipboard.SetDataObject(GetContentAsBitmap(), true);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the scatter plot settings
        /// </summary>
        /// <param name="settings">The settings</param>
        public void SetScatterPlotSettings(IScatterPlotSettings settings)
        {
            // Only fields are updated here. Colours and angle limits take effect on the next
            // hover, drag or redraw; border width and fill colour reach only annotations created
            // afterwards.
            borderWidth = settings.ThresholdObjectBorderWidth;
            backgroundColor = Color.FromArgb(50, settings.ThresholdObjectBackgroundColor);
            movingColor = settings.ThresholdObjectMovingColor;
            cursorOverColor = settings.ThresholdObjectCursorOverColor;
            basicColor = settings.ThresholdObjectBaseColor;
            maxAngle = settings.MaxAngle;
            minAngle = settings.MinAngle;
            minUnknownAngle = settings.MinUnknownAreaAngle;
            minHeterozygoteAreaAngle = settings.MinHeterozygoteAreaAngle;
            minThreshold = settings.MinThreshold;
        }

        /// <summary>
        /// Initializes and repositions the Area1 threshold object
        /// </summary>
        /// <param name="angle1">The first angle</param>
        /// <param name="unknown">The second angle</param>
        public void SetThresholdArea1(double angle1, double unknown)
        {
            // The polygon is created and registered with the annotations once; later calls only
            // move it.
            if (this.thresholdArea1 == null)
            {
                this.thresholdArea1 = new AnnotationPolygon();
                this.thresholdArea1.Closed = true;
                this.thresholdArea1.PlotAreaOnly = true;
                this.thresholdArea1.Pattern = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
                this.thresholdArea1.Border.Width = borderWidth;
                this.thresholdArea1.Border.Color = this.basicColor;
                this.annotations.List.Add(this.thresholdArea1);
            }
            // The parameter named unknown is simply the second edge angle; the two are stored as
            // given, in either order.
            this.markArea1Angle1 = angle1;
            this.markArea1Angle2 = unknown;
            RefreshThresholdArea1Poisition(true);
        }

        /// <summary>
        /// Initializes and repositions the Area2 threshold object
        /// </summary>
        /// <param name="angle1">The first angle</param>
        /// <param name="unknown">The second angle</param>
        public void SetThresholdArea2(double angle1, double unknown)
        {
            if (this.thresholdArea2 == null)
            {
                this.thresholdArea2 = new AnnotationPolygon();
                this.thresholdArea2.Closed = true;
                this.thresholdArea2.PlotAreaOnly = true;
                this.thresholdArea2.Pattern = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
                this.thresholdArea2.Border.Width = borderWidth;
                this.thresholdArea2.Border.Color = this.basicColor;
                this.annotations.List.Add(this.thresholdArea2);
            }
            this.markArea2Angle1 = angle1;
            this.markArea2Angle2 = unknown;
            RefreshThresholdArea2Poisition(true);
        }

        /// <summary>
        /// Initializes and repositions the threshold circle object
        /// </summary>
        /// <param name="value">Value for the circle</param>
        public void SetThresholdCircle(double value)
        {
            // The arc is created and styled once; each call then only re-clamps and applies the
            // radius.
            if (this.thresholdCircle == null)
            {
                this.thresholdCircle = new AnnotationArc();
                this.annotations.List.Add(this.thresholdCircle);
                this.thresholdCircle.PlotAreaOnly = true;
                this.thresholdCircle.Color = backgroundColor;
                this.thresholdCircle.Pattern = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
                this.thresholdCircle.Border.Width = borderWidth;
                this.thresholdCircle.Border.Color = this.basicColor;
            }
            SetThresholdCirclePosition(value);
        }

        /// <summary>
        /// Removes all threshold objects
        /// </summary>
        public void ClearThresholdAnotations()
        {
            // Removes each existing overlay and nulls its field so the Set methods recreate it.
            // The stored angles keep their values, and nothing is redrawn here.
            if (this.thresholdCircle != null)
            {
                this.annotations.List.Remove(this.thresholdCircle);
                this.thresholdCircle = null;
                this.thresholdCircleValue = null;
            }
            if (this.thresholdArea1 != null)
            {
                this.annotations.List.Remove(this.thresholdArea1);
                this.thresholdArea1 = null;
            }
            if (this.thresholdArea2 != null)
            {
                this.annotations.List.Remove(this.thresholdArea2);
                this.thresholdArea2 = null;
            }
        }

        /// <summary>
        /// Draws the scatter plot chart into a new bitmap
        /// </summary>
        /// <returns>The bitmap with the chart content</returns>
        public System.Drawing.Bitmap ExportContentAsBitmap()
        {
            // Renders the control itself at its current size, with 10 extra pixels of height; the
            // returned bitmap belongs to the caller.
            int height = base.Size.Height + 10;
            int width = base.Size.Width;
            Bitmap bmp = new Bitmap(width, height);
            Rectangle bounds = new Rectangle(0,
                             0,
                                  width,
                                  height);
            base.DrawToBitmap(bmp, bounds);
            return bmp;
        }

        #endregion

        #region Events
        /// <summary>
        /// Is raised when scatter plot threshold is changed
        /// </summary>
        public event EventHandler<EventArgs<IEndpointGenotypingThreshold>> EndpointGenotypingThresholdChanged;

        /// <summary>
        /// Is raised when certain serie data is excluded from the scatter plot
        /// </summary>
        public event EventHandler<EventArgs<ISerieData>> SampleExcluded;

        /// <summary>
        /// Raises the SampleExcluded event.
        /// </summary>
        protected void OnSampleExcluded()
        {
            // Sends the series tag captured by the last right-click on a series.
            if (this.SampleExcluded != null)
            {
                this.SampleExcluded(this, new EventArgs<ISerieData>(this.selectedSerie));
            }
        }

        /// <summary>
        /// Raises the EndpointGenotypingThresholdChanged event.
        /// </summary>
        protected void OnThresholdChanged()
        {
            // Builds the threshold snapshot only when someone is subscribed. Each existing area is
            // reported with its smaller angle as Angle1 and its larger as Unknown; missing areas
            // and an unset arc are left unassigned.
            if (this.EndpointGenotypingThresholdChanged != null)
            {
                EndpoinGenotypingThreshold thresholds = new EndpoinGenotypingThreshold();
                if (this.thresholdArea1 != null)
                {
                    thresholds.MarkArea1 = new EndpointGenotypingMarkArea();
                    thresholds.MarkArea1.Angle1 = Math.Min(this.markArea1Angle1, this.markArea1Angle2);
                    thresholds.MarkArea1.Unknown = Math.Max(this.markArea1Angle1, this.markArea1Angle2);
                }
                if (this.thresholdArea2 != null)
                {
                    thresholds.MarkArea2 = new EndpointGenotypingMarkArea();
                    thresholds.MarkArea2.Angle1 = Math.Min(this.markArea2Angle1, this.markArea2Angle2);
                    thresholds.MarkArea2.Unknown = Math.Max(this.markArea2Angle1, this.markArea2Angle2);
                }
                if (this.thresholdCircleValue != null)
                {
                    thresholds.ThresholdValue = (double)this.thresholdCircleValue;
                }
                this.EndpointGenotypingThresholdChanged(this, new EventArgs<IEndpointGenotypingThreshold>(thresholds));
            }
        }
        #endregion

        #region Overrided Methods
        /// <summary>
        /// Handles the layout event
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            // The control's own layout also repositions the wedges, since their pixel vertices
            // depend on the plot size.
            base.OnLayout(e);
            RefreshThresholdAreaPositions();
        }

        /// <summary>
        /// Handles the Layout event of the chart object
        /// </summary>
        private void Chart_Layout(object sender, LayoutEventArgs e)
        {
            RefreshThresholdAreaPositions();
        }

        /// <summary>
        /// Handles the MouseDown event of the chart object
        /// </summary>
        private void Chart_MouseDown(object sender, ChartFX.WinForms.HitTestEventArgs e)
        {
            // Stored for every button, because the right-button branch of MouseUp uses it; only
            // left presses inside the plot start a drag.
            this.mouseDownPoint = e.Location;
            if (e.Button == MouseButtons.Left && IsInsideChartArea(e.Location))
            {
                AnnotationObject annotation = this.annotations.HitTest(this.mouseDownPoint.X, this.mouseDownPoint.Y);
                if (this.thresholdCircle != null && annotation == this.thresholdCircle)
                {
                    this.isThresholdCircleClicked = true;
                    SetThresholdCircleColor(this.movingColor);
                }
                if (this.thresholdArea1 != null && annotation == this.thresholdArea1)
                {
                    double angle = GetAngleFromPoint(e.Location);
                    // The edge nearer in angle to the press becomes the dragged one; ties go to
                    // the second edge. With edges 20 and 40, a press at 28 picks the first edge (8
                    // < 12).
                    if (AngleDifferenceAbs(angle, this.markArea1Angle1) < AngleDifferenceAbs(angle, this.markArea1Angle2))
                    {
                        this.isMarkArea1Line1Clicked = true;
                        SetThresholdArea1Color(this.movingColor);
                    }
                    else
                    {
                        this.isMarkArea1Line2Clicked = true;
                        SetThresholdArea1Color(this.movingColor);
                    }
                }
                if (this.thresholdArea2 != null && annotation == this.thresholdArea2)
                {
                    double angle = GetAngleFromPoint(e.Location);
                    if (AngleDifferenceAbs(angle, this.markArea2Angle1) < AngleDifferenceAbs(angle, this.markArea2Angle2))
                    {
                        this.isMarkArea2Line1Clicked = true;
                        SetThresholdArea2Color(this.movingColor);
                    }
                    else
                    {
                        this.isMarkArea2Line2Clicked = true;
                        SetThresholdArea2Color(this.movingColor);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the chart object
        /// </summary>
        private void Chart_MouseMove(object sender, ChartFX.WinForms.HitTestEventArgs e)
        {
            // Without series there is nothing to hit-test against, so hover and drag handling is
            // skipped.
            if (this.chart.Series.Count <= 0)
            {
                return;
            }

            // An event at an unchanged position only reapplies the cursor remembered from the last
            // processed move.
            if (e.Location == this.currentPosition)
            {
                this.Cursor = this.currentCursor;
                return;
            }
            bool insideChartArea = IsInsideChartArea(e.Location);
            AnnotationObject annotation = this.annotations.HitTest(e.X, e.Y);
            // The cursor returns to default only when the pointer is over no annotation and no
            // drag is in progress.
            if (annotation == null && this.Cursor != Cursors.Default && !this.isThresholdCircleClicked && !this.isMarkArea1Line1Clicked && !this.isMarkArea1Line2Clicked && !this.isMarkArea2Line1Clicked && !this.isMarkArea2Line2Clicked)
            {
                this.Cursor = Cursors.Default;
            }
            if (this.thresholdCircle != null)
            {
                if (this.isThresholdCircleClicked)
                {
                    // Dragging the arc redraws the chart itself, whereas edge drags below only
                    // change angles and rely on the refresh at the end of this handler.
                    SetThresholdCirclePosition(e.Location);
                    this.Cursor = Cursors.Hand;
                    this.isThresholdCircleMoved = true;
                }
                else if (annotation == this.thresholdCircle && insideChartArea)
                {
                    SetThresholdCircleColor(this.cursorOverColor);
                    this.Cursor = Cursors.Hand;
                    this.isThresholdCircleMoved = false;
                }
                else
                {
                    // Not dragged and not hovered: back to the base colour, and any earlier move
                    // mark is dropped.
                    SetThresholdCircleColor(this.basicColor);
                    this.isThresholdCircleMoved = false;
                }
            }
            if (this.thresholdArea1 != null)
            {
                if (this.isMarkArea1Line1Clicked)
                {
                    this.Cursor = Cursors.Hand;
                    // The ref argument lets the helper write directly into the dragged edge's
                    // field, while the other edge is passed by value as the partner it must keep
                    // its distance from.
                    SetMarkArea1Angle(ref this.markArea1Angle1, e.Location, this.markArea1Angle2);
                    this.isMarkArea1Moved = true;
                }
                else if (this.isMarkArea1Line2Clicked)
                {
                    this.Cursor = Cursors.Hand;
                    SetMarkArea1Angle(ref this.markArea1Angle2, e.Location, this.markArea1Angle1);
                    this.isMarkArea1Moved = true;
                }
                else if (annotation == this.thresholdArea1 && insideChartArea)
                {
                    SetThresholdArea1Color(this.cursorOverColor);
                    this.Cursor = Cursors.Hand;
                    this.isMarkArea1Moved = false;
                }
                else
                {
                    SetThresholdArea1Color(this.basicColor);
                    this.isMarkArea1Moved = false;
                }
            }
            if (this.thresholdArea2 != null)
            {
                if (this.isMarkArea2Line1Clicked)
                {
                    this.Cursor = Cursors.Hand;
                    SetMarkArea2Angle(ref this.markArea2Angle1, e.Location, this.markArea2Angle2);
                    this.isMarkArea2Moved = true;
                }
                else if (this.isMarkArea2Line2Clicked)
                {
                    this.Cursor = Cursors.Hand;
                    SetMarkArea2Angle(ref this.markArea2Angle2, e.Location, this.markArea2Angle1);
                    this.isMarkArea2Moved = true;
                }
                else if (annotation == this.thresholdArea2 && insideChartArea)
                {
                    SetThresholdArea2Color(this.cursorOverColor);
                    this.Cursor = Cursors.Hand;
                    this.isMarkArea2Moved = false;
                }
                else
                {
                    SetThresholdArea2Color(this.basicColor);
                    this.isMarkArea2Moved = false;
                }
            }
            // Remembered so that repeated events at the same position can restore the cursor
            // without hit-testing again.
            this.currentCursor = this.Cursor;
            this.currentPosition = e.Location;
            // Turns any changed angles into new polygon vertices and redraws once.
            RefreshThresholdAreaPositions();
        }

        /// <summary>
        /// Handles the MouseUp event of the chart object
        /// </summary>
        private void Chart_MouseUp(object sender, ChartFX.WinForms.HitTestEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The series hit test uses the press position, and the menu appears there, so the
                // menu concerns the point that was pressed on.
                ChartFX.WinForms.HitTestEventArgs serieHitTest = this.chart.HitTest(this.mouseDownPoint.X, this.mouseDownPoint.Y);
                if (serieHitTest.Series > -1)
                {
                    // Only series whose Tag is an ISerieData open the menu.
                    selectedSerie = this.chart.Series[serieHitTest.Series].Tag as ISerieData;
                    if (selectedSerie != null)
                    {
                        this.contextMenu.Show(this.chart, this.mouseDownPoint);
                    }
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Each dragged overlay returns to its base colour, and the threshold event is
                // raised only if it actually moved.
                if (this.isThresholdCircleClicked)
                {
                    SetThresholdCircleColor(this.basicColor);
                    if (this.isThresholdCircleMoved)
                    {
                        OnThresholdChanged();
                    }
                }
                if (this.isMarkArea1Line1Clicked || this.isMarkArea1Line2Clicked)
                {
                    SetThresholdArea1Color(this.basicColor);
                    if (this.isMarkArea1Moved)
                    {
                        OnThresholdChanged();
                    }
                }
                if (this.isMarkArea2Line1Clicked || this.isMarkArea2Line2Clicked)
                {
                    SetThresholdArea2Color(this.basicColor);
                    if (this.isMarkArea2Moved)
                    {
                        OnThresholdChanged();
                    }
                }
                // All drag state is cleared on every left release, including releases that ended
                // no drag.
                this.isMarkArea1Moved = false;
                this.isMarkArea2Moved = false;
                this.isThresholdCircleMoved = false;
                this.isThresholdCircleClicked = false;
                this.isMarkArea1Line1Clicked = false;
                this.isMarkArea1Line2Clicked = false;
                this.isMarkArea2Line1Clicked = false;
                this.isMarkArea2Line2Clicked = false;
            }
        }

        /// <summary>
        /// Handles the UserScroll event of the chart object
        /// </summary>
        private void Chart_UserScroll(object sender, ChartFX.WinForms.AxisEventArgs e)
        {
            // Scrolling and zooming change the value-to-pixel mapping, so the wedge vertices are
            // recomputed in each case.
            RefreshThresholdAreaPositions();
        }

        /// <summary>
        /// Handles the UserZoom event of the chart object
        /// </summary>
        private void Chart_UserZoom(object sender, EventArgs e)
        {
            RefreshThresholdAreaPositions();
        }

        /// <summary>
        /// Handles the UserZooming event of the chart object
        /// </summary>
        private void Chart_UserZooming(object sender, ChartFX.WinForms.UserZoomingEventArgs e)
        {
            RefreshThresholdAreaPositions();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles onClick event of the Exclude sample menu item
        /// </summary>
        private void ContextMenu_ExcludeSample_OnClick(object sender, EventArgs e)
        {
            // The menu has one item, so any click on it reports the sample captured at the last
            // right-click.
            OnSampleExcluded();
        }


        /// <summary>
        /// Handles the Disposed event of the ScatterPlotChart control
        /// </summary>
        private void ScatterPlotChart_Disposed(object sender, EventArgs e)
        {
            // Detaches the chart handlers once this control is disposed.
            UnsubscribeFromEvents();
        }

        #endregion

        #region Component Designer Generated Code
        /// <summary>
        /// Clean up resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when disposing from managed code; event
            // handlers are detached separately through the Disposed event.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScatterPlotChart));
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.AllSeries.MarkerShape = ChartFX.WinForms.MarkerShape.None;
            this.chart.AxisX.ForceZero = false;
            this.chart.AxisX.LabelsFormat.Decimals = 2;
            this.chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
            this.chart.AxisY.ForceZero = false;
            this.chart.AxisY.LabelsFormat.Decimals = 2;
            this.chart.AxisY.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
            this.chart.Highlight.Enabled = false;
            this.chart.LegendBox.Visible = false;
            this.chart.RandomData.Points = 0;
            this.chart.RandomData.Series = 0;
            this.chart.Size = new System.Drawing.Size(406, 276);
            // 
            // ScatterPlotChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.IsFilterPanelVisible = false;
            this.Name = "ScatterPlotChart";
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
