/*
 * Turns a FieldMetadata operand into a property access on the lambda parameter. Build uses a
 * direct property access when the metadata has no nested link. Otherwise it walks the chain of
 * nested metadata, and at each step resolves the next property on the type named by the current
 * link. String-typed fields are wrapped in ToUpper, so comparisons built on them see upper-cased
 * text. ExpressionBuilder.AddPrecondition calls the public BuildPropertyExpression to get the same
 * path without ToUpper for its null checks.
 */
namespace Telvimex.LabCore.Filter
{
    using System;
    using System.Globalization;
    using System.Linq.Expressions;
    using Telvimex.LabCore.Expressions;

    /// <summary>
    /// Builds <see cref="Expression"/>s representing <see cref="FieldMetadata"/> instances.
    /// </summary>
    public class FieldMetadataExpressionBuilder : IOperandExpressionBuilder
    {
        /// <summary>
        /// Builds the the expression representing the specified operand.
        /// </summary>
        /// <param name="expressionBuilder">The expression builder.</param>
        /// <param name="operand">The operand.</param>
        /// <returns>An expression tree representing the specified operand.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operand operand)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(FieldMetadata), operand, "operand");
            FieldMetadata fieldMetadata = (FieldMetadata)operand;
            // Both names are resolved with Type.GetType. fieldType only decides whether ToUpper is
            // applied below.
            Type entityType = Type.GetType(fieldMetadata.EntityTypeQualifiedName);
            Type fieldType = Type.GetType(fieldMetadata.FieldTypeQualifiedName);
            Expression expression;
            if (fieldMetadata.NestedFieldPropertyMetadata == null)
            {
                // A flat field is read straight off the parameter by FieldName on the entity type.
                expression = Expression.Property(expressionBuilder.ParameterExpression, entityType.GetProperty(fieldMetadata.FieldName));
            }
            else
            {
                // In the nested case the path is built from the nested links' names, starting at
                // NestedFieldPropertyMetadata.FieldName.
                expression = BuildPropertyExpression(fieldMetadata, expressionBuilder.ParameterExpression);
            }

            // Type.IsAssignableFrom returns false for a null argument, so a field type that does
            // not resolve gets no ToUpper.
            if (typeof(string).IsAssignableFrom(fieldType))
            {
                var methodInstance = Expression.Parameter(typeof(string), "instance");
                // Reflector pulls the parameterless ToUpper MethodInfo out of a lambda. Calling it
                // on a null string throws when the filter runs, which is why AddPrecondition puts
                // a "!= null" test in front with short-circuiting AndAlso.
                var toUpperMethodInfo = Reflector<string>.GetMethod(Expression.Lambda<Action<string>>(Expression.Call(methodInstance, typeof(string).GetMethod("ToUpper", new Type[] { }), new Expression[0]), methodInstance));
                expression = Expression.Call(expression, toUpperMethodInfo);
            }

            return expression;
        }

        /// <summary>
        /// Builds a <see cref="Expression"/> representing a property expression from the <see cref="FieldMetadata"/>
        /// instance provided.
        /// </summary>
        /// <param name="fieldMetadata">The <see cref="FieldMetadata"/> instance.</param>
        /// <param name="expression">The current <see cref="Expression"/>.</param>
        /// <returns>An <see cref="Expression"/> representing the property expression.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="fieldMetadata"/> is <see langword="null"/>.</exception>
        /// <exception cref="System.InvalidOperationException">A valid <see cref="Type"/> could not be created from the entity type.</exception>
        public static Expression BuildPropertyExpression(FieldMetadata fieldMetadata, Expression expression)
        {
            // Example: an Order entity whose nested link is Customer, which in turn links to Name.
            // This yields p.Customer, and the private overload then appends .Name.
            Guard.ArgumentIsNotNull(fieldMetadata, "fieldMetadata");
            Type entityType = Type.GetType(fieldMetadata.EntityTypeQualifiedName);
            // Unlike Build's flat branch, this path fails fast with a message naming the type
            // string that could not be resolved.
            if (entityType == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Could not create type: {0}", fieldMetadata.EntityTypeQualifiedName));
            }

            if (fieldMetadata.NestedFieldPropertyMetadata != null)
            {
                expression = Expression.Property(expression, entityType.GetProperty(fieldMetadata.NestedFieldPropertyMetadata.FieldName));
                expression = BuildPropertyExpression(fieldMetadata.NestedFieldPropertyMetadata, expression);
            }

            return expression;
        }

        /// <summary>
        /// Each link's own field type is the type on which its nested property is declared, so that
        /// type is used in the lookup.
        /// </summary>
        private static Expression BuildPropertyExpression(FieldPropertyMetadata fieldPropertyMetadata, Expression expression)
        {
            Guard.ArgumentIsNotNull(fieldPropertyMetadata, "fieldPropertyMetadata");
            Type entityType = Type.GetType(fieldPropertyMetadata.FieldTypeQualifiedName);
            if (entityType == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Could not create type: {0}", fieldPropertyMetadata.FieldTypeQualifiedName));
            }

            // Recursion stops at the first link without nested metadata; that link's property is
            // already the last step of the path.
            if (fieldPropertyMetadata.NestedFieldPropertyMetadata != null)
            {
                expression = Expression.Property(expression, entityType.GetProperty(fieldPropertyMetadata.NestedFieldPropertyMetadata.FieldName));
                expression = BuildPropertyExpression(fieldPropertyMetadata.NestedFieldPropertyMetadata, expression);
            }

            return expression;
        }
    }
}
