using System.Collections.Generic;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Extension methods on any object.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// A sequence holding only the given item.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            yield return item;
        }
    }
}
