// Stand-in for ChartFX for WinForms (ChartFX.WinForms), written for this project:
// axes (scale, zoom and scroll view, pixel/value mapping, labels) and custom grid lines.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;

namespace ChartFX.WinForms
{
    public class Title
    {
        public string Text { get; set; }

        public StringAlignment Alignment { get; set; } = StringAlignment.Center;

        public Font Font { get; set; }

        public Color TextColor { get; set; } = Color.Black;
    }

    public class ValueFormat
    {
        public AxisFormat Format { get; set; } = AxisFormat.Number;

        /// <summary>Number of decimals; -1 chooses them from the step.</summary>
        public int Decimals { get; set; } = -1;

        public string CustomFormat { get; set; }

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
    }

    public class GridLine
    {
        public bool Visible { get; set; } = true;

        public Color Color { get; set; } = Color.FromArgb(225, 225, 225);
    }

    public class Grids
    {
        public GridLine Major { get; } = new GridLine();
    }

    /// <summary>A line drawn across the plot at a value of its axis, with a text beside it.</summary>
    public class CustomGridLine
    {
        private double value;
        private string text;

        public CustomGridLine() : this(0, string.Empty) { }

        public CustomGridLine(double value, string text)
        {
            this.value = value;
            this.text = text;
            Color = Color.Black;
            TextColor = Color.Black;
            Width = 1;
            Style = DashStyle.Solid;
        }

        internal Axis Axis { get; set; }

        public double Value { get { return value; } set { this.value = value; Refresh(); } }

        public string Text { get { return text; } set { text = value; Refresh(); } }

        public Color Color { get; set; }

        public Color TextColor { get; set; }

        public Font Font { get; set; }

        public DashStyle Style { get; set; }

        public int Width { get; set; }

        private void Refresh()
        {
            if (Axis != null && Axis.Chart != null)
            {
                Axis.Chart.Invalidate();
            }
        }
    }

    public class CustomGridLineCollection : Collection<CustomGridLine>
    {
        private readonly Axis axis;

        internal CustomGridLineCollection(Axis axis) { this.axis = axis; }

        protected override void InsertItem(int index, CustomGridLine item)
        {
            item.Axis = axis;
            base.InsertItem(index, item);
            axis.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Axis = null;
            base.RemoveItem(index);
            axis.Invalidate();
        }
    }

    /// <summary>Texts shown instead of numbers, by point index.</summary>
    public class AxisLabels
    {
        internal readonly SortedDictionary<int, string> Items = new SortedDictionary<int, string>();

        public string this[int index]
        {
            get { string s; return Items.TryGetValue(index, out s) ? s : null; }
            set { Items[index] = value; }
        }

        public void Clear() { Items.Clear(); }
    }

    public abstract class Axis
    {
        private double? min;
        private double? max;
        private double? viewMin;
        private double? viewMax;
        private bool autoScale = true;
        private int scalePass;
        private double passMin;
        private double passMax;

        protected Axis(bool vertical)
        {
            Vertical = vertical;
            Title = new Title();
            LabelsFormat = new ValueFormat();
            DataFormat = new ValueFormat();
            Grids = new Grids();
            Labels = new AxisLabels();
            CustomGridLines = new CustomGridLineCollection(this);
            Visible = true;
            Staggered = true;
        }

        internal Chart Chart { get; set; }

        internal bool Vertical { get; private set; }

        public Title Title { get; private set; }

        public ValueFormat LabelsFormat { get; private set; }

        public ValueFormat DataFormat { get; private set; }

        public Grids Grids { get; private set; }

        public AxisLabels Labels { get; private set; }

        public CustomGridLineCollection CustomGridLines { get; private set; }

        public bool Visible { get; set; }

        public bool ForceZero { get; set; }

        public AxisStyles Style { get; set; }

        public double Step { get; set; }

        public double FirstLabel { get; set; }

        public double[] CustomSteps { get; set; }

        /// <summary>
        /// In this stub, only an X axis whose angle is exactly 90 turns its labels. Any other
        /// angle, and any angle on the Y axis, draws them level, whereas ChartFX turns the labels
        /// by whatever angle is set.
        /// </summary>
        public int LabelAngle { get; set; }

        /// <summary>
        /// Nothing in this stub reads this, so crowded labels overlap. In ChartFX, staggering
        /// spreads crowded labels over alternating rows.
        /// </summary>
        public bool Staggered { get; set; }

