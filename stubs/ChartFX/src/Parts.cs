// Stand-in for ChartFX for WinForms (ChartFX.WinForms), written for this project:
// legend, titles, margins, extensions and the event argument types of the chart.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ChartFX.WinForms
{
    public class LegendItemAttributes
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>A legend entry the code adds itself (text with a line sample, a marker or a picture).</summary>
    public class CustomLegendItem
    {
        public CustomLegendItem()
        {
            Attributes = new Customization.SeriesLook();
        }

        public string Text { get; set; }

        public Color Color { get; set; }

        public Image Picture { get; set; }

        public bool ShowLine { get; set; }

        public MarkerShape MarkerShape { get; set; }

        public Customization.SeriesLook Attributes { get; private set; }
    }

    public class CustomLegendItemCollection : Collection<CustomLegendItem>
    {
    }

    /// <summary>Legend attributes by series set (the chart's <c>Series</c> collection stands for its automatic series items).</summary>
    public class LegendItemAttributesCollection
    {
        private readonly Dictionary<object, LegendItemAttributes> items = new Dictionary<object, LegendItemAttributes>();

        public LegendItemAttributes this[object key]
        {
            get
            {
                LegendItemAttributes attributes;

                if (!items.TryGetValue(key, out attributes))
                {
                    attributes = new LegendItemAttributes();
                    items[key] = attributes;
                }

                return attributes;
            }

            set { items[key] = value; }
        }
    }

    public class LegendBox
    {
        private readonly Chart chart;
        private bool visible = true;

        internal LegendBox(Chart chart)
        {
            this.chart = chart;
            CustomItems = new CustomLegendItemCollection();
            ItemAttributes = new LegendItemAttributesCollection();
        }

        public bool Visible { get { return visible; } set { visible = value; chart.Invalidate(); } }

        public CustomLegendItemCollection CustomItems { get; private set; }

        public LegendItemAttributesCollection ItemAttributes { get; private set; }
    }

    public class Highlight
    {
        public bool Enabled { get; set; }
    }

    public class TitleDockable : IDisposable
    {
        public TitleDockable() : this(null) { }

        public TitleDockable(string text)
        {
            Text = text;
            Dock = DockArea.Top;
            TextColor = Color.Black;
            Font = new Font("Tahoma", 9f);
        }

        public string Text { get; set; }

        public DockArea Dock { get; set; }

        public Font Font { get; set; }

        public Color TextColor { get; set; }

        /// <summary>Space in pixels below (or above) the title.</summary>
        public int Separation { get; set; }

        /// <summary>The title holds nothing of its own to release (its font may be shared).</summary>
        public void Dispose() { }
    }

    public class TitleCollection : Collection<TitleDockable>
    {
    }

    /// <summary>Space between the chart's edge and its plot area, in pixels.</summary>
    public class Margins
    {
        private readonly Chart chart;
        private int left = 70, top = 15, right = 20, bottom = 50;

        internal Margins(Chart chart) { this.chart = chart; }

        public int Left { get { return left; } set { left = value; chart.Invalidate(); } }

        public int Top { get { return top; } set { top = value; chart.Invalidate(); } }

        public int Right { get { return right; } set { right = value; chart.Invalidate(); } }

        public int Bottom { get { return bottom; } set { bottom = value; chart.Invalidate(); } }
    }

    /// <summary>Objects that extend a chart (annotations).</summary>
    public interface IChartExtension
    {
        void Attach(Chart chart);
    }

    public class ExtensionCollection : Collection<IChartExtension>
    {
        private readonly Chart chart;

        internal ExtensionCollection(Chart chart) { this.chart = chart; }

        protected override void InsertItem(int index, IChartExtension item)
        {
            base.InsertItem(index, item);
            item.Attach(chart);
        }
    }

    public class HitTestEventArgs : EventArgs
    {
        public HitTestEventArgs(HitType hitType, int x, int y, MouseButtons button, int series, int point, object obj)
        {
            HitType = hitType;
            X = x;
            Y = y;
            Button = button;
            Series = series;
            Point = point;
            Object = obj;
        }

        public HitType HitType { get; private set; }

        public int X { get; private set; }

        public int Y { get; private set; }

        public Point Location { get { return new Point(X, Y); } }

        public MouseButtons Button { get; private set; }

        /// <summary>Index of the series under the point, or -1.</summary>
        public int Series { get; private set; }

        /// <summary>Index of the data point under the point, or -1.</summary>
        public int Point { get; private set; }

        /// <summary>The object under the point (axis, legend, custom grid line, title...).</summary>
        public object Object { get; private set; }
    }

    public delegate void HitTestEventHandler(object sender, HitTestEventArgs e);

    public class AxisLabelEventArgs : EventArgs
    {
        public AxisLabelEventArgs(Axis axis, double value, string text)
        {
            Axis = axis;
            Value = value;
            Text = text;
        }

        public Axis Axis { get; private set; }

        public double Value { get; private set; }

        public string Text { get; set; }
    }

    public delegate void AxisLabelEventHandler(object sender, AxisLabelEventArgs e);

    public class GetTipEventArgs : EventArgs
    {
        public GetTipEventArgs(HitType hitType, int series, int point, object obj, string text)
        {
            HitType = hitType;
            Series = series;
            Point = point;
            Object = obj;
            Text = text;
        }

        public HitType HitType { get; private set; }

        public int Series { get; private set; }

        public int Point { get; private set; }

        public object Object { get; private set; }

        public string Text { get; set; }
    }

    public delegate void GetTipEventHandler(object sender, GetTipEventArgs e);

    public class AxisEventArgs : EventArgs
    {
        public AxisEventArgs(Axis axis) { Axis = axis; }

        public Axis Axis { get; private set; }
    }

    public delegate void AxisEventHandler(object sender, AxisEventArgs e);

    public class UserZoomingEventArgs : EventArgs
    {
        public UserZoomingEventArgs(Rectangle bounds) { Bounds = bounds; }

        /// <summary>The rectangle (pixels) the user drew.</summary>
        public Rectangle Bounds { get; private set; }

        public bool Cancel { get; set; }
    }

    public delegate void UserZoomingEventHandler(object sender, UserZoomingEventArgs e);
}

