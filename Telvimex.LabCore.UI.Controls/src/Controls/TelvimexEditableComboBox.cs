using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Gesture;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Defines an editable combobox with validation functionality.
    /// </summary>  
    [NonTouchScrollable]
    public class TelvimexEditableComboBox : TelvimexComboBox
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the Watermark dependency property.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(TelvimexEditableComboBox), new PropertyMetadata(null));

        #endregion

        #region Class methods

        /// <summary>
        /// Initializes the <see cref="TelvimexEditableComboBox"/> class.
        /// </summary>
        static TelvimexEditableComboBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexEditableComboBox), new FrameworkPropertyMetadata(typeof(TelvimexEditableComboBox)));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the text that is displayed if no value has been entered.
        /// </summary>
        public string Watermark
        {
            get
            {
                return (string)GetValue(WatermarkProperty);
            }

            set
            {
                SetValue(WatermarkProperty, value);
            }
        }
        #endregion

        #region Keyboard handling

        /// <summary>
        /// React on the following keys: Down/Tab (next item will be selected), Up/Tab+Shift (previous item will be selected), Home (first item will be selected), End (last item will be selected);
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            if (IsDropDownOpen)
            {
                var isShiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) > 0;

                // Tab moves through the items while the list is open instead of leaving the
                // control. Moving stops at the last item without wrapping, and the key is then not
                // handled.
                if ((e.Key == Key.Down || (e.Key == Key.Tab && !isShiftPressed)) && SelectedIndex < Items.Count - 1)
                {
                    SelectedIndex++;
                    e.Handled = true;
                }
                else if ((e.Key == Key.Up || (e.Key == Key.Tab && isShiftPressed)) && SelectedIndex > 0)
                {
                    SelectedIndex--;
                    e.Handled = true;
                }
                else if (e.Key == Key.Home && Items.Count > 0)
                {
                    SelectedIndex = 0;
                    e.Handled = true;
                }
                else if (e.Key == Key.End && Items.Count > 0)
                {
                    SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                else if (e.Key == Key.Return || e.Key == Key.Space || e.Key == Key.Escape)
                {
                    IsDropDownOpen = false;
                    e.Handled = true;
                }
            }
            else if (!IsEditable || e.Key != Key.Space)
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Do validation behaviour when the control has got the focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Validation runs before the base handler so it sees the state from before the focus
            // change.
            OnGotFocusHandling();

            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Do validation behaviour when the control has lost the focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            OnLostFocusHandling();

            base.OnLostKeyboardFocus(e);
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Do nothing because of manual toggle in textbox.
        /// </summary>
        protected override void AttachToMouseClickToToggleDropDown()
        {
            
        }
        #endregion

        #region Private methods

        private void OnGotFocusHandling()
        {
            // Only editable boxes validate, because typed text is the only input that can be
            // invalid.
            if (IsEditable)
            {
                ValidationStrategy.OnGotFocus();
            }
        }

        private void OnLostFocusHandling()
        {
            if (IsEditable)
            {
                ValidationStrategy.OnLostFocus();
            }
        }

        #endregion
    }
}
