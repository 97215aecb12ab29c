using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Services.VirtualKeyboard;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Auto complete box that reports the selected object and shows the virtual keyboard.
    /// </summary>
    [CLSCompliant(false)]
    public class TelvimexAutoCompleteBox : System.Windows.Controls.AutoCompleteBox
    {
        #region fields

        private bool inKeyboardEvent = false;

        private object lastSelectedObject = null;

        /// <summary>
        /// Identifies the
        /// <see
        /// cref="P:Telvimex.LabCore.UI.Controls.Controls.SelectedObjectChangedCommand" />
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedObjectChangedCommandProperty = DependencyProperty.Register("SelectedObjectChangedCommand", typeof(ICommand), typeof(TelvimexAutoCompleteBox));

        /// <summary>
        /// Selector element when drop down is shown.
        /// </summary>
        private System.Windows.Controls.ListBox selector;

        #endregion fields

        #region ctor

        /// <summary>
        /// Initializes the <see cref="TelvimexAutoCompleteBox" /> class.
        /// </summary>
        static TelvimexAutoCompleteBox()
        {
            // Lets the control pick up its own default style instead of the toolkit's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexAutoCompleteBox), new FrameworkPropertyMetadata(typeof(TelvimexAutoCompleteBox)));
        }

        #endregion ctor

        #region properties

        /// <summary>
        /// Gets or sets the selected object changed command.
        /// </summary>
        /// <value>
        /// The command to invoke when the selected object has changed.
        /// </value>
        public ICommand SelectedObjectChangedCommand
        {
            get
            {
                return (ICommand)GetValue(SelectedObjectChangedCommandProperty);
            }
            set
            {
                SetValue(SelectedObjectChangedCommandProperty, value);
            }
        }

        #endregion properties

        #region events

        /// <summary>
        /// Occurs when [selected object changed].
        /// </summary>
        public event EventHandler<SelectedObjectChangedEventArgs> SelectedObjectChanged;
        #endregion

        #region methods

        /// <summary>
        /// Selects all strings in textbox.
        /// </summary>
        public void SelectAll()
        {
            // Selects the text of the first TelvimexTextBox found inside the template; returning
            // false ends the search there.
            UITools.RecursiveControlVisitor(this, delegate(DependencyObject control)
            {
                if (control is TelvimexTextBox)
                {
                    ((TelvimexTextBox)control).SelectAll();
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// When implemented in a derived class, is invoked whenever application
        /// code or internal processes (such as a rebuilding layout pass) call
        /// <see
        /// cref="M:System.Windows.Controls.Control.ApplyTemplate" />
        /// . In many cases,
        /// multiple
        /// <see
        /// cref="M:System.Windows.Controls.AutoCompleteBox.OnApplyTemplate" />
        /// calls will occur between visual
        /// updates since overriding OnApplyTemplate should not result in visual changes.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Regular layout update implementations
            base.OnApplyTemplate();

            // Get references to template controls
            selector = GetTemplateChild("Selector") as System.Windows.Controls.ListBox;

            // Register for events on the new template
            if (selector != null)
            {
                // The handler is attached to each new selector; a selector from an earlier
                // template keeps its handler.
                selector.PreviewMouseLeftButtonDown += delegate(object sender, MouseButtonEventArgs args)
                {
                    Point inHost = args.GetPosition(selector);
                    // The topmost list item under the pointer; a click on empty list space or an
                    // item without a data context reports nothing.
                    ListBoxItem singleResult = UITools.FindElementsInHostCoordinates(inHost, selector).OfType<ListBoxItem>().FirstOrDefault();
                    if (singleResult != null && singleResult.DataContext != null)
                    {
                        // we store the selected item as selectedITem to handle this selection
                        // as usual.
                        selector.SelectedItem = singleResult.DataContext;

                        // Reported directly as well, because the selection change is suppressed
                        // when a key is still down while the drop down is open.
                        RaiseSelectedObjectChanged(singleResult.DataContext);
                    }
                };
            }
        }

        /// <summary>
        /// Raises the selected object changed, if selected value has changed since last event.
        /// </summary>
        /// <param name="selectedValue">The selected value.</param>
        protected virtual void RaiseSelectedObjectChanged(object selectedValue)
        {
            // Reference comparison, so the same object picked twice raises nothing the second
            // time; selecting null after an object raises once with null. The command and the
            // event both see each change.
            if (selectedValue != lastSelectedObject)
            {
                // Copied once so that the handlers checked here are the same ones invoked below.
                var handler = SelectedObjectChanged;
                // update command.
                if (SelectedObjectChangedCommand != null)
                {
                    // The command receives the event arguments rather than the bare object;
                    // CanExecute is not consulted.
                    SelectedObjectChangedCommand.Execute(new SelectedObjectChangedEventArgs(selectedValue));
                }

                // update events.
                if (handler != null)
                {
                    handler(this, new SelectedObjectChangedEventArgs(selectedValue));
                }

                // Stored only after both the command and the handlers have run, so if either
                // throws, the same value is reported again on the next attempt.
                lastSelectedObject = selectedValue;
            }
        }

        /// <summary>
        /// Called when the selected item has changed. Reports the selected object
        /// unless the drop down is open during a keyboard event.
        /// </summary>
        /// <param name="e">The selection changed event data.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Arrow keys move the selection while the drop down is open, so those changes are held
            // back; they are reported only on Enter, a click, or once no key is down or the drop
            // down is closed.
            if (!IsDropDownOpen || !inKeyboardEvent)
            {
                RaiseSelectedObjectChanged(SelectedItem);
            }
        }

        /// <summary>
        /// <see
        /// cref="M:System.Windows.UIElement.OnKeyDown(System.Windows.Input.KeyEventArgs)" />
        /// </summary>
        /// <param name="e"><c>KeyEventArgs</c></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(e, () => e);
            // Set before Enter is handled and before the base class moves the selection, so the
            // selection changes caused by this key are recognised as keyboard driven. Cleared
            // again only in OnKeyUp.
            inKeyboardEvent = true;
            // Enter reports the current item even when the drop down was open and arrow key
            // changes were held back.
            if (e.Key == Key.Return)
            {
                RaiseSelectedObjectChanged(SelectedItem);
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// <see
        /// cref="M:System.Windows.Controls.ItemsControl.OnKeyUp(System.Windows.Input.KeyEventArgs)" />
        /// </summary>
        /// <param name="e"><c>KeyEventArgs</c></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            inKeyboardEvent = false;
            RaiseSelectedObjectChanged(SelectedItem);
        }

        /// <summary>
        /// Called when the control gets the focus. Shows the virtual keyboard if needed.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.UIElement.GotFocus" /> event.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Resolved on every focus change; when no keyboard service is registered, focus still
            // works without a keyboard.
            var virtualKeyboardService = ServiceLocator.Current.Resolve<IVirtualKeyboardService>();
            if (virtualKeyboardService != null)
            {
                virtualKeyboardService.ShowVirtualKeyboardIfNeeded(this);
            }
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Called when the control loses the focus. Hides the virtual keyboard if needed
        /// and tracks the focus.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.UIElement.LostFocus" /> event.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            var virtualKeyboardService = ServiceLocator.Current.Resolve<IVirtualKeyboardService>();
            if (virtualKeyboardService != null)
            {
                virtualKeyboardService.HideVirtualKeyboardIfNeeded();
            }
            // Focus is tracked before the base class handles the loss of focus.
            UITools.TrackFocus(this);
            base.OnLostFocus(e);
        }
        #endregion
    }
}
