/*
 * A combo box for picking a time of day from a fixed list of half-hour entries, with the chosen
 * time held in the Value dependency property. A change of Value raises ValueChanged with the old
 * and new values and then closes the drop-down popup, and closing the popup raises
 * DropDownOpening. The closing step and DropDownOpening both depend on OnApplyTemplate having
 * found the PART_Popup part, because the popup field is null until then. Both events keep their
 * subscribers in private delegate fields that are updated with compare-and-swap loops and read
 * directly when raised.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TimePicker : TelvimexComboBox
    {
        /// <summary>
        /// Holds the DropDownOpening subscribers. It is null while there are none and is invoked
        /// from the popup's Closed handler.
        /// </summary>
        private RoutedPropertyChangingEventHandler<bool> dropDownOpeningHandler;

        [CLSCompliant(false)]
        public event RoutedPropertyChangingEventHandler<bool> DropDownOpening
        {
            // Reads the field, builds a new combined delegate and swaps it in only if the field
            // still holds the value that was read. If another thread changed the field in the
            // meantime, CompareExchange returns the newer value and the loop retries, so no
            // concurrent add or remove is lost.
            add
            {
                var current = this.dropDownOpeningHandler;
                RoutedPropertyChangingEventHandler<bool> snapshot;
                do
                {
                    snapshot = current;
                    RoutedPropertyChangingEventHandler<bool> updated =
                        (RoutedPropertyChangingEventHandler<bool>)
                        Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange(ref this.dropDownOpeningHandler, updated,
                        snapshot);
                } while (current != snapshot);
            }
            // Uses the same retry loop as add, but with Delegate.Remove. Removing a handler that
            // is not subscribed leaves the list unchanged.
            remove
            {
                var current = this.dropDownOpeningHandler;
                RoutedPropertyChangingEventHandler<bool> snapshot;
                do
                {
                    snapshot = current;
                    RoutedPropertyChangingEventHandler<bool> updated =
                        (RoutedPropertyChangingEventHandler<bool>)
                        Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange(ref this.dropDownOpeningHandler, updated,
                        snapshot);
                } while (current != snapshot);
            }
        }

        /// <summary>
        /// Holds the ValueChanged subscribers, which ValueChangedCallback invokes.
        /// </summary>
        private RoutedPropertyChangedEventHandler<DateTime?> valueChangedHandler;

        /// <summary>
        /// Add and remove use the same compare-and-swap retry as DropDownOpening.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<DateTime?> ValueChanged
        {
            add
            {
                var current = this.valueChangedHandler;
                RoutedPropertyChangedEventHandler<DateTime?> snapshot;
                do
                {
                    snapshot = current;
                    RoutedPropertyChangedEventHandler<DateTime?> updated =
                        (RoutedPropertyChangedEventHandler<DateTime?>)
                        Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange(ref this.valueChangedHandler, updated,
                        snapshot);
                } while (current != snapshot);
            }
            remove
            {
                var current = this.valueChangedHandler;
                RoutedPropertyChangedEventHandler<DateTime?> snapshot;
                do
                {
                    snapshot = current;
                    RoutedPropertyChangedEventHandler<DateTime?> updated =
                        (RoutedPropertyChangedEventHandler<DateTime?>)
                        Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange(ref this.valueChangedHandler, updated,
                        snapshot);
                } while (current != snapshot);
            }
        }

        /// <summary>
        /// Builds a new list on every read. It holds 48 entries from midnight to half past eleven
        /// in the evening, 30 minutes apart, all on the same fixed date so that only the time part
        /// differs.
        /// </summary>
        public static IEnumerable<DateTime> TimeItems
        {
            get
            {
                return new List<DateTime>
                {
                    new DateTime(1900, 1, 1, 0, 0, 0),
                    new DateTime(1900, 1, 1, 0, 30, 0),
                    new DateTime(1900, 1, 1, 1, 0, 0),
                    new DateTime(1900, 1, 1, 1, 30, 0),
                    new DateTime(1900, 1, 1, 2, 0, 0),
                    new DateTime(1900, 1, 1, 2, 30, 0),
                    new DateTime(1900, 1, 1, 3, 0, 0),
                    new DateTime(1900, 1, 1, 3, 30, 0),
                    new DateTime(1900, 1, 1, 4, 0, 0),
                    new DateTime(1900, 1, 1, 4, 30, 0),
                    new DateTime(1900, 1, 1, 5, 0, 0),
                    new DateTime(1900, 1, 1, 5, 30, 0),
                    new DateTime(1900, 1, 1, 6, 0, 0),
                    new DateTime(1900, 1, 1, 6, 30, 0),
                    new DateTime(1900, 1, 1, 7, 0, 0),
                    new DateTime(1900, 1, 1, 7, 30, 0),
                    new DateTime(1900, 1, 1, 8, 0, 0),
                    new DateTime(1900, 1, 1, 8, 30, 0),
                    new DateTime(1900, 1, 1, 9, 0, 0),
                    new DateTime(1900, 1, 1, 9, 30, 0),
                    new DateTime(1900, 1, 1, 10, 0, 0),
                    new DateTime(1900, 1, 1, 10, 30, 0),
                    new DateTime(1900, 1, 1, 11, 0, 0),
                    new DateTime(1900, 1, 1, 11, 30, 0),
                    new DateTime(1900, 1, 1, 12, 0, 0),
                    new DateTime(1900, 1, 1, 12, 30, 0),
                    new DateTime(1900, 1, 1, 13, 0, 0),
                    new DateTime(1900, 1, 1, 13, 30, 0),
                    new DateTime(1900, 1, 1, 14, 0, 0),
                    new DateTime(1900, 1, 1, 14, 30, 0),
                    new DateTime(1900, 1, 1, 15, 0, 0),
                    new DateTime(1900, 1, 1, 15, 30, 0),
                    new DateTime(1900, 1, 1, 16, 0, 0),
                    new DateTime(1900, 1, 1, 16, 30, 0),
                    new DateTime(1900, 1, 1, 17, 0, 0),
                    new DateTime(1900, 1, 1, 17, 30, 0),
                    new DateTime(1900, 1, 1, 18, 0, 0),
                    new DateTime(1900, 1, 1, 18, 30, 0),
                    new DateTime(1900, 1, 1, 19, 0, 0),
                    new DateTime(1900, 1, 1, 19, 30, 0),
                    new DateTime(1900, 1, 1, 20, 0, 0),
                    new DateTime(1900, 1, 1, 20, 30, 0),
                    new DateTime(1900, 1, 1, 21, 0, 0),
                    new DateTime(1900, 1, 1, 21, 30, 0),
                    new DateTime(1900, 1, 1, 22, 0, 0),
                    new DateTime(1900, 1, 1, 22, 30, 0),
                    new DateTime(1900, 1, 1, 23, 0, 0),
                    new DateTime(1900, 1, 1, 23, 30, 0)
                };
            }
        }

        static TimePicker()
        {
            // Points the default style key at TimePicker so WPF uses the theme style defined for
            // this type rather than the base combo box style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimePicker), new FrameworkPropertyMetadata(typeof(TimePicker)));
        }

        /// <summary>
        /// The default value is null, meaning no time is chosen; each change of value goes through
        /// ValueChangedCallback.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(DateTime?),
            typeof(TimePicker),
            new PropertyMetadata(default(DateTime?), ValueChangedCallback));

        /// <summary>
        /// Set by OnApplyTemplate. It stays null until the template is applied, and also when the
        /// template has no Popup named PART_Popup.
        /// </summary>
        private Popup dropDown;

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            // Each time the template is applied, the popup is looked up again and a new Closed
            // handler is attached to it.
            this.dropDown = this.GetTemplateChild("PART_Popup") as Popup;
            if (this.dropDown != null)
            {
                // Despite the event name, subscribers to DropDownOpening are called when the popup
                // closes, with the change of the open state from true to false.
                this.dropDown.Closed += (sender, args) =>
                {
                    if (this.dropDownOpeningHandler != null)
                    {
                        this.dropDownOpeningHandler(this, new RoutedPropertyChangingEventArgs<bool>(true, false));
                    }
                };
            }

            base.OnApplyTemplate();
        }

        private static void ValueChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var service = sender as TimePicker;
            // The popup is closed only inside this branch, so a new Value closes it only when
            // ValueChanged has at least one subscriber.
            if (service != null && service.valueChangedHandler != null)
            {
                service.valueChangedHandler(service, new RoutedPropertyChangedEventArgs<DateTime?>((DateTime?)args.OldValue, (DateTime?)args.NewValue));
                // Subscribers run before the popup closes. Closing an open popup raises its Closed
                // event and therefore DropDownOpening.
                service.CloseCallout();
            }
        }

        private void CloseCallout()
        {
            // Does nothing until OnApplyTemplate has found the popup.
            if (this.dropDown != null)
            {
                this.dropDown.IsOpen = false;
            }
        }

    }
}
