// Stand-in for DevExpress.XtraEditors forms, panels, labels and buttons, written for this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>Keeps a control's colours in step with its Appearance and LookAndFeel.</summary>
    internal static class StyleBinder
    {
        public static void Bind(Control control, AppearanceObject appearance, UserLookAndFeel lookAndFeel, string backName, string foreName)
        {
            // A derived control's BackColor override may touch its own child controls, which do not
            // exist yet while the base constructor or its InitializeComponent (setting Appearance)
            // runs, before the control is created; the colour itself is already set by then.
            EventHandler apply = (s, e) =>
            {
                try { LookAndFeelColors.Apply(control, lookAndFeel, appearance, backName, foreName); }
                catch (NullReferenceException) { if (control.Created) throw; }
            };
            if (appearance != null) appearance.Changed += apply;
            if (lookAndFeel != null)
            {
                lookAndFeel.StyleChanged += apply;
                control.Disposed += (s, e) => lookAndFeel.Dispose();
            }
            apply(null, EventArgs.Empty);
        }
    }

    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight, BeforeText, AfterText, AboveText, BelowText }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum LineLocation { Default, Left, Right, Top, Bottom, Center }
    public enum LineOrientation { Default, Horizontal, Vertical }
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    /// <summary>A form with Appearance and LookAndFeel.</summary>
    public class XtraForm : Form
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;

        public XtraForm()
        {
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, "Control", "ControlText");
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance { get { return appearance; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public bool AllowFormSkin { get; set; } = true;
        public bool AllowMdiBar { get; set; }

        /// <summary>
        /// A dialog shown again starts without a result, as .NET's ShowDialog sees to; Mono's keeps
        /// the last one, and the buttons then no longer close it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (Modal) DialogResult = DialogResult.None;
            base.OnLoad(e);
        }
    }

    public class XtraUserControl : UserControl
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;

        public XtraUserControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, "Control", "ControlText");
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance { get { return appearance; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;

        public XtraScrollableControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            AutoScroll = true;
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, "Control", "ControlText");
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public bool FireScrollEventOnMouseWheel { get; set; }

        /// <summary>When false, focusing a child does not scroll it into view.</summary>
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;

        protected override Point ScrollToControl(Control activeControl)
        {
            return AlwaysScrollActiveControlIntoView ? base.ScrollToControl(activeControl) : DisplayRectangle.Location;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (FireScrollEventOnMouseWheel)
                OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, -AutoScrollPosition.Y, ScrollOrientation.VerticalScroll));
        }
    }

    /// <summary>A panel with a border style from BorderStyles.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, "Control", "ControlText");
            appearance.Changed += (s, e) => Invalidate();
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public new BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; Invalidate(); } }
        public void BeginInit() { }
        public void EndInit() { }
        public string ContentImage { get; set; }
        /// <summary>Whether a disabled panel is painted greyed.</summary>
        public bool UseDisabledStatePainter { get; set; } = true;

        protected bool HasBorder { get { return borderStyle != BorderStyles.NoBorder; } }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                if (HasBorder) r.Inflate(-1, -1);
                return r;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Enabled && UseDisabledStatePainter)
                using (Brush b = new SolidBrush(Color.FromArgb(96, SystemColors.Control))) e.Graphics.FillRectangle(b, ClientRectangle);
            if (!HasBorder) return;
            Color c = appearance.Options.UseBorderColor && !appearance.BorderColor.IsEmpty ? appearance.BorderColor : SystemColors.ControlDark;
            if (borderStyle == BorderStyles.Style3D)
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
            else
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, c, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>A panel with a caption bar.</summary>
    public class GroupControl : PanelControl
    {
        private bool showCaption = true;
        private readonly AppearanceObject appearanceCaption = new AppearanceObject();

        public GroupControl()
        {
            appearanceCaption.Changed += (s, e) => { PerformLayout(); Invalidate(); };
        }

        public bool ShowCaption { get { return showCaption; } set { showCaption = value; PerformLayout(); Invalidate(); } }
        public AppearanceObject AppearanceCaption { get { return appearanceCaption; } }
        public HorzAlignment CaptionLocation { get; set; }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected int CaptionHeight
        {
            get { return showCaption ? CaptionFont.Height + 6 : 0; }
        }

        private Font CaptionFont { get { return appearanceCaption.Options.UseFont ? appearanceCaption.Font : Font; } }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                int h = CaptionHeight;
                return new Rectangle(r.X, r.Y + h, r.Width, Math.Max(0, r.Height - h));
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            Rectangle header = new Rectangle(1, 1, Width - 2, CaptionHeight - 1);
            using (Brush b = new SolidBrush(ControlPaint.Dark(BackColor, 0.05f))) e.Graphics.FillRectangle(b, header);
            Color fore = appearanceCaption.Options.UseForeColor ? appearanceCaption.ForeColor : ForeColor;
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, Rectangle.Inflate(header, -4, 0), Enabled ? fore : SystemColors.GrayText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A text label with Appearance, tool tip and auto-size modes.</summary>
    public class LabelControl : Label
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;

        public LabelControl()
        {
            AutoSize = true;
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, null, "ControlText");
            appearance.Changed += (s, e) => ApplyTextOptions();
            BackColor = Color.Transparent;
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public LineLocation LineLocation { get; set; }
        public LineOrientation LineOrientation { get; set; }
        /// <summary>
        /// The line settings are only stored and never drawn in this stub, unlike DevExpress, where
        /// LineVisible draws a line beside the label text placed by LineLocation and
        /// LineOrientation.
        /// </summary>
        public bool LineVisible { get; set; }
        /// <summary>
        /// AllowHtmlString is stored but ignored in this stub, so tags in Text show as plain
        /// characters, unlike DevExpress, which formats HTML-style tags in the text when it is
        /// true.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public bool ShowToolTips { get; set; } = true;
        /// <summary>
        /// SuperTip and ToolTipController are stored but never shown or consulted in this stub,
        /// unlike DevExpress; only the plain ToolTip text reaches a WinForms ToolTip.
        /// </summary>
        public SuperToolTip SuperTip { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }

        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; toolTip.SetToolTip(this, ShowToolTips ? value : null); }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                base.AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        /// <summary>The size the text needs on one line, or wrapped to the current width in vertical mode.</summary>
        public Size CalcBestSize()
        {
            TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
            if (autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                Size s = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(Math.Max(1, Width - Padding.Horizontal), int.MaxValue), flags);
                return new Size(Width, s.Height + Padding.Vertical);
            }
            Size one = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix);
            return new Size(one.Width + Padding.Horizontal, one.Height + Padding.Vertical);
        }

        private void ApplyTextOptions()
        {
            if (appearance.Options.UseTextOptions || appearance.TextOptions.HAlignment != HorzAlignment.Default || appearance.TextOptions.VAlignment != VertAlignment.Default)
                TextAlign = appearance.TextOptions.ToContentAlignment(ContentAlignment.TopLeft);
            if (appearance.TextOptions.Trimming == Trimming.EllipsisCharacter || appearance.TextOptions.Trimming == Trimming.EllipsisWord)
                AutoEllipsis = true;
            FitHeight();
        }

        private void FitHeight()
        {
            if (autoSizeMode == LabelAutoSizeMode.Vertical && Width > 0)
            {
                int h = CalcBestSize().Height;
                if (MaximumSize.Height > 0) h = Math.Min(h, MaximumSize.Height);
                if (MinimumSize.Height > 0) h = Math.Max(h, MinimumSize.Height);
                if (Height != h) Height = h;
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitHeight(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitHeight(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); FitHeight(); }
        protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A push button; DownCore and the view info give its pressed look.</summary>
    public class SimpleButton : Button
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;
        private ImageLocation imageLocation = ImageLocation.Default;
        private bool allowFocus = true;
        private BaseStyleControlViewInfo viewInfo;
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;

        public SimpleButton()
        {
            UseVisualStyleBackColor = false;
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, "Button", "ButtonText");
            appearance.Changed += (s, e) =>
            {
                if (appearance.Options.UseTextOptions) TextAlign = appearance.TextOptions.ToContentAlignment(ContentAlignment.MiddleCenter);
            };
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        /// <summary>
        /// ButtonStyle is only stored, and OnPaint ignores it in this stub, unlike DevExpress,
        /// which paints the button border in the style it names.
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        /// <summary>
        /// SuperTip is stored but never shown in this stub, unlike DevExpress, which displays it as
        /// the button's tool tip; only the plain ToolTip text appears.
        /// </summary>
        public SuperToolTip SuperTip { get; set; }
        /// <summary>
        /// AllowHtmlDraw is ignored in this stub, so tags in the caption show as plain characters,
        /// unlike DevExpress, which formats HTML-style tags when it is enabled.
        /// </summary>
        public bool AllowHtmlDraw { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }

        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; toolTip.SetToolTip(this, value); }
        }

        public bool AllowFocus
        {
            get { return allowFocus; }
            set { allowFocus = value; SetStyle(ControlStyles.Selectable, value); if (!value) TabStop = false; }
        }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                switch (value)
                {
                    case ImageLocation.TopCenter: case ImageLocation.AboveText: TextImageRelation = TextImageRelation.ImageAboveText; ImageAlign = ContentAlignment.TopCenter; break;
                    case ImageLocation.BottomCenter: case ImageLocation.BelowText: TextImageRelation = TextImageRelation.TextAboveImage; ImageAlign = ContentAlignment.BottomCenter; break;
                    case ImageLocation.MiddleCenter: TextImageRelation = TextImageRelation.Overlay; ImageAlign = ContentAlignment.MiddleCenter; break;
                    case ImageLocation.AfterText: case ImageLocation.MiddleRight: TextImageRelation = TextImageRelation.TextBeforeImage; ImageAlign = ContentAlignment.MiddleRight; break;
                    default: TextImageRelation = TextImageRelation.ImageBeforeText; ImageAlign = ContentAlignment.MiddleLeft; break;
                }
            }
        }

        /// <summary>
        /// Raises Click before the button's DialogResult reaches the form: Mono closes a modal form
        /// as soon as its DialogResult is set, so handlers would otherwise run on a closed form.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            DialogResult result = DialogResult;
            Form form = FindForm();
            if (result == DialogResult.None || form == null) { base.OnClick(e); return; }
            DialogResult = DialogResult.None;
            try { base.OnClick(e); }
            finally { DialogResult = result; }
            if (form.DialogResult == DialogResult.None) form.DialogResult = result;
        }

        /// <summary>True while the button is to look pressed.</summary>
        protected virtual bool DownCore { get { return false; } }
        internal bool IsDown { get { return DownCore; } }

        protected virtual BaseStyleControlViewInfo CreateViewInfo() { return new SimpleButtonViewInfo(this); }

        public BaseStyleControlViewInfo ViewInfo { get { return viewInfo ?? (viewInfo = CreateViewInfo()); } }

        /// <summary>Refreshes the pressed look after the down state changed.</summary>
        protected void UpdatePressedState(bool pressed)
        {
            ViewInfo.Pressed = pressed;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (ViewInfo.IsPressedLook)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(60, Color.Black))) pevent.Graphics.FillRectangle(b, ClientRectangle);
                ControlPaint.DrawBorder3D(pevent.Graphics, ClientRectangle, Border3DStyle.Sunken);
            }
        }

        protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A button that stays down while Checked.</summary>
    public class CheckButton : SimpleButton
    {
        private bool isChecked;
        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (isChecked && GroupIndex >= 0 && Parent != null)
                    foreach (Control c in Parent.Controls)
                    {
                        CheckButton other = c as CheckButton;
                        if (other != null && other != this && other.GroupIndex == GroupIndex) other.Checked = false;
                    }
                UpdatePressedState(isChecked);
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }

        protected override bool DownCore { get { return isChecked; } }

        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex < 0 || !Checked || AllowAllUnchecked) Checked = !Checked;
            base.OnClick(e);
        }
    }

    public class SplitGroupPanel : PanelControl
    {
        private readonly SplitContainerControl owner;
        private readonly bool first;

        internal SplitGroupPanel(SplitContainerControl owner, bool first)
        {
            this.owner = owner; this.first = first;
            BorderStyle = BorderStyles.NoBorder;
            Dock = DockStyle.Fill;
        }

        public int MinSize
        {
            get { return first ? owner.Panel1MinSize : owner.Panel2MinSize; }
            set { try { if (first) owner.Panel1MinSize = value; else owner.Panel2MinSize = value; } catch (InvalidOperationException) { } catch (ArgumentOutOfRangeException) { } }
        }

        public bool ShowCaption { get; set; }
    }

    /// <summary>Two panels with a splitter between them.</summary>
    public class SplitContainerControl : SplitContainer
    {
        private readonly SplitGroupPanel panel1, panel2;
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;
        private bool horizontal = true;
        private SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;

        public SplitContainerControl()
        {
            panel1 = new SplitGroupPanel(this, true);
            panel2 = new SplitGroupPanel(this, false);
            base.Panel1.Controls.Add(panel1);
            base.Panel2.Controls.Add(panel2);
            Orientation = Orientation.Vertical;
            base.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            lookAndFeel = new UserLookAndFeel(this);
            panel1.LookAndFeel.ParentLookAndFeel = lookAndFeel;
            panel2.LookAndFeel.ParentLookAndFeel = lookAndFeel;
            StyleBinder.Bind(this, appearance, lookAndFeel, "Control", "ControlText");
        }

        public new SplitGroupPanel Panel1 { get { return panel1; } }
        public new SplitGroupPanel Panel2 { get { return panel2; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        /// <summary>True: the panels lie side by side.</summary>
        public bool Horizontal
        {
            get { return horizontal; }
            set { horizontal = value; Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return fixedPanel; }
            set
            {
                fixedPanel = value;
                base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None;
            }
        }

        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set
            {
                int max = (horizontal ? Width : Height) - SplitterWidth - Panel2MinSize;
                int v = Math.Max(Panel1MinSize, max > Panel1MinSize ? Math.Min(value, max) : value);
                try { SplitterDistance = v; } catch (ArgumentException) { } catch (InvalidOperationException) { }
            }
        }

        public bool Collapsed
        {
            get { return Panel1Collapsed || Panel2Collapsed; }
            // In this stub, FixedPanel picks the panel that Collapsed hides, and CollapsePanel is
            // ignored; in DevExpress, CollapsePanel names the panel that Collapsed hides.
            set { if (fixedPanel == SplitFixedPanel.Panel2) Panel2Collapsed = value; else Panel1Collapsed = value; }
        }

        public SplitFixedPanel CollapsePanel { get; set; }
        public Rectangle SplitterBounds { get { return SplitterRectangle; } }
        public bool ShowCaption { get; set; }
    }

    /// <summary>Message boxes.</summary>
    public static class XtraMessageBox
    {
        public static bool AllowCustomLookAndFeel { get; set; }
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
        public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton); }
        /// <summary>
        /// The lookAndFeel argument is ignored here, as AllowCustomLookAndFeel is everywhere,
        /// because every overload in this stub opens the standard WinForms MessageBox, unlike
        /// DevExpress, which shows its own skinned message form.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    using DevExpress.Utils.Drawing;

    /// <summary>State of a control used for painting it.</summary>
    public class BaseStyleControlViewInfo
    {
        public BaseStyleControlViewInfo(Control owner) { OwnerControl = owner; }
        public Control OwnerControl { get; private set; }
        public bool Pressed { get; set; }
        public virtual ObjectState State { get { return Pressed ? ObjectState.Pressed : ObjectState.Normal; } }
        internal bool IsPressedLook { get { return (State & ObjectState.Pressed) != 0; } }
        public Rectangle Bounds { get { return OwnerControl.ClientRectangle; } }
    }

    public class BaseButtonViewInfo : BaseStyleControlViewInfo
    {
        public BaseButtonViewInfo(Control owner) : base(owner) { }
    }

    public class SimpleButtonViewInfo : BaseButtonViewInfo
    {
        public SimpleButtonViewInfo(SimpleButton owner) : base(owner) { }
        public new SimpleButton OwnerControl { get { return (SimpleButton)base.OwnerControl; } }
        /// <summary>Pressed while the owner reports itself down.</summary>
        public override ObjectState State { get { return Pressed || OwnerControl.IsDown ? ObjectState.Pressed : ObjectState.Normal; } }
    }
}

namespace DevExpress.XtraEditors
{
    public enum NavigatorButtonType { Custom, First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }

    /// <summary>A control whose records a navigator moves through (the grid implements it).</summary>
    public interface INavigatableControl
    {
        void DoAction(NavigatorButtonType type);
    }
}
