/*
 * Chains value converters declared as XAML content. Convert runs the items in declaration order,
 * feeding each result into the next. ConvertBack runs them in reverse, calling each item's
 * ConvertBack. Each item needs a converter and a type to pass along; only one end of the chain can
 * borrow the binding's type.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    [ContentProperty("Content")]
    public class AggregateConverter : IValueConverter
    {
        public AggregateConverter()
        {
            Content = new Collection<AggregateConverterItem>();
        }

        public Collection<AggregateConverterItem> Content { get; private set; }

        private static object GetDefault(Type type)
        {
            if (type.IsValueType)
                return Activator.CreateInstance(type);

            return null;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Content.Any())
            {
                // The last item produces the binding result, so it borrows the binding's target
                // type when it has none. The value is written onto the item, so it stays in place
                // for later calls.
                AggregateConverterItem firstItem = Content.Last();
                if (firstItem.TargetType == null)
                    firstItem.TargetType = targetType;

                // Every item except that last one must name its own target type, or conversion
                // stops with an exception before any converter runs.
                if (Content.Any(s => s.TargetType == null || s.Converter == null))
                    throw new InvalidOperationException("No target type or converter specified.");

                object result = value;

                foreach (AggregateConverterItem item in Content)
                {
                    result = item.Converter.Convert(result, ExtractType(item.TargetType), parameter, culture);
                }

                return result;
            }

            // An empty chain gives the type's default, for example 0 for int and null for string.
            return GetDefault(targetType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Content.Any())
            {
                // Going back, the first item produces the value returned to the source, so it
                // borrows the binding's type when its SourceType is unset.
                AggregateConverterItem firstItem = Content.First();
                if (firstItem.SourceType == null)
                    firstItem.SourceType = targetType;

                if (Content.Any(s => s.SourceType == null || s.Converter == null))
                    throw new InvalidOperationException("No source type or converter specified.");

                object result = value;

                foreach (AggregateConverterItem item in Content.Reverse())
                {
                    result = item.Converter.ConvertBack(result, ExtractType(item.SourceType), parameter, culture);
                }

                return result;
            }

            return GetDefault(targetType);
        }

        private static Type ExtractType(object item)
        {
            // A value that is not a Type stands for its runtime type, so a string example gives
            // System.String.
            Type type = item as Type;
            if (type != null)
                return type;

            return item.GetType();
        }
    }
}
