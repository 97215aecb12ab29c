namespace Telvimex.LabCore.Filter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Extensions types for <see cref="IEnumerable{T}"/> which allows queries to be expressed in a semi-abstract capacity.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Performs a filtering operation using an <see cref="Operation"/> instance.
        /// </summary>
        /// <typeparam name="TSource">The source type.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> instance representing the result of the filtering operation.</returns>
        public static IEnumerable<TSource> Where<TSource>(this IEnumerable<TSource> source, Operation operation)
        {
            // A null operation leaves the sequence untouched rather than filtering everything out.
            if (operation != null)
            {
                // SUMMARY: Create a parameter expression representing the TSource parameter.
                var parameterExpression = Expression.Parameter(typeof(TSource), typeof(TSource).Name);

                // Create an expression tree generator.
                // This type uses the Visitor pattern to create an expression tree.
                ExpressionBuilder expressionBuilder = new ExpressionBuilder(parameterExpression);

                // SUMMARY: Build the expression from the operation - the expression builder is invoked on the filter operation
                var lambdaExpression = Expression.Lambda<Func<TSource, bool>>(expressionBuilder.Build(operation), parameterExpression);

                // SUMMARY: Apply the expression to the current enumeration.
                source = source.Where(lambdaExpression.Compile());
            }

            // The filter is deferred; no element is tested until the result is enumerated.
            return source;
        }

        /// <summary>
        /// Sorts the elements of a sequence by using the specified sort collection.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="sortCollection">The sort collection.</param>
        /// <typeparam name="TSource">The type of the t source.</typeparam>
        /// <returns>The sorted sequence</returns>
        public static IEnumerable<TSource> OrderBy<TSource>(this IEnumerable<TSource> source, SortCollection sortCollection)
        {
            // Sorting goes through AsQueryable so the sort collection can build its expression
            // tree, even though the source is in memory.
            return source.AsQueryable().OrderBy(sortCollection);
        }
    }
}
