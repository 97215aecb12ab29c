// Stand-in for ChartFX for WinForms (ChartFX.WinForms), written for this project:
// the chart control. It lays out titles, toolbars, legend and plot area, draws its series
// (lines, curves, steps, areas, bars, scatter markers), axes, grid lines and annotations with
// GDI+, hit-tests the mouse position against them, zooms, shows tooltips and context menus
// built from its commands, and exports itself as an image.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ChartFX.WinForms.Adornments;
using ChartFX.WinForms.Annotation;

namespace ChartFX.WinForms
{
    public class Chart : Control, ISupportInitialize
    {
        private const int HitTolerance = 5;
        private readonly List<Annotations> layers = new List<Annotations>();
        private readonly Dictionary<string, string> messages = new Dictionary<string, string>();
        private readonly ToolTip toolTip = new ToolTip();
        private string shownTip;
        private DragKind drag;
        private Point dragStart;
        private Point dragLast;
        private Rectangle dragOriginal;
        private Annotations dragLayer;
        private bool exporting;
        private AnnotationObject dragObject;
        private int passCount;
        private Rectangle passPlot;

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            AllSeries = new AllSeriesAttributes(this);
            Series = new SeriesAttributesCollection(this);
            Points = new PointAttributesCollection();
            Data = new DataValues(this);
            AxisX = new AxisX();
            AxisY = new AxisY { Chart = this };
            AxesX = new AxesXCollection(this) { AxisX };
            LegendBox = new LegendBox(this);
            Highlight = new Highlight();
            Titles = new TitleCollection();
            PlotAreaMargin = new Margins(this);
            Extensions = new ExtensionCollection(this);
            Commands = new CommandCollection(MenuIds.All);
            ToolBar = new ToolBar(Commands, ExecuteCommand);
            Controls.Add(ToolBar.Strip);
            RandomData = new RandomDataSettings();
            DataSourceSettings = new DataSourceSettings();
            Background = new SolidBackground(Color.White);
            Border = new SimpleBorder(SimpleBorderType.None);
            ToolTips = true;
            ContextMenus = true;
            ToolTipFormat = "%v";
        }

        private enum DragKind { None, Draw, Move, Resize, Zoom }

        public new event HitTestEventHandler MouseDown;

        public new event HitTestEventHandler MouseUp;

        public new event HitTestEventHandler MouseMove;

        public event AxisLabelEventHandler GetAxisLabel;

        public event GetTipEventHandler GetTip;

        public event CommandUIEventHandler UserCommand;

        public event AxisEventHandler UserScroll;

        public event EventHandler UserZoom;

        public event UserZoomingEventHandler UserZooming;

        public AllSeriesAttributes AllSeries { get; private set; }

        public SeriesAttributesCollection Series { get; private set; }

        public PointAttributesCollection Points { get; private set; }

        public DataValues Data { get; private set; }

        public AxisX AxisX { get; private set; }

        public AxisY AxisY { get; private set; }

        public AxesXCollection AxesX { get; private set; }

        public LegendBox LegendBox { get; private set; }

        public Highlight Highlight { get; private set; }

        public TitleCollection Titles { get; private set; }

        public Margins PlotAreaMargin { get; private set; }

        public ExtensionCollection Extensions { get; private set; }

        public CommandCollection Commands { get; private set; }

        public ToolBar ToolBar { get; private set; }

        public RandomDataSettings RandomData { get; private set; }

        public DataSourceSettings DataSourceSettings { get; private set; }

        public BackgroundBase Background { get; set; }

        public BorderBase Border { get; set; }

        public Gallery Gallery
        {
            get { return AllSeries.Gallery; }
            set { AllSeries.Gallery = value; Invalidate(); }
        }

        /// <summary>Lets the user zoom by dragging a rectangle.</summary>
        public bool Zoom { get; set; }

        public bool ContextMenus { get; set; }

        public bool ToolTips { get; set; }

        /// <summary>Tooltip of a point: %v value, %x X value, %s series text, %l/%L point text.</summary>
        public string ToolTipFormat { get; set; }

        /// <summary>The plot area in pixels, as laid out for the current size.</summary>
        public Rectangle PlotRectangle
        {
            get
            {
                if (Pass != 0)
                {
                    return passPlot;
                }

                Rectangle plot, legend;
                ComputeLayout(ContentRectangle, out plot, out legend);
                return plot;
            }
        }

        /// <summary>Id of the drawing or hit-testing pass that runs (0: none). While it runs, the layout and the axes'
        /// scales are worked out once, not again for every point the axes place.</summary>
        internal int Pass { get; private set; }

