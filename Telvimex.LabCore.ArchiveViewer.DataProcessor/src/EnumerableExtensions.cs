namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Sequence helpers the data processors use that the framework of this target lacks.
    /// </summary>
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// Keeps the first element of each key, in order.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (seen.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
