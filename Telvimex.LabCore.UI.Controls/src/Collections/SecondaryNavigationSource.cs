/*
 * Adapts a PagedCollectionView to ISecondaryNavigationSource. Count, position and moves are
 * forwarded to the view, and its change notifications are raised again with the adapter as sender.
 * A ForEach extension runs an action on each item of a sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Collections
{
    /// <summary>The records a secondary navigation steps through, and the current one.</summary>
    public interface ISecondaryNavigationSource : INotifyPropertyChanged
    {
        int Count { get; }

        int CurrentPosition { get; }

        bool MoveCurrentToNext();

        bool MoveCurrentToPrevious();
    }

    /// <summary>A paged collection view as the source of a secondary navigation.</summary>
    public class SecondaryNavigationPagedCollectionViewSource : ISecondaryNavigationSource
    {
        private readonly PagedCollectionView view;

        public SecondaryNavigationPagedCollectionViewSource(PagedCollectionView view)
        {
            Guard.ArgumentIsNotNull(view, () => view);
            this.view = view;
            ((INotifyPropertyChanged)view).PropertyChanged += (s, e) => OnPropertyChanged(e.PropertyName);
            // Every property change of the view is raised again under the same name. A change of
            // the current item also raises CurrentPosition, since CurrentChanged is a separate
            // event from PropertyChanged.
            view.CurrentChanged += (s, e) => OnPropertyChanged("CurrentPosition");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { return view.Count; }
        }

        public int CurrentPosition
        {
            get { return view.CurrentPosition; }
        }

        public bool MoveCurrentToNext()
        {
            // Returns the view's own result, with no bounds checks added here.
            return view.MoveCurrentToNext();
        }

        public bool MoveCurrentToPrevious()
        {
            return view.MoveCurrentToPrevious();
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>Runs an action on each item of a sequence.</summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            Guard.ArgumentIsNotNull(source, () => source);
            Guard.ArgumentIsNotNull(action, () => action);
            // Runs at once rather than lazily. An exception from the action stops the loop and
            // propagates, and an empty sequence does nothing.
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
