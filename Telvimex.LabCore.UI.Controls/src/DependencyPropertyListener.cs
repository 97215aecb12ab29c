/*
 * Watches a dependency property on another object by binding it one-way to this object's private
 * Value property, so the binding engine calls OnPropertyChanged and then the caller's callback on
 * each change. Subscribe sets that binding and Unsubscribe clears it; both suppress the callback
 * while they run, so changes raised by setting or clearing the binding are not reported. With
 * keepAlive, a subscribed listener is added to a HashSet stored in an attached property on the
 * target, so the target references the listener for as long as it stays subscribed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls
{
	internal class DependencyPropertyListener : DependencyObject
	{
		#region Attached Properties

		/// <summary>
		/// Attached to the target, this set holds its subscribed keepAlive listeners; it is created
		/// on the first add and cleared when the last one is removed.
		/// </summary>
		private static readonly DependencyProperty ReferenceStoreProperty =
			DependencyProperty.RegisterAttached(
				"ReferenceStore",
				typeof(HashSet<DependencyPropertyListener>),
				typeof(DependencyPropertyListener),
				new PropertyMetadata(null));

		private static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register(
				"Value",
				typeof(object),
				typeof(DependencyPropertyListener),
				new PropertyMetadata(null, OnPropertyChanged));

		private static void SetReferenceStore(DependencyObject element, HashSet<DependencyPropertyListener> value)
		{
			element.SetValue(ReferenceStoreProperty, value);
		}

		private static HashSet<DependencyPropertyListener> GetReferenceStore(DependencyObject element)
		{
			return (HashSet<DependencyPropertyListener>)element.GetValue(ReferenceStoreProperty);
		}

		#endregion

		#region Fields

		private readonly PropertyChangedCallback action;
		private readonly DependencyProperty dependencyProperty;
		private readonly DependencyObject target;
		private readonly bool keepAlive;
		
		private bool suppressAction;
		private bool isSubscribed;

		#endregion

		#region Constructors & Factories

		/// <summary>
		/// Subscribes at once and keeps the listener referenced from the target, so the caller need
		/// not store the returned instance to keep receiving callbacks.
		/// </summary>
		public static DependencyPropertyListener Attach(
			DependencyObject target,
			DependencyProperty dependencyProperty,
			PropertyChangedCallback action)
		{
			return new DependencyPropertyListener(target, dependencyProperty, action, true, true);
		}

		public DependencyPropertyListener(
			DependencyObject target,
			DependencyProperty dependencyProperty,
			PropertyChangedCallback action,
			bool autoSubscribe,
			bool keepAlive)
		{
		    Guard.ArgumentIsNotNull(target, () => target);
		    Guard.ArgumentIsNotNull(dependencyProperty, () => dependencyProperty);
		    Guard.ArgumentIsNotNull(action, () => action);

			this.target = target;
			this.dependencyProperty = dependencyProperty;
			this.action = action;
			this.keepAlive = keepAlive;

			if (autoSubscribe)
			{
				Subscribe();
			}
		}
		#endregion
        #region Callback Handling

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because ValueProperty is registered only on this type.
            var listener = (DependencyPropertyListener)d;

            if (!listener.suppressAction)
            {
                listener.action(d, e);
            }
        }
        #endregion Callback Handling
        #region Public Members

        public void Subscribe()
		{
			if (!isSubscribed)
			{
				suppressAction = true;

				try
				{
					BindingOperations.SetBinding(this, ValueProperty, new Binding
					{
						Source = target,
						Path = new PropertyPath(dependencyProperty),
						Mode = BindingMode.OneWay,
					});
				}
				finally
				{
					suppressAction = false;
				}

				AddToReferenceStore();
				isSubscribed = true;
			}
		}

		public void Unsubscribe()
		{
			if (isSubscribed)
			{
				suppressAction = true;

				try
				{
					ClearValue(ValueProperty);
				}
				finally
				{
					suppressAction = false;
				}

				RemoveFromReferenceStore();
				isSubscribed = false;
			}
		}

		#endregion

		#region Plumbing

		private void AddToReferenceStore()
		{
			if (keepAlive)
			{
				var referenceStore = GetReferenceStore(target);

				if (referenceStore == null)
				{
					referenceStore = new HashSet<DependencyPropertyListener>();
					SetReferenceStore(target, referenceStore);
				}

				referenceStore.Add(this);
			}
		}

		private void RemoveFromReferenceStore()
		{
			if (keepAlive)
			{
				var referenceStore = GetReferenceStore(target);

				// Only reached while subscribed, so AddToReferenceStore has already run and the
				// store exists; keepAlive is readonly, so both paths agree.
				referenceStore.Remove(this);

				if (referenceStore.Count == 0)
				{
					target.ClearValue(ReferenceStoreProperty);
				}
			}
		}

		#endregion
	}
}
