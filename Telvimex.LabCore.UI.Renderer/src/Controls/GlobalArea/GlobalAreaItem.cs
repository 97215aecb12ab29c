/*
 * Provides a tab item for the global area with three styled properties: separator kind, toolbar
 * category and whether an expander shows. Their defaults are RightSeparator, Primary and true. A
 * static constructor points the default style key at this type, so a theme style keyed by
 * GlobalAreaItem is applied. Selection changes raise a selected item's Z-index above its
 * unselected siblings. Code in the same assembly can recompute the Z-index or set the separator
 * kind through internal methods.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.Controls.GlobalArea
{
	public class GlobalAreaItem : TabItem
	{
		#region Static Fields and Constants

		public static readonly DependencyProperty GlobalAreaSeparatorProperty = DependencyProperty.Register("GlobalAreaSeparator", typeof(GlobalAreaSeparatorKind), typeof(GlobalAreaItem), new PropertyMetadata(GlobalAreaSeparatorKind.RightSeparator));

		public static readonly DependencyProperty CategoryProperty = DependencyProperty.Register("Category", typeof(ToolBarItemCategory), typeof(GlobalAreaItem), new PropertyMetadata(ToolBarItemCategory.Primary));

		public static readonly DependencyProperty ShowExpanderProperty = DependencyProperty.Register("ShowExpander", typeof(bool), typeof(GlobalAreaItem), new PropertyMetadata(true));

		#endregion

		#region Constructors and Destructors

		static GlobalAreaItem()
		{
			// Without this override the item would take the plain TabItem style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(GlobalAreaItem), new FrameworkPropertyMetadata(typeof(GlobalAreaItem)));
		}

		#endregion

		#region Public Properties

		public GlobalAreaSeparatorKind GlobalAreaSeparator
		{
			get { return (GlobalAreaSeparatorKind)this.GetValue(GlobalAreaSeparatorProperty); }
			set { this.SetValue(GlobalAreaSeparatorProperty, value); }
		}

		public ToolBarItemCategory Category
		{
			get { return (ToolBarItemCategory)this.GetValue(CategoryProperty); }
			set { this.SetValue(CategoryProperty, value); }
		}

		public bool ShowExpander
		{
			get { return (bool)this.GetValue(ShowExpanderProperty); }
			set { this.SetValue(ShowExpanderProperty, value); }
		}

		#endregion

		#region Methods

		protected override void OnSelected(RoutedEventArgs e)
		{
			base.OnSelected(e);

			// Runs after the base handling, so IsSelected already reflects the new state.
			this.UpdateZIndex();
		}

		protected override void OnUnselected(RoutedEventArgs e)
		{
			base.OnUnselected(e);

			this.UpdateZIndex();
		}

		internal void UpdateZIndex()
		{
			// A selected item gets Z-index 1 and any other item 0, so in a shared panel the
			// selected one draws on top where they overlap.
			Panel.SetZIndex(this, this.IsSelected ? 1 : 0);
		}

		internal void UpdateSeparatorKind(GlobalAreaSeparatorKind separatorKind)
		{
			// Sets a local value, which takes precedence over a value set by a style.
			this.GlobalAreaSeparator = separatorKind;
		}

		#endregion
	}
}
