namespace Telvimex.DP.CalcPack.Common.Extension
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The linq extension class
    /// </summary>
    public static class LinqExtension
    {
        /// <summary>
        /// The foreach of a sequence allowing a lambda expression as an Action.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            // Both arguments are checked before the loop, so a null action throws even when the
            // sequence is empty.
            if (sequence == null)
            {
                throw new ArgumentNullException("sequence");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // Runs at once and in order; a lazy sequence is enumerated exactly once.
            foreach (var item in sequence)
            {
                action(item);
            }
        }
    }
}
