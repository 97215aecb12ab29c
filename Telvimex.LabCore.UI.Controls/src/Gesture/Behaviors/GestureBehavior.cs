using System.Windows;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls.Gesture.Behaviors
{
	/// <summary>
	/// Provides functionality to support touch gestures by attaching a gesture
	/// behavior to UI elements.
	/// </summary>
	public static class GestureBehavior
	{
		/// <summary>
		/// Identifies the Behavior attached property.
		/// </summary>
		public static readonly DependencyProperty BehaviorProperty =
			DependencyProperty.RegisterAttached("Behavior",
				typeof(TouchScrollingBehaviorBase),
				typeof(GestureBehavior),
				new PropertyMetadata(null,
					new PropertyChangedCallback(BehaviorChanged)));

		/// <summary>
		/// Handls the Behavior dependency property changes.
		/// </summary>
		/// <param name="d">The DependencyObject on which the
		/// property changed.</param>
		/// <param name="e">DependencyProperyChangedEventArgs arguments.</param>
		private static void BehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The previous behavior is detached before being unlinked, so its handlers can still
			// reach the element.
			var old = e.OldValue as TouchScrollingBehaviorBase;

			if (old != null)
			{
				old.OnDetached();
				old.AttachedObject = null;
			}

			var behavior = e.NewValue as TouchScrollingBehaviorBase;

			if (behavior != null)
			{
				// The cast throws if the behavior is set on a DependencyObject that is not a
				// FrameworkElement.
				behavior.AttachedObject = (FrameworkElement)d;
				// The element is assigned before OnAttached so the override can hook events on it.
				behavior.OnAttached();
			}
		}

		/// <summary>
		/// Sets the value of the Behavior attached property.
		/// </summary>
		/// <param name="element">The object to attach the behavior.</param>
		/// <param name="value">The value of the Behavior property.</param>
		public static void SetBehavior(DependencyObject element, TouchScrollingBehaviorBase value)
		{
		    Guard.ArgumentIsNotNull(element, () => element);

			element.SetValue(BehaviorProperty, value);
		}

		/// <summary>
		/// Gets the value of the Behavior attached
		/// property of the specified element.
		/// </summary>
		/// <param name="element">The DependencyObject from which to retrieve
		/// the value of the Behavior attached
		/// property.</param>
		/// <returns>The value of the Behavior attached
		/// property of the specified element.</returns>
		public static TouchScrollingBehaviorBase GetBehavior(DependencyObject element)
		{
            Guard.ArgumentIsNotNull(element, () => element);

		    return (TouchScrollingBehaviorBase)element.GetValue(BehaviorProperty);
		}
	}
}
