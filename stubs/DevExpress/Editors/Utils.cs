// Stand-in for DevExpress.Utils (appearance, formatting, tool tips, image collections), written for this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Gives the editors and grid their appearance settings, value formatting through FormatInfo,
    /// tool tips, image lists, painting helpers and menu items. An appearance holds colours, a
    /// font, text layout, and Use flags that say which of those settings apply. Setting BackColor,
    /// ForeColor, BorderColor, Font or Image also turns on that setting's Use flag, and the flag
    /// change raises the appearance's Changed event. Changed is held back while a BeginUpdate is
    /// open and is raised again when EndUpdate brings the count back to zero. Tool tips go through
    /// a Windows Forms ToolTip as plain text, and a SuperToolTip becomes its item texts, one per
    /// line.
    /// </summary>
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum Locations { Default, Top, Bottom, Left, Right }

    /// <summary>Formats a value by FormatType and FormatString.</summary>
    public class FormatInfo
    {
        public event EventHandler Changed;
        private FormatType formatType;
        private string formatString = string.Empty;

        public FormatType FormatType { get { return formatType; } set { formatType = value; OnChanged(); } }
        public string FormatString { get { return formatString; } set { formatString = value ?? string.Empty; OnChanged(); } }
        public IFormatProvider Format { get; set; }

        public bool IsEmpty { get { return formatType == FormatType.None && string.IsNullOrEmpty(formatString); } }

        public virtual string GetDisplayText(object val)
        {
            if (val == null || val == DBNull.Value) return string.Empty;
            if (formatType == FormatType.None || string.IsNullOrEmpty(formatString))
                return Convert.ToString(val, CultureInfo.CurrentCulture);
            if (Format != null && Format is ICustomFormatter)
                return ((ICustomFormatter)Format).Format(formatString, val, Format);
            string fs = formatString.Contains("{") ? formatString : "{0:" + formatString + "}";
            try { return string.Format(Format ?? CultureInfo.CurrentCulture, fs, val); }
            catch (FormatException) { return Convert.ToString(val, CultureInfo.CurrentCulture); }
        }

        public void Assign(FormatInfo info)
        {
            if (info == null) return;
            formatType = info.formatType; formatString = info.formatString; Format = info.Format; OnChanged();
        }

        public void Reset() { formatType = FormatType.None; formatString = string.Empty; Format = null; OnChanged(); }

        protected void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public class AppearanceOptions
    {
        internal AppearanceObject Owner;
        private bool useFont, useForeColor, useBackColor, useBorderColor, useTextOptions, useImage;
        public bool UseFont { get { return useFont; } set { useFont = value; Changed(); } }
        public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; Changed(); } }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; Changed(); } }
        public bool UseBorderColor { get { return useBorderColor; } set { useBorderColor = value; Changed(); } }
        public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; Changed(); } }
        public bool UseImage { get { return useImage; } set { useImage = value; Changed(); } }
        private void Changed() { if (Owner != null) Owner.RaiseChanged(); }
        internal void Assign(AppearanceOptions o)
        {
            useFont = o.useFont; useForeColor = o.useForeColor; useBackColor = o.useBackColor;
            useBorderColor = o.useBorderColor; useTextOptions = o.useTextOptions; useImage = o.useImage;
        }
    }

    public class TextOptions
    {
        internal AppearanceObject Owner;
        private HorzAlignment h; private VertAlignment v; private WordWrap w; private Trimming t;
        public HorzAlignment HAlignment { get { return h; } set { h = value; Changed(); } }
        public VertAlignment VAlignment { get { return v; } set { v = value; Changed(); } }
        public WordWrap WordWrap { get { return w; } set { w = value; Changed(); } }
        public Trimming Trimming { get { return t; } set { t = value; Changed(); } }
        private void Changed() { if (Owner != null) { Owner.Options.UseTextOptions = true; } }
        internal void Assign(TextOptions o) { h = o.h; v = o.v; w = o.w; t = o.t; }

        /// <summary>The alignment as a Windows Forms content alignment.</summary>
        public ContentAlignment ToContentAlignment(ContentAlignment fallback)
        {
            int col = h == HorzAlignment.Near ? 0 : h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : -1;
            int row = v == VertAlignment.Top ? 0 : v == VertAlignment.Center ? 1 : v == VertAlignment.Bottom ? 2 : -1;
            int fb = (int)Math.Log((int)fallback, 2);
            if (col < 0) col = fb % 4;
            if (row < 0) row = fb / 4;
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        public StringFormat GetStringFormat()
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = h == HorzAlignment.Center ? StringAlignment.Center : h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            sf.LineAlignment = v == VertAlignment.Top ? StringAlignment.Near : v == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (w == WordWrap.NoWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            if (t == Trimming.EllipsisCharacter) sf.Trimming = StringTrimming.EllipsisCharacter;
            else if (t == Trimming.EllipsisWord) sf.Trimming = StringTrimming.EllipsisWord;
            return sf;
        }
    }

    /// <summary>Colours, font and text layout of a control or a part of one.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AppearanceObject : IDisposable
    {
        private Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        private Font font;
        private Image image;
        private int lockCount;
        private readonly AppearanceOptions options = new AppearanceOptions();
        private readonly TextOptions textOptions = new TextOptions();

        public event EventHandler Changed;

        public AppearanceObject() { options.Owner = this; textOptions.Owner = this; }
        public AppearanceObject(AppearanceObject source) : this() { if (source != null) Assign(source); }

        public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = true; } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; RaiseChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = true; } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; options.UseBorderColor = true; } }
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; options.UseFont = true; } }
        public Image Image { get { return image; } set { image = value; options.UseImage = true; } }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public AppearanceOptions Options { get { return options; } }
        public TextOptions TextOptions { get { return textOptions; } }

        public void BeginUpdate() { lockCount++; }
        public void EndUpdate() { if (--lockCount == 0) RaiseChanged(); }

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor;
            borderColor = source.borderColor; font = source.font; image = source.image; GradientMode = source.GradientMode;
            options.Assign(source.options); textOptions.Assign(source.textOptions);
            RaiseChanged();
        }

        public virtual void Reset()
        {
            backColor = backColor2 = foreColor = borderColor = Color.Empty; font = null; image = null;
            options.Assign(new AppearanceOptions()); textOptions.Assign(new TextOptions());
            RaiseChanged();
        }

        public void Combine(AppearanceObject other)
        {
            if (other == null) return;
            if (!options.UseBackColor && other.options.UseBackColor) BackColor = other.backColor;
            if (!options.UseForeColor && other.options.UseForeColor) ForeColor = other.foreColor;
            if (!options.UseFont && other.options.UseFont) Font = other.font;
        }

        public virtual object Clone() { return new AppearanceObject(this); }

        public Color GetBackColor() { return options.UseBackColor ? backColor : Color.Empty; }
        public Color GetForeColor() { return options.UseForeColor ? foreColor : Color.Empty; }
        public Font GetFont() { return options.UseFont ? Font : Control.DefaultFont; }
        public StringFormat GetStringFormat() { return textOptions.GetStringFormat(); }

        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds)
        {
            using (Brush b = new SolidBrush(foreColor.IsEmpty ? SystemColors.ControlText : foreColor))
                cache.Graphics.DrawString(text, Font, b, bounds, GetStringFormat());
        }

        public void FillRectangle(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds)
        {
            if (backColor.IsEmpty) return;
            using (Brush b = new SolidBrush(backColor)) cache.Graphics.FillRectangle(b, bounds);
        }

        internal void RaiseChanged()
        {
            if (lockCount == 0 && Changed != null) Changed(this, EventArgs.Empty);
        }

        /// <summary>Pushes the used settings of this appearance onto a Windows Forms control.</summary>
        public void ApplyTo(Control control)
        {
            if (control == null) return;
            if (options.UseBackColor && !backColor.IsEmpty)
            {
                try { control.BackColor = backColor; }
                catch (ArgumentException) { control.BackColor = Color.FromArgb(255, backColor); }
            }
            if (options.UseForeColor && !foreColor.IsEmpty && foreColor.A == 255) control.ForeColor = foreColor;
            if (options.UseFont && font != null) control.Font = font;
        }

        public void Dispose() { }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject source) : base(source) { }
        public override object Clone() { return new SerializableAppearanceObject(this); }
    }

    public class AppearanceDefault
    {
        public AppearanceDefault() { }
        public AppearanceDefault(Color foreColor, Color backColor) { ForeColor = foreColor; BackColor = backColor; }
        public AppearanceDefault(Color foreColor, Color backColor, HorzAlignment hAlignment) : this(foreColor, backColor) { HAlignment = hAlignment; }
        public AppearanceDefault(Color foreColor, Color backColor, Font font) : this(foreColor, backColor) { Font = font; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    /// <summary>A point with float coordinates (report control locations).</summary>
    [Serializable]
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
        public static PointFloat Empty { get { return new PointFloat(); } }
        public bool IsEmpty { get { return X == 0 && Y == 0; } }
        public PointF ToPointF() { return new PointF(X, Y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", X, Y); }
    }

    public struct KeyShortcut
    {
        private readonly Keys key;
        public KeyShortcut(Keys key) { this.key = key; }
        public Keys Key { get { return key; } }
        public bool IsExist { get { return key != Keys.None; } }
        public static KeyShortcut Empty { get { return new KeyShortcut(Keys.None); } }
        public override string ToString() { return IsExist ? new KeysConverter().ConvertToString(key) : string.Empty; }
    }

    /// <summary>A list of images addressed by index.</summary>
    public class ImageCollection : Component
    {
        private readonly List<Image> images = new List<Image>();
        public ImageCollection() { }
        public ImageCollection(IContainer container) { if (container != null) container.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionStreamer ImageStream { get; set; }
        public List<Image> Images { get { return images; } }
        public void AddImage(Image image) { images.Add(image); }
        /// <summary>
        /// The name is dropped in this stub and the image is reachable only by index, unlike
        /// DevExpress, which keeps the name as the image's key.
        /// </summary>
        public void AddImage(Image image, string name) { images.Add(image); }
    }

    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer() { }
        /// <summary>
        /// In this stub the streamer carries no image data and reads nothing from the owner, unlike
        /// DevExpress, where it holds the collection's serialized images.
        /// </summary>
        public ImageCollectionStreamer(ImageCollection owner) { }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public Font Font { get { return Appearance.Options.UseFont ? Appearance.Font : Control.DefaultFont; } }
        public bool AllowHtmlText { get; set; }
        public override string ToString() { return Text; }
    }

    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class ToolTipItemCollection : List<ToolTipItem>
    {
        public ToolTipItem Add(string text) { ToolTipItem item = new ToolTipItem { Text = text }; Add(item); return item; }
        public ToolTipTitleItem AddTitle(string text) { ToolTipTitleItem item = new ToolTipTitleItem { Text = text }; Add(item); return item; }
        public void AddSeparator() { Add(new ToolTipSeparatorItem()); }
    }

    /// <summary>A tool tip made of several items; shown as their texts one per line.</summary>
    public class SuperToolTip
    {
        private readonly ToolTipItemCollection items = new ToolTipItemCollection();
        public ToolTipItemCollection Items { get { return items; } }
        public bool AllowHtmlText { get; set; }
        public int MaxWidth { get; set; }
        public bool IsEmpty { get { return items.Count == 0; } }
        public override string ToString()
        {
            List<string> lines = new List<string>();
            foreach (ToolTipItem i in items) if (!string.IsNullOrEmpty(i.Text)) lines.Add(i.Text);
            return string.Join(Environment.NewLine, lines.ToArray());
        }
    }

    public enum ToolTipType { Default, Standard, SuperTip }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipLocation { Default, Fixed, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, RightTop }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public ToolTipControlInfo(object obj, string text, string title, bool immediateToolTip, ToolTipIconType iconType) : this(obj, text, title) { ImmediateToolTip = immediateToolTip; IconType = iconType; }
        public ToolTipControlInfo(object obj, string text, bool immediateToolTip, ToolTipIconType iconType) : this(obj, text) { ImmediateToolTip = immediateToolTip; IconType = iconType; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public Point ToolTipPosition { get; set; } = new Point(-10000, -10000);
        public bool Interval { get; set; }
        public bool ImmediateToolTip { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        {
            SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition;
        }
        public Control SelectedControl { get; private set; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public bool Show { get; set; } = true;
        public bool ShowBeak { get; set; }
        public bool AllowHtmlText { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
    }
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    /// <summary>Shows tool tips for controls, asking GetActiveObjectInfo for the text under the mouse.</summary>
    public class ToolTipController : Component
    {
        private static ToolTipController defaultController;
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();
        private readonly HashSet<Control> hooked = new HashSet<Control>();
        private object lastObject;

        public ToolTipController() { }
        public ToolTipController(IContainer container) : this() { if (container != null) container.Add(this); }

        public static ToolTipController DefaultController
        {
            get { return defaultController ?? (defaultController = new ToolTipController()); }
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;

        public int InitialDelay { get { return toolTip.InitialDelay; } set { toolTip.InitialDelay = value; } }
        public int ReshowDelay { get { return toolTip.ReshowDelay; } set { toolTip.ReshowDelay = value; } }
        public int AutoPopDelay { get { return toolTip.AutoPopDelay; } set { toolTip.AutoPopDelay = value; } }
        public bool Active { get { return toolTip.Active; } set { toolTip.Active = value; } }
        /// <summary>
        /// In this stub AllowHtmlText, ToolTipType, Rounded, ShowBeak and Appearance are only
        /// stored and have no effect on display, because the text goes to a plain Windows Forms
        /// ToolTip; DevExpress draws its own tool tip window that uses these settings.
        /// </summary>
        public bool AllowHtmlText { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public void SetToolTip(Control control, string text)
        {
            texts[control] = text;
            toolTip.SetToolTip(control, text);
            Hook(control);
        }

        public string GetToolTip(Control control)
        {
            string t; return texts.TryGetValue(control, out t) ? t : null;
        }

        /// <summary>
        /// In this stub the super tip is flattened to the texts of its items, so images, separators
        /// and title styling are lost; DevExpress shows the items laid out in its own tool tip
        /// window.
        /// </summary>
        public void SetSuperTip(Control control, SuperToolTip tip) { SetToolTip(control, tip == null ? null : tip.ToString()); }

        /// <summary>Makes the controller ask GetActiveObjectInfo when the mouse moves over the control.</summary>
        public void Hook(Control control)
        {
            if (control == null || !hooked.Add(control)) return;
            control.MouseMove += ControlMouseMove;
            control.MouseLeave += (s, e) => { lastObject = null; HideHint(); };
        }

        private void ControlMouseMove(object sender, MouseEventArgs e)
        {
            if (GetActiveObjectInfo == null) return;
            Control c = (Control)sender;
            ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(c, null, null, e.Location);
            GetActiveObjectInfo(this, args);
            if (args.Info == null) { if (lastObject != null) { lastObject = null; toolTip.Hide(c); } return; }
            if (Equals(args.Info.Object, lastObject)) return;
            lastObject = args.Info.Object;
            string text = args.Info.SuperTip != null ? args.Info.SuperTip.ToString() : args.Info.Text;
            if (!string.IsNullOrEmpty(args.Info.Title)) text = args.Info.Title + Environment.NewLine + text;
            ShowText(c, text, new Point(e.X + 12, e.Y + 18));
        }

        private void ShowText(Control c, string text, Point clientPoint)
        {
            ToolTipControllerShowEventArgs show = new ToolTipControllerShowEventArgs { SelectedControl = c, ToolTip = text };
            if (BeforeShow != null) BeforeShow(this, show);
            if (!show.Show || string.IsNullOrEmpty(show.ToolTip)) return;
            toolTip.Show(show.ToolTip, c, clientPoint, Math.Max(AutoPopDelay, 5000));
        }

        public void ShowHint(string text, Point screenPoint)
        {
            Form f = Form.ActiveForm;
            if (f == null || string.IsNullOrEmpty(text)) return;
            ShowText(f, text, f.PointToClient(screenPoint));
        }

        public void ShowHint(string text) { ShowHint(text, Cursor.Position + new Size(12, 18)); }

        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPoint)
        {
            if (args == null) return;
            string text = args.SuperTip != null ? args.SuperTip.ToString() : args.ToolTip;
            if (!string.IsNullOrEmpty(args.Title)) text = args.Title + Environment.NewLine + text;
            ShowHint(text, screenPoint);
        }

        public void ShowHint(ToolTipControlInfo info)
        {
            if (info == null) return;
            // The Title of the info is not shown by this stub, unlike DevExpress, which shows it
            // above the text.
            ShowHint(info.SuperTip != null ? info.SuperTip.ToString() : info.Text, Cursor.Position);
        }

        public ToolTipControllerShowEventArgs CreateShowArgs() { return new ToolTipControllerShowEventArgs(); }

        public void HideHint()
        {
            Form f = Form.ActiveForm;
            if (f != null) toolTip.Hide(f);
            foreach (Control c in hooked) toolTip.Hide(c);
        }

        protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
        public static DXMouseEventArgs GetMouseArgs(Control control, EventArgs e)
        {
            MouseEventArgs m = e as MouseEventArgs;
            if (m != null) return GetMouseArgs(m);
            Point p = control.PointToClient(Control.MousePosition);
            return new DXMouseEventArgs(Control.MouseButtons, 1, p.X, p.Y, 0);
        }
    }
}

namespace DevExpress.Utils.Controls
{
    public interface IXtraResizableControl
    {
        event System.EventHandler Changed;
        System.Drawing.Size MinSize { get; }
        System.Drawing.Size MaxSize { get; }
        bool IsCaptionVisible { get; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Holds the Graphics a painter draws on.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { PaintArgs = e; }
        public Graphics Graphics { get; private set; }
        public PaintEventArgs PaintArgs { get; private set; }
        /// <summary>
        /// In this stub each call makes a new brush, just as GetPen and GetFont make a new pen and
        /// font, and Dispose releases none of them; DevExpress's GraphicsCache keeps these objects
        /// for reuse and frees them when the cache is disposed.
        /// </summary>
        public Brush GetSolidBrush(Color color) { return new SolidBrush(color); }
        public Pen GetPen(Color color) { return new Pen(color); }
        public Font GetFont(Font font, FontStyle style) { return new Font(font, style); }
        public void FillRectangle(Color color, Rectangle r) { using (Brush b = new SolidBrush(color)) Graphics.FillRectangle(b, r); }
        public void DrawString(string text, Font font, Brush brush, Rectangle r, StringFormat sf) { Graphics.DrawString(text, font, brush, r, sf); }
        public SizeF CalcTextSize(string text, Font font, StringFormat sf, int maxWidth) { return Graphics.MeasureString(text, font, maxWidth, sf); }
        public void Dispose() { }
    }

    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(Rectangle bounds) { Bounds = bounds; }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache == null ? null : Cache.Graphics; } }
    }

    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public StyleObjectInfoArgs() { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : base(bounds) { Cache = cache; Appearance = appearance; }
        public AppearanceObject Appearance { get; set; }
    }

    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);
        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }

        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return;
            GraphicsCache old = e.Cache;
            e.Cache = cache;
            try { painter.DrawObject(e); } finally { e.Cache = old; }
        }
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, System.EventHandler click) { Caption = caption; Click += click; }
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public System.Drawing.Image Image { get; set; }
        public object Tag { get; set; }
        public event System.EventHandler Click;
        public void PerformClick() { if (Click != null) Click(this, System.EventArgs.Empty); }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public bool Checked { get; set; }
    }

    public class DXMenuItemCollection : System.Collections.Generic.List<DXMenuItem> { }

    public class DXPopupMenu : DXMenuItem
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
    }
}
