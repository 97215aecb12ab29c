using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.UI.Controls.Tools
{
	/// <summary>
	/// Static class providing helper functions
	/// </summary>
	public static class UITools
	{
		public static void Focus(DependencyObject objectToFocus)
		{
			Guard.ArgumentIsNotNull(objectToFocus, () => objectToFocus);

			var focusScope = FocusManager.GetFocusScope(objectToFocus);

			// Only focusable input elements are handled; anything else is ignored without error.
			// The focus scope's logical focus is set before keyboard focus.
			var control = objectToFocus as IInputElement;
			if (control != null && control.Focusable)
			{
				var fieldControl = control as Control;
				if (fieldControl != null)
				{
					TrackFocus(fieldControl);
				}
				FocusManager.SetFocusedElement(focusScope, control);
				Keyboard.Focus(control);
			}
		}

		public static IInputElement GetFocusedElement(this DependencyObject objectReference)
		{
			// get focusscope from specified object or from root
			var focusScope = objectReference != null
				? FocusManager.GetFocusScope(objectReference)
				: UIApplication.Current.RootVisual;
			return FocusManager.GetFocusedElement(focusScope);
		}

		public static DependencyObject GetRoot(DependencyObject child)
		{
			// The result is the topmost visual ancestor, or the child itself when it has no visual
			// parent.
			var result = VisualTreeHelper.GetParent(child);
			while (result != null)
			{
				var parent = VisualTreeHelper.GetParent(result);
				if (parent != null)
					result = parent;
				else
					break;
			}
			return result ?? child;
		}

		public static bool HitTestElement(Point intersectingPoint, UIElement subtree, UIElement controlToHit)
		{
			return HitTest(subtree, controlToHit, new PointHitTestParameters(intersectingPoint));
		}

		public static bool HitTestElement(Rect intersectingRect, UIElement subtree, UIElement controlToHit)
		{
			return HitTest(subtree, controlToHit, new GeometryHitTestParameters(new RectangleGeometry(intersectingRect)));
		}

		private static bool HitTest(UIElement subtree, UIElement controlToHit, HitTestParameters parameter)
		{
			// if one of them isn't visible it can "hit" over it
			if (!subtree.IsVisible || !controlToHit.IsVisible)
				return false;

			var hasBeenHit = false;
			VisualTreeHelper.HitTest(
				subtree,
				// we have no filter, so we get all elements
				_ => HitTestFilterBehavior.Continue,
				// this is the callback we get all hit elements
				hit =>
				{
					// because the hit parameter points to a visual, look for a UIElement inside of this method
					// this works only for the Silverlight toolkit and WPF
					var uiHit = hit.VisualHit as UIElement;

					// a visual could be hit many times. So search for all parents and look for our parent
					// or the control itself
					if (SearchParentsForElement(uiHit, controlToHit))
					{
						// The first hit belonging to the target ends the hit test.
						hasBeenHit = true;
						return HitTestResultBehavior.Stop;
					}
					return HitTestResultBehavior.Continue;
				},
				parameter);
			return hasBeenHit;
		}

		/// <summary>
		///   Finds all elements under the specified point.
		/// </summary>
		/// <param name = "intersectingPoint">The intersection point.</param>
		/// <param name = "subtree">The subtree from where all elements were searched.</param>
		/// <returns>A list of all found elements.</returns>
		public static IEnumerable<UIElement> FindElementsInHostCoordinates(this Point intersectingPoint, UIElement subtree)
		{
			var result = new List<UIElement>();
			VisualTreeHelper.HitTest(
				subtree,
				// we have no filter, so we get all elements
				_ => HitTestFilterBehavior.Continue,
				// this is the callback we get all hit elements
				HitTestResultCallback(result),
				// only look at the specified point
				new PointHitTestParameters(intersectingPoint));
			// The point overload returns the list as is, because the callback adds each element
			// only once.
			return result;
		}

		/// <summary>
		///   Finds all elements which are in the specified rectangle.
		/// </summary>
		/// <param name = "intersectingRect">The intersecting rectangle.</param>
		/// <param name = "subtree">The subtree where the elements should look for.</param>
		/// <returns>A list of all found elements.</returns>
		public static IEnumerable<UIElement> FindElementsInHostCoordinates(Rect intersectingRect, UIElement subtree)
		{
			var result = new List<UIElement>();
			VisualTreeHelper.HitTest(
				subtree,
				// we have no filter, so we get all elements
				_ => HitTestFilterBehavior.Continue,
				// this is the callback we get all hit elements
				HitTestResultCallback(result),
				// only look at the specified rectangle
				new GeometryHitTestParameters(new RectangleGeometry(intersectingRect)));

			// eliminate all duplicates
			return result.Distinct();
		}

		/// <summary>
		///   Gets the visual descendants.
		/// </summary>
		/// <param name = "element">The element.</param>
		/// <returns>A list of all visual descendants.</returns>
		public static IEnumerable<DependencyObject> GetVisualDescendantsAndSelf(this DependencyObject element)
		{
			// Enumeration is deferred and depth-first, with each element yielded before its
			// descendants.
			yield return element;
			foreach (var child in TelvimexVisualTreeWalker.GetDirectChildren(element))
				foreach (var descendant in child.GetVisualDescendantsAndSelf())
					yield return descendant;
		}

		/// <summary>
		///   Gets all descendants of the specified element.
		/// </summary>
		/// <param name = "element">The element to start the search on.</param>
		/// <returns>An enumerable of all descendants.</returns>
		public static IEnumerable<DependencyObject> GetVisualDescendants(this DependencyObject element)
		{
			foreach (var child in TelvimexVisualTreeWalker.GetDirectChildren(element))
				foreach (var descendant in child.GetVisualDescendantsAndSelf())
					yield return descendant;
		}

		/// <summary>
		///   Gets the visual descendants of the specified type for the given element.
		/// </summary>
		/// <typeparam name = "T">The type of the generic.</typeparam>
		/// <param name = "element">The element.</param>
		/// <returns>An enumerable containing all visual descendants.</returns>
		public static IEnumerable<T> GetVisualDescendants<T>(this DependencyObject element) where T : DependencyObject
		{
			return element.GetVisualDescendants().OfType<T>();
		}

		/// <summary>
		///   Gets all visual ancestors (parents) of the specified element.
		/// </summary>
		/// <param name = "element">The element to start the search on.</param>
		/// <returns>An enumerable of all visual ancestors.</returns>
		public static IEnumerable<DependencyObject> GetVisualAncestors(this DependencyObject element)
		{
			// The element itself is not included; the sequence ends at the visual root.
			var parent = VisualTreeHelper.GetParent(element);
			while (parent != null)
			{
				yield return parent;
				parent = VisualTreeHelper.GetParent(parent);
			}
		}

		/// <summary>
		///   Gets all popups which are open.
		/// </summary>
		/// <returns>An enumerable of all open popups.</returns>
		public static IEnumerable<CalloutService.Popup> GetOpenPopups()
		{
			return Application.Current.Windows.OfType<CalloutService.Popup>();
		}

		/// <summary>
		///   Finds the parent of the specified type
		/// </summary>
		/// <typeparam name = "T">The search type</typeparam>
		/// <param name = "element">The child element to start the search</param>
		/// <returns>The found element of type T otherwise null</returns>
		public static T FindParent<T>(this DependencyObject element) where T : class
		{
			return TelvimexVisualTreeWalker.FindParent(element, x => x is T) as T;
		}

		/// <summary>
		///   Returns the hit test result callback which is needed for HitTest method.
		/// </summary>
		/// <param name = "result">A list where all elements should be stored.</param>
		/// <returns>A hittest callback.</returns>
		private static HitTestResultCallback HitTestResultCallback(ICollection<UIElement> result)
		{
			return hit =>
			{
				var uiHit = hit.VisualHit as UIElement;
				// Each hit also adds its templated parents and logical parents, so one hit can add
				// several elements.
				AddElementAndAllParentsRecursively(result, uiHit);
				return HitTestResultBehavior.Continue;
			};
		}

		/// <summary>
		///   Gets all descendants.
		/// </summary>
		/// <typeparam name = "T">The type.</typeparam>
		/// <param name = "parent">The root parent.</param>
		public static IEnumerable<T> GetDescendants<T>(this DependencyObject parent) where T : UIElement
		{
			var childCount = VisualTreeHelper.GetChildrenCount(parent);
			// The search is depth-first pre-order: a matching child comes before its own matches.
			if (childCount <= 0)
				yield break;

			for (var i = 0; i < childCount; i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				if (child is T)
					yield return (T) child;

				foreach (var item in child.GetDescendants<T>())
					yield return item;
			}
		}

		/// <summary>
		///   Disables whole user input. This can be useful when popup opens so it's disabled in background.
		/// </summary>
		public static void DisableUserInputInBackground()
		{
			((Control) UIApplication.Current.RootVisual).IsEnabled = false;
		}

		/// <summary>
		///   Enables the user input.
		/// </summary>
		public static void EnableUserInputInBackground()
		{
			((Control) UIApplication.Current.RootVisual).IsEnabled = true;
		}

		/// <summary>
		///   Maps a boolean to a <see cref = "Visibility" /> value.
		/// </summary>
		/// <param name = "isVisible">true if visible; otherwise false.</param>
		/// <returns>A visibility value.</returns>
		public static Visibility BoolToVisibility(this bool isVisible)
		{
			return isVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		///   Maps a nullable boolean to a <see cref = "Visibility" /> value.
		/// </summary>
		/// <param name = "isVisible">true if visible; otherwise false.</param>
		/// <returns>A visibility value.</returns>
		public static Visibility BoolToVisibility(bool? isVisible)
		{
			// A null value maps to Collapsed, the same as false.
			return BoolToVisibility(isVisible != null && isVisible.Value);
		}

		/// <summary>
		///   Gets the bounds rectangle of an element relative to another one, eg. the bounds of Button1 relative to Panel1.
		/// </summary>
		/// <returns>Null if the Bounds cannot be retrieved otherwise the Rectangle.</returns>
		public static Rect? GetBoundsRelativeTo(this FrameworkElement element, UIElement otherElement)
		{
			Guard.ArgumentIsNotNull(element, () => element);
			Guard.ArgumentIsNotNull(otherElement, () => otherElement);

			// TransformToVisual throws when the two elements share no common visual ancestor or
			// are not connected. Those cases, and a transform that cannot be applied, give a null
			// Rect instead of an exception.
			try
			{
				GeneralTransform childTransform = element.TransformToVisual(otherElement);

				if (childTransform != null)
				{
					Point topLeft, bottomRight;
					if (childTransform.TryTransform(new Point(), out topLeft)
						&& childTransform.TryTransform(new Point(element.ActualWidth, element.ActualHeight), out bottomRight))
					{
						// Corners are taken from (0,0) and (ActualWidth, ActualHeight), so any
						// transform between the two elements is reflected in the corner points.
						return new Rect(topLeft, bottomRight);
					}
				}
			}
			catch (ArgumentException)
			{
				// an element that does not updated since the method was called
			}
			catch (InvalidOperationException)
			{
				// an element that does not updated since the method was called
			}

			return new Rect?();
		}

		public static void ScrollIntoView(this ScrollViewer viewer, FrameworkElement element, double horizontalMargin,
			double verticalMargin)
		{
			Guard.ArgumentIsNotNull(viewer, () => viewer);
			Guard.ArgumentIsNotNull(element, () => element);

			var bounds = element.GetBoundsRelativeTo(viewer);
			if (!bounds.HasValue)
				return;

			// Bounds are relative to the viewer, so they are measured against the current
			// viewport. The offset is moved by how far the element plus its margin sticks out. For
			// example, with a viewport height of 100, bottom 130 and margin 10, maxScrollPosY is
			// 140, so due is 40 and the offset grows by 40.
			var vPos = viewer.VerticalOffset;
			var due = 0D;
			var viewerHeight = viewer.ViewportHeight;
			var maxScrollPosY = bounds.Value.Bottom + verticalMargin;
			if (viewerHeight < maxScrollPosY)
			{
				due = maxScrollPosY - viewerHeight;
				vPos += due;
			}
			// The top is checked after the bottom shift. With top 20 and margin 10, minPosY is 10.
			// Since 10 - 40 < 0, the offset drops by 30, for a net of +10, so the top edge wins
			// over the bottom. With no bottom overflow (due 0), a top at -30 moves the offset by
			// -40.
			var minPosY = bounds.Value.Top - verticalMargin;
			if ((minPosY - due) < 0)
			{
				vPos -= (due - minPosY);
			}

			var hPos = viewer.HorizontalOffset;
			// The same bottom-then-top rule is applied on the horizontal axis, with due reset so
			// the vertical shift does not leak into it.
			due = 0D;
			var viewerWeight = viewer.ViewportWidth;
			var maxPosX = bounds.Value.Right + horizontalMargin;
			if (viewerWeight < maxPosX)
			{
				due = maxPosX - viewerWeight;
				hPos += due;
			}
			var minPosX = bounds.Value.Left - horizontalMargin;
			if ((minPosX - due) < 0)
			{
				hPos -= (due - minPosX);
			}

			viewer.ScrollToVerticalOffset(vPos);
			viewer.ScrollToHorizontalOffset(hPos);
		}

		public static void RecursiveControlVisitor(this DependencyObject parent, ControlVisitorDelegate controlVisitor)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			if (controlVisitor == null)
				throw new ArgumentNullException("controlVisitor");

			InternalRecursiveControlVisitor(parent, controlVisitor);
		}

		#region ControlVisitorDelegate

		public delegate bool? ControlVisitorDelegate(DependencyObject control);

		#endregion

		#region FocusSearchDirection

		/// <summary>
		/// These are flags, so a direction is tested with HasFlag. Next and Previous are each
		/// combined with IncludeChildren or used alone.
		/// </summary>
		[Flags]
		public enum FocusSearchDirection
		{
			Next = 0x1,
			Previous = 0x2,
			IncludeChildren = 0x4,
			NextIncludingChildren = Next | IncludeChildren,
			NextNoChildren = Next,
			PreviousIncludingChildren = Previous | IncludeChildren,
			PreviousNoChildren = Previous
		}

		#endregion

		public static bool IsOneOf(this object value, params object[] list)
		{
			// Contains compares with Equals, so boxed values of the same type and value match.
			return list.Contains(value);
		}

		public static bool IsWithinClickInterval(DateTime mouseDownTime)
		{
			// A click counts if it happens within 2 seconds of the mouse-down time, measured in
			// local time.
			return mouseDownTime.AddSeconds(2) > DateTime.Now;
		}

		public static bool IsSenderToggleButtonChecked(object sender)
		{
			// Indeterminate (null) counts as not checked.
			return sender is ToggleButton && ((ToggleButton) sender).IsChecked != null &&
				((ToggleButton) sender).IsChecked.Value;
		}

		/// <summary>
		/// This collects every named match in the subtree, including the parent itself, while
		/// FindName below returns only the first child-level match in depth-first order.
		/// </summary>
		public static IList<DependencyObject> FindNames(this DependencyObject parent, string name)
		{
			var result = new List<DependencyObject>();
			RecursiveControlVisitor(parent,
			delegate(DependencyObject control)
			{
				if (control is FrameworkElement && string.Equals(name, ((FrameworkElement) control).Name))
				{
					result.Add(control);
				}

				return true;
			});
			return result;
		}

		public static object FindName(DependencyObject parent, string name)
		{
			var count = VisualTreeHelper.GetChildrenCount(parent);
			for (var i = 0; i < count; i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				var frameworkElement = child as FrameworkElement;

				if (frameworkElement != null && string.Equals(name, frameworkElement.Name))
				{
					return child;
				}

				var @object = FindName(child, name);
				if (@object != null)
				{
					return @object;
				}
			}

			return null;
		}

		public static T GetFirstParentOfType<T>(this DependencyObject fe) where T : class
		{
			while (fe != null)
			{
				var type = fe as T;
				if (type != null)
					return type;

				// When there is no visual parent, the walk falls back to the logical parent, so
				// elements outside the visual tree (for example in popups) can still be traversed.
				fe = VisualTreeHelper.GetParent(fe) ?? ((FrameworkElement) fe).Parent;
			}

			return default(T);
		}

		public static T GetFirstParentOfType<T>(this DependencyObject fe, Predicate<T> predicate) where T : class
		{
			// This overload skips matches that fail the predicate and keeps climbing.
			Guard.ArgumentIsNotNull(predicate, () => predicate);

			while (fe != null)
			{
				var type = fe as T;
				if (type != null && predicate(type))
					return type;

				fe = VisualTreeHelper.GetParent(fe) ?? ((FrameworkElement) fe).Parent;
			}
			return default(T);
		}

		public static void FocusNextControl(this DependencyObject currentControl)
		{
			FocusAdjacentControl(currentControl, FocusSearchDirection.NextIncludingChildren);
		}

		public static void FocusAdjacentControl(this DependencyObject currentControl,
			FocusSearchDirection focusSearchDirection)
		{
			if (currentControl == null)
				throw new ArgumentNullException("currentControl");

			Control focusedControl = null;

			// The search widens one ancestor at a time, visiting each ancestor's whole subtree in
			// tree order, until some control has received focus or the root has been searched.
			for (var parent = VisualTreeHelper.GetParent(currentControl); parent != null && focusedControl == null;
				 parent = VisualTreeHelper.GetParent(parent))
			{
				// previousControl is the last focusable control seen before currentControl in this
				// subtree. Once currentControl has been passed, it holds currentControl itself,
				// which is what the Next check below looks for.
				Control previousControl = null;
				RecursiveControlVisitor(parent, delegate(DependencyObject control)
				{
					var controlAsFormControl = control as Control;
					if (control == currentControl)
					{
						// For Previous, the focusable control visited just before currentControl
						// gets focus, and null ends the walk. If nothing came before it, the walk
						// also ends and the next ancestor is tried.
						if (focusSearchDirection.HasFlag(FocusSearchDirection.Previous))
						{
							if (previousControl != null)
							{
								focusedControl = previousControl;
								focusedControl.Focus();
							}
							return null;
						}
						previousControl = controlAsFormControl;

						// Without IncludeChildren, currentControl's own children are skipped, so
						// Next lands on a following sibling-level control instead of an inner
						// part.
						if (!focusSearchDirection.HasFlag(FocusSearchDirection.IncludeChildren))
						{
							return false;
						}
					}
					else if (controlAsFormControl != null && CanFocus(controlAsFormControl))
					{
						// This is the first focusable control after currentControl; returning null
						// stops the walk at it.
						if (focusSearchDirection.HasFlag(FocusSearchDirection.Next) && previousControl == currentControl)
						{
							focusedControl = controlAsFormControl;
							focusedControl.Focus();
							return null;
						}
						previousControl = controlAsFormControl;
					}

					return true;
				});
			}
		}

		public static void TrackFocus(this Control currentControl)
		{
			if (currentControl == null)
				return;

			var topMostParent = GetTopmostParent(currentControl);
			// Controls inside a CalloutView are not recorded, so the focus listener keeps pointing
			// at the last element outside the callout.
			if(topMostParent is CalloutView)
			{
				return;
			}

			// Tracking is skipped quietly when there is no locator or no IFocusListener is
			// registered.
			var locator = ServiceLocator.Current;
			if (locator != null && locator.TryResolve<IFocusListener>() is IFocusListener listener)
			{
				listener.LastFocusedRootElement = currentControl;
			}
		}

		public static void EnforceUpdateLayout(this Control currentControl)
		{
			if (currentControl == null)
				return;

			var margin = currentControl.Margin;
			// Changing the margin by half a unit on each side and then restoring it invalidates
			// the layout while leaving the final margin unchanged.
			var updateMargin = new Thickness(margin.Left - 0.5, margin.Top - 0.5, margin.Right - 0.5, margin.Bottom - 0.5);
			currentControl.Margin = updateMargin;
			currentControl.Margin = margin;
		}

		public static void FocusFirstControl(this DependencyObject parent)
		{
			FocusFirstControl<Control>(parent);
		}

		public static void FocusFirstControl<T>(this DependencyObject parent) where T : Control
		{
			RecursiveControlVisitor(parent, control =>
			{
				var fieldControl = control as T;
				// Focus() must also succeed; otherwise the walk continues to the next candidate.
				if (fieldControl != null && CanFocus(fieldControl) && fieldControl.Focus())
				    return null;
				return true;
			});
		}

		private static Rect CollapsedRect => new Rect(0, 0, 0, 0);

		public static UIElement GetTopmostParent(object child)
		{
			var parent = VisualTreeHelper.GetParent((DependencyObject) child);
			// Recurses until no visual parent remains; an element without a visual parent is
			// returned itself.
			return parent != null ? GetTopmostParent(parent) : (UIElement) child;
		}

		public static bool CanFocus(this Control control)
		{
			if (control == null)
				return false;

			// Only enabled, tab-stop controls whose own Visibility is Visible qualify. Parent
			// visibility is not checked.
			return control.IsEnabled && control.IsTabStop && control.Visibility == Visibility.Visible;
		}

		private static bool? InternalRecursiveControlVisitor(DependencyObject control, ControlVisitorDelegate controlVisitor)
		{
			// The visitor's return value steers the walk: true descends into this element's
			// children, false skips its children but lets siblings continue, and null stops the
			// whole walk. Only null is passed back up, so a false from a child never halts its
			// parent's loop.
			var abort = controlVisitor(control);
			if (abort != null && abort.Value)
			{
				var count = VisualTreeHelper.GetChildrenCount(control);
				for (var i = 0; i < count; i++)
				{
					var childElement = VisualTreeHelper.GetChild(control, i);
					abort = InternalRecursiveControlVisitor(childElement, controlVisitor);
					// A null from any descendant ends the loop here and is returned, so it travels
					// to the top of the walk.
					if (abort == null)
						break;
				}
			}

			return abort;
		}

		public static bool IsDate(string fieldTypeQualifiedName)
		{
			// Nullable<DateTime> also counts, because GetGenericType unwraps it. An unresolvable
			// type name yields null, and IsAssignableFrom(null) is false.
			return typeof (DateTime).IsAssignableFrom(Type.GetType(fieldTypeQualifiedName))
				   || typeof (DateTime).IsAssignableFrom(GetGenericType(Type.GetType(fieldTypeQualifiedName)));
		}

		public static bool IsBool(string fieldTypeQualifiedName)
		{
			return typeof (bool).IsAssignableFrom(Type.GetType(fieldTypeQualifiedName))
				   || typeof (bool).IsAssignableFrom(GetGenericType(Type.GetType(fieldTypeQualifiedName)));
		}

		public static Type GetGenericType(Type type)
		{
			if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof (Nullable<>))
			{
				type = type.GetGenericArguments()[0];
			}
			return type;
		}

		public static bool IsNullable(Type type)
		{
			return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof (Nullable<>);
		}

		public static Rect GetBoundingRect(this FrameworkElement element)
		{
			Guard.ArgumentIsNotNull(element, () => element);

			// Elements with no size yet, for example ones not laid out, report the empty rect at
			// the origin.
			if (element.ActualWidth == 0 || element.ActualHeight == 0) return CollapsedRect;

			try
			{
				// get the element's upper left coordinates in root coordinate system
				var coords = element
					.TransformToVisual(UIApplication.Current.RootVisual)
					.Transform(new Point());
				// create a new Rect
				return new Rect(coords.X, coords.Y, element.ActualWidth, element.ActualHeight);
			}
			catch (ArgumentException)
			{
				return CollapsedRect;
			}
			catch (InvalidOperationException)
			{
				return CollapsedRect;
			}
		}

		internal static IServiceProvider GetServiceProvider(this FrameworkElement element)
		{
			Guard.ArgumentIsNotNull(element, "element");

			// This finds the nearest element, starting at the element itself, that has a control
			// service provider attached.
			var parentElement = GetFirstParentOfType<FrameworkElement>(element,
				p => ServiceProviders.ControlServiceProvider.GetServiceProvider(p) != null);

			return parentElement != null
				? ServiceProviders.ControlServiceProvider.GetServiceProvider(parentElement)
				: null;
		}

		internal static TService GetService<TService>(FrameworkElement element) where TService : class
		{
			var serviceProvider = GetServiceProvider(element);
			if (serviceProvider == null)
				return null;

			return serviceProvider.GetService(typeof (TService)) as TService;
		}

		private static bool SearchParentsForElement(UIElement uiHit, UIElement element)
		{
			if (uiHit == null)
				return false;

			// do we have a parent which is our searched element?
			if (uiHit == element)
				return true;

			// The search continues only through FrameworkElements, first via the templated parent
			// and then via the logical parent.
			if (uiHit is not FrameworkElement currentElement)
				return false;

			// if the element has a templated parent and this template parent is our control, stop the search
			if (currentElement.TemplatedParent != null)
			{
				var templateParent = currentElement.TemplatedParent as UIElement;
				if (SearchParentsForElement(templateParent, element))
					return true;
			}
	
			// if the element has a parent and this parent is our control, stop the search
			if (currentElement.Parent != null)
			{
				var parent = currentElement.Parent as UIElement;
				if (SearchParentsForElement(parent, element))
					return true;
			}
			return false;
		}

		private static void AddElementAndAllParentsRecursively(ICollection<UIElement> result, UIElement uiHit)
		{
			if (uiHit == null)
				return;

			// The Contains check keeps the list free of duplicates when several visuals share
			// ancestors.
			if (!result.Contains(uiHit))
				result.Add(uiHit);

			if (uiHit is not FrameworkElement currentElement)
				return;

			// if the element has a templated parent, add the parent too
			if (currentElement.TemplatedParent != null)
			{
				var templateParent = currentElement.TemplatedParent as UIElement;
				if (templateParent != null)
					AddElementAndAllParentsRecursively(result, templateParent);
			}
			
			// if the element has a parent,add the parent too
			if (currentElement.Parent != null)
			{
				var parent = currentElement.Parent as UIElement;
				if (parent != null)
					AddElementAndAllParentsRecursively(result, parent);
			}
		}
	}
}