        /// <summary>
        /// Nothing in this stub reads this. The Y axis is always drawn at the plot's left and every
        /// X axis below the plot, whereas ChartFX can place an axis on the far side of the plot.
        /// </summary>
        public AxisPosition Position { get; set; }

        public int Separation { get; set; }

        /// <summary>Base of a logarithmic scale; 0 for a linear one.</summary>
        public double LogBase { get; set; }

        /// <summary>When set, the scale follows the data: set limits are dropped and new data rescales.</summary>
        public bool AutoScale
        {
            get
            {
                return autoScale;
            }

            set
            {
                autoScale = value;

                if (value)
                {
                    min = max = null;
                }

                Invalidate();
            }
        }

        public double Min
        {
            get { double a, b; GetScale(out a, out b); return a; }
            set { min = value; Invalidate(); }
        }

        public double Max
        {
            get { double a, b; GetScale(out a, out b); return b; }
            set { max = value; Invalidate(); }
        }

        public double PixelsPerUnit
        {
            get
            {
                double a, b;
                GetScrollView(out a, out b);
                var plot = PlotRect;
                double extent = Vertical ? plot.Height : plot.Width;
                return b > a ? extent / (Transform(b) - Transform(a)) : 0;
            }
        }

        /// <summary>Start of the visible part, counted from <see cref="Min"/>.</summary>
        public double ScrollPosition
        {
            get
            {
                double a, b;
                GetScrollView(out a, out b);
                return a - Min;
            }

            set
            {
                double a, b;
                GetScrollView(out a, out b);
                double width = b - a;
                double start = Math.Max(Min, Math.Min(Max - width, Min + value));
                Zoom(start, start + width);
            }
        }

        public double ScrollSize
        {
            get { return Max - Min; }
        }

        private Rectangle PlotRect
        {
            get { return Chart != null ? Chart.PlotRectangle : new Rectangle(0, 0, 100, 100); }
        }

        public void GetScrollView(out double minimum, out double maximum)
        {
            minimum = viewMin ?? Min;
            maximum = viewMax ?? Max;
        }

        public void Zoom(double from, double to)
        {
            viewMin = Math.Min(from, to);
            viewMax = Math.Max(from, to);
            Invalidate();
        }

        public void ZoomOff()
        {
            viewMin = viewMax = null;
            Invalidate();
        }

        internal bool IsZoomed
        {
            get { return viewMin.HasValue; }
        }

        /// <summary>Rounds the current limits out to whole steps and keeps them.</summary>
        public void AdjustScale()
        {
            double a, b, step;
            GetScale(out a, out b);

            if (ForceZero || (Style & AxisStyles.ZeroBased) != 0)
            {
                a = Math.Min(0, a);
                b = Math.Max(0, b);
            }

            NiceScale(a, b, out a, out b, out step);
            min = a;
            max = b;
            Invalidate();
        }

        /// <summary>Drops set limits and zoom, so the scale follows the data again.</summary>
        public void ResetScale()
        {
            min = max = viewMin = viewMax = null;
            Invalidate();
        }

        public int ValueToPixel(double value)
        {
            double a, b;
            GetScrollView(out a, out b);
            var plot = PlotRect;
            double ta = Transform(a), tb = Transform(b);
            double f = tb > ta ? (Transform(value) - ta) / (tb - ta) : 0;
            double pixel = Vertical ? plot.Bottom - f * plot.Height : plot.Left + f * plot.Width;
            return (int)Math.Round(Math.Max(-1e6, Math.Min(1e6, pixel)));
        }

        public double PixelToValue(int pixel)
        {
            double a, b;
            GetScrollView(out a, out b);
            var plot = PlotRect;
            double f = Vertical ? (plot.Bottom - (double)pixel) / Math.Max(1, plot.Height) : (pixel - (double)plot.Left) / Math.Max(1, plot.Width);
            double ta = Transform(a), tb = Transform(b);
            return Untransform(ta + f * (tb - ta));
        }

        internal void OnDataCleared()
        {
            if (autoScale)
            {
                min = max = null;
            }
        }

        internal void Invalidate()
        {
            if (Chart != null)
            {
                Chart.OnScaleChanged();
                Chart.Invalidate();
            }
        }

