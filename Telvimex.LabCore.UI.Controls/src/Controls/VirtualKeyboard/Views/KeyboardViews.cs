/*
 * Builds the on-screen keyboard view in code. KeyboardChrome binds two item lists to the row
 * collections of its data-context view model and templates each key as a KeyControl. A KeyControl
 * presses its key view model on mouse-down and releases it on mouse-up or when it loses mouse
 * capture. The public direct-dispatch methods run the same press and release when another element
 * holds the mouse. At the end of its constructor, KeyboardChrome hands itself to a new
 * KeyboardMouseEventCaptureHandler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Views
{
    /// <summary>
    /// Captures the mouse for the on-screen keyboard window so that a tap on a key does not take
    /// the focus from the input control. The processor gets the screen position and whether the
    /// button went down, and returns whether it handled it.
    /// </summary>
    public interface IMouseEventCapture
    {
        void Reset(Func<double, double, bool, bool> processKeyEvent);

        void LockCurrentWindow();
    }

    /// <summary>A key of the on-screen keyboard: pressed while the mouse button is down on it.</summary>
    public class KeyControl : ContentControl
    {
        static KeyControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(KeyControl), new FrameworkPropertyMetadata(typeof(KeyControl)));
            // A key that cannot take focus leaves keyboard focus on the input control when it is
            // clicked.
            FocusableProperty.OverrideMetadata(typeof(KeyControl), new FrameworkPropertyMetadata(false));
        }

        private IKeyViewModel Key
        {
            // Null when the data context is not an IKeyViewModel; both dispatch methods then do
            // nothing.
            get { return DataContext as IKeyViewModel; }
        }

        /// <summary>Presses the key (called directly when the mouse is captured elsewhere).</summary>
        public void OnMouseLeftButtonDownDirectDispatched()
        {
            var key = Key;
            if (key != null)
            {
                key.Press();
            }
        }

        /// <summary>Releases the key (called directly when the mouse is captured elsewhere).</summary>
        public void OnMouseLeftButtonUpDirectDispatched()
        {
            var key = Key;
            if (key != null)
            {
                key.Release();
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Capturing before pressing makes the button-up come back to this key even if the
            // pointer has moved off it, so the key is always released.
            CaptureMouse();
            OnMouseLeftButtonDownDirectDispatched();
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            OnMouseLeftButtonUpDirectDispatched();
            // ReleaseMouseCapture raises LostMouseCapture, so OnLostMouseCapture calls Release
            // once more; a normal tap therefore releases the key twice.
            ReleaseMouseCapture();
            e.Handled = true;
        }

        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            // Losing capture some other way, for example when the window is deactivated, releases
            // the key so it does not stay pressed.
            OnMouseLeftButtonUpDirectDispatched();
        }
    }

    /// <summary>
    /// The on-screen keyboard: the key rows (or the numeric keypad) of its <see cref="IKeyboardViewModel"/>
    /// (the data context), with buttons to switch to the keypad and to close it.
    /// </summary>
    public class KeyboardChrome : UserControl
    {
        public KeyboardChrome()
        {
            // Both lists share this template. Each row item is itself a collection of key view
            // models.
            var rowsTemplate = CreateRowsTemplate();
            var main = new ItemsControl { ItemTemplate = rowsTemplate };
            main.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("KeyViewModels.Rows"));
            // Both lists sit in the same Grid cell. When IsNumericKeypadShown is true, the numeric
            // list shows and the main one collapses; otherwise the main list shows.
            main.SetBinding(VisibilityProperty, new Binding("IsNumericKeypadShown") { Converter = new InverseVisibilityConverter() });
            var numeric = new ItemsControl { ItemTemplate = rowsTemplate, HorizontalAlignment = HorizontalAlignment.Center };
            numeric.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("KeyViewModels.NumericRows"));
            numeric.SetBinding(VisibilityProperty, new Binding("IsNumericKeypadShown") { Converter = new BooleanToVisibilityConverter() });

            var toggle = new Button { Content = "123", Margin = new Thickness(2), Focusable = false };
            toggle.SetBinding(Button.CommandProperty, new Binding("ToggleKeyboardCommand"));
            toggle.SetBinding(IsEnabledProperty, new Binding("IsKeyboardSwitchAvailable"));
            // Like the keys, the command buttons must not take focus from the input control.
            var close = new Button { Content = "\u2715", Margin = new Thickness(2), Focusable = false };
            close.SetBinding(Button.CommandProperty, new Binding("CloseCommand"));
            var commands = new StackPanel { Orientation = Orientation.Vertical };
            commands.Children.Add(close);
            commands.Children.Add(toggle);

            var keys = new Grid();
            keys.Children.Add(main);
            keys.Children.Add(numeric);
            var dock = new DockPanel();
            // A DockPanel fills its remaining space with the last child, so adding the keys after
            // the docked commands makes them take all the space left of the buttons.
            DockPanel.SetDock(commands, Dock.Right);
            dock.Children.Add(commands);
            dock.Children.Add(keys);
            Content = dock;
            Focusable = false;

            new KeyboardMouseEventCaptureHandler().AddMouseCaptureEvent(this);
        }

        private static DataTemplate CreateRowsTemplate()
        {
            var key = new FrameworkElementFactory(typeof(KeyControl));
            key.SetBinding(ContentProperty, new Binding("Label"));
            key.SetValue(MinWidthProperty, 40d);
            key.SetValue(MinHeightProperty, 40d);
            key.SetValue(MarginProperty, new Thickness(2));
            var keyTemplate = new DataTemplate { VisualTree = key };

            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var row = new FrameworkElementFactory(typeof(ItemsControl));
            // A binding with no path uses the row item itself as the source of the keys.
            row.SetBinding(ItemsControl.ItemsSourceProperty, new Binding());
            row.SetValue(ItemsControl.ItemTemplateProperty, keyTemplate);
            row.SetValue(ItemsControl.ItemsPanelProperty, new ItemsPanelTemplate(panel));
            return new DataTemplate { VisualTree = row };
        }

        private sealed class InverseVisibilityConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Only a boxed true collapses the element; false, null or any non-bool value gives
                // Visible.
                return value is bool && (bool)value ? Visibility.Collapsed : Visibility.Visible;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // This converter is only used in one-way bindings.
                throw new NotSupportedException();
            }
        }
    }
}
