// Stand-in for ChartFX for WinForms (ChartFX.WinForms), written for this project:
// the chart's data (values per series and point), series and point attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ChartFX.WinForms
{
    public class LineAttributes
    {
        private readonly Action changed;
        private DashStyle style = DashStyle.Solid;
        private short width = 1;

        internal LineAttributes(Action changed) { this.changed = changed; }

        public DashStyle Style { get { return style; } set { style = value; changed(); } }

        public short Width { get { return width; } set { width = value; changed(); } }
    }

    /// <summary>Attributes that apply to every series unless a series sets its own.</summary>
    public class AllSeriesAttributes
    {
        private readonly Chart chart;

        internal AllSeriesAttributes(Chart chart)
        {
            this.chart = chart;
            Line = new LineAttributes(chart.Invalidate);
            Gallery = Gallery.Lines;
        }

        public Gallery Gallery { get; set; }

        public LineAttributes Line { get; private set; }

        public MarkerShape MarkerShape { get; set; }
    }

    public class SeriesAttributes
    {
        private readonly Chart chart;
        private Color? color;
        private Gallery? gallery;
        private MarkerShape? markerShape;
        private bool visible = true;
        internal readonly List<double> Y = new List<double>();
        internal readonly List<double> X = new List<double>();


        internal SeriesAttributes(Chart chart, int index)
        {
            this.chart = chart;
            DefaultColor = Internal.Defaults.Palette[index % Internal.Defaults.Palette.Length];
            Line = new LineAttributes(chart.Invalidate);
            Line.Width = chart.AllSeries.Line.Width;
            Line.Style = chart.AllSeries.Line.Style;
            MarkerSize = 4;
        }

        internal Color DefaultColor { get; private set; }

        public object Tag { get; set; }

        public string Text { get; set; }

        public Color Color { get { return color ?? DefaultColor; } set { color = value; chart.Invalidate(); } }

        public bool Visible { get { return visible; } set { visible = value; chart.Invalidate(); } }

        public LineAttributes Line { get; private set; }

        public Gallery Gallery { get { return gallery ?? chart.AllSeries.Gallery; } set { gallery = value; chart.Invalidate(); } }

        public MarkerShape MarkerShape { get { return markerShape ?? chart.AllSeries.MarkerShape; } set { markerShape = value; chart.Invalidate(); } }

        public short MarkerSize { get; set; }
    }

    public class SeriesAttributesCollection : IEnumerable
    {
        private readonly Chart chart;
        internal readonly List<SeriesAttributes> Items = new List<SeriesAttributes>();

        internal SeriesAttributesCollection(Chart chart) { this.chart = chart; }

        public int Count { get { return Items.Count; } }

        public SeriesAttributes this[int index]
        {
            get { return Items[index]; }
        }

        public int IndexOf(SeriesAttributes series) { return Items.IndexOf(series); }

        public void RemoveAt(int index) { chart.Data.RemoveSeries(index); }

        public void Clear() { chart.Data.Clear(); }

        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        internal SeriesAttributes Ensure(int index)
        {
            while (Items.Count <= index)
            {
                Items.Add(new SeriesAttributes(chart, Items.Count));
            }

            return Items[index];
        }
    }

    public class PointBorder
    {
        public Color Color { get; set; }

        public int Width { get; set; }

        public BorderEffect Effect { get; set; }
    }

    public class PointAttributes
    {
        public string Text { get; set; }

        /// <summary>Colour of this point; empty means the series colour.</summary>
        public Color Color { get; set; }

        public object Tag { get; set; }

        public PointBorder Border { get; } = new PointBorder { Color = Color.Black, Width = 1 };
    }

    /// <summary>Per point attributes, addressed by series and point index.</summary>
    public class PointAttributesCollection
    {
        private readonly Dictionary<long, PointAttributes> items = new Dictionary<long, PointAttributes>();

        public PointAttributes this[int series, int point]
        {
            get
            {
                PointAttributes attributes;
                long key = Key(series, point);

                if (!items.TryGetValue(key, out attributes))
                {
                    attributes = new PointAttributes();
                    items[key] = attributes;
                }

                return attributes;
            }
        }

        public void Clear() { items.Clear(); }

        internal PointAttributes Find(int series, int point)
        {
            PointAttributes attributes;
            items.TryGetValue(Key(series, point), out attributes);
            return attributes;
        }

        internal void RemoveSeries(int series)
        {
            var moved = new Dictionary<long, PointAttributes>();

            foreach (var pair in items)
            {
                int s = (int)(pair.Key >> 32);

                if (s != series)
                {
                    moved[Key(s > series ? s - 1 : s, (int)(pair.Key & 0xFFFFFFFF))] = pair.Value;
                }
            }

            items.Clear();

            foreach (var pair in moved)
            {
                items[pair.Key] = pair.Value;
            }
        }

        private static long Key(int series, int point) { return ((long)series << 32) | (uint)point; }
    }

    /// <summary>Values of one kind (X or Y), addressed by series and point index.</summary>
    public class ValueCollection
    {
        private readonly Chart chart;
        private readonly bool isX;

        internal ValueCollection(Chart chart, bool isX)
        {
            this.chart = chart;
            this.isX = isX;
        }

        public double this[int series, int point]
        {
            get
            {
                var s = chart.Series.Items[series];
                var list = isX ? s.X : s.Y;
                return point < list.Count ? list[point] : double.NaN;
            }

            set
            {
                var s = chart.Series.Ensure(series);
                var list = isX ? s.X : s.Y;

                while (list.Count <= point)
                {
                    list.Add(double.NaN);
                }

                list[point] = value;
                chart.OnDataChanged();
            }
        }
    }

    /// <summary>The values shown by the chart.</summary>
    public class DataValues
    {
        private readonly Chart chart;
        private int points;

        internal DataValues(Chart chart)
        {
            this.chart = chart;
            X = new ValueCollection(chart, true);
            Y = new ValueCollection(chart, false);
        }

        public ValueCollection X { get; private set; }

        public ValueCollection Y { get; private set; }

        /// <summary>Y value of a point.</summary>
        public double this[int series, int point]
        {
            get { return Y[series, point]; }
            set { Y[series, point] = value; }
        }

        /// <summary>Number of series; setting it adds or drops series.</summary>
        public int Series
        {
            get { return chart.Series.Count; }

            set
            {
                if (value > 0)
                {
                    chart.Series.Ensure(value - 1);
                }

                while (chart.Series.Items.Count > value)
                {
                    chart.Series.Items.RemoveAt(chart.Series.Items.Count - 1);
                }

                chart.OnDataChanged();
            }
        }

        /// <summary>Number of points per series (the longest series if not set).</summary>
        public int Points
        {
            get
            {
                int count = points;

                foreach (var s in chart.Series.Items)
                {
                    count = Math.Max(count, Math.Max(s.X.Count, s.Y.Count));
                }

                return count;
            }

            set
            {
                points = value;
                chart.OnDataChanged();
            }
        }

        public void Clear()
        {
            chart.Series.Items.Clear();
            chart.Points.Clear();
            points = 0;
            chart.OnDataChanged(true);
        }

        public void RemoveSeries(int index)
        {
            chart.Series.Items.RemoveAt(index);
            chart.Points.RemoveSeries(index);
            chart.OnDataChanged();
        }
    }

    /// <summary>Designer property of the chart: the number of random series/points to show at design time.</summary>
    public class RandomDataSettings
    {
        public int Series { get; set; }

        public int Points { get; set; }
    }

    public class DataSourceSettings
    {
        public List<string> Fields { get; } = new List<string>();
    }
}
