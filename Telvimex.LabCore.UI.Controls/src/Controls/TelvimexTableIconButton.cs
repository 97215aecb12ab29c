using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// TelvimexTableButton should be used inside <see cref="TelvimexTable"/> as it ensures the parent TelvimexTable and its items are handled correctly,
    /// while item single/double click and selection behavior are performed as expected.
    /// Only icon button look is supported.
    /// </summary>
    public class TelvimexTableIconButton : TelvimexButton, Telvimex.LabCore.UI.Controls.CalloutService.ICalloutTelvimexTableTargetAware
    {
        /// <summary>
        /// Initializes static members of the <see cref="TelvimexTableIconButton"/> class.
        /// </summary>
        static TelvimexTableIconButton()
        {
            // The default style is looked up under this type's own key instead of
            // TelvimexButton's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTableIconButton), new FrameworkPropertyMetadata(typeof(TelvimexTableIconButton)));
        }

        #region DefaultStyleChanged

        /// <summary>
        /// Applies the style depending on current look.
        /// </summary>
        /// <param name="styleToApply">Default style that should be applied.</param>
        protected override void DefaultStyleChanged(DefaultButtonStyle styleToApply)
        {
        }

        #endregion

        #region OnMouseLeftButtonDown, OnMouseLeftButtonUp

        /// <summary>
        /// This method is invoked whenever the left mouse button being pressed on the element.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            // Need to call the base as otherwise the mouse handling wouldn't work in nested button content.
            base.OnMouseLeftButtonDown(e);
            // Handled is reset after base, so the mouse event keeps routing to the table and row
            // click and selection still happen.
            e.Handled = false;
        }

        /// <summary>
        /// This method is invoked whenever the left mouse button being released on the element.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            // Need to call the base as otherwise the mouse handling wouldn't work in nested button content.
            base.OnMouseLeftButtonUp(e);
            // Handled is reset after base, so the mouse event keeps routing to the table and row
            // click and selection still happen.
            e.Handled = false;
        }

        #endregion

        #region LayoutUpdatedOnce

        /// <summary>
        /// This method is called once after the layout has been updated for the first time.
        /// </summary>
        protected override void LayoutUpdatedOnce()
        {
            // not needed		
        }

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether to use the foreground property for the background in active rows.
        /// </summary>
        public bool UseForegroundForBackgroundWhenInActiveRow { get; set; }

        /// <summary>
        /// This method raises KeyDown event for TelvimexButton.
        /// </summary>
        /// <param name="e">request arguments</param>
        /// <exception cref="System.ArgumentNullException">In case the arguments are incomplete</exception>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            
            // Space and Return return without calling base, so the keyboard does not press the
            // button. The event is not marked handled, so it still routes on.
            if (e.Key.Equals(Key.Space) || e.Key.Equals(Key.Return))
            {
           
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Gets or sets corresponding callout
        /// </summary>
        public CalloutService.ICallout Callout { get; set; }
    }
}
