/*
 * Turns style-guide enum values into WPF values for XAML and for code: colors and brushes, font
 * sizes, weights and TextBlock styles, line heights, and icon styles looked up in the
 * application's resources. Each markup extension's ProvideValue override hands off to a static
 * method that code can also call directly, and FontExtension.GetSize also feeds the line height.
 * Colors depend on the theme held in VsgColorMapping.Instance, which is read when a value is
 * provided, so colors provided earlier do not follow a later theme change.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI
{
    /// <summary>The icons of the shell's icon font.</summary>
    public enum CuiIcon
    {
        None = 0,
        man,
        pipette,
        factory,
        kpi,
        Print,
        FlmIconVideoOnline,
        IconHwLocation,
        IconMediaPresentation
    }
}

namespace Telvimex.LabCore.UI.MarkupExtensions
{
    /// <summary>Provides a style guide color as Color or Brush (<c>{ColorExtension BaseBlack}</c>).</summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class ColorExtension : MarkupExtension
    {
        public ColorExtension()
        {
        }

        public ColorExtension(Vsg2015Color color)
        {
            Color = color;
        }

        public Vsg2015Color Color { get; set; }

        /// <summary>
        /// From XAML the result is always a brush, whatever property it is assigned to.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue<Brush>(Color);
        }

        /// <summary>
        /// Asking for Color gives the plain color; any other T receives a SolidColorBrush, so T
        /// must be a type the brush can be cast to (Brush, SolidColorBrush or object), otherwise
        /// the cast throws.
        /// </summary>
        public static T ProvideValue<T>(Vsg2015Color color)
        {
            var value = Vsg2015Palette.GetColor(color, VsgColorMapping.Instance.Theme);
            if (typeof(T) == typeof(Color))
            {
                return (T)(object)value;
            }
            var brush = new SolidColorBrush(value);
            // Once frozen, the brush can no longer be changed and may be shared across threads.
            brush.Freeze();
            return (T)(object)brush;
        }
    }

    /// <summary>Provides a style guide font size (double), weight (FontWeight) or text style (Style).</summary>
    public class FontExtension : MarkupExtension
    {
        public FontExtension()
        {
        }

        public FontExtension(Vsg2015Font font)
        {
            Font = font;
        }

        public Vsg2015Font Font { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // From XAML a FontExtension gives only the size; the weight and the style need the
            // static method.
            return ProvideValue<double>(Font);
        }

        /// <summary>
        /// Text, TextBlockBoldStyle and MarkupText fall to the default of 12; for example, Heading2
        /// gives 20 and Tooltip gives 11.
        /// </summary>
        public static double GetSize(Vsg2015Font font)
        {
            switch (font)
            {
                case Vsg2015Font.Heading2:
                    return 20;
                case Vsg2015Font.SubTitle:
                    return 16;
                case Vsg2015Font.SmallTitle:
                case Vsg2015Font.TypeAheadTitle:
                    return 14;
                case Vsg2015Font.MarkupTextSmall:
                case Vsg2015Font.Tooltip:
                case Vsg2015Font.Font6:
                    return 11;
                default:
                    return 12;
            }
        }

        /// <summary>
        /// Only Heading2, SmallTitle and TextBlockBoldStyle are bold, so TextBlockBoldStyle is bold
        /// at the default size of 12.
        /// </summary>
        public static FontWeight GetWeight(Vsg2015Font font)
        {
            switch (font)
            {
                case Vsg2015Font.Heading2:
                case Vsg2015Font.SmallTitle:
                case Vsg2015Font.TextBlockBoldStyle:
                    return FontWeights.Bold;
                default:
                    return FontWeights.Normal;
            }
        }

        public static T ProvideValue<T>(Vsg2015Font font)
        {
            if (typeof(T) == typeof(double))
            {
                return (T)(object)GetSize(font);
            }
            if (typeof(T) == typeof(FontWeight))
            {
                return (T)(object)GetWeight(font);
            }
            if (typeof(T) == typeof(Style))
            {
                // A new Style is built on every call, with the same size and weight that GetSize
                // and GetWeight give.
                var style = new Style(typeof(System.Windows.Controls.TextBlock));
                style.Setters.Add(new Setter(System.Windows.Controls.TextBlock.FontSizeProperty, GetSize(font)));
                style.Setters.Add(new Setter(System.Windows.Controls.TextBlock.FontWeightProperty, GetWeight(font)));
                return (T)(object)style;
            }
            // Any T other than double, FontWeight or Style is rejected at run time.
            throw new NotSupportedException(string.Format("A font gives no {0}.", typeof(T)));
        }
    }

    /// <summary>Provides the line height belonging to a style guide font.</summary>
    public class LineHeightExtension : MarkupExtension
    {
        public Vsg2015Font Font { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(Font);
        }

        public static double ProvideValue(Vsg2015Font font)
        {
            // 1.4 times the font size, rounded to a whole number: Text at 12 gives 16.8, so 17;
            // SubTitle at 16 gives 22.4, so 22; Heading2 at 20 gives 28.
            return Math.Round(FontExtension.GetSize(font) * 1.4);
        }

        /// <summary>A binding that keeps the line height of the element at the given multiple of its font size.</summary>
        public static System.Windows.Data.BindingBase ProvideValue(double factor)
        {
            // Bound one way to the element's own FontSize, so the line height is recomputed
            // whenever the font size changes; for example, factor 1.5 with size 14 gives 21.
            return new System.Windows.Data.Binding("FontSize")
            {
                RelativeSource = System.Windows.Data.RelativeSource.Self,
                Converter = new FactorConverter(factor),
                Mode = System.Windows.Data.BindingMode.OneWay
            };
        }

        private sealed class FactorConverter : System.Windows.Data.IValueConverter
        {
            private readonly double factor;

            public FactorConverter(double factor)
            {
                this.factor = factor;
            }

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // A value that is not a double yields UnsetValue, which tells WPF the binding
                // produced no value.
                return value is double ? Math.Round((double)value * factor) : DependencyProperty.UnsetValue;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Never called, because the binding is one way.
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>Provides an icon of the shell's icon set: the style resource "&lt;name&gt;Icon" (e.g. "PrintIcon").</summary>
    public class IconExtension : MarkupExtension
    {
        public IconExtension()
        {
        }

        public IconExtension(CuiIcon icon)
        {
            Icon = icon;
        }

        public CuiIcon Icon { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(Icon);
        }

        /// <summary>The icon resource of the running application, or null where it defines none.</summary>
        public static Style ProvideValue(CuiIcon icon)
        {
            var application = Application.Current;
            // The key is the enum name followed by "Icon", so Print gives "PrintIcon"; null comes
            // back when there is no application, no such resource, or the resource is not a Style.
            return application == null ? null : application.TryFindResource(icon + "Icon") as Style;
        }
    }
}
