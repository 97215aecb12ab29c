using System.Windows;

namespace Telvimex.LabCore.UI.Renderer.VirtualKeyboard
{
    /// <summary>
    /// Wrapper class for "NullVirtualKeyboard".
    /// </summary>
    public class NullVirtualKeyboardWrapper : VirtualKeyboardWrapper
    {
        /// <summary>
        /// Initializes the content for new instances of virtual keyboard.
        /// Do not call this method directly. 
        /// </summary>
        /// <returns>
        /// New instance of control for keyboard.
        /// </returns>
        /// <remarks>
        /// This method is called when <see cref="VirtualKeyboardWrapper.Control" /> call the virtual keyboard.
        /// </remarks>
        public override FrameworkElement InitializeKeyboardControl()
        {
            // Each call returns a new empty page; the base Control property caches the first one.
            return new NullVirtualKeyboard();
        }
    }
}
