using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Converters
{
	/// <summary>
	/// Determines the style of a key.
	/// </summary>
	public class LabelStateConverter : DependencyObject, IMultiValueConverter
	{
		/// <summary>
		/// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// values[0] must be a LabelState. An empty array or another type yields a null brush;
			// otherwise each IsActive/IsDown pair maps to one brush.
			Guard.ArgumentIsNotNull(values, () => values);

			Brush backgroundBrush = null;

			if (values.Length > 0)
			{
				var labelState = values[0] as LabelState;

				if (labelState != null)
				{
					if (labelState.IsActive && labelState.IsDown)
					{
						backgroundBrush = this.PressedActiveBrush;
					}
					else if (!labelState.IsActive && labelState.IsDown)
					{
						backgroundBrush = this.PressedInactiveBrush;
					}
					else if (labelState.IsActive && !labelState.IsDown)
					{
						backgroundBrush = this.UnpressedActiveBrush;
					}
					else if (!labelState.IsActive && !labelState.IsDown)
					{
						backgroundBrush = this.UnpressedInactiveBrush;
					}
				}
			}

			return backgroundBrush;
		}

		/// <summary>
		/// Converts a binding target value to the source binding values.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// The converter works one way only.
			throw new NotSupportedException();
		}

		#region Dependency Properties

		/// <summary>
		/// Gets or sets the pressed active key brush.
		/// </summary>
		public Brush PressedActiveBrush
		{
			// The brushes are dependency properties so they can be bound or set from resources; a
			// brush left unset yields null.
			get { return (Brush)this.GetValue(PressedActiveBrushProperty); }
			set { SetValue(PressedActiveBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the unpressed active key brush.
		/// </summary>
		public Brush UnpressedActiveBrush
		{
			get { return (Brush)this.GetValue(UnpressedActiveBrushProperty); }
			set { this.SetValue(UnpressedActiveBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the pressed inactive key brush.
		/// </summary>
		public Brush PressedInactiveBrush
		{
			get { return (Brush)this.GetValue(PressedInactiveBrushProperty); }
			set { this.SetValue(PressedInactiveBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the unpressed inactive key brush.
		/// </summary>
		public Brush UnpressedInactiveBrush
		{
			get { return (Brush)this.GetValue(UnpressedInactiveBrushProperty); }
			set { this.SetValue(UnpressedInactiveBrushProperty, value); }
		}

		/// <summary>
		/// Dependency property that represents the property PressedActiveBrush.
		/// </summary>
		public static readonly DependencyProperty PressedActiveBrushProperty =
			DependencyProperty.Register("PressedActiveBrush",
										typeof(Brush),
										typeof(LabelStateConverter),
										new PropertyMetadata());

		/// <summary>
		/// Dependency property that represents the property UnpressedActiveBrush.
		/// </summary>
		public static readonly DependencyProperty UnpressedActiveBrushProperty =
			DependencyProperty.Register("UnpressedActiveBrush",
										typeof(Brush),
										typeof(LabelStateConverter),
										new PropertyMetadata());

		/// <summary>
		/// Dependency property that represents the property PressedInactiveBrush.
		/// </summary>
		public static readonly DependencyProperty PressedInactiveBrushProperty =
			DependencyProperty.Register("PressedInactiveBrush",
										typeof(Brush),
										typeof(LabelStateConverter),
										new PropertyMetadata());

		/// <summary>
		/// Dependency property that represents the property UnpressedInactiveBrush.
		/// </summary>
		public static readonly DependencyProperty UnpressedInactiveBrushProperty =
			DependencyProperty.Register("UnpressedInactiveBrush",
										typeof(Brush),
										typeof(LabelStateConverter),
										new PropertyMetadata());


		#endregion
	}

	/// <summary>
	/// Determines the value of the number expression depending on the current <see cref="MechanicalLayout"/> value.
	/// </summary>
	public class MechanicalLayoutToNumberConverter : IValueConverter
	{
		#region Implementation of IValueConverter

		/// <summary>
		/// Shall be of the form "&lt;NumberExpression> ; {&lt;MechanicalLayoutOptionExpression&gt;&quot;:&quot;&lt;NumberExpression>};"
		/// Example: "34;Full:33;TKL:10"
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null parameter, or a value that is not a MechanicalLayout, yields 0 instead of an
			// exception.
			string strExpression = parameter as string;
			if (strExpression == null)
			{
				return 0;
			}

			if (!(value is MechanicalLayout))
			{
				return 0;
			}

			var currentMechLayout = (MechanicalLayout)value;

			return FindValueForMechLayout(strExpression, currentMechLayout);
		}

		private static int FindValueForMechLayout(string expression, MechanicalLayout currentMechLayout)
		{
			// Empty entries are dropped, so a trailing ';' is allowed.
			string[] elements = expression.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			int? defaultNumber = null;
			foreach (string element in elements)
			{
				// Entries are tried left to right and a matching layout entry wins; the first bare
				// number is kept as the default. "Full:33;34" and "34;Full:33" both give 33 for
				// Full and 34 for any other layout.
				string[] elementSplit = element.Split(new[] { ':' });

				switch (elementSplit.Length)
				{
					case 1:
					{
						int casualNumber;
						// NumberStyles.Integer allows surrounding white space and a sign, and the
						// number is read with the invariant culture.
						if (int.TryParse(elementSplit[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out casualNumber))
						{
							if (!defaultNumber.HasValue)
							{
								defaultNumber = casualNumber;
							}
						}
						break;
					}
					case 2:
					{
						MechanicalLayout mechLayout;
						int numberForMechLayout;
						// Layout names match case-insensitively. An entry naming an unknown layout
						// or another layout, or holding a non-integer number, is skipped.
						if (Enum.TryParse(elementSplit[0], true, out mechLayout) && mechLayout == currentMechLayout && int.TryParse(elementSplit[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out numberForMechLayout))
						{
							return numberForMechLayout;
						}
						break;
					}
					default:
						// An entry with more than one ':' throws as soon as it is reached.
						throw new FormatException("The expression \"" + expression + "\" has not the required format.");
				}
			}

			if (defaultNumber.HasValue)
			{
				return defaultNumber.Value;
			}

			// If no entry matched and no default was given, the expression counts as malformed
			// instead of falling back to 0.
			throw new FormatException("The expression \"" + expression + "\" has not the required format.");
		}

		/// <summary>
		/// Converts a value.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}

	/// <summary>
	/// Determines the visibility state of a key depending on the current <see cref="MechanicalLayout"/> value.
	/// </summary>
	public class MechanicalLayoutToVisibilityConverter : IValueConverter
	{
		#region Implementation of IValueConverter

		/// <summary>
		/// Shall be of the form "{&lt;MechLayoutOption&gt;;}"
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null parameter, or a value that is not a MechanicalLayout, hides the key.
			string expression = parameter as string;

			if (expression == null)
			{
				return Visibility.Collapsed;
			}

			if (!(value is MechanicalLayout))
			{
				return Visibility.Collapsed;
			}

			var currentMechLayout = (MechanicalLayout)value;

			bool containsMechLayout = ContainsMechLayout(expression, currentMechLayout);
			return containsMechLayout ? Visibility.Visible : Visibility.Collapsed;
		}

		private static bool ContainsMechLayout(string expression, MechanicalLayout currentMechLayout)
		{
			// Empty or unparsable entries are ignored rather than throwing. "Full;TKL" shows the
			// key for those two layouts only.
			string[] elements = expression.Split(new [] { ';' });
			foreach (string element in elements)
			{
				MechanicalLayout mechLayout;
				if (Enum.TryParse(element, true, out mechLayout) && mechLayout == currentMechLayout)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Converts a value.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
