/*
 * Keeps an ObservableCollection of framework elements in step with a logical-tree owner and an
 * optional visual-tree owner. Each insert, remove, replace and clear works in three steps: it
 * first attaches or detaches the affected items through those owners, then changes the list, then
 * asks the visual owner to re-measure if that owner is a UIElement. SetVisualParent can swap the
 * visual owner later, moving every current item from the old owner to the new one. Either owner
 * may be null, and that side is then skipped.
 */
using System.Collections.ObjectModel;
using System.Windows;


namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    public class TreeManagingObservableCollection<T>
        : ObservableCollection<T> where T : FrameworkElement
    {
        private readonly ILogicalTreeManager logicalParent;
        /// <summary>
        /// Not readonly because SetVisualParent replaces it, and it may be null until a visual
        /// owner is known.
        /// </summary>
        private IVisualTreeManager visualParent;

        /// <summary>
        /// TelvimexViewLayout passes null here for the visual owner and itself for the logical one.
        /// </summary>
        internal TreeManagingObservableCollection(IVisualTreeManager visualParent, ILogicalTreeManager logicalParent)
        {
            this.visualParent = visualParent;
            this.logicalParent = logicalParent;
        }

        internal void SetVisualParent(IVisualTreeManager value)
        {
            // Passing the current owner again is a no-op, so items are not detached and re-added
            // to the same parent.
            if (visualParent == value) return;

            // Items leave the old owner before the switch, so no element ends up with two visual
            // parents.
            if (visualParent != null)
            {
                foreach (var child in Items)
                    RemoveFromVisualParent(child);
            }

            visualParent = value;

            foreach (var child in Items)
                AddToVisualParent(child);

            // Only the new owner is asked to re-measure.
            InvalidateParentMeasure();
        }

        protected override void InsertItem(int index, T item)
        {
            // Parenting happens before base.InsertItem, so handlers of the CollectionChanged event
            // raised there see the item already in the trees.
            AddToParent(item);
            base.InsertItem(index, item);
            InvalidateParentMeasure();
        }
        protected override void RemoveItem(int index)
        {
            // The item is read before the base removal, because afterwards this[index] names the
            // next item.
            RemoveFromParent(this[index]);
            base.RemoveItem(index);
            InvalidateParentMeasure();
        }
        protected override void SetItem(int index, T item)
        {
            // The old item is detached before the new one is attached, so replacing an item with
            // itself ends with it attached.
            RemoveFromParent(this[index]);
            AddToParent(item);
            base.SetItem(index, item);
            InvalidateParentMeasure();
        }
        protected override void ClearItems()
        {
            // Detaching happens first because the base call empties the list and raises only a
            // Reset that carries no items.
            foreach (var child in this)
                RemoveFromParent(child);
            base.ClearItems();
            InvalidateParentMeasure();
        }

        private void AddToParent(T item)
        {
            AddToLogicalParent(item);
            AddToVisualParent(item);
        }
        private void AddToVisualParent(T item)
        {
            if (visualParent == null)
                return;

            visualParent.AddToVisualTree(item);
        }
        private void AddToLogicalParent(T item)
        {
            if (logicalParent == null)
                return;

            logicalParent.AddToLogicalTree(item);
        }

        private void RemoveFromParent(T item)
        {
            RemoveFromLogicalParent(item);
            RemoveFromVisualParent(item);
        }
        private void RemoveFromVisualParent(T item)
        {
            if (visualParent == null)
                return;

            visualParent.RemoveFromVisualTree(item);
        }
        private void RemoveFromLogicalParent(T item)
        {
            if (logicalParent == null)
                return;

            logicalParent.RemoveFromLogicalTree(item);
        }
        /// <summary>
        /// Owners that implement IVisualTreeManager without being a UIElement get no re-measure.
        /// </summary>
        private void InvalidateParentMeasure()
        {
            var element = visualParent as UIElement;
            if (element != null)
            {
                element.InvalidateMeasure();
            }
        }
    }
}