namespace ChartFX.WinForms.Customization
{
    /// <summary>Line look of a custom legend item.</summary>
    public class SeriesLook
    {
        public SeriesLook()
        {
            Line = new LineAttributes(() => { });
        }

        public LineAttributes Line { get; private set; }
    }
}

namespace ChartFX.WinForms.Adornments
{
    public abstract class BackgroundBase
    {
        internal abstract void Fill(Graphics g, Rectangle bounds);
    }

    public class SolidBackground : BackgroundBase
    {
        public SolidBackground(Color color) { Color = color; }

        public Color Color { get; set; }

        internal override void Fill(Graphics g, Rectangle bounds)
        {
            using (var brush = new SolidBrush(Color))
            {
                g.FillRectangle(brush, bounds);
            }
        }
    }

    public enum SimpleBorderType { None, Color, Dark, Light }

    public abstract class BorderBase
    {
        internal abstract void Draw(Graphics g, Rectangle bounds);
    }

    public class SimpleBorder : BorderBase
    {
        public SimpleBorder(SimpleBorderType type) { Type = type; Color = Color.Gray; }

        public SimpleBorderType Type { get; set; }

        public Color Color { get; set; }

        internal override void Draw(Graphics g, Rectangle bounds)
        {
            if (Type != SimpleBorderType.None)
            {
                using (var pen = new Pen(Type == SimpleBorderType.Dark ? Color.DimGray : Type == SimpleBorderType.Light ? Color.LightGray : Color))
                {
                    g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }
            }
        }
    }
}
