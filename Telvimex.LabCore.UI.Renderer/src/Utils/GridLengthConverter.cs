/*
 * Converts numbers and strings to WPF GridLength values, and GridLength values back to strings.
 * Strings ending in "*" become star lengths, "auto" in any case becomes GridLength.Auto, and
 * anything else is read as a double in pixels, with NaN meaning Auto. Both directions use the
 * given culture, or the current one when none is passed.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Telvimex.LabCore.UI.Renderer.Utils
{
    public class GridLengthConverter : TypeConverter
    {
        private const string StarSuffix = "*";
        /// <summary>
        /// Parallel arrays: the string at index i maps to the length at index i, so both must keep
        /// the same length and order.
        /// </summary>
        private static readonly string[] ValueInvariantUnitStrings = new string[] { "auto" };
        private static readonly GridLength[] ValueInvariantGridLengths = new GridLength[] { GridLength.Auto };

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Accepts the numeric primitive types and string; Byte, SByte, Char, Boolean and
            // others are refused.
            switch (Type.GetTypeCode(sourceType))
            {
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                case TypeCode.String:
                    return true;
                default:
                    return false;
            }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (destinationType == typeof(String));
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            string s = value as string;
            if (s != null)
            {
                // Trimming lets input such as " 2* " parse.
                s = s.Trim();

                // Because string comparisons depend on case, we record that here
                StringComparison stringComparison = StringComparison.Ordinal;

                if (s.EndsWith(StarSuffix, stringComparison))
                {
                    string valueString = s.Substring(0, s.Length - StarSuffix.Length);
                    double number;
                    if (string.IsNullOrEmpty(valueString))
                    {
                        number = 1;
                    }
                    else
                    {
                        number = Convert.ToDouble(valueString, culture ?? CultureInfo.CurrentCulture);
                    }
                    return new GridLength(number, GridUnitType.Star);
                }

                for (int i = 0; i < ValueInvariantUnitStrings.Length; i++)
                {
                    // The comparison ignores case, so "Auto" and "AUTO" both match.
                    if (s.Equals(ValueInvariantUnitStrings[i], StringComparison.OrdinalIgnoreCase))
                    {
                        return (ValueInvariantGridLengths[i]);
                    }
                }
            }

            // Numeric inputs, and strings not matched above, arrive here. "120" becomes 120
            // pixels, while text that is not a number throws FormatException.
            Double d = Convert.ToDouble(value, culture ?? CultureInfo.CurrentCulture);
            if (Double.IsNaN(d))
            {
                return GridLength.Auto;
            }
            return new GridLength(d, GridUnitType.Pixel);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if (destinationType != typeof(String))
            {
                throw new ArgumentException("CannotConvertTo " + destinationType);
            }

            // Anything that is not a boxed GridLength, including null, leaves gridLength without a
            // value.
            GridLength? gridLength = value as GridLength?;
            if (!gridLength.HasValue)
            {
                throw new ArgumentException("InvalidGridLength" + value);
            }
            switch (gridLength.Value.GridUnitType)
            {
                case GridUnitType.Auto:
                    return "Auto";
                case GridUnitType.Star:
                    // One star is written as "*" and two stars as "2*", which ConvertFrom reads
                    // back to the same values.
                    if (gridLength.Value.Value != 1.0)
                    {
                        return Convert.ToString(gridLength.Value.Value, culture ?? CultureInfo.CurrentCulture) + StarSuffix;
                    }
                    return StarSuffix;
                // Pixel lengths, and any other unit, are written as the bare number.
                case GridUnitType.Pixel:
                default:
                    return Convert.ToString(gridLength.Value.Value, culture ?? CultureInfo.CurrentCulture);
            }
        }
    }
}
