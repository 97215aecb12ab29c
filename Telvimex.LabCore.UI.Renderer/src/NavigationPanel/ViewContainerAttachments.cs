using System.Windows;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
	/// <summary>
	/// Provides custom attachments to the custom <see cref="TelvimexViewContainer"/>.
	/// </summary>
	public static class ViewContainerAttachments
	{
		#region Attachable Property Definitions

		/// <summary>
		/// The Attachable Property for the PanelSlot
		/// </summary>
		public static readonly DependencyProperty PanelSlotProperty = DependencyProperty.RegisterAttached("PanelSlot", typeof(IPanelSlot), typeof(GridColumnAttachments),
		                                                                                                  new PropertyMetadata(null));

		/// <summary>
		/// The Attachable Property for the Discarding
		/// </summary>
		public static readonly DependencyProperty DiscardingProperty = DependencyProperty.RegisterAttached("Discarding", typeof(bool), typeof(GridColumnAttachments),
		                                                                                                    new PropertyMetadata(false));

		/// <summary>
		/// The Attachable Property for the Lifetime
		/// </summary>
		public static readonly DependencyProperty LifetimeContextProperty = DependencyProperty.RegisterAttached("LifetimeContext", typeof(PresentationLifetimeContext), typeof(ViewContainerAttachments),
		                                                                                                    new PropertyMetadata(null));
		#endregion
		#region Public Get/Set Methods for Attachable Property

		/// <summary>
		/// Gets the PanelSlot attachment for the specified <paramref name="dependencyObject" />.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		public static IPanelSlot GetPanelSlot(DependencyObject dependencyObject)
		{
			Guard.ArgumentIsNotNull<DependencyObject>(dependencyObject, () => dependencyObject);
			return (IPanelSlot)dependencyObject.GetValue(PanelSlotProperty);
		}

		/// <summary>
		/// Sets the PanelSlot attachment for the specified <paramref name="dependencyObject" />.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		/// <param name="value">The value to set.</param>
		public static void SetPanelSlot(DependencyObject dependencyObject, IPanelSlot value)
		{
			Guard.ArgumentIsNotNull<DependencyObject>(dependencyObject, () => dependencyObject);
			// This lets code that only holds a view container find the panel slot it renders.
			dependencyObject.SetValue(PanelSlotProperty, value);
		}

		/// <summary>
		/// Gets the Discarding attachment for the specified <paramref name="dependencyObject" />.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		public static bool GetDiscarding(DependencyObject dependencyObject)
		{
			Guard.ArgumentIsNotNull<DependencyObject>(dependencyObject, () => dependencyObject);
			// The default is false for objects that never had Discarding set.
			return (bool)dependencyObject.GetValue(DiscardingProperty);
		}

		/// <summary>
		/// Sets the Discarding attachment for the specified <paramref name="dependencyObject" />.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		/// <param name="value">The value to set.</param>
		public static void SetDiscarding(DependencyObject dependencyObject, bool value)
		{
			Guard.ArgumentIsNotNull<DependencyObject>(dependencyObject, () => dependencyObject);
			dependencyObject.SetValue(DiscardingProperty, value);
		}

		/// <summary>
		/// Sets the LifetimeContext attachment for the specified <paramref name="dependencyObject" />.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		/// <param name="value">The value to set.</param>
		public static void SetLifetimeContext(DependencyObject dependencyObject, PresentationLifetimeContext value)
		{
			Guard.ArgumentIsNotNull<DependencyObject>(dependencyObject, () => dependencyObject);
			// This ties a presentation lifetime context to the object so it can be read back from
			// the container later.
			dependencyObject.SetValue(LifetimeContextProperty, value);
		}


		/// <summary>
		/// Gets the LifetimeContext attachment for the specified <paramref name="dependencyObject" />.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		public static PresentationLifetimeContext GetLifetimeContext(DependencyObject dependencyObject)
		{
			Guard.ArgumentIsNotNull<DependencyObject>(dependencyObject, () => dependencyObject);
			// The default is null for objects that never had a context set.
			return (PresentationLifetimeContext)dependencyObject.GetValue(LifetimeContextProperty);
		}
		#endregion
	}
}
