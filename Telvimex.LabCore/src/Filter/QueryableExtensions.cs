using System;
using System.Linq;
using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Provides extension methods for <see cref="IQueryable<T>"/> instances.
    /// </summary>
    public static class QueryableExtensions
    {
        /// <summary>
        /// Returns a new <see cref="IQueryable<T>"/> instance with a <em>Where</em> clause applied to the current query instance.
        /// </summary>
        /// <typeparam name="TSource">The query data type used by the update condition.</typeparam>
        /// <param name="operation">Defines a filter statement based on a tree of operations.</param>
        /// <returns>A new <see cref="IQueryable<T>"/> instance that contains a copy of the current query instance with a <em>Where</em> clause applied to it.</returns>
        public static IQueryable<TSource> Where<TSource>(this IQueryable<TSource> source, Operation operation)
        {
            // A null operation leaves the query unchanged. Otherwise each call adds one more
            // Where, which LINQ combines with earlier ones by AND.
            if (null != operation)
            {
                // The builder receives this parameter, and the lambda below must bind that same
                // instance.
                var parameter = Expression.Parameter(typeof(TSource), typeof(TSource).Name);
                var expressionBuilder = new ExpressionBuilder(parameter);
                var condition = Expression.Lambda<Func<TSource, bool>>(expressionBuilder.Build(operation), parameter);
                source = Queryable.Where(source, condition);
            }

            return source;
        }

        /// <summary>
        /// Returns a new <see cref="IQueryable<T>"/> instance with a <em>Order By</em> clause applied to the current query instance using the specified <see cref="SortCollection"/>.
        /// </summary>
        /// <typeparam name="TSource">The query data type.</typeparam>
        /// <param name="sortCollection">Defines the collection of fields and sort direction to apply to the query.</param>
        /// <returns>A new <see cref="IQueryable<T>"/> instance that contains a copy of the current query instance with a <em>Order By</em> clause applied to it.</returns>
        public static IQueryable<TSource> OrderBy<TSource>(this IQueryable<TSource> source, SortCollection sortCollection)
        {
            Guard.ArgumentIsNotNull(source, "source");

            // A null or empty collection returns the source unchanged.
            if (null != sortCollection && sortCollection.Count > 0)
            {
                var orderBy = "OrderBy";
                var orderByDescending = "OrderByDescending";
                var resultExpression = source.Expression;
                foreach (var sortField in sortCollection)
                {
                    var type = typeof(TSource);
                    // The stored type name must resolve and match the property's type. Otherwise
                    // Expression.Call cannot find the generic Queryable method and throws.
                    var propertyType = Type.GetType(sortField.FieldMetadata.FieldTypeQualifiedName);
                    var parameter = Expression.Parameter(type, type.Name);
                    var propertyField = FieldMetadataExpressionBuilder.BuildPropertyExpression(sortField.FieldMetadata, parameter);
                    var selectPropertyExpression = Expression.Lambda(propertyField, parameter);

                    resultExpression = Expression.Call(
                        typeof (Queryable),
                        sortField.Ascending ? orderBy : orderByDescending,
                        new[] {type, propertyType},
                        resultExpression,
                        Expression.Quote(selectPropertyExpression)
                    );

                    // Only the first field uses OrderBy; later ones use ThenBy so they refine the
                    // earlier sort instead of replacing it. For example, [A ascending, B
                    // descending] gives OrderBy(A).ThenByDescending(B).
                    orderBy = "ThenBy";
                    orderByDescending = "ThenByDescending";
                }

                source = source.Provider.CreateQuery<TSource>(resultExpression);
            }

            return source;
        }
    }
}