        internal double Transform(double value)
        {
            return LogBase > 1 ? Math.Log(Math.Max(value, double.Epsilon), LogBase) : value;
        }

        private double Untransform(double value)
        {
            return LogBase > 1 ? Math.Pow(LogBase, value) : value;
        }

        /// <summary>The full scale; while the chart draws or hit-tests, worked out once for the pass, not for every point.</summary>
        private void GetScale(out double a, out double b)
        {
            if (Chart != null && Chart.Pass != 0 && scalePass == Chart.Pass)
            {
                a = passMin;
                b = passMax;
                return;
            }

            ComputeScale(out a, out b);

            if (Chart != null && Chart.Pass != 0)
            {
                scalePass = Chart.Pass;
                passMin = a;
                passMax = b;
            }
        }

        /// <summary>The full scale: set limits, else the data's range rounded to whole steps.</summary>
        private void ComputeScale(out double a, out double b)
        {
            if (min.HasValue && max.HasValue)
            {
                a = min.Value;
                b = max.Value;
                return;
            }

            double dataMin, dataMax;
            bool category;
            GetDataRange(out dataMin, out dataMax, out category);

            if (!category)
            {
                if (ForceZero || (Style & AxisStyles.ZeroBased) != 0)
                {
                    dataMin = Math.Min(0, dataMin);
                    dataMax = Math.Max(0, dataMax);
                }

                double step;
                NiceScale(min ?? dataMin, max ?? dataMax, out dataMin, out dataMax, out step);
            }

            a = min ?? dataMin;
            b = max ?? dataMax;

            if (b <= a)
            {
                b = a + 1;
            }
        }

        private void GetDataRange(out double a, out double b, out bool category)
        {
            a = double.MaxValue;
            b = double.MinValue;
            category = false;

            if (Chart == null)
            {
                a = 0;
                b = 1;
                return;
            }

            if (!Vertical && this != Chart.AxisX)
            {
                // A second X axis follows the main one.
                a = Chart.AxisX.Min;
                b = Chart.AxisX.Max;
                category = true;
                return;
            }

            bool anyX = false;

            foreach (var s in Chart.Series.Items.Where(s => s.Visible))
            {
                var values = Vertical ? s.Y : s.X;

                for (int i = 0; i < values.Count; i++)
                {
                    double v = values[i];

                    if (!double.IsNaN(v) && !double.IsInfinity(v) && (LogBase <= 1 || v > 0))
                    {
                        anyX = true;
                        a = Math.Min(a, v);
                        b = Math.Max(b, v);
                    }
                }

                if (Vertical && s.Gallery == Gallery.Bar)
                {
                    a = Math.Min(a, 0);
                    b = Math.Max(b, 0);
                }
            }

            if (!Vertical && !anyX)
            {
                // Points without X values stand at 0.5, 1.5, ... (one unit per point).
                a = 0;
                b = Math.Max(1, Chart.Data.Points);
                category = true;
                return;
            }

            if (!anyX)
            {
                a = 0;
                b = 10;
            }
        }

        /// <summary>Rounds a range out to a step of 1, 2 or 5 times a power of ten (log axes: powers of the base).</summary>
        internal void NiceScale(double a, double b, out double niceMin, out double niceMax, out double step)
        {
            if (a > b)
            {
                double t = a;
                a = b;
                b = t;
            }

            if (LogBase > 1)
            {
                niceMin = Math.Pow(LogBase, Math.Floor(Transform(Math.Max(a, double.Epsilon))));
                niceMax = Math.Pow(LogBase, Math.Ceiling(Transform(Math.Max(b, double.Epsilon))));
                if (niceMax <= niceMin)
                {
                    niceMax = niceMin * LogBase;
                }

                step = 1;
                return;
            }

            if (b - a < 1e-12)
            {
                double pad = Math.Abs(a) > 1e-12 ? Math.Abs(a) * 0.1 : 1;
                a -= pad;
                b += pad;
            }

            step = NiceStep((b - a) / 8);
            niceMin = Math.Floor(a / step + 1e-9) * step;
            niceMax = Math.Ceiling(b / step - 1e-9) * step;
        }

        internal static double NiceStep(double rough)
        {
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double f = rough / power;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * power;
        }

