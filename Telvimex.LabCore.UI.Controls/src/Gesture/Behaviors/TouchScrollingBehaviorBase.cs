using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Gesture.Behaviors
{
	/// <summary>
	/// Non-generic base so the attached property can hold any touch scrolling behavior regardless
	/// of its element type.
	/// </summary>
	public abstract class TouchScrollingBehaviorBase
	{
		/// <summary>
		/// Gets or sets the associated object.
		/// </summary>
		/// <value>The associated object.</value>
		protected internal FrameworkElement AttachedObject
		{
			get;
			
            internal set;
		}

		#region Overrides

		/// <summary>
		/// Called after the behavior is attached to an AssociatedObject.
		/// </summary>
		/// <remark>
		/// Override this to hook up functionality to the AssociatedObject.
		/// </remark>
		protected internal abstract void OnAttached();

		/// <summary>
		/// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
		/// </summary>
		/// <remark>
		/// Override this to unhook functionality from the AssociatedObject.
		/// </remark>
		protected internal abstract void OnDetached();

		#endregion
	}

	public abstract class TouchScrollingBehaviorBase<T> : TouchScrollingBehaviorBase, ITouchScrollableTarget, ITouchGestureTarget
		where T : FrameworkElement
	{
		/// <summary>
		/// Called after the behavior is attached to an AssociatedObject.
		/// </summary>
		/// <remark>
		/// Override this to hook up functionality to the AssociatedObject.
		/// </remark>
		protected internal override void OnAttached()
		{
		    // Touch hooks are made on Loaded and removed on Unloaded, so they follow the element's
		    // time in the visual tree; an element that is already loaded is hooked at once, and
		    // detaching removes the hook again.
		    this.AttachedObject.Loaded += this.AssociatedObjectLoaded;
		    this.AttachedObject.Unloaded += this.AssociatedObjectUnloaded;
		    if (this.AttachedObject.IsLoaded)
		    {
		        this.AssociatedObjectLoaded(this.AttachedObject, null);
		    }
		}

		/// <summary>
		/// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
		/// </summary>
		/// <remark>
		/// Override this to unhook functionality from the AssociatedObject.
		/// </remark>
		protected internal override void OnDetached()
		{
		    this.AttachedObject.Loaded -= this.AssociatedObjectLoaded;
		    this.AttachedObject.Unloaded -= this.AssociatedObjectUnloaded;
		    TouchPointDispatcher.Instance.UnhookTouchEvents(this);
		}

		/// <summary>
		/// Gets the associated object.
		/// </summary>
		/// <value>The associated object.</value>
		protected T AssociatedObject
		{
			get
			{
				// When attached to a child of the wanted type, the direct visual parent is used
				// instead; the cast throws if that parent is not a T either.
				return this.AttachedObject as T ?? (T) VisualTreeHelper.GetParent(this.AttachedObject);
			}
		}

		private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
		{
			TouchPointDispatcher.Instance.HookTouchEvents(this);
			// Template parts and ratios may differ after a reload, so cached lookups are dropped
			// and found again lazily.
			this.InvalidateCache();
		}

		private void AssociatedObjectUnloaded(object sender, RoutedEventArgs e)
		{
			TouchPointDispatcher.Instance.UnhookTouchEvents(this);
		}

		protected virtual void InvalidateCache()
		{
		}

		#region ITouchScrollableTarget Members

		/// <summary
		/// >
		/// Invokes the OnManipulationStarted.
		/// </summary>
		public void StartManipulation()
		{
			this.OnManipulationStarted();
		}

		/// <summary>
		/// Invokes the OnManipulationCompleted.
		/// </summary>
		public void StopManipulation()
		{
			this.OnManipulationCompleted();
		}

		/// <summary>
		/// Determines whether the specified element is the object associated with the behavior.
		/// </summary>
		/// <param name="element">
        /// The element that is gestured.
		/// </param>
		/// <returns>
		/// True if the element is the associated object; otherwise false.
		/// </returns>
		public bool IsTargetForElement(object element)
		{
		    // Reference equality; the dispatcher uses this to route a touched element to its
		    // behavior.
		    return element == this.AssociatedObject;
		}

		/// <summary>
		/// Called when the manipulation of associated object started/continued.
		/// </summary>
		/// <remark>
		/// Override this to handle required behaviour.
		/// </remark>
		protected abstract void OnManipulationStarted();

		/// <summary>
		/// Called when the manipulation of associated object finished.
		/// </summary>
		/// <remark>
		/// Override this to handle required behaviour.
		/// </remark>
		protected abstract void OnManipulationCompleted();

		public abstract double HorizontalPosition { get; set; }

		public abstract double VerticalPosition { get; set; }

		public abstract double HorizontalMaximum { get; }
		public abstract double VerticalMaximum { get; }

		#endregion
	}

	/// <summary>
	/// Shared logic for behaviors that scroll through a ScrollViewer, with positions scaled so
	/// logical item scrolling and pixel scrolling look the same to callers.
	/// </summary>
	public abstract class ScrollViewerTouchScrollingBehaviorBase<T> : TouchScrollingBehaviorBase<T> where T : FrameworkElement
	{
		private ScrollViewer scrollViewer;

		private bool originalHitTestVisibility;
		private bool isHitTestDisabled;

		private ScrollContentPresenter innerPresenter;

		private bool? usesVirtualStackPanel;
		private double? horizontalRatio;
		private double? verticalRatio;

		protected override void InvalidateCache()
		{
		    // Clears every lazily found part and the captured positions, so the next access
		    // searches the template again.
		    this.usesVirtualStackPanel = null;
		    this.innerPresenter = null;
		    this.horizontalRatio = null;
		    this.verticalRatio = null;
		    this.horizontalPosition = null;
		    this.verticalPosition = null;
		    this.scrollViewer = null;
		}

		private ScrollViewer ScrollViewer
		{
			get
			{
				return this.scrollViewer ?? (this.scrollViewer = this.AssociatedScrollViewer);
			}
		}

		private bool UsesVirtualStackPanel
		{
			get
			{
				if (!this.usesVirtualStackPanel.HasValue)
				{
					// Stays false when no content presenter is found, so ratios fall back to 1.0.
					this.usesVirtualStackPanel = false;

					if (this.InnerPresenter != null)
					{
						this.usesVirtualStackPanel = FindPanel(this.InnerPresenter) is VirtualizingStackPanel;
					}
				}

				return this.usesVirtualStackPanel.Value;
			}
		}

		private double HorizontalRatio
		{
			get
			{
				if (!this.horizontalRatio.HasValue)
				{
					if (this.UsesVirtualStackPanel)
					{
						// A virtualizing stack panel scrolls by items, so the viewport is in item
						// units; this ratio turns item offsets into pixels. Example: 300 px shown
						// over 10 items gives 30.
						this.horizontalRatio = this.ScrollViewer.ActualWidth / this.ScrollViewer.ViewportWidth;
					}
					else
					{
						this.horizontalRatio = 1.0;
					}
				}

				return this.horizontalRatio.Value;
			}
		}

		private double VerticalRatio
		{
			get
			{
				if (!this.verticalRatio.HasValue)
				{
					if (this.UsesVirtualStackPanel)
					{
						this.verticalRatio = this.ScrollViewer.ActualHeight / this.ScrollViewer.ViewportHeight;
					}
					else
					{
						this.verticalRatio = 1.0;
					}
				}

				return this.verticalRatio.Value;
			}
		}

		private ScrollContentPresenter InnerPresenter
		{
			get
			{
				if (this.innerPresenter == null)
				{
					// Relies on the template naming its presenter "ScrollContentPresenter";
					// without that name, hit-test blocking and virtualization detection are
					// skipped.
					this.innerPresenter = (ScrollContentPresenter) UITools.FindName(this.AssociatedObject, "ScrollContentPresenter");
				}

				return this.innerPresenter;
			}
		}

		/// <summary>
		/// Gets the associated scroll viewer.
		/// </summary>
		/// <value>The associated scroll viewer.</value>
		protected abstract ScrollViewer AssociatedScrollViewer
		{
			get;
		}

		#region Overrides

		/// <summary>
		/// Called when the manipulation of associated object started.
		/// </summary>
		/// <remark>
		/// Override this to handle required behaviour.
		/// </remark>
		protected override void OnManipulationStarted()
		{
		    // Hit testing on the content is turned off while dragging so the scroll does not also
		    // click items underneath.
		    this.DisableHitTest();

		    // The start position is captured so further drag updates build on this value rather
		    // than on a scroll offset the viewer may not have applied yet.
		    this.horizontalPosition = this.HorizontalPosition;
		    this.verticalPosition = this.VerticalPosition;
		}

		#endregion

		#region Position Properties

		private double? horizontalPosition;
		private double? verticalPosition;

		public override double HorizontalPosition
		{
			get
			{
				if (this.horizontalPosition.HasValue)
				{
					return this.horizontalPosition.Value;
				}

				return this.ScrollViewer.HorizontalOffset * this.HorizontalRatio;
			}

			set
			{
				if (this.horizontalPosition.HasValue)
				{
					this.horizontalPosition = value;
					// Setters divide by the ratio, the reverse of the getters, so values stay in
					// pixel units for callers.
					this.ScrollViewer.ScrollToHorizontalOffset(this.horizontalPosition.Value / this.HorizontalRatio);
				}
				else
				{
					this.ScrollViewer.ScrollToHorizontalOffset(value / this.HorizontalRatio);
				}
			}
		}

		public override double VerticalPosition
		{
			get
			{
				if (this.verticalPosition.HasValue)
				{
					return this.verticalPosition.Value;
				}

				return this.ScrollViewer.VerticalOffset * this.VerticalRatio;
			}

			set
			{
				if (this.verticalPosition.HasValue)
				{
					this.verticalPosition = value;
					this.ScrollViewer.ScrollToVerticalOffset(this.verticalPosition.Value / this.VerticalRatio);
				}
				else
				{
					this.ScrollViewer.ScrollToVerticalOffset(value / this.VerticalRatio);
				}
			}
		}

		public override double HorizontalMaximum
		{
			get
			{
				// Scaled like the positions so the maximum and the position share one unit.
				return this.ScrollViewer.ScrollableWidth * this.HorizontalRatio;
			}
		}

		public override double VerticalMaximum
		{
			get
			{
				return this.ScrollViewer.ScrollableHeight * this.VerticalRatio;
			}
		}

		#endregion Position Properties

		protected override void OnManipulationCompleted()
		{
		    // Clearing the captured positions makes the getters read the live scroll offset again.
		    this.horizontalPosition = null;
		    this.verticalPosition = null;

		    // Posted rather than run now, so the release input that ends the drag is handled while
		    // items still ignore hits and no click fires; it throws if there is no synchronization
		    // context.
		    SynchronizationContext.Current.Post(s => this.RestoreHitTest(), null);
		}

		private void DisableHitTest()
		{
			if (this.InnerPresenter != null && !this.isHitTestDisabled)
			{
				// The original value is saved once and a repeat call does nothing, so a nested
				// start cannot record the already disabled state.
				this.originalHitTestVisibility = this.InnerPresenter.IsHitTestVisible;
				this.InnerPresenter.IsHitTestVisible = false;

				this.isHitTestDisabled = true;
			}
		}

		private void RestoreHitTest()
		{
			if (this.InnerPresenter != null && this.isHitTestDisabled)
			{
				this.InnerPresenter.IsHitTestVisible = this.originalHitTestVisibility;

				this.isHitTestDisabled = false;
			}
		}

		/// <summary>
		/// Depth-first search that returns the first Panel found in the visual tree below the given
		/// object, or null.
		/// </summary>
		private static Panel FindPanel(DependencyObject dependencyObject)
		{
			for (var i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
			{
				var child = VisualTreeHelper.GetChild(dependencyObject, i);

				if (child != null)
				{
				    var panel = child as Panel;

				    if (panel != null)
				    {
				        return panel;
				    }

				    var childPanel = FindPanel(child);

				    if (childPanel != null)
				    {
				        return childPanel;
				    }
				}
			}

			return null;
		}
	}
    public class ListBoxTouchScrollingBehavior : ScrollViewerTouchScrollingBehaviorBase<ListBox>
    {
        private ScrollViewer associatedScrollViewer;

        /// <summary>
        ///     Gets the associated scroll viewer.
        /// </summary>
        /// <value>The associated scroll viewer.</value>
        protected override ScrollViewer AssociatedScrollViewer
        {
            get
            {
                // Found once by the template part name "ScrollViewer" and cached; a null result is
                // looked up again on the next access.
                return this.associatedScrollViewer ??
                       (this.associatedScrollViewer = (ScrollViewer) UITools.FindName(this.AssociatedObject, "ScrollViewer"));
            }
        }
    }

    public class ScrollViewerTouchScrollingBehavior : ScrollViewerTouchScrollingBehaviorBase<ScrollViewer>
	{
		/// <summary>
		/// Gets the associated scroll viewer.
		/// </summary>
		/// <value>The associated scroll viewer.</value>
		protected override ScrollViewer AssociatedScrollViewer
		{
			get
			{
				return this.AssociatedObject;
			}
		}
	}
}
