using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Extensions
{
    /// <summary>
    /// Extends the Binding class and defines a binding, which binds to the foreground of it's ancestor control.
    /// </summary>
    public class InheritedForegroundBindingExtension : Binding
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InheritedForegroundBindingExtension"/> class.
        /// </summary>
        public InheritedForegroundBindingExtension()
        {
            // This way the content always sees the Foreground of the Control that it is assigned to
            this.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(System.Windows.Controls.Control) };
            // The nearest Control ancestor is used, so this binds to the hosting control's
            // Foreground and not to inherited text foreground.
            this.Path = new PropertyPath(System.Windows.Controls.Control.ForegroundProperty);
        }
    }
}
