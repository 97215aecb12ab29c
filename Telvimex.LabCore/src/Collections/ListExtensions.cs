using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvimex.LabCore.Collections
{
    /// <summary>
    /// Provides extensions for the interface <see cref="IEnumerable{T}" />.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Determines whether the sequence of items is empty.
        /// </summary>
        /// <typeparam name="T">The type of items in the list.</typeparam>
        /// <param name="sequence">The sequence.</param>
        /// <returns>
        ///   <c>true</c> if the specified sequence is empty; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEmpty<T>(this IEnumerable<T> sequence)
        {
            // Stops at the first element, so a lazy or infinite sequence is not read in full. A
            // null sequence throws ArgumentNullException.
            return !sequence.Any();
        }

        /// <summary>
        /// Determines whether the sequence contains no elements.
        /// </summary>
        /// <typeparam name="T">The type of items in the list.</typeparam>
        /// <param name="sequence">The sequence.</param>
        /// <param name="function">
        /// A function to test each element for a condition.
        /// </param>
        /// <returns>
        ///   <c>true</c> if none of the elements in the source sequence pass the test
        ///   in the specified predicate function; otherwise, <c>false</c>.
        /// </returns>
        public static bool None<T>(this IEnumerable<T> sequence, Func<T, bool> function)
        {
            // True for an empty sequence, since no element can pass the test.
            return !sequence.Any(function);
        }

        /// <summary>
        /// Check to see if a sequence contains a single element.
        /// </summary>
        /// <typeparam name="T">The type of items in the list.</typeparam>
        /// <param name="sequence">The sequence.</param>
        /// <param name="matchingElement">A function to match an element in the sequence.</param>
        /// <returns>
        /// <c>true</c> if the sequence contains a single element; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsSingle<T>(this IEnumerable<T> sequence, Func<T, bool> matchingElement) where T : class
        {
            // Materialized once, so a lazy sequence is enumerated only once for both checks.
            var sequenceList = sequence.ToList();
            // True only when there is exactly one element and it matches. For example [a] with a
            // matching gives true, but [a, b] gives false even if only a matches. The class
            // constraint is needed because a match is detected by a non-null result.
            return sequenceList.Count == 1 && sequenceList.SingleOrDefault(matchingElement) != null;
        }

        /// <summary>
        /// Check that a sequence contains a single element.
        /// </summary>
        /// <typeparam name="T">The type of items in the list.</typeparam>
        /// <param name="sequence">The sequence.</param>
        /// <param name="element">The element to test the single element against.</param>
        /// <returns>
        /// <c>true</c> if the sequence contains a single element; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsSingle<T>(this IEnumerable<T> sequence, T element)
        {
            var sequenceList = sequence.ToList();
            // Uses the default equality comparer of T.
            return sequenceList.Count == 1 && sequenceList.Contains(element);
        }

        /// <summary>
        /// Returns the second element of a sequence.
        /// </summary>
        /// <typeparam name="T">The type of items in the list.</typeparam>
        /// <param name="sequence">The sequence.</param>
        /// <returns>
        /// The second element in the specified sequence.
        /// </returns>
        public static T Second<T>(this IEnumerable<T> sequence)
        {
            // Throws ArgumentOutOfRangeException when the sequence has fewer than two elements.
            return sequence.ElementAt(1);
        }

        /// <summary>
        /// Returns the third element of a sequence.
        /// </summary>
        /// <typeparam name="T">The type of items in the list.</typeparam>
        /// <param name="sequence">The sequence.</param>
        /// <returns>
        /// The third element in the specified sequence.
        /// </returns>
        public static T Third<T>(this IEnumerable<T> sequence)
        {
            // Throws ArgumentOutOfRangeException when the sequence has fewer than three elements.
            return sequence.ElementAt(2);
        }
    }
}
