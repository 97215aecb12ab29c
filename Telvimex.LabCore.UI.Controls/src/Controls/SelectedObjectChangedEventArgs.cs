using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Event arguments for event 
    /// <see cref="TelvimexAutoCompleteBox.SelectedObjectChanged"/>
    /// </summary>
    public class SelectedObjectChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedObjectChangedEventArgs"/> class.
        /// </summary>
        /// <param name="selectedValue">The selected value.</param>
        public SelectedObjectChangedEventArgs(object selectedValue)
        {
            // Null is accepted and stands for a cleared selection.
            SelectedObject = selectedValue;
        }

        /// <summary>
        /// Gets the selected object.
        /// </summary>
        /// <value>
        /// The selected object.
        /// </value>
        public object SelectedObject { get; private set; }
    }
}
