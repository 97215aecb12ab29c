/*
 * Returns a new empty ContextMenu on each call, with no items or settings applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Telvimex.LabCore.UI.Controls.Tools
{
    public static class ContextMenuTools
    {
        public static ContextMenu CreateContextMenu()
        {
            return new ContextMenu();
        }
    }
}
