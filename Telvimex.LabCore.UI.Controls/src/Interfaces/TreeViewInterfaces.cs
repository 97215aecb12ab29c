using System.Collections;

namespace Telvimex.LabCore.UI.Controls.Interfaces
{
    /// <summary>
    /// A tree item (data) that drives the expansion of its tree view item and gives its children,
    /// so the tree can show items whose containers do not exist yet.
    /// </summary>
    public interface IVirtualTreeViewItem
    {
        bool IsExpanded { get; set; }

        IEnumerable Children { get; }

        /// <summary>Expands the path from the root down to this item.</summary>
        void Expand();
    }

    /// <summary>A tree item (data) whose IsExpanded the tree view item follows.</summary>
    public interface ITreeViewItemAware
    {
        bool IsExpanded { get; set; }
    }
}
