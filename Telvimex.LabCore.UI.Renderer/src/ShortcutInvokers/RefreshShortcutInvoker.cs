using System.Windows;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Renderer.Shortcuts;
using Telvimex.LabCore.UI.Shortcuts;

namespace Telvimex.LabCore.UI.Renderer.ShortcutInvokers
{
    /// <summary>
    /// Invokes the shortcut actions related to the 'Refresh' actions.
    /// </summary>
    public class RefreshShortcutInvoker : IShortcutInvoker
    {
        IFocusManager focusManager;

        /// <summary>
        /// Initializes a new <see cref="RefreshShortcutInvoker"/>.
        /// </summary>
        /// <exception cref="Telvimex.LabCore.GuardException">Thrown if <paramref name="focusManager"/> is <c>null</c>.</exception>
        public RefreshShortcutInvoker(IFocusManager focusManager)
        {
            Guard.ArgumentIsNotNull(focusManager, () => focusManager);

            this.focusManager = focusManager;
        }

        /// <summary>
        /// Invokes the 'Refresh' action.
        /// </summary>
        /// <param name="sender">The sending object of type <see cref="IShortcutHandler"/>.</param>
        /// <param name="e">The shortcut key event args if an actual shortcut key was pressed;
        /// or empty arguments if the action was virtually triggered.</param>
        public void InvokeShortcutAction(object sender, ShortcutKeyEventArgs e)
        {
            // A focused element that is not a DependencyObject, or no focus at all, makes the
            // shortcut do nothing.
            var visualObject = focusManager.GetFocusedElement() as DependencyObject;

            if (visualObject != null)
            {
                // The walk goes upward from the focused element and only the nearest IRefreshable
                // is refreshed; ancestors above it are not.
                while (true)
                {
                    var refreshable = visualObject as IRefreshable;

                    if (null != refreshable)
                    {
                        refreshable.Refresh();
                        break;
                    }

                    visualObject = GetParent(visualObject);

                    // The root was reached without finding an IRefreshable, so nothing is
                    // refreshed.
                    if (null == visualObject)
                    {
                        break;
                    }
                }
            }
        }

        static DependencyObject GetParent(DependencyObject element)
        {
            // The logical Parent is preferred; the visual tree parent is used only when the
            // element is not a FrameworkElement or has no logical parent, for example content
            // inside a template.
            if (null != (element as FrameworkElement)?.Parent)
            {
                return ((FrameworkElement)element).Parent;
            }
            else
            {
                return System.Windows.Media.VisualTreeHelper.GetParent(element);
            }
        }
    }
}
