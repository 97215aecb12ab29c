/*
 * Keeps a nullable date and time in SelectedDateTime and mirrors it into up to three template
 * parts: a text box, a calendar and a time picker. Each change of the value or of the display
 * format, and each template application, runs UpdateParts, which pushes the value into whichever
 * parts exist. User edits flow the other way: committed text and calendar picks replace the date
 * part through SetDate, and the time picker replaces the time part. The isUpdatingParts flag
 * separates the two directions, so change events raised while parts are refreshed are not read
 * back as user input.
 */
using System;
using System.Globalization;
using Calendar = System.Windows.Controls.Calendar;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Controls.Internal;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Picks a date (typed, or chosen in a drop-down calendar) and, with <see cref="ShowTimePicker"/>,
    /// a time. The date is shown in the <see cref="DisplayFormat"/>. Template parts: the text box
    /// "PART_TextBox", the drop-down button "PART_Button", the popup "PART_Popup" holding the
    /// calendar "PART_Calendar", and the time picker "PART_TimePicker".
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Button", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_Calendar", Type = typeof(Calendar))]
    [TemplatePart(Name = "PART_TimePicker", Type = typeof(TimePicker))]
    public class TelvimexDateTimePicker : Control
    {
        /// <summary>
        /// Binds two-way by default, so a plain binding in markup receives the user's edits.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty =
            DependencyProperty.Register("SelectedDateTime", typeof(DateTime?), typeof(TelvimexDateTimePicker),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TelvimexDateTimePicker)d).UpdateParts()));

        public static readonly DependencyProperty DisplayFormatProperty =
            DependencyProperty.Register("DisplayFormat", typeof(DateFormatSpecifier), typeof(TelvimexDateTimePicker), new PropertyMetadata(DateFormatSpecifier.ShortDate, (d, e) => ((TelvimexDateTimePicker)d).UpdateParts()));

        public static readonly DependencyProperty ShowTimePickerProperty =
            DependencyProperty.Register("ShowTimePicker", typeof(bool), typeof(TelvimexDateTimePicker), new PropertyMetadata(false));

        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(TelvimexDateTimePicker), new PropertyMetadata(false));

        private TextBox textBox;
        private ButtonBase button;
        private Calendar calendar;
        private TimePicker timePicker;
        private bool isUpdatingParts;

        static TelvimexDateTimePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexDateTimePicker), new FrameworkPropertyMetadata(typeof(TelvimexDateTimePicker)));
        }

        public DateTime? SelectedDateTime
        {
            get { return (DateTime?)GetValue(SelectedDateTimeProperty); }
            set { SetValue(SelectedDateTimeProperty, value); }
        }

        public DateFormatSpecifier DisplayFormat
        {
            get { return (DateFormatSpecifier)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }

        public bool ShowTimePicker
        {
            get { return (bool)GetValue(ShowTimePickerProperty); }
            set { SetValue(ShowTimePickerProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// The template can be applied more than once, so handlers come off the old parts first and
        /// stop firing into this control. A part missing from the template stays null and is
        /// skipped everywhere.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (textBox != null)
            {
                textBox.LostKeyboardFocus -= TextBoxLostKeyboardFocus;
                textBox.KeyDown -= TextBoxKeyDown;
            }
            if (button != null)
            {
                button.Click -= ButtonClick;
            }
            if (calendar != null)
            {
                calendar.SelectedDatesChanged -= CalendarSelectedDatesChanged;
            }
            if (timePicker != null)
            {
                timePicker.ValueChanged -= TimePickerValueChanged;
            }

            base.OnApplyTemplate();
            textBox = GetTemplateChild("PART_TextBox") as TextBox;
            button = GetTemplateChild("PART_Button") as ButtonBase;
            calendar = GetTemplateChild("PART_Calendar") as Calendar;
            timePicker = GetTemplateChild("PART_TimePicker") as TimePicker;

            if (textBox != null)
            {
                textBox.LostKeyboardFocus += TextBoxLostKeyboardFocus;
                textBox.KeyDown += TextBoxKeyDown;
            }
            if (button != null)
            {
                button.Click += ButtonClick;
            }
            if (calendar != null)
            {
                calendar.SelectedDatesChanged += CalendarSelectedDatesChanged;
            }
            if (timePicker != null)
            {
                timePicker.ValueChanged += TimePickerValueChanged;
            }
            // Fills freshly created parts with the current value, since the property callbacks may
            // have run before the parts existed.
            UpdateParts();
        }

        /// <summary>The date as the text box shows it.</summary>
        internal string FormatDate(DateTime? value)
        {
            // A null value shows as an empty box; otherwise the text follows the display format
            // under the current culture.
            return value.HasValue ? value.Value.ToString(DateTimeHelper.GetDisplayDateFormat(DisplayFormat), CultureInfo.CurrentCulture) : string.Empty;
        }

        private void UpdateParts()
        {
            if (isUpdatingParts)
            {
                return;
            }
            // While the flag is set, the calendar and time picker change events raised by the
            // assignments below are ignored, so refreshing a part never writes back into
            // SelectedDateTime; finally clears the flag even if a setter throws.
            isUpdatingParts = true;
            try
            {
                var value = SelectedDateTime;
                if (textBox != null)
                {
                    textBox.Text = FormatDate(value);
                }
                if (calendar != null)
                {
                    calendar.SelectedDate = value.HasValue ? value.Value.Date : (DateTime?)null;
                    // The calendar page moves only when there is a date, so clearing the value
                    // leaves the calendar on the month it already showed.
                    if (value.HasValue)
                    {
                        calendar.DisplayDate = value.Value.Date;
                    }
                }
                if (timePicker != null)
                {
                    timePicker.Value = value;
                }
            }
            finally
            {
                isUpdatingParts = false;
            }
        }

        /// <summary>Sets the date part and keeps the time (a new date starts at midnight).</summary>
        private void SetDate(DateTime? date)
        {
            if (!date.HasValue)
            {
                SelectedDateTime = null;
                return;
            }
            var current = SelectedDateTime;
            // The time of day comes from the current value: a value at 14:30 moved to another date
            // stays at 14:30, while with no current value the new date starts at 00:00. The Kind
            // handed to SetDateTimeKind is the current value's, or else the new date's.
            var time = current.HasValue ? current.Value.TimeOfDay : TimeSpan.Zero;
            var kind = current.HasValue ? current.Value.Kind : date.Value.Kind;
            SelectedDateTime = DateTimeHelper.SetDateTimeKind(date.Value.Date + time, kind);
        }

        private void TextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CommitText();
        }

        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed text without leaving the box.
            if (e.Key == Key.Return)
            {
                CommitText();
            }
        }

        private void CommitText()
        {
            if (isUpdatingParts || textBox == null)
            {
                return;
            }
            var text = textBox.Text;
            // Blank or whitespace text clears the whole value, time included.
            if (string.IsNullOrWhiteSpace(text))
            {
                SetDate(null);
                return;
            }
            var current = SelectedDateTime;
            // ParseDate gets the Kind of the current value, or null when there is no value.
            var parsed = DateTimeHelper.ParseDate(text, current.HasValue ? current.Value.Kind : (DateTimeKind?)null);
            if (parsed.HasValue)
            {
                SetDate(parsed);
            }
            // Runs even when ParseDate returns null or the value is unchanged, so unreadable text
            // is replaced by the current value and accepted text is shown again in the display
            // format.
            UpdateParts();
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            IsDropDownOpen = !IsDropDownOpen;
        }

        private void CalendarSelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isUpdatingParts)
            {
                // A null selection clears the value; any pick by the user closes the drop-down.
                SetDate(calendar.SelectedDate);
                IsDropDownOpen = false;
            }
        }

        private void TimePickerValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e)
        {
            // A cleared time is ignored rather than clearing the value.
            if (isUpdatingParts || !e.NewValue.HasValue)
            {
                return;
            }
            // Without a date the time lands on today: picking 09:15 with no value gives today at
            // 09:15, with the Kind of DateTime.Today.
            var current = SelectedDateTime ?? DateTime.Today;
            SelectedDateTime = DateTimeHelper.SetDateTimeKind(current.Date + e.NewValue.Value.TimeOfDay, current.Kind);
        }
    }
}
