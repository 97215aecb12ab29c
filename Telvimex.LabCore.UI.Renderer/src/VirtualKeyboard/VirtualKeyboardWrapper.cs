using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.UI.Renderer.VirtualKeyboard
{
    /// <summary>
    /// Base class for virtual keyboards.
    /// </summary>
    public abstract class VirtualKeyboardWrapper : ObservableObject, IVirtualKeyboard
    {
        private ContentControl control;

        /// <summary>
        /// Gets a virtual keyboard control.
        /// </summary>
        public virtual ContentControl Control
        {
            get
            {
                // Created lazily once and then cached; assigning null makes the next read build a
                // new keyboard control.
                return control ?? (control = new ContentControl
                    {
                        Content = InitializeKeyboardControl()
                    });
            }
            set
            {
                control = value;
            }
        }

        /// <summary>
        /// Initializes the content for new instances of virtual keyboard.
        /// Do not call this method directly. 
        /// </summary>
        /// <returns>New instance of control for keyboard.</returns>
        /// <remarks>
        /// This method is called when <see cref="Control" /> call the virtual keyboard.
        /// </remarks>
        public abstract FrameworkElement InitializeKeyboardControl();
    }
}
