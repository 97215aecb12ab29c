using System.Linq.Expressions;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Button inside a <see cref="TelvimexToggleBar"/> control.
    /// </summary>
    public class TelvimexToggleBarButton : TelvimexToggleButton
    {
        /// <summary>
        /// Cached after the first successful lookup. A null result is not cached, so the lookup is
        /// repeated until a shadow is found.
        /// </summary>
        private TelvimexDropShadow telvimexDropShadow;

        /// <summary>
        /// Gets the drop shadow
        /// </summary>
        internal TelvimexDropShadow TelvimexDropShadow
        {
            get
            {
                if (telvimexDropShadow != null)
                {
                    return telvimexDropShadow;
                }

                // The template is applied first so the shadow can be found before the button is
                // first laid out.
                ApplyTemplates();

                return telvimexDropShadow = TelvimexVisualTreeWalker.FindControlType<TelvimexDropShadow>(this);
            }
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.Input.Keyboard.KeyDown"/> attached event reaches an element in
        /// its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">An instance of <see cref="T:System.Windows.Input.KeyEventArgs"/>.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            // Tab moves focus between neighbouring bar buttons spatially, and Shift reverses the
            // direction. Other keys go to the base handler unchanged.
            if (e.Key == Key.Tab)
            {
                // Find out the next focusable
                var newElement =
                    PredictFocus(Keyboard.Modifiers == ModifierKeys.Shift
                                     ? FocusNavigationDirection.Left
                                     : FocusNavigationDirection.Right);

                // Tests if it is actually a TelvimexToggleBarButton
                if (newElement is TelvimexToggleBarButton)
                {
                    // Just give the focus to it
                    UITools.Focus(newElement);
                }
                else
                {
                    // Else ramp up the focus request
                    var request = new TraversalRequest(Keyboard.Modifiers == ModifierKeys.Shift
                                                           ? FocusNavigationDirection.Previous
                                                           : FocusNavigationDirection.Next);
                    // When there is no neighbouring bar button, focus follows the normal tab order
                    // out of the bar.
                    MoveFocus(request);
                }

                // Don't run the base's KeyDown handler, since it would
                // generate a Click event for the button
                e.Handled = true;
            }

            // Let others listen
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The shadow is inside the template of the inner TelvimexBorderBase, so that template must
        /// be applied too before the shadow can be found.
        /// </summary>
        private void ApplyTemplates()
        {
            ApplyTemplate();

            // Attempts to apply the template to the inner TelvimexBorderBase
            TelvimexBorderBase telvimexBorderBase = TelvimexVisualTreeWalker.FindControlType<TelvimexBorderBase>(this);

            if (telvimexBorderBase != null)
            {
                telvimexBorderBase.ApplyTemplate();
            }
        }
    }
}
