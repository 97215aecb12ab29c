// Stand-in for LogicNP's FileView control (LogicNP.FileViewControl), written for this project:
// a list of the files of a real folder (filtered by pattern, hidden files left out unless asked
// for) plus items the code adds itself, built on a ListView, raising the add, fill, selection
// and double-click events the code handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LogicNP.FileViewControl
{
    public enum ViewStyles { LargeIcons, SmallIcons, List, Details, Report, Tile }

    public enum BorderStyles { _None, Fixed3D, FixedSingle }

    public enum ItemActivationStyle { DoubleClick, SingleClick, SubsequentClick }

    public enum AutoBoolean { Auto, Yes, No }

    public enum FileViewImageLists { Small, Large, Tile }

    public enum DisplayNameFlags { Normal, InFolder, ForParsing }

    /// <summary>A folder location (the stand-in keeps its path).</summary>
    [Serializable]
    public class PIDL
    {
        /// <summary>
        /// The stub's PIDL holds only a file-system path. LogicNP's PIDL wraps a Windows Shell item
        /// identifier list, which can also name virtual shell folders that have no path.
        /// </summary>
        public PIDL(string path) { Path = path; }

        public string Path { get; private set; }
    }

    public class ListItem
    {
        private readonly FileView owner;
        internal readonly ListViewItem Item;

        internal ListItem(FileView owner, string path, string text, bool custom)
        {
            this.owner = owner;
            Path = path;
            Custom = custom;
            Item = new ListViewItem(text) { Tag = this };
        }

        internal bool Custom { get; private set; }

        public string Path { get; private set; }

        public string Text { get { return Item.Text; } set { Item.Text = value; } }

        public bool Selected { get { return Item.Selected; } set { Item.Selected = value; } }

        public int IconIndex { get { return Item.ImageIndex; } set { Item.ImageIndex = value; } }

        public object UserData { get; set; }

        public bool IsCustom() { return Custom; }

        public void Delete() { owner.Remove(this); }

        public string GetDisplayNameEx(DisplayNameFlags flags)
        {
            return flags == DisplayNameFlags.ForParsing || Path == null ? Path ?? Text : System.IO.Path.GetFileName(Path);
        }
    }

    public class FileViewEventArgs : EventArgs
    {
        public FileViewEventArgs(ListItem item) { Item = item; }

        public ListItem Item { get; private set; }
    }

    public class FileViewCancelEventArgs : CancelEventArgs
    {
        public FileViewCancelEventArgs(ListItem item) { Item = item; }

        public ListItem Item { get; private set; }
    }

    public delegate void AfterFillEventHandler(object sender, EventArgs e);

    public delegate void AfterItemAddEventHandler(object sender, FileViewEventArgs e);

    public delegate void AfterSelectionChangeEventHandler(object sender, FileViewEventArgs e);

    public delegate void ItemDblClickEventHandler(object sender, FileViewCancelEventArgs e);

    public class FileView : Control
    {
        private readonly ListView list;
        private readonly List<ListItem> items = new List<ListItem>();
        private readonly ImageList smallImages = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        private readonly List<Icon> icons = new List<Icon>();
        private readonly Dictionary<string, int> iconByExtension = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private string currentFolder;
        private string filePattern = "*.*";
        private ViewStyles viewStyle = ViewStyles.Details;
        private BorderStyles borderStyle = BorderStyles.Fixed3D;

        public FileView()
        {
            list = new ListView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true, SmallImageList = smallImages, LargeImageList = smallImages };
            list.Columns.Add("Name", 240);
            list.Columns.Add("Size", 80, HorizontalAlignment.Right);
            list.Columns.Add("Modified", 140);
            list.ItemSelectionChanged += (s, e) => OnAfterSelectionChange(new FileViewEventArgs((ListItem)e.Item.Tag));
            list.MouseDoubleClick += ListMouseDoubleClick;
            Controls.Add(list);
            AllowMultipleSelection = true;
            ShowFolders = true;
            ViewStyle = ViewStyles.Details;
            AddCustomIcon(SystemIcons.Application, FileViewImageLists.Small);
        }

        public FileView(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public event AfterFillEventHandler AfterFill;

        public event AfterItemAddEventHandler AfterItemAdd;

        public event AfterSelectionChangeEventHandler AfterSelectionChange;

        public event ItemDblClickEventHandler ItemDblClick;

        public bool AllowDiveIntoFolders { get; set; }

        /// <summary>
        /// AllowDragDrop, AllowFileExecution, AllowItemRenaming, DefaultKeyHandling,
        /// ItemActivationStyle, SelectedItemHasBorder, ShowBackgroundMenu, ShowContextMenus,
        /// ShowSpecialFolders and ShowUIDialogs are only stored, and nothing in this stub reads
        /// them. In the LogicNP control they switch its Explorer-style behaviour on or off.
        /// </summary>
        public bool AllowDragDrop { get; set; }

        public bool AllowFileExecution { get; set; }

        public bool AllowItemRenaming { get; set; }

        public bool AllowMultipleSelection { get { return list.MultiSelect; } set { list.MultiSelect = value; } }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }

            set
            {
                borderStyle = value;
                list.BorderStyle = value == BorderStyles._None ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.FixedSingle ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        public bool ColumnHeadersClickable { get { return list.HeaderStyle == ColumnHeaderStyle.Clickable; } set { list.HeaderStyle = value ? ColumnHeaderStyle.Clickable : ColumnHeaderStyle.Nonclickable; } }

        public bool DefaultKeyHandling { get; set; }

        public ItemActivationStyle ItemActivationStyle { get; set; }

        public AutoBoolean SelectedItemHasBorder { get; set; }

        public bool ShowBackgroundMenu { get; set; }

        public bool ShowContextMenus { get; set; }

        /// <summary>Whether sub-folders are listed with the files.</summary>
        public bool ShowFolders { get; set; }

        public bool ShowHiddenItems { get; set; }

        public bool ShowInfoTips { get { return list.ShowItemToolTips; } set { list.ShowItemToolTips = value; } }

        public bool ShowSpecialFolders { get; set; }

        public bool ShowUIDialogs { get; set; }

        /// <summary>The folder shown when <see cref="CurrentFolder"/> is not set.</summary>
        public PIDL StartingPIDL { get; set; }

        public ViewStyles ViewStyle
        {
            get
            {
                return viewStyle;
            }

            set
            {
                viewStyle = value;
                list.View = value == ViewStyles.Details || value == ViewStyles.Report ? View.Details : value == ViewStyles.List ? View.List : value == ViewStyles.SmallIcons ? View.SmallIcon : View.LargeIcon;
            }
        }

        /// <summary>Files shown: one or more patterns separated by ';' or ',' (e.g. "*.lcx;*.xml").</summary>
        public string FilePattern
        {
            get { return filePattern; }

            set
            {
                filePattern = string.IsNullOrEmpty(value) ? "*.*" : value;

                if (currentFolder != null)
                {
                    RefreshView();
                }
            }
        }

        /// <summary>The folder listed; setting it fills the view.</summary>
        public string CurrentFolder
        {
            get
            {
                return currentFolder ?? (StartingPIDL != null ? StartingPIDL.Path : null);
            }

            set
            {
                currentFolder = value;
                RefreshView();
            }
        }

        public IEnumerable Items { get { return items.ToArray(); } }

        public IEnumerable SelectedItems { get { return items.Where(i => i.Selected).ToArray(); } }

        public int ItemCount { get { return items.Count; } }

        public int SelectedCount { get { return items.Count(i => i.Selected); } }

        /// <summary>Lists the current folder again; items added with <see cref="AddCustomItem"/> stay.</summary>
        public void RefreshView()
        {
            list.BeginUpdate();

            foreach (var item in items.Where(i => !i.Custom).ToList())
            {
                Remove(item);
            }

            string folder = CurrentFolder;

            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                var entries = new List<FileSystemInfo>();
                var directory = new DirectoryInfo(folder);

                if (ShowFolders)
                {
                    entries.AddRange(directory.GetDirectories().OrderBy(d => d.Name, StringComparer.CurrentCultureIgnoreCase));
                }

                var patterns = filePattern.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim());
                entries.AddRange(patterns.SelectMany(p => directory.GetFiles(p)).GroupBy(f => f.FullName).Select(g => g.First())
                    .OrderBy(f => f.Name, StringComparer.CurrentCultureIgnoreCase));

                foreach (var entry in entries.Where(e => ShowHiddenItems || ((e.Attributes & FileAttributes.Hidden) == 0 && !e.Name.StartsWith(".", StringComparison.Ordinal))))
                {
                    var item = new ListItem(this, entry.FullName, entry.Name, false);
                    var file = entry as FileInfo;
                    item.Item.SubItems.Add(file != null ? (Math.Max(1, file.Length / 1024)).ToString("N0") + " KB" : string.Empty);
                    item.Item.SubItems.Add(entry.LastWriteTime.ToString("g"));
                    item.IconIndex = IconFor(entry);
                    Add(item);
                }
            }

            list.EndUpdate();

            if (AfterFill != null)
            {
                AfterFill(this, EventArgs.Empty);
            }
        }

        public ListItem AddCustomItem(string text, int iconIndex)
        {
            var item = new ListItem(this, null, text, true) { IconIndex = iconIndex };
            Add(item);
            return item;
        }

        /// <summary>
        /// The imageList argument is ignored here. Every icon goes into the one list the ListView
        /// uses as both its small and large image list. The LogicNP control adds the icon to the
        /// image list the argument names.
        /// </summary>
        public int AddCustomIcon(Icon icon, FileViewImageLists imageList)
        {
            icons.Add(icon);
            smallImages.Images.Add(icon);
            return icons.Count - 1;
        }

        public Icon GetImageListIcon(int index)
        {
            return index >= 0 && index < icons.Count ? icons[index] : null;
        }

        internal void Remove(ListItem item)
        {
            if (items.Remove(item))
            {
                list.Items.Remove(item.Item);
            }
        }

        private void Add(ListItem item)
        {
            items.Add(item);
            list.Items.Add(item.Item);

            if (AfterItemAdd != null)
            {
                AfterItemAdd(this, new FileViewEventArgs(item));
            }
        }

        private int IconFor(FileSystemInfo entry)
        {
            string key = entry is DirectoryInfo ? "<folder>" : entry.Extension;
            int index;

            if (!iconByExtension.TryGetValue(key, out index))
            {
                var icon = entry is FileInfo ? Icon.ExtractAssociatedIcon(entry.FullName) : null;
                index = icon != null ? AddCustomIcon(icon, FileViewImageLists.Small) : 0;
                iconByExtension[key] = index;
            }

            return index;
        }

        private void OnAfterSelectionChange(FileViewEventArgs e)
        {
            if (AfterSelectionChange != null)
            {
                AfterSelectionChange(this, e);
            }
        }

        private void ListMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var hit = list.HitTest(e.Location).Item;

            if (hit == null)
            {
                return;
            }

            var item = (ListItem)hit.Tag;
            var args = new FileViewCancelEventArgs(item);

            if (ItemDblClick != null)
            {
                ItemDblClick(this, args);
            }

            if (!args.Cancel && AllowDiveIntoFolders && item.Path != null && Directory.Exists(item.Path))
            {
                CurrentFolder = item.Path;
            }
        }
    }
}
