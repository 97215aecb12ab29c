using System;
using System.Linq;

using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    /// <summary>
    ///     The navigation menu selection behavior.
    /// </summary>
    /// <remarks>
    ///     The slightly complicated mechinism for the managing of the mutable selected item is required
    ///     to support unstable selected items (i.e. when the selected item moves a move from old selected
    ///     item to something that's not required).
    /// </remarks>
    public class NavigationMenuSelectionBehavior : Behavior<ListBox>
    {
        #region Static Fields

        /// <summary>
        ///     The selected item property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                "SelectedItem", 
                typeof(object), 
                typeof(NavigationMenuSelectionBehavior), 
                new PropertyMetadata(null, PropertyChangedCallback));

        /// <summary>
        ///     The selection change broadcast command property.
        /// </summary>
        public static readonly DependencyProperty SelectionChangeRequestCommandProperty =
            DependencyProperty.Register(
                "SelectionChangeRequestCommand", 
                typeof(ICommand), 
                typeof(NavigationMenuSelectionBehavior), 
                new PropertyMetadata(null));

        #endregion

        #region Fields

        /// <summary>
        ///     The resetting.
        /// </summary>
        private bool resetting;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the selected item.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }

            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        ///     Gets or sets the selection change broadcast command.
        /// </summary>
        public ICommand SelectionChangeRequestCommand
        {
            get
            {
                return (ICommand)this.GetValue(SelectionChangeRequestCommandProperty);
            }

            set
            {
                this.SetValue(SelectionChangeRequestCommandProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        /// <remarks>
        ///     Override this to hook up functionality to the AssociatedObject.
        /// </remarks>
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.SelectionChanged += this.AssociatedObjectSelectionChanged;
            // Multiple mode makes every click raise SelectionChanged, even on the already selected
            // item, so a repeated click still becomes a navigation request.
            this.AssociatedObject.SelectionMode = SelectionMode.Multiple;
            this.AssociatedObject.Focus();
        }

        /// <summary>
        ///     Associated object selection changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void AssociatedObjectSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Something has switched the list to another mode after attaching; the reset logic
            // below relies on Multiple.
            if (this.AssociatedObject.SelectionMode != SelectionMode.Multiple)
            {
                throw new InvalidOperationException("The behavior operates in selection mode multiple only.");
            }

            // The flag keeps the Clear and reassignment below, and the property callback, from
            // being treated as user clicks and re-entering this handler.
            if (!this.resetting)
            {
                // we don't support multi selection
                this.resetting = true;
                // The click's own selection change is discarded; the visible selection always
                // returns to the bound SelectedItem, which moves only when the navigation actually
                // happens.
                this.AssociatedObject.SelectedItems.Clear();
                this.AssociatedObject.SelectedItem = this.SelectedItem;
                this.resetting = false;

                // In Multiple mode a click on a selected item deselects it, so the clicked item
                // shows up in RemovedItems instead of AddedItems.
                object clickedItem =
                    e.AddedItems.Cast<object>().FirstOrDefault() ?? e.RemovedItems.Cast<object>().FirstOrDefault();

                if (clickedItem != null)
                {
                    // first adjust the focus - we may be invoked due to a redirection, so the item we are supposed to set focus on may not be focusable yet
                    this.Focus(clickedItem);

                    this.ExecuteSelectionChangeRequestCommand(clickedItem);
                }
            }
        }

        /// <summary>
        /// Executes the selection change requested command by inovking the button and passing in a action
        /// that will be called the invoke the clicked item's button.
        /// </summary>
        /// <param name="clickedItem">The clicked item.</param>
        /// <remarks>
        /// The semantic of the NavigationMenu is a little specific: When the user clicks on a menu item's
        /// button to navigate somewhere, the invocation of the chain of behavior rules not necessarily
        /// should result in a navigation; a navigation request action may be subject to confirmation,
        /// for example. Hence invoking the button should be the last step.
        /// </remarks>
        private void ExecuteSelectionChangeRequestCommand(object clickedItem)
        {
            // The container and button are resolved now, before the command runs, so a later call
            // of the action uses the item that was clicked.
            ListBoxItem clickedListBoxItem = (ListBoxItem)this.AssociatedObject.ItemContainerGenerator.ContainerFromItem(clickedItem);
            TelvimexButton button = UITools.FindName(clickedListBoxItem, "PART_Button") as TelvimexButton;

            ICommand selectionChangeRequestCommand = this.SelectionChangeRequestCommand;

            // Without a bound command a click changes nothing at all, because the selection was
            // already restored above.
            if (selectionChangeRequestCommand != null)
            {
                var invokeAction = new Action(() =>
                {
                    // The button is checked on each call, since the action may run later, after
                    // confirmation, when invoking is no longer allowed.
                    if (button != null && button.CanInvoke)
                    {
                        button.Invoke();
                    }
                });

                var args = new SelectionChangeRequestCommandArgs(invokeAction, clickedItem);
                selectionChangeRequestCommand.Execute(args);
            }
        }

        /// <summary>
        ///     Focuses the specified item.
        /// </summary>
        /// <param name="item">
        ///     The item.
        /// </param>
        /// <param name="deferred">
        ///     The deferred.
        /// </param>
        private void Focus(object item, bool deferred = false)
        {
            Guard.ArgumentIsNotNull(item, () => item);

            // The container may not exist yet or may be unfocusable, for example right after a
            // redirection regenerates the items.
            ListBoxItem container = (ListBoxItem)this.AssociatedObject.ItemContainerGenerator.ContainerFromItem(item);
            if (container != null && UITools.CanFocus(container))
            {
                container.Focus();
            }
            else if (!deferred)
            {
                // Retries once at the dispatcher's next turn; the deferred flag stops an endless
                // chain of retries when the item never becomes focusable.
                this.Dispatcher.BeginInvoke(new Action(() => this.Focus(item, true)));
            }
        }

        /// <summary>
        ///     Selected item property changed.
        /// </summary>
        /// <param name="dependencyObject">
        ///     The dependency object.
        /// </param>
        /// <param name="args">
        ///     The args.
        /// </param>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var behavior = (NavigationMenuSelectionBehavior)dependencyObject;
            // Setting the list's selection raises SelectionChanged; the flag makes the handler
            // ignore it so no navigation request is sent.
            behavior.resetting = true;
            behavior.AssociatedObject.SelectedItem = args.NewValue;

            if (args.NewValue != null)
            {
                behavior.Focus(args.NewValue);
            }

            behavior.resetting = false;
        }

        #endregion
    }
}
