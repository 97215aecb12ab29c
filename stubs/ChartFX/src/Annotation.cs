// Stand-in for ChartFX for WinForms (ChartFX.WinForms.Annotation), written for this project:
// shapes drawn over a chart, placed in pixels or attached to axis values, that the user can
// draw, select, move, resize and delete with the mouse.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ChartFX.WinForms.Annotation
{
    public class AnnotationBorder
    {
        public Color Color { get; set; } = Color.Black;

        public int Width { get; set; } = 1;
    }

    public abstract class AnnotationObject
    {
        private Rectangle bounds;
        private double[] attached;
        private int? width;
        private int? height;

        protected AnnotationObject()
        {
            Border = new AnnotationBorder();
            Color = Color.FromArgb(50, Color.LightBlue);
            AllowMove = true;
            AllowModify = true;
        }

        internal Annotations Owner { get; set; }

        public object Tag { get; set; }

        public Color Color { get; set; }

        public AnnotationBorder Border { get; private set; }

        public HatchStyle? Pattern { get; set; }

        public bool AllowMove { get; set; }

        public bool AllowModify { get; set; }

        public bool PlotAreaOnly { get; set; }

        /// <summary>Bounds in pixels; an attached object follows its axis values.</summary>
        public Rectangle ObjectBounds
        {
            get
            {
                var chart = Owner != null ? Owner.Chart : null;

                if (attached == null || chart == null)
                {
                    return bounds;
                }

                int x1 = chart.AxisX.ValueToPixel(attached[0]), y1 = chart.AxisY.ValueToPixel(attached[1]);
                int x2 = chart.AxisX.ValueToPixel(attached[2]), y2 = chart.AxisY.ValueToPixel(attached[3]);
                var r = Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
                return new Rectangle(r.X, r.Y, width ?? r.Width, height ?? r.Height);
            }

            set
            {
                bounds = value;
                attached = null;
            }
        }

        public int Width
        {
            get { return ObjectBounds.Width; }
            set { width = value; bounds.Width = value; }
        }

        public int Height
        {
            get { return ObjectBounds.Height; }
            set { height = value; bounds.Height = value; }
        }

        /// <summary>Attaches the object to axis values: left, top, right, bottom.</summary>
        public void Attach(double left, double top, double right, double bottom)
        {
            attached = new[] { left, top, right, bottom };
            Refresh();
        }

        /// <summary>Keeps the object at its current pixel bounds.</summary>
        public void Detach()
        {
            bounds = ObjectBounds;
            attached = null;
        }

        public void Refresh()
        {
            if (Owner != null && Owner.Chart != null)
            {
                Owner.Chart.Invalidate();
            }
        }

        internal bool IsAttached { get { return attached != null; } }

        /// <summary>Moves or resizes the object to new pixel bounds, keeping it attached if it was.</summary>
        internal void SetPixelBounds(Rectangle r)
        {
            var chart = Owner != null ? Owner.Chart : null;
            width = height = null;

            if (attached != null && chart != null)
            {
                attached = new[] { chart.AxisX.PixelToValue(r.Left), chart.AxisY.PixelToValue(r.Top), chart.AxisX.PixelToValue(r.Right), chart.AxisY.PixelToValue(r.Bottom) };
            }
            else
            {
                bounds = r;
            }
        }

        internal virtual bool Contains(Point p)
        {
            var r = ObjectBounds;
            r.Inflate(3, 3);
            return r.Contains(p);
        }

        internal virtual void Offset(int dx, int dy)
        {
            var r = ObjectBounds;
            r.Offset(dx, dy);
            SetPixelBounds(r);
        }

        internal abstract void Draw(Graphics g);

        protected Brush CreateFill()
        {
            return Pattern.HasValue ? (Brush)new HatchBrush(Pattern.Value, Border.Color, Color) : new SolidBrush(Color);
        }

        protected Pen CreatePen()
        {
            return Border.Width > 0 ? new Pen(Border.Color, Border.Width) : null;
        }
    }

    public class AnnotationRectangle : AnnotationObject
    {
        internal override void Draw(Graphics g)
        {
            var r = ObjectBounds;

            using (var fill = CreateFill())
            {
                g.FillRectangle(fill, r.X, r.Y, Math.Max(1, r.Width), Math.Max(1, r.Height));
            }

            using (var pen = CreatePen())
            {
                if (pen != null && r.Width > 1 && r.Height > 1)
                {
                    g.DrawRectangle(pen, r);
                }
            }
        }
    }

    /// <summary>An arrow from the top-left to the bottom-right corner of its bounds.</summary>
    public class AnnotationArrow : AnnotationObject
    {
        internal override void Draw(Graphics g)
        {
            var r = ObjectBounds;

            using (var pen = new Pen(Border.Color, Math.Max(1, Border.Width)) { CustomEndCap = new AdjustableArrowCap(4, 4) })
            {
                g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
            }
        }
    }

    /// <summary>A polygon through pixel vertices.</summary>
    public class AnnotationPolygon : AnnotationObject
    {
        public List<Point> Vertices { get; set; } = new List<Point>();

        public bool Closed { get; set; }

        internal override bool Contains(Point p)
        {
            if (Vertices == null || Vertices.Count < 3)
            {
                return false;
            }

            using (var path = new GraphicsPath())
            {
                path.AddPolygon(Vertices.ToArray());
                return path.IsVisible(p);
            }
        }

        internal override void Offset(int dx, int dy)
        {
            Vertices = Vertices.Select(v => new Point(v.X + dx, v.Y + dy)).ToList();
        }

        internal override void Draw(Graphics g)
        {
            if (Vertices == null || Vertices.Count < 2)
            {
                return;
            }

            var points = Vertices.ToArray();

            if (Closed && points.Length > 2)
            {
                using (var fill = CreateFill())
                {
                    g.FillPolygon(fill, points);
                }
            }

            using (var pen = CreatePen())
            {
                if (pen != null)
                {
                    if (Closed && points.Length > 2)
                    {
                        g.DrawPolygon(pen, points);
                    }
                    else
                    {
                        g.DrawLines(pen, points);
                    }
                }
            }
        }
    }

    /// <summary>A quarter of an ellipse, attached as (left, top, right, bottom): centred at (right, top), reaching up to
    /// bottom and across to left.</summary>
    public class AnnotationArc : AnnotationObject
    {
        private Rectangle Ellipse(out float start)
        {
            var r = ObjectBounds;
            var chart = Owner != null ? Owner.Chart : null;
            start = 270;

            if (chart == null || !IsAttached)
            {
                return r;
            }

            // The centre (right, top) is the lower left corner of the pixel bounds.
            var c = new Point(r.Left, r.Bottom);
            return new Rectangle(c.X - r.Width, c.Y - r.Height, 2 * r.Width, 2 * r.Height);
        }

        internal override bool Contains(Point p)
        {
            float start;
            var e = Ellipse(out start);
            double rx = e.Width / 2.0, ry = e.Height / 2.0;

            if (rx < 1 || ry < 1)
            {
                return false;
            }

            double dx = (p.X - (e.X + rx)) / rx, dy = (p.Y - (e.Y + ry)) / ry;
            double d = Math.Sqrt(dx * dx + dy * dy);
            return d <= 1.0 + 4 / Math.Min(rx, ry) && dx >= -0.05 && dy <= 0.05;
        }

        internal override void Draw(Graphics g)
        {
            float start;
            var e = Ellipse(out start);

            if (e.Width < 2 || e.Height < 2)
            {
                return;
            }

            using (var fill = CreateFill())
            {
                g.FillPie(fill, e, start, 90);
            }

            using (var pen = CreatePen())
            {
                if (pen != null)
                {
                    g.DrawArc(pen, e, start, 90);
                }
            }
        }
    }

    public class AnnotationObjectCollection : Collection<AnnotationObject>
    {
        private readonly Annotations owner;
        private readonly bool owns;

        internal AnnotationObjectCollection(Annotations owner, bool owns)
        {
            this.owner = owner;
            this.owns = owns;
        }

        public new bool Remove(AnnotationObject item)
        {
            bool removed = base.Remove(item);
            owner.Refresh();
            return removed;
        }

        protected override void InsertItem(int index, AnnotationObject item)
        {
            if (owns)
            {
                item.Owner = owner;
            }

            base.InsertItem(index, item);
            owner.Refresh();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.Refresh();
        }
    }

    public class AnnotationEventArgs : EventArgs
    {
        public AnnotationEventArgs(AnnotationObject obj) { Object = obj; }

        public AnnotationObject Object { get; private set; }
    }

    public delegate void AnnotationEventHandler(object sender, AnnotationEventArgs e);

    public class AnnotationCommandEventArgs : EventArgs
    {
        public AnnotationCommandEventArgs(int id) { ID = id; Handled = true; }

        public int ID { get; private set; }

        /// <summary>Set to false to let the built-in action of an internal command run.</summary>
        public bool Handled { get; set; }
    }

    public delegate void AnnotationCommandEventHandler(object sender, AnnotationCommandEventArgs e);

    /// <summary>
    /// The annotation layer of a chart (added to <see cref="Chart.Extensions"/>): its objects, its
    /// toolbar and commands, and the mouse handling that draws, selects, moves, resizes and deletes objects.
    /// Built-in commands: 25856 pointer (stop drawing), 25883 delete the selection, 25884 the object menu.
    /// </summary>
    public class Annotations : IChartExtension
    {
        internal const int PointerCommand = 25856, DeleteCommand = 25883, ObjectMenuCommand = 25884;

        public Annotations()
        {
            List = new AnnotationObjectCollection(this, true);
            SelectionList = new AnnotationObjectCollection(this, false);
            Commands = new CommandCollection(PointerCommand, DeleteCommand, ObjectMenuCommand);
            Commands[PointerCommand].Text = "Select";
            Commands[DeleteCommand].Text = "Delete";
            Commands[ObjectMenuCommand].Text = "Object";
            Commands[ObjectMenuCommand].SubCommands.Add(DeleteCommand);
            ToolBar = new ToolBar(Commands, ExecuteCommand);
            DefaultFillColor = Color.FromArgb(50, Color.LightBlue);
        }

        public event AnnotationEventHandler ObjectCreated;

        public event AnnotationCommandEventHandler UserCommand;

        public event AnnotationCommandEventHandler InternalCommand;

        public event EventHandler SelectionChanged;

        public event EventHandler SelectionDeleted;

        public event MouseEventHandler MouseDown;

        public event MouseEventHandler MouseMove;

        public event MouseEventHandler MouseUp;

        internal Chart Chart { get; private set; }

        public AnnotationObjectCollection List { get; private set; }

        public AnnotationObjectCollection SelectionList { get; private set; }

        public CommandCollection Commands { get; private set; }

        public ToolBar ToolBar { get; private set; }

        /// <summary>Type of the object the next mouse drag draws (null: none).</summary>
        public Type NewObjectType { get; set; }

        /// <summary>Lets the user draw, select, move, resize and delete objects with the mouse (off by default).</summary>
        public bool EnableUI { get; set; }

        public Color DefaultFillColor { get; set; }

        public void Attach(Chart chart)
        {
            Chart = chart;
            chart.AddAnnotations(this);
        }

        /// <summary>The topmost object under a pixel, or null.</summary>
        public AnnotationObject HitTest(int x, int y)
        {
            for (int i = List.Count - 1; i >= 0; i--)
            {
                if (List[i].Contains(new Point(x, y)))
                {
                    return List[i];
                }
            }

            return null;
        }

        internal void Refresh()
        {
            if (Chart != null)
            {
                Chart.Invalidate();
            }
        }

        internal void ExecuteCommand(int id)
        {
            var command = Commands.Find(id);

            if (command != null && command.IsCheckable)
            {
                command.Checked = !command.Checked;
            }

            var e = new AnnotationCommandEventArgs(id);
            bool builtIn = id == PointerCommand || id == DeleteCommand || id == ObjectMenuCommand;

            if (builtIn)
            {
                e.Handled = false;

                if (InternalCommand != null)
                {
                    InternalCommand(this, e);
                }

                if (!e.Handled)
                {
                    if (id == PointerCommand)
                    {
                        NewObjectType = null;
                    }
                    else if (id == DeleteCommand)
                    {
                        DeleteSelection();
                    }
                }
            }
            else if (UserCommand != null)
            {
                UserCommand(this, e);
            }
        }

        internal void DeleteSelection()
        {
            var deleted = SelectionList.Where(o => o.AllowModify || o.AllowMove).ToList();

            if (deleted.Count == 0)
            {
                return;
            }

            foreach (var o in deleted)
            {
                List.Remove(o);
                SelectionList.Remove(o);
            }

            if (SelectionDeleted != null)
            {
                SelectionDeleted(this, EventArgs.Empty);
            }
        }

        internal void Select(AnnotationObject obj)
        {
            if (SelectionList.Count == 1 && SelectionList[0] == obj)
            {
                return;
            }

            SelectionList.Clear();

            if (obj != null)
            {
                SelectionList.Add(obj);
            }

            OnSelectionChanged();
        }

        internal void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        internal AnnotationObject CreateObject(Rectangle bounds)
        {
            var obj = (AnnotationObject)Activator.CreateInstance(NewObjectType);
            obj.Color = DefaultFillColor;
            NewObjectType = null;
            List.Add(obj);
            obj.ObjectBounds = bounds;
            SelectionList.Clear();
            SelectionList.Add(obj);

            if (ObjectCreated != null)
            {
                ObjectCreated(this, new AnnotationEventArgs(obj));
            }

            return obj;
        }

        internal void RaiseMouse(int kind, MouseEventArgs e)
        {
            var handler = kind == 0 ? MouseDown : kind == 1 ? MouseMove : MouseUp;

            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