        private Rectangle ContentRectangle
        {
            get
            {
                var r = new Rectangle(0, 0, Math.Max(1, Width), Math.Max(1, Height));
                int top = exporting ? 0 : Strips().Sum(s => s.Height);
                return new Rectangle(r.X, r.Y + top, r.Width, Math.Max(1, r.Height - top));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void SetMessageText(string key, string message)
        {
            messages[key] = message;
            Invalidate();
        }

        public void UpdateSizeNow()
        {
            PerformLayout();
        }

        /// <summary>
        /// In this stub this only repaints, since the axes work their scales out again whenever
        /// they are read. ChartFX recalculates the axes' scales here.
        /// </summary>
        public void RecalculateScale()
        {
            Invalidate();
        }

        /// <summary>Zooms all axes to a rectangle given in pixels.</summary>
        public void ZoomToWindow(int left, int top, int right, int bottom)
        {
            var x = AxesX.Select(a => Tuple.Create(a, a.PixelToValue(left), a.PixelToValue(right))).ToList();
            double y1 = AxisY.PixelToValue(bottom), y2 = AxisY.PixelToValue(top);

            foreach (var t in x)
            {
                t.Item1.Zoom(t.Item2, t.Item3);
            }

            AxisY.Zoom(y1, y2);
        }

        /// <summary>Pixel position of a data point.</summary>
        public Point MarkerToPixel(int series, int point)
        {
            double x, y;
            ValueOf(Series[series], point, out x, out y);
            return new Point(AxisX.ValueToPixel(x), AxisY.ValueToPixel(y));
        }

        /// <summary>What lies under a pixel: a custom grid line, the legend, a data point, an axis or a title.</summary>
        public HitTestEventArgs HitTest(int x, int y)
        {
            return HitTest(x, y, MouseButtons.None);
        }

        public void Export(FileFormat format, Stream stream)
        {
            using (var bitmap = RenderToBitmap())
            {
                ImageFormat imageFormat;

                switch (format)
                {
                    case FileFormat.Png: imageFormat = ImageFormat.Png; break;
                    case FileFormat.Gif: imageFormat = ImageFormat.Gif; break;
                    case FileFormat.Jpeg: imageFormat = ImageFormat.Jpeg; break;
                    default: imageFormat = ImageFormat.Bmp; break;
                }

                bitmap.Save(stream, imageFormat);
            }

            stream.Position = 0;
        }

        internal void AddAnnotations(Annotations annotations)
        {
            layers.Add(annotations);
            Controls.Add(annotations.ToolBar.Strip);
            Invalidate();
        }

        internal void OnDataChanged(bool cleared = false)
        {
            OnScaleChanged();

            if (cleared)
            {
                foreach (var axis in AxesX.Cast<Axis>().Concat(new Axis[] { AxisY }))
                {
                    axis.OnDataCleared();
                }
            }

            Invalidate();
        }

        /// <summary>A scale or the data changed: a pass that runs works the scales out again.</summary>
        internal void OnScaleChanged()
        {
            if (Pass != 0)
            {
                Pass = ++passCount;
            }
        }

        internal string OnGetAxisLabel(Axis axis, double value, string text)
        {
            if (GetAxisLabel == null)
            {
                return text;
            }

            var e = new AxisLabelEventArgs(axis, value, text);
            GetAxisLabel(this, e);
            return e.Text;
        }

        internal void ExecuteCommand(int id)
        {
            var command = Commands.Find(id);

            if (command != null && command.IsCheckable)
            {
                command.Checked = !command.Checked;
            }

            if (UserCommand != null)
            {
                UserCommand(this, new CommandUIEventArgs(id));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics, ContentRectangle);

            if (drag == DragKind.Draw || drag == DragKind.Zoom)
            {
                using (var pen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash })
                {
                    e.Graphics.DrawRectangle(pen, Normalize(dragStart, dragLast));
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            layers.ForEach(l => l.RaiseMouse(0, e));
            RaiseHit(MouseDown, e);

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            dragStart = dragLast = e.Location;
            var drawing = layers.FirstOrDefault(l => l.EnableUI && l.NewObjectType != null);

            if (drawing != null)
            {
                drag = DragKind.Draw;
                dragLayer = drawing;
                return;
            }

            foreach (var layer in Enumerable.Reverse(layers).Where(l => l.EnableUI))
            {
                var obj = layer.HitTest(e.X, e.Y);

                if (obj != null && (obj.AllowMove || obj.AllowModify))
                {
                    layer.Select(obj);
                    dragLayer = layer;
                    dragObject = obj;
                    dragOriginal = obj.ObjectBounds;
                    bool corner = Math.Abs(e.X - dragOriginal.Right) <= HitTolerance && Math.Abs(e.Y - dragOriginal.Bottom) <= HitTolerance;
                    drag = obj.AllowModify && corner && !(obj is AnnotationPolygon) ? DragKind.Resize : obj.AllowMove ? DragKind.Move : DragKind.None;
                    return;
                }
            }

            foreach (var layer in layers.Where(l => l.SelectionList.Count > 0))
            {
                layer.Select(null);
            }

            if (Zoom && PlotRectangle.Contains(e.Location))
            {
                drag = DragKind.Zoom;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            layers.ForEach(l => l.RaiseMouse(1, e));
            var hit = RaiseHit(MouseMove, e);

            switch (drag)
            {
                case DragKind.Draw:
                case DragKind.Zoom:
                    Invalidate();
                    break;
                case DragKind.Move:
                    dragObject.Offset(e.X - dragLast.X, e.Y - dragLast.Y);
                    Invalidate();
                    break;
                case DragKind.Resize:
                    dragObject.SetPixelBounds(Rectangle.FromLTRB(dragOriginal.Left, dragOriginal.Top, Math.Max(dragOriginal.Left + 1, e.X), Math.Max(dragOriginal.Top + 1, e.Y)));
                    Invalidate();
                    break;
                default:
                    if (e.Button == MouseButtons.None)
                    {
                        UpdateToolTip(hit);
                    }

                    break;
            }

            dragLast = e.Location;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            layers.ForEach(l => l.RaiseMouse(2, e));
            var hit = RaiseHit(MouseUp, e);
            var kind = drag;
            drag = DragKind.None;
            var rect = Normalize(dragStart, e.Location);

            switch (kind)
            {
                case DragKind.Draw:
                    dragLayer.CreateObject(rect);
                    Invalidate();
                    break;
                case DragKind.Zoom:
                    if (rect.Width > 2 && rect.Height > 2)
                    {
                        var zooming = new UserZoomingEventArgs(rect);

                        if (UserZooming != null)
                        {
                            UserZooming(this, zooming);
                        }

                        if (!zooming.Cancel)
                        {
                            ZoomToWindow(rect.Left, rect.Top, rect.Right, rect.Bottom);

                            if (UserZoom != null)
                            {
                                UserZoom(this, EventArgs.Empty);
                            }
                        }
                    }

                    Invalidate();
                    break;
                case DragKind.Move:
                case DragKind.Resize:
                    if (dragObject.ObjectBounds != dragOriginal)
                    {
                        dragLayer.OnSelectionChanged();
                    }

                    break;
            }

            dragObject = null;

            if (e.Button == MouseButtons.Right && ContextMenus)
            {
                ShowContextMenu(hit, e.Location);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (AxisX.IsZoomed)
            {
                double a, b;
                AxisX.GetScrollView(out a, out b);
                AxisX.ScrollPosition += (e.Delta > 0 ? -0.1 : 0.1) * (b - a);

                if (UserScroll != null)
                {
                    UserScroll(this, new AxisEventArgs(AxisX));
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Delete)
            {
                layers.Where(l => l.EnableUI).ToList().ForEach(l => l.DeleteSelection());
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            toolTip.Hide(this);
            shownTip = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }

            base.Dispose(disposing);
        }

        private IEnumerable<ToolStrip> Strips()
        {
            return new[] { ToolBar }.Concat(layers.Select(l => l.ToolBar)).Where(t => t.Visible).Select(t => t.Strip);
        }

        private static Rectangle Normalize(Point a, Point b)
        {
            return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        private HitTestEventArgs RaiseHit(HitTestEventHandler handler, MouseEventArgs e)
        {
            var hit = HitTest(e.X, e.Y, e.Button);

            if (handler != null)
            {
                handler(this, hit);
            }

            return hit;
        }

        /// <summary>Starts a drawing or hit-testing pass over a plot area laid out once; disposing it ends the pass.</summary>
        private IDisposable BeginPass(Rectangle plot)
        {
            return new PassScope(this, plot);
        }

        /// <summary>The chart without its toolbars, at the control's size.</summary>
        private Bitmap RenderToBitmap()
        {
            var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));

            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(BackColor);
                exporting = true;

                try
                {
                    Render(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                }
                finally
                {
                    exporting = false;
                }
            }

            return bitmap;
        }

        #region Layout and drawing

        private List<Tuple<string, Action<Graphics, Rectangle>>> LegendItems()
        {
            var items = new List<Tuple<string, Action<Graphics, Rectangle>>>();

            foreach (var item in LegendBox.CustomItems)
            {
                var it = item;
                items.Add(Tuple.Create<string, Action<Graphics, Rectangle>>(it.Text, (g, r) =>
                {
                    if (it.Picture != null)
                    {
                        g.DrawImage(it.Picture, r.X, r.Y + (r.Height - it.Picture.Height) / 2, Math.Min(r.Width, it.Picture.Width), it.Picture.Height);
                    }
                    else if (it.ShowLine)
                    {
                        using (var pen = new Pen(it.Color, Math.Max((short)1, it.Attributes.Line.Width)) { DashStyle = it.Attributes.Line.Style })
                        {
                            g.DrawLine(pen, r.X, r.Y + r.Height / 2, r.Right, r.Y + r.Height / 2);
                        }
                    }

                    DrawMarker(g, it.MarkerShape, it.Color, 6, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                }));
            }

            if (LegendBox.ItemAttributes[Series].Visible)
            {
                foreach (var s in Series.Items.Where(s => s.Visible && !string.IsNullOrEmpty(s.Text)))
                {
                    var series = s;
                    items.Add(Tuple.Create<string, Action<Graphics, Rectangle>>(series.Text, (g, r) =>
                    {
                        using (var brush = new SolidBrush(series.Color))
                        using (var pen = new Pen(series.Color, Math.Max((short)1, series.Line.Width)) { DashStyle = series.Line.Style })
                        {
                            if (series.Gallery == Gallery.Bar || series.Gallery == Gallery.Area)
                            {
                                g.FillRectangle(brush, r.X + 4, r.Y + 2, r.Width - 8, r.Height - 4);
                            }
                            else
                            {
                                g.DrawLine(pen, r.X, r.Y + r.Height / 2, r.Right, r.Y + r.Height / 2);
                            }
                        }
                    }));
                }
            }

            return items;
        }

        private void ComputeLayout(Rectangle content, out Rectangle plot, out Rectangle legend)
        {
            var area = content;

            foreach (var title in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                int h = (title.Font ?? Font).Height + 4 + title.Separation;

                if (title.Dock == DockArea.Bottom)
                {
                    area.Height -= h;
                }
                else
                {
                    area.Y += h;
                    area.Height -= h;
                }
            }

            legend = Rectangle.Empty;

            if (LegendBox.Visible)
            {
                var items = LegendItems();

                if (items.Count > 0)
                {
                    int width = 40 + items.Max(i => TextRenderer.MeasureText(i.Item1 ?? string.Empty, Font).Width);
                    width = Math.Min(width, Math.Max(60, area.Width / 3));
                    legend = new Rectangle(area.Right - width - 4, area.Y + PlotAreaMargin.Top, width, items.Count * (Font.Height + 4) + 8);
                    area.Width -= width + 8;
                }
            }

            int extraAxes = (AxesX.Count - 1) * (Font.Height + 6);
            plot = Rectangle.FromLTRB(area.Left + PlotAreaMargin.Left, area.Top + PlotAreaMargin.Top, area.Right - PlotAreaMargin.Right, area.Bottom - PlotAreaMargin.Bottom - extraAxes);

            if (plot.Width < 1 || plot.Height < 1)
            {
                plot = new Rectangle(plot.X, plot.Y, Math.Max(1, plot.Width), Math.Max(1, plot.Height));
            }
        }

        private void Render(Graphics g, Rectangle content)
        {
            Rectangle plot, legend;
            ComputeLayout(content, out plot, out legend);

            using (BeginPass(plot))
            {
                Render(g, content, plot, legend);
            }
        }

        private void Render(Graphics g, Rectangle content, Rectangle plot, Rectangle legend)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (Background != null)
            {
                Background.Fill(g, content);
            }

            DrawTitles(g, content);
            DrawGridAndAxes(g, plot);

            var state = g.Save();
            g.SetClip(plot);
            DrawSeries(g, plot);
            g.Restore(state);

            DrawCustomGridLines(g, plot);

            bool hasData = Series.Items.Any(s => s.Y.Any(v => !double.IsNaN(v)));

            if (!hasData)
            {
                string text = string.Join(Environment.NewLine, messages.Values.Where(m => !string.IsNullOrEmpty(m)));
                TextRenderer.DrawText(g, text, Font, plot, Color.DimGray, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }

            if (!legend.IsEmpty)
            {
                DrawLegend(g, legend);
            }

            foreach (var layer in layers)
            {
                foreach (var obj in layer.List)
                {
                    state = g.Save();

                    if (obj.PlotAreaOnly)
                    {
                        g.SetClip(plot);
                    }

                    obj.Draw(g);
                    g.Restore(state);
                }

                foreach (var obj in layer.SelectionList.Where(o => layer.List.Contains(o) && !(o is AnnotationPolygon)))
                {
                    var r = obj.ObjectBounds;
                    g.FillRectangle(Brushes.Black, r.Right - 3, r.Bottom - 3, 6, 6);
                    g.FillRectangle(Brushes.Black, r.Left - 3, r.Top - 3, 6, 6);
                }
            }

            if (Border != null)
            {
                Border.Draw(g, new Rectangle(0, 0, Width, Height));
            }
        }

        private void DrawTitles(Graphics g, Rectangle content)
        {
            int top = content.Top, bottom = content.Bottom;

            foreach (var title in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                var font = title.Font ?? Font;
                int h = font.Height + 4;
                var r = title.Dock == DockArea.Bottom ? new Rectangle(content.X, bottom - h, content.Width, h) : new Rectangle(content.X, top, content.Width, h);
                TextRenderer.DrawText(g, title.Text, font, r, title.TextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

                if (title.Dock == DockArea.Bottom)
                {
                    bottom -= h + title.Separation;
                }
                else
                {
                    top += h + title.Separation;
                }
            }
        }

        private void DrawGridAndAxes(Graphics g, Rectangle plot)
        {
            using (var axisPen = new Pen(Color.DimGray))
            {
                // Y axis: grid lines, labels, title.
                if (AxisY.Visible)
                {
                    var ticks = AxisY.TickValues(plot.Height);
                    double step = ticks.Count > 1 ? ticks[1] - ticks[0] : 1;

                    foreach (double v in ticks)
                    {
                        int y = AxisY.ValueToPixel(v);

                        if (AxisY.Grids.Major.Visible)
                        {
                            using (var pen = new Pen(AxisY.Grids.Major.Color))
                            {
                                g.DrawLine(pen, plot.Left, y, plot.Right, y);
                            }
                        }

                        var text = AxisY.LabelText(v, step);
                        var size = TextRenderer.MeasureText(text, Font);
                        TextRenderer.DrawText(g, text, Font, new Point(plot.Left - size.Width - 4 - AxisY.Separation, y - size.Height / 2), Color.Black);
                    }

                    if (!string.IsNullOrEmpty(AxisY.Title.Text))
                    {
                        var state = g.Save();
                        var font = AxisY.Title.Font ?? Font;
                        g.TranslateTransform(Math.Max(2, plot.Left - PlotAreaMargin.Left + 2), plot.Bottom);
                        g.RotateTransform(-90);
                        using (var brush = new SolidBrush(AxisY.Title.TextColor))
                        using (var format = new StringFormat { Alignment = AxisY.Title.Alignment })
                        {
                            g.DrawString(AxisY.Title.Text, font, brush, new RectangleF(0, 0, plot.Height, font.Height + 2), format);
                        }

                        g.Restore(state);
                    }

                    g.DrawLine(axisPen, plot.Left, plot.Top, plot.Left, plot.Bottom);
                }

                // X axes: the first at the plot's bottom, further ones below it.
                int offset = 0;

                // X axes are drawn here whatever their Visible setting, because only AxisY.Visible
                // is checked above. ChartFX leaves out an axis that is not visible.
                foreach (var axis in AxesX)
                {
                    var ticks = axis.TickValues(plot.Width);
                    double step = ticks.Count > 1 ? ticks[1] - ticks[0] : 1;
                    int labelTop = plot.Bottom + 4 + offset;
                    int labelHeight = Font.Height;

                    foreach (double v in ticks)
                    {
                        int x = axis.ValueToPixel(v);

                        if (axis == AxisX && axis.Grids.Major.Visible && axis.Labels.Items.Count == 0)
                        {
                            using (var pen = new Pen(axis.Grids.Major.Color))
                            {
                                g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
                            }
                        }

                        var text = axis.LabelText(v, step);
                        var size = TextRenderer.MeasureText(text, Font);

                        if (axis.LabelAngle == 90)
                        {
                            var state = g.Save();
                            g.TranslateTransform(x + size.Height / 2, labelTop);
                            g.RotateTransform(90);
                            g.DrawString(text, Font, Brushes.Black, 0, 0);
                            g.Restore(state);
                            labelHeight = Math.Max(labelHeight, size.Width);
                        }
                        else
                        {
                            TextRenderer.DrawText(g, text, Font, new Point(x - size.Width / 2, labelTop), Color.Black);
                        }
                    }

                    if (axis == AxisX)
                    {
                        g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

                        if (!string.IsNullOrEmpty(axis.Title.Text))
                        {
                            var font = axis.Title.Font ?? Font;
                            int y = Math.Min(labelTop + labelHeight + 2, plot.Bottom + PlotAreaMargin.Bottom - font.Height - 2);
                            y = Math.Max(y, labelTop + Font.Height);
                            using (var brush = new SolidBrush(axis.Title.TextColor))
                            using (var format = new StringFormat { Alignment = axis.Title.Alignment })
                            {
                                g.DrawString(axis.Title.Text, font, brush, new RectangleF(plot.Left, y + offset + (AxesX.Count - 1) * (Font.Height + 6), plot.Width, font.Height + 2), format);
                            }
                        }
                    }

                    offset += Font.Height + 6;
                }
            }
        }

        private void DrawCustomGridLines(Graphics g, Rectangle plot)
        {
            foreach (var axis in AxesX.Cast<Axis>().Concat(new Axis[] { AxisY }))
            {
                foreach (var line in axis.CustomGridLines)
                {
                    Rectangle lineRect, textRect;
                    CustomGridLineBounds(axis, line, plot, out lineRect, out textRect);

                    using (var pen = new Pen(line.Color, Math.Max(1, line.Width)) { DashStyle = line.Style })
                    {
                        if (axis.Vertical)
                        {
                            g.DrawLine(pen, lineRect.Left, lineRect.Top + lineRect.Height / 2, lineRect.Right, lineRect.Top + lineRect.Height / 2);
                        }
                        else
                        {
                            g.DrawLine(pen, lineRect.Left + lineRect.Width / 2, lineRect.Top, lineRect.Left + lineRect.Width / 2, lineRect.Bottom);
                        }
                    }

                    if (!string.IsNullOrEmpty(line.Text))
                    {
                        TextRenderer.DrawText(g, line.Text, line.Font ?? Font, textRect.Location, line.TextColor);
                    }
                }
            }
        }

        private void CustomGridLineBounds(Axis axis, CustomGridLine line, Rectangle plot, out Rectangle lineRect, out Rectangle textRect)
        {
            int p = axis.ValueToPixel(line.Value);
            var size = TextRenderer.MeasureText(line.Text ?? string.Empty, line.Font ?? Font);

            if (axis.Vertical)
            {
                lineRect = new Rectangle(plot.Left, p - HitTolerance, plot.Width, 2 * HitTolerance);
                textRect = new Rectangle(plot.Right - size.Width - 2, p - size.Height - 1, size.Width, size.Height);
            }
            else
            {
                lineRect = new Rectangle(p - HitTolerance, plot.Top, 2 * HitTolerance, plot.Height);
                textRect = new Rectangle(p + 3, plot.Top + 2, size.Width, size.Height);
            }
        }

        private void ValueOf(SeriesAttributes s, int point, out double x, out double y)
        {
            y = point < s.Y.Count ? s.Y[point] : double.NaN;
            x = point < s.X.Count && !double.IsNaN(s.X[point]) ? s.X[point] : point + 0.5;
        }

        /// <summary>Pixel shapes of a series' points: bar rectangles, or marker/line positions.</summary>
        private List<Tuple<int, Point, Rectangle>> SeriesShapes(int index, Rectangle plot)
        {
            var s = Series.Items[index];
            var shapes = new List<Tuple<int, Point, Rectangle>>();
            var bars = Series.Items.Where(b => b.Visible && b.Gallery == Gallery.Bar).ToList();
            int barIndex = bars.IndexOf(s);
            double baseValue = AxisY.LogBase > 1 ? AxisY.Min : Math.Max(AxisY.Min, Math.Min(AxisY.Max, 0));

            for (int i = 0; i < s.Y.Count; i++)
            {
                double x, y;
                ValueOf(s, i, out x, out y);

                if (double.IsNaN(y) || double.IsInfinity(y))
                {
                    continue;
                }

                var p = new Point(AxisX.ValueToPixel(x), AxisY.ValueToPixel(y));
                var rect = Rectangle.Empty;

                if (barIndex >= 0)
                {
                    double unit = AxisX.PixelsPerUnit * 0.7;
                    double width = Math.Max(1, unit / bars.Count);
                    int left = (int)(p.X - unit / 2 + barIndex * width);
                    int zero = AxisY.ValueToPixel(baseValue);
                    rect = Rectangle.FromLTRB(left, Math.Min(p.Y, zero), left + (int)Math.Max(1, width), Math.Max(p.Y, zero));
                }

                shapes.Add(Tuple.Create(i, p, rect));
            }

            return shapes;
        }

        private void DrawSeries(Graphics g, Rectangle plot)
        {
            for (int index = 0; index < Series.Count; index++)
            {
                var s = Series.Items[index];

                if (!s.Visible)
                {
                    continue;
                }

                var shapes = SeriesShapes(index, plot);
                var points = shapes.Select(t => t.Item2).ToArray();

                using (var pen = new Pen(s.Color, Math.Max((short)1, s.Line.Width)) { DashStyle = s.Line.Style })
                using (var brush = new SolidBrush(s.Color))
                {
                    switch (s.Gallery)
                    {
                        case Gallery.Bar:
                            foreach (var t in shapes)
                            {
                                var attributes = Points.Find(index, t.Item1);
                                var color = attributes != null && !attributes.Color.IsEmpty ? attributes.Color : s.Color;

                                using (var fill = new SolidBrush(color))
                                {
                                    g.FillRectangle(fill, t.Item3);
                                }

                                var border = attributes != null ? attributes.Border : null;

                                using (var borderPen = new Pen(border != null ? border.Color : Color.Black, border != null ? Math.Max(1, border.Width) : 1))
                                {
                                    g.DrawRectangle(borderPen, t.Item3);
                                }
                            }

                            continue;
                        case Gallery.Scatter:
                            break;
                        case Gallery.Curve:
                            if (points.Length > 2)
                            {
                                g.DrawCurve(pen, points, 0.5f);
                            }
                            else if (points.Length > 1)
                            {
                                g.DrawLines(pen, points);
                            }

                            break;
                        case Gallery.Step:
                            for (int i = 1; i < points.Length; i++)
                            {
                                g.DrawLine(pen, points[i - 1], new Point(points[i].X, points[i - 1].Y));
                                g.DrawLine(pen, new Point(points[i].X, points[i - 1].Y), points[i]);
                            }

                            break;
                        case Gallery.Area:
                        case Gallery.CurveArea:
                            if (points.Length > 1)
                            {
                                int zero = AxisY.ValueToPixel(Math.Max(AxisY.Min, Math.Min(AxisY.Max, 0)));
                                var polygon = points.Concat(new[] { new Point(points.Last().X, zero), new Point(points[0].X, zero) }).ToArray();

                                using (var fill = new SolidBrush(Color.FromArgb(Math.Min(s.Color.A, (byte)120), s.Color)))
                                {
                                    g.FillPolygon(fill, polygon);
                                }

                                g.DrawLines(pen, points);
                            }

                            break;
                        default:
                            if (points.Length > 1)
                            {
                                g.DrawLines(pen, points);
                            }

                            break;
                    }

                    var shape = s.MarkerShape == MarkerShape.None && s.Gallery == Gallery.Scatter ? MarkerShape.Circle : s.MarkerShape;

                    foreach (var t in shapes)
                    {
                        var attributes = Points.Find(index, t.Item1);
                        DrawMarker(g, shape, attributes != null && !attributes.Color.IsEmpty ? attributes.Color : s.Color, Math.Max((short)2, s.MarkerSize), t.Item2);
                    }
                }
            }
        }

        private static void DrawMarker(Graphics g, MarkerShape shape, Color color, int size, Point p)
        {
            if (shape == MarkerShape.None)
            {
                return;
            }

            var r = new Rectangle(p.X - size, p.Y - size, 2 * size, 2 * size);

            using (var brush = new SolidBrush(color))
            using (var pen = new Pen(color, 1.5f))
            {
                switch (shape)
                {
                    case MarkerShape.Circle:
                    case MarkerShape.Marble:
                        g.FillEllipse(brush, r);
                        break;
                    case MarkerShape.Triangle:
                        g.FillPolygon(brush, new[] { new Point(p.X, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom) });
                        break;
                    case MarkerShape.InvertedTriangle:
                        g.FillPolygon(brush, new[] { new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(p.X, r.Bottom) });
                        break;
                    case MarkerShape.Diamond:
                        g.FillPolygon(brush, new[] { new Point(p.X, r.Top), new Point(r.Right, p.Y), new Point(p.X, r.Bottom), new Point(r.Left, p.Y) });
                        break;
                    case MarkerShape.HorizontalLine:
                        g.DrawLine(pen, r.Left, p.Y, r.Right, p.Y);
                        break;
                    case MarkerShape.VerticalLine:
                        g.DrawLine(pen, p.X, r.Top, p.X, r.Bottom);
                        break;
                    case MarkerShape.Cross:
                        g.DrawLine(pen, r.Left, p.Y, r.Right, p.Y);
                        g.DrawLine(pen, p.X, r.Top, p.X, r.Bottom);
                        break;
                    case MarkerShape.X:
                        g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                        g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                        break;
                    default:
                        g.FillRectangle(brush, r);
                        break;
                }
            }
        }

        private void DrawLegend(Graphics g, Rectangle legend)
        {
            g.FillRectangle(Brushes.White, legend);
            g.DrawRectangle(Pens.Gray, legend);
            int y = legend.Y + 4;

            foreach (var item in LegendItems())
            {
                var sample = new Rectangle(legend.X + 6, y, 24, Font.Height);
                item.Item2(g, sample);
                TextRenderer.DrawText(g, item.Item1, Font, new Rectangle(sample.Right + 4, y, legend.Right - sample.Right - 6, Font.Height), Color.Black, TextFormatFlags.EndEllipsis);
                y += Font.Height + 4;
            }
        }

        #endregion

        #region Hit test, tooltips and context menus

        private HitTestEventArgs HitTest(int x, int y, MouseButtons button)
        {
            Rectangle plot, legend;
            ComputeLayout(ContentRectangle, out plot, out legend);

            using (BeginPass(plot))
            {
                return HitTest(x, y, button, plot, legend);
            }
        }

        private HitTestEventArgs HitTest(int x, int y, MouseButtons button, Rectangle plot, Rectangle legend)
        {
            var p = new Point(x, y);

            foreach (var axis in new Axis[] { AxisY }.Concat(AxesX))
            {
                foreach (var line in axis.CustomGridLines.Reverse())
                {
                    Rectangle lineRect, textRect;
                    CustomGridLineBounds(axis, line, plot, out lineRect, out textRect);

                    if (lineRect.Contains(p) || (!string.IsNullOrEmpty(line.Text) && textRect.Contains(p)))
                    {
                        return new HitTestEventArgs(HitType.CustomText, x, y, button, -1, -1, line);
                    }
                }
            }

            if (legend.Contains(p))
            {
                return new HitTestEventArgs(HitType.LegendBox, x, y, button, -1, -1, LegendBox);
            }

            if (plot.Contains(p))
            {
                for (int index = Series.Count - 1; index >= 0; index--)
                {
                    var s = Series.Items[index];

                    if (!s.Visible)
                    {
                        continue;
                    }

                    var shapes = SeriesShapes(index, plot);
                    double tolerance = HitTolerance + Math.Max(s.Line.Width / 2.0, s.MarkerShape != MarkerShape.None ? s.MarkerSize : 0);

                    for (int i = 0; i < shapes.Count; i++)
                    {
                        var t = shapes[i];
                        bool hit = s.Gallery == Gallery.Bar ? t.Item3.Contains(p) : Distance(p, t.Item2, t.Item2) <= tolerance;

                        if (!hit && s.Gallery != Gallery.Bar && s.Gallery != Gallery.Scatter && i + 1 < shapes.Count && Distance(p, t.Item2, shapes[i + 1].Item2) <= tolerance)
                        {
                            // Between two points: the nearer one is reported.
                            hit = true;

                            if (Distance(p, shapes[i + 1].Item2, shapes[i + 1].Item2) < Distance(p, t.Item2, t.Item2))
                            {
                                t = shapes[i + 1];
                            }
                        }

                        if (hit)
                        {
                            return new HitTestEventArgs(HitType.Point, x, y, button, index, t.Item1, s);
                        }
                    }
                }

                return new HitTestEventArgs(HitType.PlotArea, x, y, button, -1, -1, null);
            }

            if (x < plot.Left && y >= plot.Top && y <= plot.Bottom)
            {
                return new HitTestEventArgs(HitType.Symbol, x, y, button, -1, -1, AxisY);
            }

            if (y > plot.Bottom && x >= plot.Left && x <= plot.Right)
            {
                int index = Math.Min(AxesX.Count - 1, (y - plot.Bottom) / (Font.Height + 6));
                return new HitTestEventArgs(HitType.Symbol, x, y, button, -1, -1, AxesX[Math.Max(0, index)]);
            }

            var title = Titles.FirstOrDefault(t => !string.IsNullOrEmpty(t.Text));
            return title != null && y < plot.Top ? new HitTestEventArgs(HitType.Title, x, y, button, -1, -1, title)
                : new HitTestEventArgs(HitType.Background, x, y, button, -1, -1, null);
        }

        private static double Distance(Point p, Point a, Point b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double length = dx * dx + dy * dy;
            double t = length > 0 ? Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length)) : 0;
            double cx = a.X + t * dx - p.X, cy = a.Y + t * dy - p.Y;
            return Math.Sqrt(cx * cx + cy * cy);
        }

        private void UpdateToolTip(HitTestEventArgs hit)
        {
            string text = null;

            if (ToolTips && hit.HitType == HitType.Point)
            {
                var s = Series[hit.Series];
                double x, y;
                ValueOf(s, hit.Point, out x, out y);
                var attributes = Points.Find(hit.Series, hit.Point);
                text = (ToolTipFormat ?? "%v")
                    .Replace("%L", attributes != null ? attributes.Text : string.Empty)
                    .Replace("%l", attributes != null ? attributes.Text : string.Empty)
                    .Replace("%s", s.Text ?? string.Empty)
                    .Replace("%v", Axis.Format(AxisY.DataFormat, y, 0.001))
                    .Replace("%x", Axis.Format(AxisX.DataFormat, x, 0.001));
            }

            if (ToolTips && GetTip != null && hit.HitType != HitType.Background)
            {
                var e = new GetTipEventArgs(hit.HitType, hit.Series, hit.Point, hit.Object, text);
                GetTip(this, e);
                text = e.Text;
            }

            if (text != shownTip)
            {
                shownTip = text;

                if (string.IsNullOrEmpty(text))
                {
                    toolTip.Hide(this);
                }
                else
                {
                    toolTip.Show(text, this, hit.X + 12, hit.Y + 16, 4000);
                }
            }
        }

        private void ShowContextMenu(HitTestEventArgs hit, Point location)
        {
            var menu = new ContextMenuStrip();
            var objectLayer = layers.FirstOrDefault(l => l.EnableUI && l.HitTest(location.X, location.Y) != null);

            if (objectLayer != null)
            {
                objectLayer.Select(objectLayer.HitTest(location.X, location.Y));
                AddMenuItems(menu.Items, objectLayer.Commands, objectLayer.Commands[Annotations.ObjectMenuCommand].SubCommands, objectLayer.ExecuteCommand, 0);
            }
            else
            {
                int menuId = hit.HitType == HitType.Point ? MenuIds.Series
                    : hit.HitType == HitType.LegendBox ? MenuIds.Legend
                    : hit.Object == AxisY ? MenuIds.AxisY
                    : hit.Object is AxisX ? MenuIds.AxisX
                    : MenuIds.Background;
                AddMenuItems(menu.Items, Commands, Commands[menuId].SubCommands, ExecuteCommand, 0);
            }

            if (menu.Items.Count > 0)
            {
                menu.Closed += (s, e) => BeginInvoke(new Action(menu.Dispose));
                menu.Show(this, location);
            }
            else
            {
                menu.Dispose();
            }
        }

        private static void AddMenuItems(ToolStripItemCollection target, CommandCollection commands, IEnumerable<int> ids, Action<int> execute, int depth)
        {
            foreach (int id in ids.ToList())
            {
                var command = commands.Find(id);

                if (command == null || string.IsNullOrEmpty(command.Text) || depth > 4)
                {
                    continue;
                }

                var item = new ToolStripMenuItem(command.Text, commands.ImageOf(command)) { Enabled = command.Enabled, Checked = command.Checked };

                if (command.SubCommands.Count > 0)
                {
                    AddMenuItems(item.DropDownItems, commands, command.SubCommands, execute, depth + 1);
                }
                else
                {
                    item.Click += (s, e) => execute(id);
                }

                target.Add(item);
            }
        }

        #endregion

        /// <summary>A pass of the chart (see <see cref="Pass"/>); ending it resumes the pass it ran in, if any, with its
        /// scales worked out again (the inner pass may have changed them).</summary>
        private sealed class PassScope : IDisposable
        {
            private readonly Chart chart;
            private readonly int outerPass;
            private readonly Rectangle outerPlot;

            public PassScope(Chart chart, Rectangle plot)
            {
                this.chart = chart;
                outerPass = chart.Pass;
                outerPlot = chart.passPlot;
                chart.passPlot = plot;
                chart.Pass = ++chart.passCount;
            }

            public void Dispose()
            {
                chart.Pass = outerPass != 0 ? ++chart.passCount : 0;
                chart.passPlot = outerPlot;
            }
        }
    }
}
