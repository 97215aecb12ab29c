/*
 * Adds an edit mode to the attribute grid: while IsEditMode is true, attributes that are not
 * read-only get edit controls instead of view controls. Changing IsEditMode recalculates the
 * measurement constants, rebuilds every child control and then raises EditingStarted or
 * EditingFinished, but only once the grid has been built or in design mode. VerticalSpacingMode
 * and IsEditMode together decide whether content rows keep the base minimum height of 0 or get the
 * Y value of VsgParameterMapping.Instance.
 */
using System;
using Telvimex.LabCore;
using System.Windows;
using System.Windows.Data;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Parameterization;

namespace Telvimex.LabCore.UI.Controls.Controls
{
	public class TelvimexAttributeGrid : TelvimexAttributeGridBase, IAttributeGridFocusable, INotifyEditModeChanged
	{
		/// <summary>
		/// No default is given, so IsEditMode starts as false and the grid first builds view
		/// controls.
		/// </summary>
		public static readonly DependencyProperty IsEditModeProperty =
			DependencyProperty.Register("IsEditMode", typeof(bool), typeof(TelvimexAttributeGrid), new PropertyMetadata(IsEditModeChanged));

		/// <summary>
		/// The default is Wide, so content rows get the larger minimum height unless the mode is
		/// changed.
		/// </summary>
		public static readonly DependencyProperty VerticalSpacingModeProperty =
			DependencyProperty.Register("VerticalSpacingMode", typeof(TelvimexAttributeGridVerticalSpacingMode), typeof(TelvimexAttributeGrid), new PropertyMetadata(TelvimexAttributeGridVerticalSpacingMode.Wide, LayoutPropertyChanged));

		protected override FrameworkElement CreateControlForAttribute(TelvimexAttributeBase attribute, Binding binding)
		{
			Guard.ArgumentIsNotNull(attribute, "attribute");
			// For example, with IsEditMode true but IsReadOnly true the attribute still gets a
			// view control.
			bool isNotReadOnly = IsEditMode && !attribute.IsReadOnly;
			return isNotReadOnly ? attribute.CreateEditControl(binding) : attribute.CreateViewControl(binding);
		}

		static TelvimexAttributeGrid()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexAttributeGrid), new FrameworkPropertyMetadata(typeof(TelvimexAttributeGrid)));
		}

		public event EventHandler EditingStarted;

		public event EventHandler EditingFinished;

		private static void IsEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var grid = (TelvimexAttributeGrid)d;
			// Before the grid is built, a change is only stored; the first build reads the current
			// IsEditMode, and no event is raised. The design-mode check is separate because
			// IsAttributeGridLoaded reports false in the designer.
			if (grid.IsAttributeGridLoaded || Designer.IsDesignMode)
			{
				// The constants are set first because UpdateChildControls uses MinRowHeight for
				// the new row definitions.
				grid.UpdateMeasurementConstants();
				grid.UpdateChildControls();
				if ((bool)e.NewValue)
				{
					if (grid.EditingStarted != null)
					{
						// The grid is passed as sender, with null event arguments.
						grid.EditingStarted(d, null);
					}
				}
				else
				{
					if (grid.EditingFinished != null)
					{
						grid.EditingFinished(d, null);
					}
				}
			}
		}

		public bool IsEditMode
		{
			get { return (bool)GetValue(IsEditModeProperty); }
			set { SetValue(IsEditModeProperty, value); }
		}

		public TelvimexAttributeGridVerticalSpacingMode VerticalSpacingMode
		{
			get { return (TelvimexAttributeGridVerticalSpacingMode)GetValue(VerticalSpacingModeProperty); }
			set { SetValue(VerticalSpacingModeProperty, value); }
		}

		protected override void UpdateMeasurementConstants()
		{
			base.UpdateMeasurementConstants();
			// The base call has reset MinRowHeight to 0, so the height stays 0 only outside edit
			// mode with a spacing mode other than Wide.
			if (IsEditMode || VerticalSpacingMode == TelvimexAttributeGridVerticalSpacingMode.Wide)
			{
				MinRowHeight = VsgParameterMapping.Instance.Y;
			}
		}

		private static void LayoutPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			TelvimexAttributeGrid attributeGrid = obj as TelvimexAttributeGrid;
			if (attributeGrid != null)
			{
				// The constants are always recalculated, but children are rebuilt only after the
				// grid is built, so the first build uses the new value.
				attributeGrid.UpdateMeasurementConstants();
				if (attributeGrid.IsAttributeGridLoaded || Designer.IsDesignMode)
				{
					attributeGrid.UpdateChildControls();
				}
			}
		}
	}
}
