namespace Telvimex.DP.CalcPack.Common.Extension
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Culture-independent parse and collection helpers.
    /// </summary>
    public static class ParseExtension
    {
        public static int ParseToInt32(this string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static double ParseToDouble(this string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses an enum member by name, ignoring case.
        /// </summary>
        public static T ParseToEnum<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value.Trim(), true);
        }

        /// <summary>
        /// Returns the elements of the sequence that also occur in <paramref name="values"/>.
        /// </summary>
        public static IEnumerable<T> ContainsAny<T>(this IEnumerable<T> sequence, IEnumerable<T> values)
        {
            var set = new HashSet<T>(values);
            return sequence.Where(set.Contains).ToList();
        }

        /// <summary>
        /// Copies a collection of value types into a new list.
        /// </summary>
        public static ICollection<T> ClonePrimitive<T>(this ICollection<T> values) where T : struct
        {
            return values == null ? null : new List<T>(values);
        }
    }
}
