// Stand-in for LogicNP's FolderView control (LogicNP.FolderViewControl), written for this project:
// a tree of the real file system's folders, loaded as nodes expand, that shows the selected
// folder in the FileView joined to it.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LogicNP.FileViewControl;

namespace LogicNP.FolderViewControl
{
    public class FolderNode : TreeNode
    {
        internal FolderNode(string path, string text) : base(text)
        {
            Path = path;
            Nodes.Add(new TreeNode());
        }

        public string Path { get; private set; }

        internal bool Loaded { get; set; }
    }

    public class FolderView : TreeView
    {
        private FileView fileView;

        public FolderView()
        {
            HideSelection = false;
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            var roots = Path.DirectorySeparatorChar == '\\' ? Directory.GetLogicalDrives() : new[] { "/" };

            foreach (var root in roots)
            {
                Nodes.Add(new FolderNode(root, root));
            }

            if (!string.IsNullOrEmpty(home) && Directory.Exists(home) && Path.DirectorySeparatorChar != '\\')
            {
                Nodes.Insert(0, new FolderNode(home, Path.GetFileName(home)));
            }
        }

        /// <summary>
        /// In this stub AllowDragDrop and ShowContextMenus, like the other flags below except
        /// ShowHiddenObjects, only keep their values, whereas the LogicNP control turns drag and
        /// drop and shell context menus on or off with them.
        /// </summary>
        public bool AllowDragDrop { get; set; }

        public bool AllowNodeRenaming { get { return LabelEdit; } set { LabelEdit = value; } }

        public bool DefaultKeyHandling { get; set; }

        public bool ShowContextMenus { get; set; }

        public bool ShowHiddenObjects { get; set; }

        public bool ShowSpecialFolders { get; set; }

        public bool ShowUIDialogs { get; set; }

        /// <summary>The file view that lists the selected folder.</summary>
        public FileView FileView
        {
            get
            {
                return fileView;
            }

            set
            {
                fileView = value;

                if (fileView != null && SelectedNode != null)
                {
                    fileView.CurrentFolder = SelectedNode.Path;
                }
            }
        }

        public new FolderNode SelectedNode
        {
            get { return base.SelectedNode as FolderNode; }
            set { base.SelectedNode = value; }
        }

        /// <summary>Selects the node of a folder, loading the nodes on the way; false if there is no such folder.</summary>
        public bool SelectNode(string path, bool expand)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return false;
            }

            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            var nodes = Nodes;
            FolderNode found;

            while (true)
            {
                // The deepest node whose folder holds the path (a home folder before "/").
                found = nodes.OfType<FolderNode>()
                    .Where(n => IsSameOrParent(n.Path, full))
                    .OrderByDescending(n => n.Path.Length)
                    .FirstOrDefault();

                if (found == null)
                {
                    return false;
                }

                if (string.Equals(found.Path.TrimEnd(Path.DirectorySeparatorChar), full, StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }

                Load(found);
                nodes = found.Nodes;
            }

            SelectedNode = found;

            if (expand)
            {
                Load(found);
                found.Expand();
            }

            found.EnsureVisible();
            return true;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            Load(e.Node as FolderNode);
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            var node = e.Node as FolderNode;

            if (fileView != null && node != null)
            {
                fileView.CurrentFolder = node.Path;
            }
        }

        private static bool IsSameOrParent(string folder, string path)
        {
            string f = folder.TrimEnd(Path.DirectorySeparatorChar);
            return string.Equals(f, path, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(f + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        private void Load(FolderNode node)
        {
            if (node == null || node.Loaded)
            {
                return;
            }

            node.Loaded = true;
            node.Nodes.Clear();

            try
            {
                foreach (var directory in new DirectoryInfo(node.Path).GetDirectories().OrderBy(d => d.Name, StringComparer.CurrentCultureIgnoreCase))
                {
                    if (ShowHiddenObjects || ((directory.Attributes & FileAttributes.Hidden) == 0 && !directory.Name.StartsWith(".", StringComparison.Ordinal)))
                    {
                        node.Nodes.Add(new FolderNode(directory.FullName, directory.Name));
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // A folder the user may not read shows no sub-folders.
            }
        }
    }
}
