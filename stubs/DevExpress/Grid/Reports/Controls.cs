// Stand-in for DevExpress.XtraReports.UI report controls (labels, tables, lines, pictures, styles, bindings), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

    [Flags]
    public enum HorizontalAnchorStyles { None = 0, Left = 1, Right = 2, Both = 3 }

    [Flags]
    public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = 3 }

    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }

    public class DrawEventArgs : EventArgs
    {
        public DrawEventArgs(IGraphics graphics, RectangleF bounds, VisualBrick brick)
        {
            UniGraphics = graphics;
            Bounds = bounds;
            Brick = brick;
        }

        public IGraphics UniGraphics { get; private set; }
        public RectangleF Bounds { get; private set; }
        public VisualBrick Brick { get; private set; }
    }

    public delegate void DrawEventHandler(object sender, DrawEventArgs e);

    /// <summary>Appearance values shared by controls; a value that was never set does not apply.</summary>
    public class XRControlStyle : Component
    {
        internal Font font;
        internal Color? foreColor, backColor, borderColor;
        internal BorderSide? borders;
        internal float? borderWidth;
        internal PaddingInfo? padding;
        internal TextAlignment? textAlignment;

        public string Name { get; set; }
        public Font Font { get { return font; } set { font = value; } }
        public Color ForeColor { get { return foreColor ?? Color.Empty; } set { foreColor = value; } }
        public Color BackColor { get { return backColor ?? Color.Empty; } set { backColor = value; } }
        public Color BorderColor { get { return borderColor ?? Color.Empty; } set { borderColor = value; } }
        public BorderSide Borders { get { return borders ?? BorderSide.None; } set { borders = value; } }
        public float BorderWidth { get { return borderWidth ?? 1f; } set { borderWidth = value; } }
        public PaddingInfo Padding { get { return padding ?? PaddingInfo.Empty; } set { padding = value; } }
        public TextAlignment TextAlignment { get { return textAlignment ?? TextAlignment.TopLeft; } set { textAlignment = value; } }
    }

    public class XRControlStyleSheet : Collection<XRControlStyle>
    {
        public XRControlStyle this[string name] { get { return string.IsNullOrEmpty(name) ? null : this.FirstOrDefault(s => s.Name == name); } }

        public void AddRange(XRControlStyle[] styles) { foreach (var s in styles) Add(s); }
    }

    public class XRControlStyles
    {
        public XRControlStyle Style { get; set; }
    }

    /// <summary>Whether the style's value wins over the control's own one, per property.</summary>
    public class StylePriority
    {
        public StylePriority()
        {
            UseFont = UseForeColor = UseBackColor = UseBorderColor = UseBorders = UseBorderWidth = UsePadding = UseTextAlignment = true;
        }

        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseBorders { get; set; }
        public bool UseBorderWidth { get; set; }
        public bool UsePadding { get; set; }
        public bool UseTextAlignment { get; set; }
    }

    public class FormattingRule : Component
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class FormattingRuleSheet : Collection<FormattingRule>
    {
        public void AddRange(FormattingRule[] rules) { foreach (var r in rules) Add(r); }
    }

    /// <summary>Binds a control property to a data member or to a parameter.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, string.Empty) { }

        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember ?? string.Empty;
            FormatString = formatString ?? string.Empty;
        }

        public XRBinding(Parameter parameter, string propertyName, string formatString) : this(propertyName, null, string.Empty, formatString)
        {
            Parameter = parameter;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public string FormatString { get; set; }
        public Parameter Parameter { get; private set; }
        public XRControl Control { get; internal set; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        private readonly XRControl owner;

        internal XRBindingCollection(XRControl owner) { this.owner = owner; }

        public XRBinding this[string propertyName] { get { return this.FirstOrDefault(b => b.PropertyName == propertyName); } }

        public void AddRange(XRBinding[] bindings) { foreach (var b in bindings) Add(b); }

        public XRBinding Add(string propertyName, object dataSource, string dataMember)
        {
            var b = new XRBinding(propertyName, dataSource, dataMember);
            Add(b);
            return b;
        }

        protected override void InsertItem(int index, XRBinding item)
        {
            item.Control = owner;
            base.InsertItem(index, item);
        }
    }

    public class XRControlCollection : Collection<XRControl>
    {
        private readonly XRControl owner;

        internal XRControlCollection(XRControl owner) { this.owner = owner; }

        public XRControl this[string name] { get { return this.FirstOrDefault(c => c.Name == name); } }

        public void AddRange(XRControl[] controls) { foreach (var c in controls) Add(c); }

        public void SetChildIndex(XRControl control, int index)
        {
            if (!Remove(control)) return;
            Insert(Math.Max(0, Math.Min(index, Count)), control);
        }

        protected override void InsertItem(int index, XRControl item)
        {
            if (item.Parent != null && item.Parent != owner) item.Parent.Controls.Remove(item);
            item.Parent = owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    /// <summary>A report element: position and size in its Dpi's units, appearance inherited from its parent.</summary>
    public class XRControl : Component
    {
        private readonly XRControlCollection controls;
        private readonly XRBindingCollection dataBindings;
        private readonly XRControlStyles styles = new XRControlStyles();
        private readonly StylePriority stylePriority = new StylePriority();
        private Font font;
        private Color? foreColor, backColor, borderColor;
        private BorderSide? borders;
        private float? borderWidth, dpi;
        private PaddingInfo? padding;
        private TextAlignment? textAlignment;
        private float x, y, width, height;
        internal bool widthSet, heightSet;

        public XRControl()
        {
            controls = new XRControlCollection(this);
            dataBindings = new XRBindingCollection(this);
            Visible = true;
            CanGrow = true;
            WordWrap = true;
            Text = string.Empty;
        }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; }
        public bool Multiline { get; set; }
        public bool AutoWidth { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public XRControl Parent { get; internal set; }
        public XRControlCollection Controls { get { return controls; } }
        public XRBindingCollection DataBindings { get { return dataBindings; } }
        public XRControlStyles Styles { get { return styles; } }
        public StylePriority StylePriority { get { return stylePriority; } }
        public string StyleName { get; set; }
        public string EvenStyleName { get; set; }
        public string OddStyleName { get; set; }

        public event PrintEventHandler BeforePrint;
        public event EventHandler AfterPrint;
        public event DrawEventHandler Draw;

        public virtual float Dpi
        {
            get { return dpi ?? (Parent != null ? Parent.Dpi : 100f); }
            set { dpi = value; }
        }

        public PointFloat LocationFloat { get { return new PointFloat(x, y); } set { x = value.X; y = value.Y; } }
        public Point Location { get { return new Point((int)x, (int)y); } set { x = value.X; y = value.Y; } }
        public SizeF SizeF { get { return new SizeF(WidthF, HeightF); } set { WidthF = value.Width; HeightF = value.Height; } }
        public Size Size { get { return new Size(Width, Height); } set { WidthF = value.Width; HeightF = value.Height; } }
        public float LeftF { get { return x; } set { x = value; } }
        public float TopF { get { return y; } set { y = value; } }
        public int Left { get { return (int)x; } set { x = value; } }
        public int Top { get { return (int)y; } set { y = value; } }
        public int Right { get { return (int)(x + WidthF); } }
        public int Bottom { get { return (int)(y + HeightF); } }
        public virtual float WidthF { get { return width; } set { width = value; widthSet = true; } }
        public virtual float HeightF { get { return height; } set { height = value; heightSet = true; } }
        public int Width { get { return (int)Math.Round(WidthF); } set { WidthF = value; } }
        public int Height { get { return (int)Math.Round(HeightF); } set { HeightF = value; } }

        /// <summary>The style in force: the odd or even row style (the first data row counts as odd), else Style, else StyleName.</summary>
        internal XRControlStyle Style
        {
            get
            {
                XtraReport root = RootReport;
                XtraReportBase report = Report;
                if (root != null && report != null && (!string.IsNullOrEmpty(EvenStyleName) || !string.IsNullOrEmpty(OddStyleName)))
                {
                    XRControlStyle rowStyle = root.StyleSheet[report.CurrentIndex % 2 == 0 ? OddStyleName : EvenStyleName];
                    if (rowStyle != null) return rowStyle;
                }
                if (styles.Style != null) return styles.Style;
                return root != null && !string.IsNullOrEmpty(StyleName) ? root.StyleSheet[StyleName] : null;
            }
        }

        private T Pick<T>(T? own, Func<XRControlStyle, T?> fromStyle, bool useStyle, Func<XRControl, T> inherited, T fallback) where T : struct
        {
            XRControlStyle s = Style;
            if (s != null && useStyle && fromStyle(s).HasValue) return fromStyle(s).Value;
            if (own.HasValue) return own.Value;
            if (s != null && fromStyle(s).HasValue) return fromStyle(s).Value;
            return Parent != null ? inherited(Parent) : fallback;
        }

        public virtual Font Font
        {
            get
            {
                XRControlStyle s = Style;
                if (s != null && s.font != null && (stylePriority.UseFont || font == null)) return s.font;
                return font ?? (Parent != null ? Parent.Font : new Font("Times New Roman", 9.75f));
            }
            set { font = value; }
        }

        public virtual Color ForeColor { get { return Pick(foreColor, s => s.foreColor, stylePriority.UseForeColor, p => p.ForeColor, Color.Black); } set { foreColor = value; } }
        public virtual Color BackColor { get { return Pick(backColor, s => s.backColor, stylePriority.UseBackColor, p => p.BackColor, Color.Transparent); } set { backColor = value; } }
        public virtual Color BorderColor { get { return Pick(borderColor, s => s.borderColor, stylePriority.UseBorderColor, p => p.BorderColor, Color.Black); } set { borderColor = value; } }
        public virtual BorderSide Borders { get { return Pick(borders, s => s.borders, stylePriority.UseBorders, p => p.Borders, BorderSide.None); } set { borders = value; } }
        public virtual float BorderWidth { get { return Pick(borderWidth, s => s.borderWidth, stylePriority.UseBorderWidth, p => p.BorderWidth, 1f); } set { borderWidth = value; } }
        public virtual PaddingInfo Padding { get { return Pick(padding, s => s.padding, stylePriority.UsePadding, p => p.Padding, PaddingInfo.Empty); } set { padding = value; } }
        public virtual TextAlignment TextAlignment { get { return Pick(textAlignment, s => s.textAlignment, stylePriority.UseTextAlignment, p => p.TextAlignment, TextAlignment.TopLeft); } set { textAlignment = value; } }

        public Band Band
        {
            get
            {
                XRControl c = this;
                while (c != null && !(c is Band)) c = c.Parent;
                return (Band)c;
            }
        }

        public XtraReportBase Report
        {
            get
            {
                XRControl c = Parent;
                while (c != null && !(c is XtraReportBase)) c = c.Parent;
                return (XtraReportBase)c;
            }
        }

        public XtraReport RootReport
        {
            get
            {
                XRControl c = this;
                while (c.Parent != null) c = c.Parent;
                return c as XtraReport;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Raises BeforePrint; true when a handler cancelled printing the control.</summary>
        internal bool RaiseBeforePrint()
        {
            var e = new PrintEventArgs();
            if (BeforePrint != null) BeforePrint(this, e);
            return e.Cancel;
        }

        internal void RaiseAfterPrint() { if (AfterPrint != null) AfterPrint(this, EventArgs.Empty); }

        internal bool HasDraw { get { return Draw != null; } }

        internal void RaiseDraw(DrawEventArgs e) { if (Draw != null) Draw(this, e); }

        /// <summary>Sets a bound property from its data value.</summary>
        internal virtual void ApplyBinding(XRBinding binding, object value)
        {
            if (binding.PropertyName == "Text")
            {
                Text = value == null || value == DBNull.Value ? string.Empty : XtraPrinting.Document.Format(binding.FormatString, value);
                return;
            }
            var prop = TypeDescriptor.GetProperties(this)[binding.PropertyName];
            if (prop == null || prop.IsReadOnly) return;
            if (value != null && !prop.PropertyType.IsInstanceOfType(value))
            {
                try { value = prop.Converter.ConvertFrom(value); }
                catch (Exception) { return; }
            }
            prop.SetValue(this, value);
        }
    }

    public class XRLabel : XRControl
    {
    }

    public class XRCheckBox : XRControl
    {
        public bool Checked { get; set; }
        /// <summary>
        /// Setting CheckState to Indeterminate gives Unchecked here, because only the Checked flag
        /// is stored; DevExpress keeps Indeterminate as a third state.
        /// </summary>
        public CheckState CheckState { get { return Checked ? CheckState.Checked : CheckState.Unchecked; } set { Checked = value == CheckState.Checked; } }

        internal override void ApplyBinding(XRBinding binding, object value)
        {
            if (binding.PropertyName == "Checked" || binding.PropertyName == "CheckState")
                Checked = value is bool ? (bool)value : value != null && value != DBNull.Value && Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            else base.ApplyBinding(binding, value);
        }
    }

    public enum CheckState { Unchecked, Checked, Indeterminate }

    public class XRLine : XRControl
    {
        public XRLine() { LineWidth = 1; }
        public int LineWidth { get; set; }
        public LineDirection LineDirection { get; set; }
        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public string ImageUrl { get; set; }
        public ImageSizeMode Sizing { get; set; }

        /// <summary>The image to print: the one set, else the one ImageUrl names (a file path or URI).</summary>
        internal Image ResolveImage()
        {
            if (Image != null || string.IsNullOrEmpty(ImageUrl)) return Image;
            try
            {
                string path = ImageUrl;
                Uri uri;
                // Only a local file path or a file URI loads an image here; a web address finds no
                // file and gives null, whereas DevExpress also loads images from URLs.
                if (Uri.TryCreate(ImageUrl, UriKind.Absolute, out uri) && uri.IsFile) path = uri.LocalPath;
                if (System.IO.File.Exists(path))
                    using (var s = System.IO.File.OpenRead(path)) return new Bitmap(Image.FromStream(s));
            }
            catch (Exception) { }
            return null;
        }
    }

    public class XRPageInfo : XRControl
    {
        public XRPageInfo() { PageInfo = PageInfo.NumberOfTotal; StartPageNumber = 1; }
        public PageInfo PageInfo { get; set; }
        public string Format { get; set; }
        public int StartPageNumber { get; set; }

        internal string GetText(int pageIndex, int pageCount)
        {
            int no = pageIndex + StartPageNumber;
            switch (PageInfo)
            {
                case PageInfo.Number:
                    return XtraPrinting.Document.Format(string.IsNullOrEmpty(Format) ? "{0}" : Format, no);
                case PageInfo.NumberOfTotal:
                    return string.Format(System.Globalization.CultureInfo.CurrentCulture, string.IsNullOrEmpty(Format) ? "{0} / {1}" : Format, no, pageCount + StartPageNumber - 1);
                case PageInfo.DateTime:
                    return XtraPrinting.Document.Format(string.IsNullOrEmpty(Format) ? "{0}" : Format, DateTime.Now);
                case PageInfo.UserName:
                    return XtraPrinting.Document.Format(string.IsNullOrEmpty(Format) ? "{0}" : Format, Environment.UserName);
                case PageInfo.Total:
                    return XtraPrinting.Document.Format(string.IsNullOrEmpty(Format) ? "{0}" : Format, pageCount);
                default:
                    return Text;
            }
        }
    }

    /// <summary>Prints a Windows Forms control: a grid as its rows, anything else as its picture.</summary>
    public class WinControlContainer : XRControl
    {
        public System.Windows.Forms.Control WinControl { get; set; }
        public WinControlPrintMode PrintMode { get; set; }
    }

    public enum WinControlPrintMode { Default, AsImage, AsBricks }

    public class XRPanel : XRControl
    {
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        private readonly XRTableRowCollection rows;

        public XRTable() { rows = new XRTableRowCollection(this); }

        public XRTableRowCollection Rows { get { return rows; } }

        public void DeleteColumn(XRTableCell cell)
        {
            XRTableRow row = cell.Row;
            if (row == null) return;
            int index = row.Cells.IndexOf(cell);
            foreach (XRTableRow r in rows)
                if (index >= 0 && index < r.Cells.Count) r.Cells.RemoveAt(index);
        }

        /// <summary>Fits the table to its rows: the sum of row heights, the widest row.</summary>
        public void AdjustSize()
        {
            if (rows.Count == 0) return;
            float h = rows.Sum(r => r.heightSet ? r.HeightF : 25f * 100f / Dpi);
            HeightF = h;
        }
    }

    public class XRTableRowCollection : Collection<XRTableRow>
    {
        private readonly XRTable owner;

        internal XRTableRowCollection(XRTable owner) { this.owner = owner; }

        public void AddRange(XRTableRow[] items) { foreach (var r in items) Add(r); }

        public XRTableRow FirstRow { get { return Count > 0 ? this[0] : null; } }
        public XRTableRow LastRow { get { return Count > 0 ? this[Count - 1] : null; } }

        protected override void InsertItem(int index, XRTableRow item)
        {
            base.InsertItem(index, item);
            owner.Controls.Add(item);
        }

        protected override void RemoveItem(int index)
        {
            owner.Controls.Remove(this[index]);
            base.RemoveItem(index);
        }
    }

    public class XRTableRow : XRControl
    {
        private readonly XRTableCellCollection cells;

        public XRTableRow() { cells = new XRTableCellCollection(this); Weight = 1; }

        public XRTableCellCollection Cells { get { return cells; } }
        public double Weight { get; set; }
        public XRTable Table { get { return Parent as XRTable; } }
    }

    public class XRTableCellCollection : Collection<XRTableCell>
    {
        private readonly XRTableRow owner;

        internal XRTableCellCollection(XRTableRow owner) { this.owner = owner; }

        public void AddRange(XRTableCell[] items) { foreach (var c in items) Add(c); }

        protected override void InsertItem(int index, XRTableCell item)
        {
            base.InsertItem(index, item);
            owner.Controls.Add(item);
        }

        protected override void RemoveItem(int index)
        {
            owner.Controls.Remove(this[index]);
            base.RemoveItem(index);
        }
    }

    public class XRTableCell : XRLabel
    {
        public XRTableCell() { Weight = 1; }
        public double Weight { get; set; }
        public XRTableRow Row { get { return Parent as XRTableRow; } }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public Parameter() { Type = typeof(string); Visible = true; }
        public string Name { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public Type Type { get; set; }
        public bool Visible { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name] { get { return this.FirstOrDefault(p => p.Name == name); } }

        public void AddRange(Parameter[] parameters) { foreach (var p in parameters) Add(p); }
    }
}
