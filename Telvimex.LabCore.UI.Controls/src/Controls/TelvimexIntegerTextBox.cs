namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Numeric text box control.
    /// </summary>
    public class TelvimexIntegerTextBox : TelvimexTextBox
    {
        private readonly DependencyPropertyListener listener;

        /// <summary>
        /// CurrentValue property definition.
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty =
            DependencyProperty.Register(
                "CurrentValue",
                typeof(int?),
                typeof(TelvimexIntegerTextBox),
                new PropertyMetadata((d, e) => ((TelvimexIntegerTextBox)d).TransferValueToText()));

        static TelvimexIntegerTextBox()
        {
            // Points the default style lookup at this type, so a theme must define a style keyed
            // to TelvimexIntegerTextBox or the control falls back to no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexIntegerTextBox), new FrameworkPropertyMetadata(typeof(TelvimexIntegerTextBox)));
        }

        /// <summary>
        /// Gets or sets the numeric value of the numeric text box.
        /// </summary>
        /// <value>The current value.</value>
        public int? CurrentValue
        {
            get
            {
                return (int?)GetValue(CurrentValueProperty);
            }

            set
            {
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            PreviewTextInput += TelvimexIntegerTextBoxPreviewTextInput;
            DataObject.AddPastingHandler(this, TextBoxPasting);
        }

        /// <summary>
        /// Handles pasting into the text box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DataObjectPastingEventArgs"/> instance containing the event data.</param>
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Non-text clipboard data is refused outright; text is checked on its own by the same
            // rule as typing.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var clipboardContent = (string)e.DataObject.GetData(typeof(string));
                if (!IsValidValue(clipboardContent))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Handler for the PreviewTextInput event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void TelvimexIntegerTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the typed fragment is checked, one keystroke at a time; a rejected character
            // never reaches Text.
            e.Handled = !IsValidValue(e.Text);
        }

        /// <summary>
        /// Handler for the LostFocus event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void TelvimexIntegerTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Rewrites the text in canonical form when focus leaves, e.g. "007" becomes "7"; empty
            // text stays empty because CurrentValue is then null.
            Text = ConvertToText(CurrentValue);
        }

        /// <summary>
        /// Handler for the OnTextChanged event.
        /// </summary>
        /// <param name="d">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TransferTextToValue();
        }

        /// <summary>
        /// Checks if the specified value is a valid integer value.
        /// </summary>
        /// <param name="text">The value to check.</param>
        /// <returns>true, if value is a valid integer value, otherwise false.</returns>
        private static bool IsValidValue(string text)
        {
            var value = 0;
            // NumberStyles.None accepts plain digits only: "42" passes, while "-1", " 4", "1,000"
            // and "2147483648" (beyond int.MaxValue) fail. Null or empty counts as valid so the
            // box can be cleared.
            return string.IsNullOrEmpty(text) || (int.TryParse(text, NumberStyles.None, CultureInfo.CurrentCulture, out value) && value >= 0);
        }

        /// <summary>
        /// Transfers text property to CurrentValue.
        /// </summary>
        private void TransferTextToValue()
        {
            CurrentValue = ConvertToValue(Text);
        }

        /// <summary>
        /// Transfers CurrentValue to text property.
        /// </summary>
        private void TransferValueToText()
        {
            // Text is rewritten only when it parses to a different number, so typing "07" keeps
            // the leading zero and the caret; rewriting every time would also bounce Text and
            // CurrentValue into each other.
            if (ConvertToValue(Text) != CurrentValue)
            {
                Text = ConvertToText(CurrentValue);
            }
        }

        /// <summary>
        /// Converts the specified string to a numeric value.
        /// </summary>
        /// <param name="text">Value to convert.</param>
        /// <returns>Converted value if value could be converted; otherwise, null.</returns>
        private static int? ConvertToValue(string text)
        {
            // IsValidValue has already ruled out signs, separators and overflow, so int.Parse
            // cannot throw here.
            if (!string.IsNullOrEmpty(text) && IsValidValue(text))
            {
                return int.Parse(text, NumberStyles.None, CultureInfo.CurrentCulture);
            }

            // Empty or invalid text yields null, never zero.
            return default(int?);
        }

        /// <summary>
        /// Converts the specified integer value to string.
        /// </summary>
        /// <param name="value">The integer value to convert.</param>
        /// <returns>The converted value.</returns>
        private static string ConvertToText(int? value)
        {
            // Null maps to an empty box, the inverse of ConvertToValue.
            return value.HasValue ? value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexIntegerTextBox"/> class.
        /// </summary>
        public TelvimexIntegerTextBox()
        {
            VirtualKeyboardOptions.SetMode(this, VirtualKeyboardMode.Numeric);
            VirtualKeyboardOptions.SetDisableModeSwitchingByUser(this, true);
            InputMethod.SetIsInputMethodEnabled(this, false);
            // Text changes reach CurrentValue through OnTextChanged; changes to CurrentValue come
            // back to Text only through TransferValueToText.
            listener = new DependencyPropertyListener(this, TextProperty, OnTextChanged, true, false);
            LostFocus += new RoutedEventHandler(TelvimexIntegerTextBoxLostFocus);
            Initialize();
        }
    }
}
