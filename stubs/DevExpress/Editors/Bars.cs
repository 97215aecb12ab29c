// Stand-in for DevExpress.XtraBars (bar manager, bars, items, links, popup menus), built on ToolStrip/MenuStrip, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class HighlightedLinkChangedEventArgs : EventArgs
    {
        public HighlightedLinkChangedEventArgs(BarItemLink link, BarItemLink prevLink) { Link = link; PrevLink = prevLink; }
        public BarItemLink Link { get; private set; }
        public BarItemLink PrevLink { get; private set; }
    }
    public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);

    public class BarShortcut
    {
        public BarShortcut() { }
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
    }

    /// <summary>The designer's list of links; adding to it adds links to the owner.</summary>
    public class LinksInfo : CollectionBase
    {
        private readonly BarItemLinkCollection target;
        internal LinksInfo(BarItemLinkCollection target) { this.target = target; }
        public LinkPersistInfo this[int index] { get { return (LinkPersistInfo)List[index]; } }
        public int Add(LinkPersistInfo info) { int i = List.Add(info); target.Add(info.Item, info.BeginGroup); return i; }
        public void AddRange(LinkPersistInfo[] infos) { foreach (LinkPersistInfo i in infos) Add(i); }
    }

    /// <summary>A place where an item is shown (in a bar, menu or popup menu).</summary>
    public class BarItemLink
    {
        private bool beginGroup;
        internal BarItemLink(BarItem item, BarItemLinkCollection owner) { Item = item; Links = owner; }

        public BarItem Item { get; private set; }
        public BarItemLinkCollection Links { get; private set; }
        public string Caption { get { return Item.Caption; } }
        public bool Visible { get { return Item.Visibility != BarItemVisibility.Never && Item.Visibility != BarItemVisibility.OnlyInCustomizing; } }
        public bool BeginGroup { get { return beginGroup; } set { beginGroup = value; if (Links != null) Links.OnChanged(); } }
        public object Data { get; set; }
        internal void BeginGroupSilent(bool value) { beginGroup = value; }

        internal ToolStripItem StripItem { get; set; }

        /// <summary>True when shown in a drop-down menu rather than on a tool bar.</summary>
        public bool IsLinkInMenu { get { return StripItem != null && (StripItem.Owner is ToolStripDropDown || StripItem.Owner is MenuStrip); } }

        public Rectangle Bounds { get { return StripItem == null ? Rectangle.Empty : StripItem.Bounds; } }
        public Rectangle ScreenBounds { get { Rectangle b = Bounds; return new Rectangle(LinkPointToScreen(b.Location), b.Size); } }

        public Point LinkPointToScreen(Point p)
        {
            return StripItem == null || StripItem.Owner == null ? p : StripItem.Owner.PointToScreen(p);
        }

        public void Focus() { if (StripItem != null) StripItem.Select(); }
    }

    public class BarItemLinkCollection : IEnumerable
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        internal event EventHandler Changed;
        internal BarItemLinkCollection(object owner) { Owner = owner; }

        public object Owner { get; private set; }
        public int Count { get { return links.Count; } }
        public BarItemLink this[int index] { get { return links[index]; } }

        public BarItemLink Add(BarItem item) { return Add(item, false); }
        public BarItemLink Add(BarItem item, bool beginGroup) { return Insert(links.Count, item, beginGroup); }
        public void AddRange(BarItem[] items) { foreach (BarItem i in items) AddCore(links.Count, i, false); OnChanged(); }
        public BarItemLink Insert(int index, BarItem item) { return Insert(index, item, false); }

        public BarItemLink Insert(int index, BarItem item, bool beginGroup)
        {
            BarItemLink link = AddCore(index, item, beginGroup);
            OnChanged();
            return link;
        }

        private BarItemLink AddCore(int index, BarItem item, bool beginGroup)
        {
            BarItemLink link = new BarItemLink(item, this);
            link.BeginGroupSilent(beginGroup);
            links.Insert(Math.Max(0, Math.Min(index, links.Count)), link);
            item.LinkList.Add(link);
            return link;
        }

        public void RemoveAt(int index)
        {
            BarItemLink link = links[index];
            links.RemoveAt(index);
            link.Item.LinkList.Remove(link);
            OnChanged();
        }

        public void Remove(BarItemLink link) { int i = links.IndexOf(link); if (i >= 0) RemoveAt(i); }
        public void Remove(BarItem item) { int i = links.FindIndex(l => l.Item == item); if (i >= 0) RemoveAt(i); }

        public void Clear()
        {
            foreach (BarItemLink l in links) l.Item.LinkList.Remove(l);
            links.Clear();
            OnChanged();
        }

        public int IndexOf(BarItemLink link) { return links.IndexOf(link); }
        public bool Contains(BarItem item) { return links.Exists(l => l.Item == item); }
        public IEnumerator GetEnumerator() { return links.ToArray().GetEnumerator(); }
        internal void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    /// <summary>A command of a bar or menu.</summary>
    public class BarItem : Component
    {
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private Image glyph, largeGlyph;
        private BarManager manager;
        internal readonly List<BarItemLink> LinkList = new List<BarItemLink>();
        private readonly AppearanceObject appearance = new AppearanceObject();

        public BarItem() { appearance.Changed += (s, e) => OnChanged(); }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        public event ItemClickEventHandler ItemDoubleClick;

        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; OnChanged(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
        public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; OnChanged(); } }
        /// <summary>
        /// ImageIndex is only stored in this stub. The strip item shows Glyph alone and the
        /// manager's Images are never read, whereas DevExpress can draw the image at ImageIndex
        /// from BarManager.Images.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public int Id { get; set; } = -1;
        public string Name { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// ItemShortcut is only stored in this stub. No key handling is wired to it, so pressing
        /// the keys raises no ItemClick, unlike DevExpress, where the shortcut clicks the item.
        /// </summary>
        public BarShortcut ItemShortcut { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public AppearanceObject Appearance { get { return appearance; } }
        public AppearanceObject ItemAppearance { get { return appearance; } }
        public string AccessibleName { get; set; }

        public Font Font { get { return appearance.Options.UseFont ? appearance.Font : SystemFonts.MenuFont ?? Control.DefaultFont; } }

        public BarManager Manager
        {
            get { return manager; }
            set { if (manager == value) return; manager = value; if (manager != null && !manager.Items.Contains(this)) manager.Items.Add(this); }
        }

        internal void SetManager(BarManager m) { manager = m; }

        /// <summary>The links of this item in bars and menus.</summary>
        public ReadOnlyLinkList Links { get { return new ReadOnlyLinkList(LinkList); } }

        public BarItemLink Link { get { return LinkList.Count > 0 ? LinkList[0] : null; } }

        public void PerformClick() { PerformClick(Link); }

        public virtual void PerformClick(BarItemLink link)
        {
            if (!enabled) return;
            OnClick(link);
        }

        protected virtual void OnClick(BarItemLink link)
        {
            ItemClickEventArgs e = new ItemClickEventArgs(this, link);
            if (ItemPress != null) ItemPress(this, e);
            if (ItemClick != null) ItemClick(this, e);
            if (manager != null) manager.RaiseItemClick(e);
        }

        internal void RaiseDoubleClick(BarItemLink link) { if (ItemDoubleClick != null) ItemDoubleClick(this, new ItemClickEventArgs(this, link)); }

        protected void OnChanged()
        {
            foreach (BarItemLink l in LinkList.ToArray()) if (l.StripItem != null) UpdateStripItem(l.StripItem);
        }

        internal string ToolTipText
        {
            get
            {
                // A SuperTip appears here only as the plain tooltip text its ToString returns,
                // unlike DevExpress, which draws the formatted screen tip through a
                // ToolTipController.
                if (SuperTip != null && !SuperTip.IsEmpty) return SuperTip.ToString();
                return string.IsNullOrEmpty(Hint) ? null : Hint;
            }
        }

        internal virtual void UpdateStripItem(ToolStripItem si)
        {
            bool inMenu = si.Owner is ToolStripDropDown || si.Owner is MenuStrip || si.OwnerItem != null;
            si.Text = caption;
            si.Image = glyph;
            si.Enabled = enabled;
            si.Available = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;
            si.ToolTipText = ToolTipText ?? (glyph != null ? caption : null);
            if (!inMenu && !(si is ToolStripMenuItem))
                si.DisplayStyle = glyph != null && (PaintStyle == BarItemPaintStyle.Standard || PaintStyle == BarItemPaintStyle.CaptionInMenu) ? ToolStripItemDisplayStyle.Image
                    : glyph != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty) si.ForeColor = appearance.ForeColor;
            if (appearance.Options.UseFont) si.Font = appearance.Font;
        }

        /// <summary>Makes the Windows Forms item that shows this item at a link.</summary>
        internal virtual ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem si = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            si.Click += (s, e) => PerformClick(link);
            si.DoubleClick += (s, e) => RaiseDoubleClick(link);
            return si;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (BarItemLink l in LinkList.ToArray()) if (l.Links != null) l.Links.Remove(l);
            base.Dispose(disposing);
        }
    }

    public class ReadOnlyLinkList : IEnumerable
    {
        private readonly List<BarItemLink> list;
        internal ReadOnlyLinkList(List<BarItemLink> list) { this.list = list; }
        public int Count { get { return list.Count; } }
        public BarItemLink this[int index] { get { return list[index]; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class BarButtonItem : BarItem
    {
        private bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : this() { Caption = caption; if (manager != null) manager.Items.Add(this); }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        /// <summary>
        /// GroupIndex and AllowAllUp are only stored in this stub, so a Check button toggles on its
        /// own. In DevExpress, Check buttons that share a non-zero GroupIndex act as a radio group.
        /// </summary>
        public int GroupIndex { get; set; }
        public bool AllowAllUp { get; set; }
        public bool ActAsDropDown { get; set; }
        /// <summary>
        /// DropDownControl, ActAsDropDown and the DropDown button styles are only stored here. The
        /// button never shows an arrow or opens the menu, unlike DevExpress, which opens
        /// DropDownControl from the button.
        /// </summary>
        public PopupMenu DropDownControl { get; set; }
        public bool Down { get { return down; } set { down = value; OnChanged(); } }

        protected override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check) Down = !Down;
            base.OnClick(link);
        }

        internal override void UpdateStripItem(ToolStripItem si)
        {
            base.UpdateStripItem(si);
            ToolStripButton b = si as ToolStripButton;
            if (b != null) b.Checked = down;
            ToolStripMenuItem m = si as ToolStripMenuItem;
            if (m != null) m.Checked = down && ButtonStyle == BarButtonStyle.Check;
        }
    }

    public class BarCheckItem : BarItem
    {
        private bool isChecked;
        public event ItemClickEventHandler CheckedChanged;
        public bool Checked
        {
            get { return isChecked; }
            set { if (isChecked == value) return; isChecked = value; OnChanged(); if (CheckedChanged != null) CheckedChanged(this, new ItemClickEventArgs(this, Link)); }
        }
        protected override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
        internal override void UpdateStripItem(ToolStripItem si)
        {
            base.UpdateStripItem(si);
            ToolStripButton b = si as ToolStripButton; if (b != null) b.Checked = isChecked;
            ToolStripMenuItem m = si as ToolStripMenuItem; if (m != null) m.Checked = isChecked;
        }
    }

    public class BarStaticItem : BarItem
    {
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu) { return new ToolStripLabel(); }
    }

    /// <summary>An item that holds links of other items.</summary>
    public class BarCustomContainerItem : BarItem
    {
        private readonly BarItemLinkCollection itemLinks;
        private readonly LinksInfo linksPersistInfo;

        public BarCustomContainerItem()
        {
            itemLinks = new BarItemLinkCollection(this);
            linksPersistInfo = new LinksInfo(itemLinks);
        }

        public event EventHandler GetItemData;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
        public BarItemLink AddItem(BarItem item) { return itemLinks.Add(item); }
        public void AddItems(BarItem[] items) { itemLinks.AddRange(items); }
        public BarItemLink InsertItem(BarItemLink before, BarItem item) { return itemLinks.Insert(before == null ? itemLinks.Count : itemLinks.IndexOf(before), item); }
        public void ClearLinks() { itemLinks.Clear(); }

        internal void RaiseGetItemData() { if (GetItemData != null) GetItemData(this, EventArgs.Empty); }
        internal void RaisePopup() { if (Popup != null) Popup(this, EventArgs.Empty); }
        internal void RaiseCloseUp() { if (CloseUp != null) CloseUp(this, EventArgs.Empty); }
    }

    /// <summary>A sub-menu: its links open as a drop-down.</summary>
    public class BarSubItem : BarCustomContainerItem
    {
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem si = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            si.DropDownItems.Add(new ToolStripSeparator());
            si.DropDownOpening += (s, e) =>
            {
                RaiseGetItemData();
                BarManager.FillStrip(si.DropDownItems, ItemLinks, true, Manager);
                if (si.DropDownItems.Count == 0) si.DropDownItems.Add(new ToolStripMenuItem("(empty)") { Enabled = false });
                RaisePopup();
            };
            si.DropDownClosed += (s, e) => RaiseCloseUp();
            return si;
        }

        internal override void UpdateStripItem(ToolStripItem si)
        {
            base.UpdateStripItem(si);
            if (!(si.Owner is ToolStripDropDown)) si.DisplayStyle = Glyph != null && !(si is ToolStripMenuItem) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
        }
    }

    /// <summary>A group of links shown in place of the item itself.</summary>
    public class BarLinkContainerItem : BarCustomContainerItem { }

    /// <summary>A bar item that holds an editor made from Edit.</summary>
    public class BarEditItem : BarItem
    {
        private RepositoryItem edit;
        private object editValue;
        public event EventHandler EditValueChanged;
        /// <summary>
        /// DevExpress raises ShowingEditor each time the in-place editor is about to open and
        /// HiddenEditor when it closes. This stub raises ShowingEditor once, when the strip item is
        /// built, and never raises HiddenEditor.
        /// </summary>
        public event EventHandler ShowingEditor;
        public event EventHandler HiddenEditor;

        public RepositoryItem Edit { get { return edit; } set { edit = value; OnChanged(); } }
        public int Width { get; set; } = 100;
        public int EditHeight { get; set; }
        /// <summary>
        /// EditHeight and AutoFillWidth are only stored, so the editor keeps Width. In DevExpress,
        /// AutoFillWidth stretches the editor over the free width of the bar.
        /// </summary>
        public bool AutoFillWidth { get; set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (BarItemLink l in LinkList)
                {
                    ToolStripControlHost h = l.StripItem as ToolStripControlHost;
                    if (h != null && h.Control is BaseEdit && !Equals(((BaseEdit)h.Control).EditValue, value)) ((BaseEdit)h.Control).EditValue = value;
                }
                if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            if (edit == null) return new ToolStripLabel();
            BaseEdit editor = edit.CreateEditor();
            editor.EditValue = editValue;
            editor.Width = Width;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            if (ShowingEditor != null) ShowingEditor(this, EventArgs.Empty);
            Panel panel = new Panel { Height = editor.Height + 2, Width = Width + 80, BackColor = Color.Transparent };
            Label label = new Label { Text = Caption, AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
            editor.Dock = DockStyle.Right;
            panel.Controls.Add(label);
            panel.Controls.Add(editor);
            ToolStripControlHost host = new ToolStripControlHost(panel) { AutoSize = false, Size = panel.Size };
            return host;
        }

        internal override void UpdateStripItem(ToolStripItem si)
        {
            si.Enabled = Enabled;
            // Unlike the other items in this stub, an edit item is hidden only by Never, so
            // OnlyInCustomizing still shows it. DevExpress hides such items outside customization.
            si.Available = Visibility != BarItemVisibility.Never;
            ToolStripControlHost h = si as ToolStripControlHost;
            if (h != null)
                foreach (Control c in h.Control.Controls) if (c is Label) c.Text = Caption;
        }
    }

    /// <summary>
    /// None of these options is read in this stub, and the strips keep the settings made in
    /// Bar.Strip. DevExpress uses them to draw and arrange the bar, for example MultiLine wraps
    /// links onto more rows.
    /// </summary>
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
        public bool DrawSizeGrip { get; set; }
        public bool AllowDelete { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
    }

    /// <summary>A tool bar or the main menu: shown as a ToolStrip (MenuStrip for the main menu) in its dock control.</summary>
    public class Bar : Component
    {
        private readonly BarItemLinkCollection itemLinks;
        private readonly LinksInfo linksPersistInfo;
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly BarOptions optionsBar = new BarOptions();
        private ToolStrip strip;
        private bool visible = true;

        public Bar()
        {
            itemLinks = new BarItemLinkCollection(this);
            linksPersistInfo = new LinksInfo(itemLinks);
            itemLinks.Changed += (s, e) => Rebuild();
            appearance.Changed += (s, e) => ApplyAppearance();
        }

        public Bar(BarManager manager) : this() { if (manager != null) manager.Bars.Add(this); }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public Point FloatLocation { get; set; }
        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public BarOptions OptionsBar { get { return optionsBar; } }
        public bool IsMainMenu { get { return Manager != null && Manager.MainMenu == this; } }
        public bool IsStatusBar { get { return Manager != null && Manager.StatusBar == this; } }
        public bool Visible { get { return visible; } set { visible = value; if (strip != null) strip.Visible = value; } }

        public BarItemLink AddItem(BarItem item) { return itemLinks.Add(item); }
        public void AddItems(BarItem[] items) { itemLinks.AddRange(items); }
        public BarItemLink InsertItem(BarItemLink before, BarItem item) { return itemLinks.Insert(before == null ? itemLinks.Count : itemLinks.IndexOf(before), item); }

        /// <summary>The Windows Forms strip that shows this bar (made on first use).</summary>
        public ToolStrip Strip
        {
            get
            {
                if (strip == null)
                {
                    strip = IsMainMenu ? new MenuStrip() : IsStatusBar ? new StatusStrip() : new ToolStrip();
                    strip.GripStyle = ToolStripGripStyle.Hidden;
                    strip.Dock = System.Windows.Forms.DockStyle.Top;
                    strip.Visible = visible;
                    strip.RenderMode = ToolStripRenderMode.System;
                    strip.Text = Text ?? BarName;
                    if (!IsMainMenu) strip.ImageScalingSize = new Size(24, 24);
                    Rebuild();
                }
                return strip;
            }
        }

        internal void ResetStrip() { if (strip != null) { strip.Dispose(); strip = null; } }

        internal void Rebuild()
        {
            if (strip == null || (Manager != null && Manager.IsLoading)) return;
            strip.SuspendLayout();
            BarManager.FillStrip(strip.Items, itemLinks, IsMainMenu, Manager);
            strip.ResumeLayout();
            ApplyAppearance();
        }

        private void ApplyAppearance()
        {
            if (strip == null) return;
            AppearanceObject a = appearance;
            // Only the controller's Bar and MainMenu appearances, and only their back and fore
            // colors, are applied in this stub. The other appearances, PaintStyleName and
            // LookAndFeel are never read, unlike DevExpress, where the controller styles all bars,
            // menus and dock controls.
            AppearanceObject c = Manager != null && Manager.Controller != null ? (IsMainMenu ? Manager.Controller.AppearancesBar.MainMenu : Manager.Controller.AppearancesBar.Bar) : null;
            Color back = a.Options.UseBackColor ? a.BackColor : c != null && c.Options.UseBackColor ? c.BackColor : Color.Empty;
            Color fore = a.Options.UseForeColor ? a.ForeColor : c != null && c.Options.UseForeColor ? c.ForeColor : Color.Empty;
            if (!back.IsEmpty) strip.BackColor = Color.FromArgb(255, back);
            if (!fore.IsEmpty) strip.ForeColor = fore;
        }

        protected override void Dispose(bool disposing) { if (disposing) ResetStrip(); base.Dispose(disposing); }
    }

    public class BarsCollection : CollectionBase
    {
        private readonly BarManager manager;
        internal BarsCollection(BarManager manager) { this.manager = manager; }
        public Bar this[int index] { get { return (Bar)List[index]; } }
        public Bar this[string barName] { get { foreach (Bar b in List) if (b.BarName == barName) return b; return null; } }
        public int Add(Bar bar) { return List.Add(bar); }
        public void AddRange(Bar[] bars) { foreach (Bar b in bars) Add(b); }
        public void Remove(Bar bar) { List.Remove(bar); }
        protected override void OnInsertComplete(int index, object value) { ((Bar)value).Manager = manager; manager.LayoutBars(); }
        protected override void OnRemoveComplete(int index, object value) { ((Bar)value).ResetStrip(); manager.LayoutBars(); }
    }

    public class BarItems : CollectionBase
    {
        private readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[int index] { get { return (BarItem)List[index]; } }
        public BarItem this[string name] { get { foreach (BarItem i in List) if (i.Name == name) return i; return null; } }
        public int Add(BarItem item) { return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }
        public void AddRange(BarItem[] items) { foreach (BarItem i in items) Add(i); }
        public void Remove(BarItem item) { List.Remove(item); }
        public bool Contains(BarItem item) { return List.Contains(item); }
        public BarItem FindById(int id) { foreach (BarItem i in List) if (i.Id == id) return i; return null; }
        protected override void OnInsertComplete(int index, object value)
        {
            BarItem item = (BarItem)value;
            item.SetManager(manager);
            if (item.Id < 0) item.Id = manager.GetNewItemId();
        }
    }

    public class BarDockControls : CollectionBase
    {
        private readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        public BarDockControl this[int index] { get { return (BarDockControl)List[index]; } }
        public int Add(BarDockControl control) { return List.Add(control); }
        public void AddRange(BarDockControl[] controls) { foreach (BarDockControl c in controls) Add(c); }
        protected override void OnInsertComplete(int index, object value)
        {
            BarDockControl c = (BarDockControl)value;
            c.Manager = manager;
            if (c.Dock == System.Windows.Forms.DockStyle.None)
                c.Dock = index == 0 ? System.Windows.Forms.DockStyle.Top : index == 1 ? System.Windows.Forms.DockStyle.Bottom : index == 2 ? System.Windows.Forms.DockStyle.Left : System.Windows.Forms.DockStyle.Right;
            manager.LayoutBars();
        }
    }

    /// <summary>The strip of a form's edge where bars dock.</summary>
    public class BarDockControl : Panel
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        public BarDockControl()
        {
            CausesValidation = false;
            appearance.Changed += (s, e) => appearance.ApplyTo(this);
            Size = Size.Empty;
        }
        public AppearanceObject Appearance { get { return appearance; } }
        public BarManager Manager { get; internal set; }

        public BarDockStyle DockStyle
        {
            get
            {
                switch (Dock)
                {
                    case System.Windows.Forms.DockStyle.Top: return BarDockStyle.Top;
                    case System.Windows.Forms.DockStyle.Bottom: return BarDockStyle.Bottom;
                    case System.Windows.Forms.DockStyle.Left: return BarDockStyle.Left;
                    case System.Windows.Forms.DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.None;
                }
            }
        }

        internal void FitToContent()
        {
            int extent = 0;
            foreach (Control c in Controls)
            {
                extent += DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right ? c.Width : c.Height;
            }
            if (DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right) Width = extent; else Height = extent;
        }
    }

    public class BarAndDockingControllerAppearances
    {
        public AppearanceObject Bar { get; } = new AppearanceObject();
        public AppearanceObject MainMenu { get; } = new AppearanceObject();
        public AppearanceObject StatusBar { get; } = new AppearanceObject();
        public AppearanceObject Dock { get; } = new AppearanceObject();
        public SubMenuAppearance SubMenu { get; } = new SubMenuAppearance();
        public AppearanceObject ItemsFont { get; } = new AppearanceObject();
    }

    public class SubMenuAppearance
    {
        public AppearanceObject Menu { get; } = new AppearanceObject();
        public AppearanceObject SideStrip { get; } = new AppearanceObject();
        public AppearanceObject MenuCaption { get; } = new AppearanceObject();
        public AppearanceObject MenuBar { get; } = new AppearanceObject();
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { if (container != null) container.Add(this); }
        public BarAndDockingControllerAppearances AppearancesBar { get; } = new BarAndDockingControllerAppearances();
        public string PaintStyleName { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Holds a form's bars and items and shows the bars in the form's dock controls.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly BarsCollection bars;
        private readonly BarItems items;
        private readonly BarDockControls dockControls;
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private Control form;
        private Bar mainMenu, statusBar;
        private int initCount;
        private BarItemLink highlighted;
        private DevExpress.Utils.ToolTipController toolTipController;

        public BarManager()
        {
            bars = new BarsCollection(this);
            items = new BarItems(this);
            dockControls = new BarDockControls(this);
        }

        public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged;
        public event ItemClickEventHandler ItemClick;

        public BarsCollection Bars { get { return bars; } }
        public BarItems Items { get { return items; } }
        public BarDockControls DockControls { get { return dockControls; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public BarAndDockingController Controller { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// These flags, ShowFullMenus and ShowScreenTipsInToolbars are only stored in this stub. It
        /// offers no customization, bar moving or toolbar popup, and sets item tooltips whatever
        /// ShowScreenTipsInToolbars holds, unlike DevExpress, where these flags govern those
        /// features.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        /// <summary>
        /// The controller is only stored and handed out by GetToolTipController. Bar tooltips here
        /// come from the ToolStrip items' own ToolTipText rather than from this controller as in
        /// DevExpress.
        /// </summary>
        public DevExpress.Utils.ToolTipController ToolTipController { get { return toolTipController; } set { toolTipController = value; } }
        internal bool IsLoading { get { return initCount > 0; } }

        public Control Form
        {
            get { return form; }
            set { form = value; LayoutBars(); }
        }

        public Bar MainMenu
        {
            get { return mainMenu; }
            set { if (mainMenu != null) mainMenu.ResetStrip(); mainMenu = value; if (value != null) value.ResetStrip(); LayoutBars(); }
        }

        public Bar StatusBar
        {
            get { return statusBar; }
            set { statusBar = value; if (value != null) value.ResetStrip(); LayoutBars(); }
        }

        internal int GetNewItemId() { return MaxItemId++; }

        public DevExpress.Utils.ToolTipController GetToolTipController() { return toolTipController ?? DevExpress.Utils.ToolTipController.DefaultController; }

        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0 && --initCount == 0) LayoutBars(); }
        public void BeginUpdate() { BeginInit(); }
        public void EndUpdate() { EndInit(); }

        internal void RaiseItemClick(ItemClickEventArgs e) { if (ItemClick != null) ItemClick(this, e); }

        internal void SetHighlighted(BarItemLink link)
        {
            if (highlighted == link) return;
            BarItemLink prev = highlighted;
            highlighted = link;
            if (HighlightedLinkChanged != null) HighlightedLinkChanged(this, new HighlightedLinkChangedEventArgs(link, prev));
        }

        /// <summary>Puts each bar's strip into the dock control of its side, rows in DockRow order.</summary>
        internal void LayoutBars()
        {
            if (IsLoading || form == null || form.IsDisposed) return;
            List<Bar> ordered = new List<Bar>();
            foreach (Bar b in bars) ordered.Add(b);
            ordered.Sort((a, b) => a.DockRow != b.DockRow ? a.DockRow.CompareTo(b.DockRow) : a.DockCol.CompareTo(b.DockCol));
            foreach (Bar bar in ordered)
            {
                // A None bar (floating in DevExpress) or a Standalone bar is docked at the top
                // here, and FloatLocation is ignored. DevExpress floats a None bar in its own
                // window and puts a Standalone bar in a StandaloneBarDockControl.
                BarDockControl dock = FindDock(bar.DockStyle == BarDockStyle.None || bar.DockStyle == BarDockStyle.Standalone ? BarDockStyle.Top : bar.DockStyle);
                if (dock == null) continue;
                ToolStrip strip = bar.Strip;
                bar.Rebuild();
                if (strip.Parent != dock) dock.Controls.Add(strip);
                strip.Dock = dock.DockStyle == BarDockStyle.Left ? DockStyle.Left : dock.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                strip.BringToFront();
                Form f = form as Form;
                if (bar == mainMenu && f != null && strip is MenuStrip) f.MainMenuStrip = (MenuStrip)strip;
                strip.SizeChanged -= StripSizeChanged;
                strip.SizeChanged += StripSizeChanged;
            }
            foreach (BarDockControl d in dockControls) d.FitToContent();
        }

        private void StripSizeChanged(object sender, EventArgs e)
        {
            BarDockControl d = ((Control)sender).Parent as BarDockControl;
            if (d != null) d.FitToContent();
        }

        private BarDockControl FindDock(BarDockStyle style)
        {
            foreach (BarDockControl d in dockControls) if (d.DockStyle == style) return d;
            if (form == null) return null;
            BarDockControl c = new BarDockControl { Dock = style == BarDockStyle.Bottom ? DockStyle.Bottom : style == BarDockStyle.Left ? DockStyle.Left : style == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top };
            form.Controls.Add(c);
            c.SendToBack();
            dockControls.Add(c);
            return c;
        }

        /// <summary>Fills strip items from links (nested link containers shown in place).</summary>
        internal static void FillStrip(ToolStripItemCollection target, BarItemLinkCollection links, bool inMenu, BarManager manager)
        {
            foreach (ToolStripItem old in ArrayOf(target)) old.Dispose();
            target.Clear();
            AddLinks(target, links, inMenu, manager);
        }

        private static ToolStripItem[] ArrayOf(ToolStripItemCollection c) { ToolStripItem[] a = new ToolStripItem[c.Count]; c.CopyTo(a, 0); return a; }

        private static void AddLinks(ToolStripItemCollection target, BarItemLinkCollection links, bool inMenu, BarManager manager)
        {
            foreach (BarItemLink link in links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                BarLinkContainerItem container = link.Item as BarLinkContainerItem;
                if (container != null)
                {
                    container.RaiseGetItemData();
                    AddLinks(target, container.ItemLinks, inMenu, manager);
                    continue;
                }
                ToolStripItem si = link.Item.CreateStripItem(link, inMenu);
                link.StripItem = si;
                target.Add(si);
                link.Item.UpdateStripItem(si);
                BarManager m = manager ?? link.Item.Manager;
                BarItemLink captured = link;
                si.MouseEnter += (s, e) => { if (m != null) m.SetHighlighted(captured); };
                si.MouseLeave += (s, e) => { if (m != null) m.SetHighlighted(null); };
            }
        }
    }

    /// <summary>A context menu of bar items.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private readonly BarItemLinkCollection itemLinks;
        private readonly LinksInfo linksPersistInfo;
        private ContextMenuStrip menu;

        public PopupMenu()
        {
            itemLinks = new BarItemLinkCollection(this);
            linksPersistInfo = new LinksInfo(itemLinks);
        }

        public PopupMenu(IContainer container) : this() { if (container != null) container.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }

        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public event CancelEventHandler BeforePopup;

        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
        public bool Visible { get { return menu != null && menu.Visible; } }
        public Size MinWidth { get; set; }

        public BarItemLink AddItem(BarItem item) { if (Manager != null) Manager.Items.Add(item); return itemLinks.Add(item); }
        public void AddItems(BarItem[] items) { foreach (BarItem i in items) AddItem(i); }
        public void ClearLinks() { itemLinks.Clear(); }
        public void BeginInit() { }
        public void EndInit() { }

        public void ShowPopup(Point screenPoint)
        {
            CancelEventArgs ce = new CancelEventArgs();
            if (BeforePopup != null) BeforePopup(this, ce);
            if (ce.Cancel) return;
            if (menu == null)
            {
                menu = new ContextMenuStrip();
                menu.Closed += (s, e) => { if (CloseUp != null) CloseUp(this, EventArgs.Empty); };
            }
            BarManager.FillStrip(menu.Items, itemLinks, true, Manager);
            if (Popup != null) Popup(this, EventArgs.Empty);
            menu.Show(screenPoint);
        }

        public void ShowPopup(BarManager manager, Point screenPoint) { if (manager != null) Manager = manager; ShowPopup(screenPoint); }
        public void HidePopup() { if (menu != null) menu.Close(); }

        protected override void Dispose(bool disposing) { if (disposing && menu != null) menu.Dispose(); base.Dispose(disposing); }
    }
}
