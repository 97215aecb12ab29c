/*
 * Extension methods that add and remove items in place on any ICollection<T>. Every method checks
 * its arguments through Guard before it changes anything. The removal methods find items by
 * position through ElementAt, so they rely on enumeration order matching position. Lists are
 * handled by index where that is possible.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvimex.LabCore.Collections
{
    public static class CollectionExtensions
    {
        #region AddRange Method

        public static void AddRange<T>(this ICollection<T> source, IEnumerable<T> collection)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNull(collection, nameof(collection));

            foreach (var item in collection)
            {
                source.Add(item);
            }
        }

        #endregion

        #region RemoveAll Method

        public static int RemoveAll<T>(this ICollection<T> source, Func<T, bool> match)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNull(match, nameof(match));

            int result = 0;

            // The count is read once, and the loop makes exactly that many checks. Each removal
            // shifts later items down by one, so the read position is the index minus the removals
            // so far. For [a, b, c] with a matching: step 0 reads a and removes it, step 1 reads
            // position 0 (b), and step 2 reads position 1 (c).
            for (int index = 0, count = source.Count; index < count; index++)
            {
                T item = source.ElementAt(index - result);

                if (match(item))
                {
                    source.Remove(item);
                    result++;
                }
            }

            return result;
        }

        #endregion

        #region RemoveRange Method

        public static void RemoveRange<T>(this ICollection<T> source, int index, int count)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(index, nameof(index));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsMatching(source.Count - index >= count, "Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection.");

            // The loop removes at the same index count times, because each removal moves the next
            // item into that slot. For example, index 1 and count 2 on [a, b, c, d] leaves [a, d].
            for (int i = index, end = index + count; i < end; i++)
            {
                if (source is IList<T> list)
                {
                    list.RemoveAt(index);
                }
                else
                {
                    // Without IList the item at the position is looked up and removed by value.
                    source.Remove(source.ElementAt(index));
                }
            }
        }

        #endregion
    }
}
