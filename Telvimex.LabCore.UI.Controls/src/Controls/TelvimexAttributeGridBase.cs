/*
 * Lays out an ObservableCollection of attributes as caption and value pairs over ColumnCount
 * logical columns. Each logical column takes four grid columns (caption, value gap, value, and a
 * column gap except after the last one), and each logical row takes two grid rows (content, then
 * gap). A caption goes to grid column col*4 and a value to col*4+2, both in grid row row*2. The
 * layout is first built on OnInitialized or Loaded, whichever comes first. It is then torn down
 * and rebuilt whenever Attributes, the collection, an attribute's visibility or ColumnCount
 * changes, using either a fixed-slot legacy pass or a pass that skips collapsed items and honours
 * exclusive rows.
 */
using System;
using Telvimex.LabCore;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls
{
	/// <summary>
	/// Child elements written in XAML are added to the Attributes collection.
	/// </summary>
	[ContentProperty("Attributes")]
	public class TelvimexAttributeGridBase : Grid
	{
		private static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);

		/// <summary>
		/// Defaults to 2; ColumnCountChanged clamps values below 1 to 1 before the layout uses
		/// them.
		/// </summary>
		public static readonly DependencyProperty ColumnCountProperty =
			DependencyProperty.Register("ColumnCount", typeof(int), typeof(TelvimexAttributeGridBase), new PropertyMetadata(2, ColumnCountPropertyChanged));

		/// <summary>
		/// Created on first use, which happens only in the non-legacy pass when automation IDs are
		/// bound.
		/// </summary>
		private readonly Lazy<AutomationIdOrFallbackConverter> converter = new Lazy<AutomationIdOrFallbackConverter>(() => new AutomationIdOrFallbackConverter());

		/// <summary>
		/// The default is null, but the constructor assigns an empty collection, so the change
		/// callback always hooks a collection.
		/// </summary>
		public static readonly DependencyProperty AttributesProperty =
			DependencyProperty.Register("Attributes", typeof(ObservableCollection<TelvimexAttributeBase>), typeof(TelvimexAttributeGridBase), new PropertyMetadata(null, AttributesPropertyChanged));

		public static readonly DependencyProperty FocusNextOnEnterProperty =
			DependencyProperty.Register("FocusNextOnEnter", typeof(bool), typeof(TelvimexAttributeGridBase), new PropertyMetadata(true));

		/// <summary>
		/// These gap and width fields are filled by UpdateMeasurementConstants and read by
		/// UpdateColumnDefinitions and the row-building passes, so they must be set before either
		/// runs.
		/// </summary>
		private double captionColumnMinWidth;

		private GridLength valueGap;

		private GridLength columnGap;

		private GridLength rowGap;

		private bool isAttributeGridLoaded;

		/// <summary>
		/// Minimum height of every content row; the base class resets it to 0 and derived classes
		/// may raise it afterwards.
		/// </summary>
		protected double MinRowHeight { get; set; }

		public bool FocusNextOnEnter
		{
			get { return (bool)GetValue(FocusNextOnEnterProperty); }
			set { SetValue(FocusNextOnEnterProperty, value); }
		}

		public bool IsAttributeGridLoaded
		{
			// Reports false in design mode even after the first build, which is why callers test
			// Designer.IsDesignMode separately.
			get { return isAttributeGridLoaded && !Designer.IsDesignMode; }
			private set { isAttributeGridLoaded = value; }
		}

		public string LabelSuffix { get; set; }

		public BindingMode DefaultBindingMode { get; set; }

		public bool LegacyLayouting { get; set; }

		public int ColumnCount
		{
			get { return (int)GetValue(ColumnCountProperty); }
			set { SetValue(ColumnCountProperty, value); }
		}

		public ObservableCollection<TelvimexAttributeBase> Attributes
		{
			get { return (ObservableCollection<TelvimexAttributeBase>)GetValue(AttributesProperty); }
			set { SetValue(AttributesProperty, value); }
		}

		public IEnumerable<IAttributeGridFocusableItem> FocusElements
		{
			// The filter is applied again on each enumeration, so it reflects the current
			// collection and leaves out caption attributes.
			get { return Attributes.Where(s => !(s is TelvimexCaptionAttribute)); }
		}

		/// <summary>
		/// The column count the layout actually uses. It is kept apart from ColumnCount so it can
		/// hold the clamped value.
		/// </summary>
		protected int InternalColumnCount { get; set; }

		public TelvimexAttributeGridBase()
		{
			// This assignment runs AttributesPropertyChanged and thus UpdateChildControls while
			// LegacyLayouting is still false and the collection is empty, so nothing is built. If
			// the later assignments were moved above it, the empty rebuild would go through the
			// legacy pass with InternalColumnCount still 0 and divide by zero.
			Attributes = new ObservableCollection<TelvimexAttributeBase>();
			Loaded += AttributeGridLoaded;
			KeyDown += OnKeyDown;
			DefaultBindingMode = BindingMode.TwoWay;
			LabelSuffix = ":";
			LegacyLayouting = true;
			// The change callback does not fire for the default of 2, so the value is copied here.
			InternalColumnCount = ColumnCount;
		}

		protected virtual FrameworkElement CreateControlForAttribute(TelvimexAttributeBase attribute, Binding binding)
		{
			Guard.ArgumentIsNotNull(attribute, "attribute");
			return attribute.CreateViewControl(binding);
		}

		protected virtual void UpdateMeasurementConstants()
		{
			// For example, with Y = 20 and Shs = 4, the caption minimum width is 50 and the value
			// gap is 12.
			captionColumnMinWidth = VsgParameterMapping.Instance.Y * 2.5;
			valueGap = new GridLength(VsgParameterMapping.Instance.Shs * 3);
			columnGap = new GridLength(VsgParameterMapping.Instance.Shs);
			rowGap = new GridLength(VsgParameterMapping.Instance.Svs);
			// Reset so each derived override decides afresh whether to raise the row height.
			MinRowHeight = 0;
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			// Building here lets the layout exist before Loaded; the Loaded handler then finds the
			// flag set and does nothing.
			InitializeColumnDefinitionsAndChildControls();
		}

		protected void UpdateChildControls()
		{
			// Every caption and value control is recreated on each rebuild, while column
			// definitions are kept.
			Children.Clear();
			RowDefinitions.Clear();
			if (Attributes == null)
			{
				return;
			}
			// The legacy pass cannot place exclusive rows, so a single such attribute switches to
			// the other pass. LegacyLayouting stays false until it is set again.
			if (Attributes.Any(a => a.DisplayOnExclusiveRow))
			{
				LegacyLayouting = false;
			}
			if (LegacyLayouting)
			{
				UpdateChildControlLegacy();
				return;
			}
			UpdateChildControlAdjustingInvisibleItems();
		}

		private static object GetFocusedElement()
		{
			return Keyboard.FocusedElement;
		}

		private static string CreateUniqueControlName()
		{
			// The hyphens are removed from the GUID, leaving "control" followed by 32 hex digits,
			// a name that starts with a letter.
			return "control" + Guid.NewGuid().ToString().Replace("-", string.Empty);
		}

		private static void AttributesPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			TelvimexAttributeGridBase attributeGrid = obj as TelvimexAttributeGridBase;
			if (attributeGrid != null)
			{
				ObservableCollection<TelvimexAttributeBase> oldCollection = args.OldValue as ObservableCollection<TelvimexAttributeBase>;
				if (oldCollection != null)
				{
					// Unhooking the old collection and its non-null items stops them from
					// triggering rebuilds of this grid.
					oldCollection.CollectionChanged -= attributeGrid.AttributesCollectionChanged;
					foreach (var oldAttribute in oldCollection.Where(a => a != null))
					{
						oldAttribute.VisibilityChanged -= attributeGrid.AttributeVisibilityChanged;
					}
				}
				ObservableCollection<TelvimexAttributeBase> newCollection = attributeGrid.Attributes;
				if (newCollection != null)
				{
					newCollection.CollectionChanged += attributeGrid.AttributesCollectionChanged;
					foreach (var newAttribute in newCollection.Where(a => a != null))
					{
						newAttribute.VisibilityChanged += attributeGrid.AttributeVisibilityChanged;
					}
				}
				// Unlike the collection and visibility handlers, this rebuild runs even before the
				// grid is built.
				attributeGrid.UpdateChildControls();
			}
		}

		private static void ColumnCountPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			TelvimexAttributeGridBase attributeGrid = obj as TelvimexAttributeGridBase;
			if (attributeGrid != null)
			{
				attributeGrid.ColumnCountChanged();
			}
		}

		private void InitializeColumnDefinitionsAndChildControls()
		{
			// Makes OnInitialized and Loaded build only once. In design mode the getter stays
			// false, so both calls build.
			if (!IsAttributeGridLoaded)
			{
				IsAttributeGridLoaded = true;
				// Constants come first: column widths and row minimum heights are read from them.
				UpdateMeasurementConstants();
				UpdateColumnDefinitions();
				UpdateChildControls();
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			if (FocusNextOnEnter && keyEventArgs.Key == Key.Return)
			{
				// Focus moves on, but the key event is not marked handled, so it keeps routing.
				FrameworkElement focusedElement = GetFocusedElement() as FrameworkElement;
				if (focusedElement != null)
				{
					UITools.FocusNextControl(focusedElement);
				}
			}
		}

		private void ColumnCountChanged()
		{
			// For example, a ColumnCount of 0 or -3 lays out as a single column.
			InternalColumnCount = Math.Max(ColumnCount, 1);
			// The column definitions are replaced only after the first build, but the children are
			// rebuilt in every case.
			UpdateColumnDefinitions();
			UpdateChildControls();
		}

		private void UpdateChildControlLegacy()
		{
			// Ceiling division: 5 attributes in 2 columns gives (5 + 2 - 1) / 2 = 3 rows.
			int rowCount = (Attributes.Count + InternalColumnCount - 1) / InternalColumnCount;
			bool[] rowHasElement = new bool[rowCount];
			for (int i = 0; i < Attributes.Count; i++)
			{
				TelvimexAttributeBase attribute = Attributes[i];
				attribute.ParentAttribute = this;
				int column = i % InternalColumnCount;
				int row = i / InternalColumnCount;
				// Each attribute's DataContext follows the grid's DataContext.
				attribute.Bind(DataContextProperty, this, DataContextProperty);
				// Caption Control
				var captionControl = attribute.CreateCaptionControl(attribute, new LabelSuffixConverter(attribute, this));
				captionControl.VerticalAlignment = attribute.CaptionVerticalAlignment;
				attribute.ApplyBinding(captionControl, VisibilityProperty);
				Children.Add(captionControl);
				// Slots follow collection order: index 3 with 2 columns is column 1, row 1, so
				// grid column 4 and grid row 2.
				SetColumn(captionControl, column * 4);
				SetRow(captionControl, row * 2);

				// Value control
				var binding = attribute.Binding;
				// An explicit Binding wins; otherwise PropertyPath gives a binding in
				// DefaultBindingMode. With neither set, a null binding is passed on.
				if (binding == null && !string.IsNullOrEmpty(attribute.PropertyPath))
				{
					binding = new Binding(attribute.PropertyPath) { Mode = DefaultBindingMode };
				}
				FrameworkElement valueControl = CreateControlForAttribute(attribute, binding);
				if (valueControl != null)
				{
					attribute.ApplyBinding(valueControl, VisibilityProperty, collapsedValueConverter: true);
					valueControl.VerticalAlignment = attribute.ContentVerticalAlignment;
					if (!double.IsNaN(attribute.Height))
					{
						valueControl.Height = attribute.Height;
					}
					// Only unnamed controls get a generated name and an index-based automation ID.
					if (string.IsNullOrEmpty(valueControl.Name))
					{
						valueControl.Name = CreateUniqueControlName();
						AutomationProperties.SetAutomationId(valueControl, "AttributeGrid_" + i);
					}
					Children.Add(valueControl);
					// Without a caption, the value spans the caption, gap and value columns of its
					// slot.
					if (String.IsNullOrEmpty(attribute.Caption) && attribute.IsColSpanActivated)
					{
						SetColumn(valueControl, column * 4);
						SetColumnSpan(valueControl, 3);
					}
					else
					{
						SetColumn(valueControl, column * 4 + 2);
					}
					SetRow(valueControl, row * 2);
				}
				// A row counts as occupied if any caption or value control in it is visible when
				// the grid is built.
				rowHasElement[row] |= captionControl.Visibility == Visibility.Visible || valueControl != null && valueControl.Visibility == Visibility.Visible;
			}
			for (int i = 0; i < rowCount; i++)
			{
				// An empty row gets no minimum height, and its following gap row becomes Auto
				// instead of rowGap, so the row folds away.
				var height = rowHasElement[i] ? MinRowHeight : 0;
				RowDefinitions.Add(new RowDefinition { MinHeight = height, Height = Auto });
				// No gap row follows the last row; for example, 3 rows give 5 row definitions.
				if (i < rowCount - 1)
				{
					GridLength rowGap = rowHasElement[i] ? this.rowGap : Auto;
					RowDefinitions.Add(new RowDefinition { Height = rowGap });
				}
			}
		}

		private void UpdateChildControlAdjustingInvisibleItems()
		{
			foreach (var attribute in Attributes)
			{
				attribute.ParentAttribute = this;
				attribute.ApplyBinding(attribute, DataContextProperty, defaultAttributeGrid: this);
			}

			var currentRow = 0;
			var currentCol = 0;
			var maxRow = -1;

			for (var i = 0; i < Attributes.Count; i++)
			{
				var attribute = Attributes[i];
				var captionAttribute = attribute as TelvimexCaptionAttribute;

				// Collapsed attributes take no slot, while Hidden ones still take their place.
				if (attribute.Visibility == Visibility.Collapsed)
				{
					continue;
				}

				// A section caption with HideOnEmptySection is dropped when nothing up to the next
				// section boundary is visible.
				if (captionAttribute != null && captionAttribute.HideOnEmptySection && !AnyChildVisible(i, captionAttribute.Mode))
				{
					continue;
				}

				// if group has already an item in current row then go to new row
				if (currentCol > 0 && attribute.DisplayOnExclusiveRow)
				{
					currentRow++;
					currentCol = 0;
				}

				// Row definitions are added only when an item first lands in a new row, with a gap
				// row before every content row but the first, so content row r stays at grid row
				// 2r.
				if (maxRow != currentRow)
				{
					if (maxRow >= 0)
					{
						RowDefinitions.Add(new RowDefinition { Height = rowGap });
					}
					RowDefinitions.Add(new RowDefinition { MinHeight = MinRowHeight, Height = Auto });
					maxRow = currentRow;
				}

				// caption label
				if (attribute.HasLabel || Designer.IsDesignMode)
				{
					AppendLabel(attribute, currentCol, currentRow);
				}

				var binding = attribute.Binding;
				if (binding == null && !string.IsNullOrEmpty(attribute.PropertyPath))
				{
					binding = new Binding(attribute.PropertyPath) { Mode = DefaultBindingMode };
				}
				var valueControl = CreateControlForAttribute(attribute, binding);
				if (valueControl != null)
				{
					// Visibility is copied once rather than bound; later changes arrive through
					// VisibilityChanged, which rebuilds the grid.
					valueControl.Visibility = attribute.Visibility;					
					valueControl.VerticalAlignment = attribute.ContentVerticalAlignment;
					if (!double.IsNaN(attribute.Height))
					{
						valueControl.Height = attribute.Height;
					}
					if (string.IsNullOrEmpty(valueControl.Name))
					{
						valueControl.Name = "GUID_" + Guid.NewGuid().ToString("N");
					}
					// When the bound ID is empty, the converter falls back to "AttributeGrid_"
					// plus i, where i counts all attributes, including skipped ones.
					attribute.ApplyBinding(valueControl, AutomationProperties.AutomationIdProperty, BindingMode.OneWay, converter.Value, "AttributeGrid_" + i);
					Children.Add(valueControl);
					bool noLabel = !attribute.HasLabel || string.IsNullOrEmpty(attribute.Caption);
					// The last argument is true only when the label is missing and column spanning
					// is enabled.
					SetColumnAndColumnSpan(valueControl, currentCol, attribute.DisplayOnExclusiveRow, noLabel && attribute.IsColSpanActivated);
					SetRow(valueControl, currentRow * 2);
				}

				currentCol++;

				// With 2 columns and A, B (exclusive), C in order: A goes to row 0, column 0; B
				// moves to row 1 and fills it; C starts row 2.
				if (currentCol >= InternalColumnCount || attribute.DisplayOnExclusiveRow)
				{
					currentRow++;
					currentCol = 0;
				}
			}
		}

		private void AppendLabel(TelvimexAttributeBase attribute, int col, int row)
		{
			var captionControl = attribute.CreateCaptionControl(attribute, new LabelSuffixConverter(attribute, this));
			captionControl.VerticalAlignment = attribute.CaptionVerticalAlignment;
			captionControl.Visibility = attribute.Visibility;
			Children.Add(captionControl);
			SetColumn(captionControl, col * 4);
			SetRow(captionControl, row * 2);
		}

		/// <summary>
		/// With n logical columns there are 4n - 1 grid columns. An exclusive row without a label
		/// spans all of them; with a label, the value spans from column 2 to the end. For example,
		/// n = 2 gives 7 columns, or 5 columns starting at column 2.
		/// </summary>
		private void SetColumnAndColumnSpan(FrameworkElement control, int col, bool exclusiveRow, bool noLabel)
		{
			if (exclusiveRow)
			{
				if (noLabel)
				{
					SetColumn(control, 0);
					SetColumnSpan(control, InternalColumnCount * 4 - 1);
				}
				else
				{
					SetColumn(control, 2);
					SetColumnSpan(control, InternalColumnCount * 4 - 2 - 1);
				}				
			}
			else
			{
				if (noLabel)
				{
					int column = col * 4;
					SetColumn(control, column);
					SetColumnSpan(control, 3);
				}
				else
				{
					SetColumn(control, col * 4 + 2);
				}
			}
		}

		/// <summary>
		/// Scans forward from the caption at attributeIndex until a caption whose Mode is at the
		/// same or a lower GroupMode value. Nested captions with HideOnEmptySection are passed over
		/// while their items are still counted; any other nested caption ends the scan. Only
		/// Visibility.Visible counts, so Hidden items alone leave the section hidden.
		/// </summary>
		private bool AnyChildVisible(int attributeIndex, GroupMode attributeMode)
		{
			var anyChildVisible = false;
			for (int i = attributeIndex + 1; i < Attributes.Count; i++)
			{
				var groupBeginning = Attributes[i] as TelvimexCaptionAttribute;
				if (groupBeginning != null)
				{
					if (groupBeginning.Mode <= attributeMode)
					{
						break;
					}
					if (groupBeginning.HideOnEmptySection)
					{
						continue;
					}
					break;
				}
				anyChildVisible = anyChildVisible || Attributes[i].Visibility == Visibility.Visible;
			}
			return anyChildVisible;
		}

		private void UpdateColumnDefinitions()
		{
			if (IsAttributeGridLoaded || Designer.IsDesignMode)
			{
				ColumnDefinitions.Clear();
				// Each logical column adds an Auto caption column, the value gap and a 0.5-star
				// value column, with a column gap in between. All value columns get equal shares
				// of the remaining width.
				foreach (var i in Enumerable.Range(1, InternalColumnCount))
				{
					ColumnDefinitions.Add(new ColumnDefinition { Width = Auto, MinWidth = captionColumnMinWidth });
					ColumnDefinitions.Add(new ColumnDefinition { Width = valueGap });
					ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
					if (i < InternalColumnCount)
					{
						ColumnDefinitions.Add(new ColumnDefinition { Width = columnGap });
					}
				}
			}
		}

		/// <summary>
		/// VisibilityChanged is hooked or unhooked here for items added or removed through this
		/// event. Any change rebuilds all children once loaded.
		/// </summary>
		private void AttributesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (object newAttribute in e.NewItems)
				{
					var attribute = newAttribute as TelvimexAttributeBase;
					if (attribute != null)
					{
						attribute.VisibilityChanged += AttributeVisibilityChanged;
					}
				}
			}
			if (e.OldItems != null)
			{
				foreach (object oldAttribute in e.OldItems)
				{
					var attribute = oldAttribute as TelvimexAttributeBase;
					if (attribute != null)
					{
						attribute.VisibilityChanged -= AttributeVisibilityChanged;
					}
				}
			}
			if (IsAttributeGridLoaded || Designer.IsDesignMode)
			{
				UpdateChildControls();
			}
		}

		private void AttributeVisibilityChanged(object sender, EventArgs args)
		{
			// A single visibility change rebuilds the whole grid.
			if (IsAttributeGridLoaded || Designer.IsDesignMode)
			{
				UpdateChildControls();
			}
		}

		private void AttributeGridLoaded(object sender, RoutedEventArgs e)
		{
			InitializeColumnDefinitionsAndChildControls();
		}

		/// <summary>
		/// Caption converter for the label. It ignores the bound text except to test it for being
		/// blank, and reads LabelSuffix at conversion time.
		/// </summary>
		private class LabelSuffixConverter : IValueConverter
		{
			private readonly TelvimexAttributeBase attribute;
			private readonly TelvimexAttributeGridBase attributeGrid;
			public LabelSuffixConverter(TelvimexAttributeBase attribute, TelvimexAttributeGridBase attributeGrid)
			{
				this.attribute = attribute;
				this.attributeGrid = attributeGrid;
			}
			
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				// For a blank value the label shows PropertyPath; otherwise Caption "Name" with
				// suffix ":" gives "Name:".
				if (String.IsNullOrWhiteSpace(value as string))
				{
					return attribute.PropertyPath;
				}
				return attribute.Caption + attributeGrid.LabelSuffix;
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				// Both converters are only used one way.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Returns the bound value unless it is null or empty, in which case it returns the
		/// converter parameter.
		/// </summary>
		private class AutomationIdOrFallbackConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				if (String.IsNullOrEmpty((string)value))
				{
					return parameter;
				}
				return value;
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}
	}
}
