/*
 * Extension methods that bring List<T>-style operations to any IEnumerable<T>. Most of them copy
 * the source into an array with ToArray, then hand the work to the matching Array method, so
 * positions mean enumeration order. Many call Count() and ToArray() more than once, and each call
 * enumerates the source again. Methods that use yield, and the Where and Select pipelines, run
 * their work only when the result is enumerated. The other methods check their arguments and do
 * their work on the call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telvimex.LabCore.Collections
{
    public static class EnumerableExtensions
    {
        #region ConvertAll Method

        public static IEnumerable<TOutput> ConvertAll<T, TOutput>(this IEnumerable<T> source, Converter<T, TOutput> converter)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNull(converter, nameof(converter));

            // The arguments are checked on the call, but the converter runs for each item only
            // when the result is enumerated.
            return source.Select(item => converter(item));
        }

        #endregion

        #region Range Method

        /// <summary>
        /// This is an iterator, so none of the guards run until the first MoveNext. Bad arguments
        /// show up during enumeration, not on the call.
        /// </summary>
        public static IEnumerable<T> Range<T>(this IEnumerable<T> source, int index, int count)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(index, nameof(index));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsMatching(source.Count() - index >= count, "Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection.");
            int end = index + count;

            for (int i = index; i < end; i++)
            {
                // Each element is fetched with ElementAt. Sources without an indexer are walked
                // from the start for every position.
                yield return source.ElementAt(i);
            }
        }

        #endregion

        #region Sort Method

        public static IEnumerable<T> Sort<T>(this IEnumerable<T> source)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            // Sorts the whole sequence: index 0 with the full count. A null comparer makes OrderBy
            // use the default comparer.
            return Sort(source, 0, source.Count(), null);
        }

        public static IEnumerable<T> Sort<T>(this IEnumerable<T> source, IComparer<T> comparer)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            return Sort(source, 0, source.Count(), comparer);
        }

        public static IEnumerable<T> Sort<T>(this IEnumerable<T> source, int index, int count, IComparer<T> comparer)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(index, nameof(index));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsMatching(source.Count() - index >= count, "Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection.");

            // Only the selected slice is returned in sorted order; elements outside
            // index..index+count-1 are left out. OrderBy keeps equal elements in their original
            // order.
            return source.Range(index, count).OrderBy(item => item, comparer);
        }

        #endregion

        #region ForEach Method

        /// <summary>The elements with distinct keys; of elements with equal keys the first is kept.</summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            Guard.ArgumentIsNotNull(source, () => source);
            Guard.ArgumentIsNotNull(keySelector, () => keySelector);
            // The set is created once per call, and Where fills it lazily. A second enumeration of
            // the same result therefore treats keys from the first pass as already seen.
            var seen = new HashSet<TKey>();
            // HashSet.Add returns false for a key it already holds, so only the first element with
            // each key gets through.
            return source.Where(element => seen.Add(keySelector(element)));
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNull(action, nameof(action));

            foreach (var item in source)
            {
                action(item);
            }
        }

        #endregion

        #region ToCollection Method

        public static Collection<T> ToCollection<T>(this IEnumerable<T> source)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            // ToList takes a snapshot, so later changes to the source do not reach the returned
            // collection.
            return new Collection<T>(source.ToList());
        }

        #endregion

        #region ToReadOnlyCollection Method

        public static ReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> source)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            // Wraps a new list, so the result is a read-only snapshot of the source at this
            // moment.
            return new ReadOnlyCollection<T>(source.ToList());
        }

        #endregion

        #region BinarySearch Method

        public static int BinarySearch<T>(this IEnumerable<T> source, T item)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            return source.BinarySearch(0, source.Count(), item, null);
        }

        public static int BinarySearch<T>(this IEnumerable<T> source, T item, IComparer<T> comparer)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            return source.BinarySearch(0, source.Count(), item, comparer);
        }

        public static int BinarySearch<T>(this IEnumerable<T> source, int index, int count, T item, IComparer<T> comparer)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(index, nameof(index));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsMatching(source.Count() - index >= count, "Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection.");

            // The range must already be sorted by the same comparer. A miss returns the bitwise
            // complement of the insertion point; searching [1, 3, 5] for 4 gives ~2, which is -3.
            return Array.BinarySearch(source.ToArray(), index, count, item, comparer);
        }

        #endregion

        #region IndexOf Method

        public static int IndexOf<T>(this IEnumerable<T> source, T item, int index)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            // Index may equal the count. Array.IndexOf then searches nothing and returns -1. The
            // guard checks only the upper bound.
            Guard.ArgumentIsInRange(index <= source.Count(), index, nameof(index), "Index was out of range. Must be non-negative and less than the size of the collection.");

            return Array.IndexOf(source.ToArray(), item, index);
        }

        public static int IndexOf<T>(this IEnumerable<T> source, T item, int index, int count)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsInRange(index <= source.Count(), index, nameof(index), "Index was out of range. Must be non-negative and less than the size of the collection.");
            // Together these guards keep the searched window index..index+count-1 inside the
            // sequence.
            Guard.ArgumentIsInRange(count <= source.Count() - index, count, nameof(count), "Count must be positive and count must refer to a location within the collection.");

            return Array.IndexOf(source.ToArray(), item, index, count);
        }

        #endregion

        #region LastIndexOf Method

        public static int LastIndexOf<T>(this IEnumerable<T> source, T item)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            // An empty source returns -1 at once. Otherwise the search runs backward from the last
            // element over every element.
            return source.Any() ? source.LastIndexOf(item, source.Count() - 1, source.Count()) : -1;
        }

        public static int LastIndexOf<T>(this IEnumerable<T> source, T item, int index)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            // This bound stops index + 1 from overflowing. The count of index + 1 covers positions
            // index down to 0; for index 3 that is 3, 2, 1 and 0.
            Guard.ArgumentIsInRange(index < Int32.MaxValue, index, nameof(index), "Index was out of range. Must be non-negative and less than the size of the collection.");

            return source.LastIndexOf(item, index, index + 1);
        }

        public static int LastIndexOf<T>(this IEnumerable<T> source, T item, int index, int count)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(index, nameof(index));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsInRange(index < source.Count(), index, nameof(index), "Index was out of range. Must be non-negative and less than the size of the collection.");
            // The backward window covers positions index-count+1 through index, so the count may
            // not reach below position 0.
            Guard.ArgumentIsInRange(count <= index + 1, count, nameof(count), "Count must be positive and count must refer to a location within the collection.");
            int result = -1;

            if (source.Count() > 0)
            {
                result = Array.LastIndexOf(source.ToArray(), item, index, count);
            }

            return result;
        }

        #endregion

        #region TakeUntil Method

        /// <summary>
        /// The null checks are deferred like the rest of this iterator: they throw on the first
        /// MoveNext, not on the call.
        /// </summary>
        public static IEnumerable<TSource> TakeUntil<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            foreach (var item in source)
            {
                // The item is yielded before the test, so the element that meets the predicate is
                // included. For [1, 2, 3, 4] with x == 2 the result is 1, 2.
                yield return item;
                if (predicate(item))
                {
                    yield break;
                }
            }
        }

        #endregion

        #region FindIndex Method

        public static int FindIndex<T>(this IEnumerable<T> source, int startIndex, int count, Func<T, bool> match)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsNotNull(match, nameof(match));
            Guard.ArgumentIsInRange(startIndex <= source.Count(), startIndex, nameof(startIndex), "Index was out of range. Must be non-negative and less than the size of the collection.");
            Guard.ArgumentIsInRange(count <= source.Count() - startIndex, count, nameof(count), "Count must be positive and count must refer to a location within the collection.");

            return Array.FindIndex(source.ToArray(), startIndex, count, item => match(item));
        }

        public static int FindLastIndex<T>(this IEnumerable<T> source, Func<T, bool> match)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            // Searches backward from the last element over the whole sequence. An empty source
            // passes start -1 and count 0, which the guards accept, and the result is -1. For five
            // elements the call is start 4, count 5.
            return FindLastIndex(source, source.Count() - 1, source.Count(), match);
        }

        public static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> match)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            return FindIndex(source, 0, source.Count(), match);
        }

        public static int FindIndex<T>(this IEnumerable<T> source, int startIndex, Func<T, bool> match)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));

            // The count is the rest of the sequence from startIndex on.
            return source.FindIndex(startIndex, source.Count() - startIndex, match);
        }

        public static int FindLastIndex<T>(this IEnumerable<T> source, int startIndex, Func<T, bool> match)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsInRange(startIndex < Int32.MaxValue, startIndex, nameof(startIndex), "Index was out of range. Must be non-negative and less than the size of the collection.");

            // The bound keeps startIndex + 1 from overflowing. The window runs from startIndex
            // back to position 0.
            return source.FindLastIndex(startIndex, startIndex + 1, match);
        }

        public static int FindLastIndex<T>(this IEnumerable<T> source, int startIndex, int count, Func<T, bool> match)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNegative(count, nameof(count));
            Guard.ArgumentIsNotNull(match, nameof(match));
            // The window startIndex-count+1..startIndex must not start below position 0.
            Guard.ArgumentIsInRange(startIndex - count + 1 >= 0, count, nameof(count), "Count must be positive and count must refer to a location within the collection.");
            // For an empty source only start -1 is allowed; that is the value the overload taking
            // only match passes. For a non-empty source the start must be below the count.
            Guard.ArgumentIsInRange(source.Count() != 0 || startIndex == -1, startIndex, nameof(startIndex), "Index was out of range. Must be non-negative and less than the size of the collection.");
            Guard.ArgumentIsInRange(source.Count() == 0 || startIndex < source.Count(), startIndex, nameof(startIndex), "Index was out of range. Must be non-negative and less than the size of the collection.");

            return Array.FindLastIndex(source.ToArray(), startIndex, count, item => match(item));
        }

        #endregion
    }
}
