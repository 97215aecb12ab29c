namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// List box control.
    /// </summary>
    public class TelvimexListBox : ListBox
    {
        /// <summary>
        /// SelectedItems property definition
        /// </summary>
        public static readonly DependencyProperty EditableSelectedItemsProperty =
            DependencyProperty.Register("EditableSelectedItems", typeof(INotifyCollectionChanged), typeof(TelvimexListBox), new PropertyMetadata(OnEditableSelectedItemsPropertyChanged));

        /// <summary>
        /// Initializes static members of the <see cref="TelvimexListBox"/> class. 
        /// </summary>
        static TelvimexListBox()
        {
            // Points the default style lookup at TelvimexListBox instead of the ListBox style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexListBox), new FrameworkPropertyMetadata(typeof(TelvimexListBox)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexListBox"/> class.
        /// </summary>
        public TelvimexListBox()
        {
            // EditableSelectedItems is still unset at this point, so only SelectionChanged is
            // hooked.
            SubscribeToEvents();
        }

        /// <summary>
        /// Creates the element that is used to display an item.
        /// </summary>
        /// <returns>A new <see cref="TelvimexListBoxItem"/>.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every row gets a TelvimexListBoxItem container, so its focus handling applies to all
            // items.
            return new TelvimexListBoxItem();
        }

        /// <summary>
        /// Gets or sets the SelectedItems property.
        /// </summary>
        public INotifyCollectionChanged EditableSelectedItems
        {
            get
            {
                return (INotifyCollectionChanged)GetValue(EditableSelectedItemsProperty);
            }

            set
            {
                SetValue(EditableSelectedItemsProperty, value);
            }
        }

        /// <summary>
        /// Called when EditableSelectedItems property changed.
        /// </summary>
        /// <param name="target">The TelvimexListBox.</param>
        /// <param name="args">The args.</param>
        private static void OnEditableSelectedItemsPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue is INotifyCollectionChanged oldValue)
            {
                oldValue.CollectionChanged -= ((TelvimexListBox)target).EditableSelectedItemsCollectionChanged;
            }

            if (args.NewValue is INotifyCollectionChanged newValue)
            {
                // Removing before adding keeps a single subscription when the same collection is
                // assigned again.
                newValue.CollectionChanged -= ((TelvimexListBox)target).EditableSelectedItemsCollectionChanged;
                newValue.CollectionChanged += ((TelvimexListBox)target).EditableSelectedItemsCollectionChanged;
            }
        }

        /// <summary>
        /// Handles changes to the source collection.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void EditableSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Handlers are detached while copying, because the Clear and Add calls would otherwise
            // raise the opposite event and copy straight back.
            UnsubscribeFromEvents();
            // A bound collection that is not an IList reaches Transfer as null and is left
            // untouched.
            Transfer(EditableSelectedItems as IList, SelectedItems);
            SubscribeToEvents();
        }

        /// <summary>
        /// Handles the SelectionChangedEvent of the list box.
        /// Copies all items from SelectedItems to EditableSelectedItems.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event object.</param>
        private void BaseListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UnsubscribeFromEvents();
            Transfer(SelectedItems, EditableSelectedItems as IList);
            SubscribeToEvents();
        }

        /// <summary>
        /// Register for all necessary BaseListBox and SelectedItems collection changend events.
        /// </summary>
        private void SubscribeToEvents()
        {
            SelectionChanged += new SelectionChangedEventHandler(BaseListBoxSelectionChanged);

            if (EditableSelectedItems != null)
            {
                EditableSelectedItems.CollectionChanged += EditableSelectedItemsCollectionChanged;
            }
        }

        /// <summary>
        /// Copies all items from the source to the target collection.
        /// </summary>
        /// <param name="source">The source collections.</param>
        /// <param name="target">The target collection.</param>
        private static void Transfer(IList source, IList target)
        {
            // When either side is missing nothing is copied and the target keeps its contents.
            if (source == null || target == null)
            {
                return;
            }

            // The whole target is rebuilt on every change, so source and target must be different
            // lists; with one list, clearing would empty the source too.
            target.Clear();

            foreach (var item in source)
            {
                target.Add(item);
            }
        }

        /// <summary>
        /// Unregisters from all necessary BaseListBox and SelectedItems collection changend events.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            SelectionChanged -= BaseListBoxSelectionChanged;

            if (EditableSelectedItems != null)
            {
                EditableSelectedItems.CollectionChanged -= EditableSelectedItemsCollectionChanged;
            }
        }
    }
}