        /// <summary>Values where labels and grid lines go, inside the visible part.</summary>
        internal List<double> TickValues(int pixels)
        {
            double a, b;
            GetScrollView(out a, out b);
            var ticks = new List<double>();

            if (CustomSteps != null && CustomSteps.Length > 0)
            {
                double v = FirstLabel;
                ticks.Add(v);

                foreach (double step in CustomSteps)
                {
                    v += step;

                    if (v > b)
                    {
                        break;
                    }

                    ticks.Add(v);
                }

                return ticks.Where(t => t >= a && t <= b).ToList();
            }

            if (Labels.Items.Count > 0)
            {
                return Labels.Items.Keys.Select(i => i + 0.5).Where(t => t >= a && t <= b).ToList();
            }

            if (LogBase > 1)
            {
                for (double v = Math.Pow(LogBase, Math.Floor(Transform(a))); v <= b * 1.0000001; v *= LogBase)
                {
                    if (v >= a * 0.9999999)
                    {
                        ticks.Add(v);
                    }
                }

                return ticks;
            }

            double stepValue = Step > 0 ? Step : TickStep(b - a, pixels);
            int count = 0;

            for (double v = Math.Ceiling(a / stepValue - 1e-9) * stepValue; v <= b + stepValue * 1e-9 && count < 500; v += stepValue, count++)
            {
                ticks.Add(Math.Abs(v) < stepValue * 1e-9 ? 0 : v);
            }

            return ticks;
        }

        private double TickStep(double range, int pixels)
        {
            int wanted = Math.Max(2, pixels / (Vertical ? 40 : 80));

            if (LabelsFormat.Format == AxisFormat.DateTime || LabelsFormat.Format == AxisFormat.Time)
            {
                // Whole seconds, minutes or hours (values are days).
                double[] seconds = { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1800, 3600, 7200, 10800, 21600, 43200, 86400 };
                double roughSeconds = range * 86400 / wanted;
                return (seconds.FirstOrDefault(s => s >= roughSeconds) is double s2 && s2 > 0 ? s2 : NiceStep(roughSeconds)) / 86400;
            }

            return NiceStep(range / wanted);
        }

        /// <summary>The label text of a value, as the chart shows it (after the GetAxisLabel event).</summary>
        internal string LabelText(double value, double step)
        {
            string text;

            if (Labels.Items.Count > 0 || (CustomSteps != null && CustomSteps.Length > 0))
            {
                text = Labels[(int)Math.Floor(value)] ?? string.Empty;
            }
            else
            {
                text = Format(LabelsFormat, value, step);
            }

            return Chart != null ? Chart.OnGetAxisLabel(this, value, text) : text;
        }

        internal static string Format(ValueFormat format, double value, double step)
        {
            var culture = format.Culture ?? CultureInfo.CurrentCulture;

            switch (format.Format)
            {
                case AxisFormat.DateTime:
                case AxisFormat.Date:
                case AxisFormat.Time:
                    var date = DateTime.FromOADate(Math.Max(-657434, Math.Min(2958465, value)));
                    return date.ToString(string.IsNullOrEmpty(format.CustomFormat) ? (format.Format == AxisFormat.Date ? "d" : format.Format == AxisFormat.Time ? "T" : "G") : format.CustomFormat, culture);
                case AxisFormat.Scientific:
                    return value.ToString(string.IsNullOrEmpty(format.CustomFormat) ? "0.00E+0" : format.CustomFormat, culture);
                case AxisFormat.Percentage:
                    return value.ToString("P" + Math.Max(0, format.Decimals), culture);
                default:
                    if (!string.IsNullOrEmpty(format.CustomFormat))
                    {
                        return value.ToString(format.CustomFormat, culture);
                    }

                    int decimals = format.Decimals >= 0 ? format.Decimals : Math.Max(0, Math.Min(6, (int)Math.Ceiling(-Math.Log10(Math.Max(step, 1e-6)))));
                    return value.ToString("N" + decimals, culture);
            }
        }
    }

    public class AxisX : Axis
    {
        public AxisX() : base(false)
        {
        }
    }

    public class AxisY : Axis
    {
        public AxisY() : base(true)
        {
        }
    }

    /// <summary>The chart's X axes; the first is <see cref="Chart.AxisX"/>.</summary>
    public class AxesXCollection : Collection<AxisX>
    {
        private readonly Chart chart;

        internal AxesXCollection(Chart chart) { this.chart = chart; }

        protected override void InsertItem(int index, AxisX item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Invalidate();
        }
    }
}
