// Stand-in for DevExpress.XtraTab (tab control, tab pages, hit info), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Imitates a tab control whose page collection reports each addition and removal back to the
    /// control, which hides every page but the selected one, sizes the pages below a single row of
    /// headers it measures and paints itself, and switches pages on a mouse press, the arrow keys
    /// or Ctrl+Tab.
    /// </summary>
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum ClosePageButtonShowMode { Default, InAllTabPageHeaders, InActiveTabPageHeader, InAllTabPagesAndTabControlHeader, InTabControlHeader }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderDisabled { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class TabPageCancelEventArgs : CancelEventArgs
    {
        public TabPageCancelEventArgs(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);

    /// <summary>The pages of a tab control.</summary>
    public class XtraTabPageCollection : IEnumerable
    {
        private readonly XtraTabControl owner;
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public event CollectionChangeEventHandler CollectionChanged;
        public int Count { get { return pages.Count; } }
        public XtraTabPage this[int index] { get { return pages[index]; } }

        public XtraTabPage Add() { return Add(string.Empty); }
        public XtraTabPage Add(string text) { XtraTabPage p = new XtraTabPage { Text = text }; Add(p); return p; }
        public void Add(XtraTabPage page) { Insert(pages.Count, page); }
        public void AddRange(XtraTabPage[] pages) { foreach (XtraTabPage p in pages) Add(p); }

        public void Insert(int index, XtraTabPage page)
        {
            if (page == null || pages.Contains(page)) return;
            pages.Insert(Math.Max(0, Math.Min(index, pages.Count)), page);
            owner.PageAdded(page);
            Raise(CollectionChangeAction.Add, page);
        }

        public void Remove(XtraTabPage page)
        {
            int i = pages.IndexOf(page);
            if (i < 0) return;
            pages.RemoveAt(i);
            owner.PageRemoved(page, i);
            Raise(CollectionChangeAction.Remove, page);
        }

        public void RemoveAt(int index) { Remove(pages[index]); }
        public void Clear() { foreach (XtraTabPage p in pages.ToArray()) Remove(p); }
        public int IndexOf(XtraTabPage page) { return pages.IndexOf(page); }
        public bool Contains(XtraTabPage page) { return pages.Contains(page); }
        public IEnumerator GetEnumerator() { return pages.ToArray().GetEnumerator(); }

        private void Raise(CollectionChangeAction action, XtraTabPage page)
        {
            if (CollectionChanged != null) CollectionChanged(this, new CollectionChangeEventArgs(action, page));
        }
    }

    /// <summary>A tab control: a header strip of page captions above the selected page.</summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly XtraTabPageCollection pages;
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly PageAppearance appearancePage = new PageAppearance();
        private readonly UserLookAndFeel lookAndFeel;
        private XtraTabPage selected;
        private readonly List<Rectangle> headerRects = new List<Rectangle>();
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            pages = new XtraTabPageCollection(this);
            lookAndFeel = new UserLookAndFeel(this);
            DevExpress.XtraEditors.StyleBinder.Bind(this, appearance, lookAndFeel, "Control", "ControlText");
            EventHandler relayout = (s, e) => { PerformLayout(); Invalidate(); };
            appearancePage.Header.Changed += relayout;
            appearancePage.PageClient.Changed += (s, e) => { foreach (XtraTabPage p in pages) p.ApplyClientAppearance(); };
            Size = new Size(300, 300);
        }

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event EventHandler CloseButtonClick;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public XtraTabPageCollection TabPages { get { return pages; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public PageAppearance AppearancePage { get { return appearancePage; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        /// <summary>
        /// In this stub the header row is always drawn along the top, whatever this holds, unlike
        /// DevExpress, where Bottom, Left and Right move the headers to that side.
        /// </summary>
        public TabHeaderLocation HeaderLocation { get; set; }
        /// <summary>
        /// This stub draws no close buttons and never raises CloseButtonClick, whereas in
        /// DevExpress this mode decides which headers show a close button.
        /// </summary>
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public DefaultBoolean ShowTabHeader { get { return showTabHeader; } set { showTabHeader = value; PerformLayout(); Invalidate(); } }
        public DefaultBoolean ShowHeaderFocus { get; set; }
        /// <summary>
        /// Ignored here: the headers always form one row, and anything past the control's right
        /// edge is cut off, unlike DevExpress, which wraps headers into several rows when this is
        /// true.
        /// </summary>
        public DefaultBoolean MultiLine { get; set; }
        public object Images { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

        /// <summary>
        /// Both do nothing in this stub, unlike DevExpress, which holds back layout and repainting
        /// between BeginInit and EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public XtraTabPage SelectedTabPage
        {
            get { return selected; }
            set { SelectPage(value); }
        }

        public int SelectedTabPageIndex
        {
            get { return selected == null ? -1 : pages.IndexOf(selected); }
            set { SelectPage(value >= 0 && value < pages.Count ? pages[value] : null); }
        }

        /// <summary>Makes the page the selected one unless SelectedPageChanging cancels; false when not switched.</summary>
        protected bool SelectPage(XtraTabPage page)
        {
            if (page == selected) return true;
            if (page != null && (!pages.Contains(page) || !page.PageVisible)) return false;
            TabPageChangingEventArgs e = new TabPageChangingEventArgs(selected, page);
            OnSelectedPageChanging(e);
            if (e.Cancel) return false;
            XtraTabPage prev = selected;
            selected = page;
            foreach (XtraTabPage p in pages) p.Visible = p == selected;
            if (selected != null) selected.BringToFront();
            Invalidate();
            OnSelectedPageChanged(new TabPageChangedEventArgs(prev, selected));
            return true;
        }

        protected virtual void OnSelectedPageChanging(TabPageChangingEventArgs e) { if (SelectedPageChanging != null) SelectedPageChanging(this, e); }
        protected virtual void OnSelectedPageChanged(TabPageChangedEventArgs e) { if (SelectedPageChanged != null) SelectedPageChanged(this, e); }

        internal void PageAdded(XtraTabPage page)
        {
            page.TabControl = this;
            page.Visible = false;
            page.Dock = DockStyle.None;
            Controls.Add(page);
            page.ApplyClientAppearance();
            PerformLayout();
            if (selected == null && page.PageVisible) SelectPage(page);
            Invalidate();
        }

        internal void PageRemoved(XtraTabPage page, int index)
        {
            Controls.Remove(page);
            page.TabControl = null;
            if (page == selected)
            {
                selected = null;
                XtraTabPage next = null;
                for (int i = Math.Min(index, pages.Count - 1); i >= 0 && next == null; i--) if (pages[i].PageVisible) next = pages[i];
                for (int i = index; i < pages.Count && next == null; i++) if (pages[i].PageVisible) next = pages[i];
                if (next != null) { selected = next; next.Visible = true; }
                OnSelectedPageChanged(new TabPageChangedEventArgs(page, selected));
            }
            PerformLayout();
            Invalidate();
        }

        internal void PageChanged(XtraTabPage page)
        {
            if (page == selected && !page.PageVisible)
            {
                XtraTabPage next = null;
                foreach (XtraTabPage p in pages) if (p.PageVisible && p != page) { next = p; break; }
                SelectPage(next);
            }
            else if (selected == null && page.PageVisible) SelectPage(page);
            PerformLayout();
            Invalidate();
        }

        private bool HeaderShown { get { return showTabHeader != DefaultBoolean.False; } }
        protected int HeaderHeight { get { return HeaderShown ? HeaderFont.Height + 10 : 0; } }
        private Font HeaderFont { get { return appearancePage.Header.Options.UseFont ? appearancePage.Header.Font : Font; } }

        public override Rectangle DisplayRectangle
        {
            get
            {
                int h = HeaderHeight;
                return new Rectangle(1, h + 1, Math.Max(0, Width - 2), Math.Max(0, Height - h - 2));
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Rectangle r = DisplayRectangle;
            foreach (XtraTabPage p in pages) p.Bounds = r;
            CalcHeaders();
            base.OnLayout(levent);
        }

        private void CalcHeaders()
        {
            headerRects.Clear();
            int x = 2;
            foreach (XtraTabPage p in pages)
            {
                if (!p.PageVisible || !HeaderShown) { headerRects.Add(Rectangle.Empty); continue; }
                int w = TextRenderer.MeasureText(p.Text ?? string.Empty, HeaderFont).Width + 16 + (p.Image != null ? p.Image.Width + 4 : 0);
                headerRects.Add(new Rectangle(x, 2, w, HeaderHeight - 2));
                x += w;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (headerRects.Count != pages.Count) CalcHeaders();
            Color line = SystemColors.ControlDark;
            e.Graphics.DrawRectangle(new Pen(line), 0, HeaderHeight, Width - 1, Height - HeaderHeight - 1);
            for (int i = 0; i < pages.Count; i++)
            {
                Rectangle r = headerRects[i];
                if (r.IsEmpty) continue;
                XtraTabPage p = pages[i];
                bool active = p == selected;
                Color back = active ? ControlPaint.Light(BackColor, 0.6f) : BackColor;
                AppearanceObject ha = p.Appearance.Header.Options.UseBackColor ? p.Appearance.Header : appearancePage.Header;
                if (ha.Options.UseBackColor && !ha.BackColor.IsEmpty) back = active ? ControlPaint.Light(ha.BackColor, 0.4f) : ha.BackColor;
                Rectangle hr = active ? new Rectangle(r.X, r.Y - 2, r.Width, r.Height + 3) : r;
                using (Brush b = new SolidBrush(back)) e.Graphics.FillRectangle(b, hr);
                e.Graphics.DrawRectangle(new Pen(line), hr.X, hr.Y, hr.Width - 1, hr.Height - (active ? 0 : 1));
                Rectangle tr = Rectangle.Inflate(hr, -6, 0);
                if (p.Image != null)
                {
                    e.Graphics.DrawImage(p.Image, tr.X, tr.Y + (tr.Height - p.Image.Height) / 2, p.Image.Width, p.Image.Height);
                    tr = new Rectangle(tr.X + p.Image.Width + 4, tr.Y, tr.Width - p.Image.Width - 4, tr.Height);
                }
                Color fore = ha.Options.UseForeColor && !ha.ForeColor.IsEmpty ? ha.ForeColor : ForeColor;
                TextRenderer.DrawText(e.Graphics, p.Text, HeaderFont, tr, p.PageEnabled && Enabled ? fore : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press of the right button on a header selects its page too, so a context menu acts on it.
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right) return;
            XtraTabHitInfo hit = CalcHitInfo(e.Location);
            if (hit.HitTest == XtraTabHitTest.PageHeader && hit.Page.PageEnabled) { SelectPage(hit.Page); Focus(); }
        }

        protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && !(e.Control && e.KeyCode == Keys.Tab)) return;
            int step = e.KeyCode == Keys.Left || e.Shift ? -1 : 1;
            int i = SelectedTabPageIndex;
            for (int n = 0; n < pages.Count; n++)
            {
                i = (i + step + pages.Count) % pages.Count;
                if (pages[i].PageVisible && pages[i].PageEnabled) { SelectPage(pages[i]); break; }
            }
        }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); PerformLayout(); }

        /// <summary>What lies at a point: a page header or the page area.</summary>
        public XtraTabHitInfo CalcHitInfo(Point point)
        {
            if (headerRects.Count != pages.Count) CalcHeaders();
            for (int i = 0; i < headerRects.Count; i++)
                if (headerRects[i].Contains(point)) return new XtraTabHitInfo(point, XtraTabHitTest.PageHeader, pages[i]);
            if (DisplayRectangle.Contains(point)) return new XtraTabHitInfo(point, XtraTabHitTest.PageClient, selected);
            return new XtraTabHitInfo(point, point.Y < HeaderHeight ? XtraTabHitTest.PageHeaders : XtraTabHitTest.None, null);
        }

        /// <summary>
        /// Does nothing in this stub, whereas in DevExpress it scrolls the header row so that the
        /// page's header comes into view.
        /// </summary>
        public void MakePageVisible(XtraTabPage page) { }
    }

    /// <summary>A page of a tab control.</summary>
    public class XtraTabPage : Panel
    {
        private bool pageVisible = true, pageEnabled = true;
        private Image image;
        private readonly PageAppearance appearance = new PageAppearance();

        public XtraTabPage()
        {
            appearance.PageClient.Changed += (s, e) => ApplyClientAppearance();
            appearance.Header.Changed += (s, e) => { if (TabControl != null) TabControl.Invalidate(); };
        }

        [Browsable(false)] public XtraTabControl TabControl { get; internal set; }
        public PageAppearance Appearance { get { return appearance; } }
        /// <summary>
        /// Tooltip and SuperTip are only stored, and this stub shows no tooltip over a header,
        /// unlike DevExpress.
        /// </summary>
        public string Tooltip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public DefaultBoolean ShowCloseButton { get; set; }
        /// <summary>
        /// Ignored when painting: only Image is drawn, whereas DevExpress also draws the image at
        /// this index in the control's Images.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public Image Image { get { return image; } set { image = value; if (TabControl != null) TabControl.PerformLayout(); } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; if (TabControl != null) { TabControl.PerformLayout(); TabControl.Invalidate(); } }
        }

        public bool PageVisible
        {
            get { return pageVisible; }
            set { if (pageVisible == value) return; pageVisible = value; if (TabControl != null) TabControl.PageChanged(this); }
        }

        public bool PageEnabled
        {
            get { return pageEnabled; }
            set { pageEnabled = value; Enabled = value; if (TabControl != null) TabControl.Invalidate(); }
        }

        internal void ApplyClientAppearance()
        {
            AppearanceObject a = appearance.PageClient.Options.UseBackColor ? appearance.PageClient : TabControl != null ? TabControl.AppearancePage.PageClient : null;
            if (a != null && a.Options.UseBackColor && !a.BackColor.IsEmpty) { try { BackColor = a.BackColor; } catch (ArgumentException) { } }
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public enum XtraTabHitTest { None, PageHeader, PageHeaders, PageClient, PageHeaderButtons }

    public class XtraTabHitInfo
    {
        public XtraTabHitInfo(Point hitPoint, XtraTabHitTest hitTest, XtraTabPage page) { HitPoint = hitPoint; HitTest = hitTest; Page = page; }
        public Point HitPoint { get; private set; }
        public XtraTabHitTest HitTest { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
}
