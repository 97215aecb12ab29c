namespace Telvimex.LabCore.Filter
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq.Expressions;

    /// <summary>
    /// Generates expression trees from <see cref="Operand"/>s and <see cref="Operation"/>s and corresponding <see cref="ParameterExpression"/>.
    /// </summary>
    public class ExpressionBuilder : IExpressionBuilder
    {
        /// <summary>
        /// The operator to expression builder map.
        /// </summary>
        private readonly Dictionary<Type, IOperatorExpressionBuilder> operatorExpressionBuilderMap = new Dictionary<Type, IOperatorExpressionBuilder>();

        /// <summary>
        /// The operand to expression builder map.
        /// </summary>
        private readonly Dictionary<Type, IOperandExpressionBuilder> operandExpressionBuilderMap = new Dictionary<Type, IOperandExpressionBuilder>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpressionBuilder"/> class.
        /// </summary>
        /// <param name="parameterExpression">The parameter expression.</param>
        public ExpressionBuilder(ParameterExpression parameterExpression)
        {
            // Every operand and operation built by this instance shares this parameter.
            this.ParameterExpression = parameterExpression;

            // Built-in builders are keyed by the exact runtime type, so a subclass of one of these
            // types is not found here and falls through to the attribute lookup.
            this.operandExpressionBuilderMap.Add(typeof(FieldMetadata), new FieldMetadataExpressionBuilder());
            this.operandExpressionBuilderMap.Add(typeof(ValueOperand), new ValueOperandExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(StartsWithOperator), new StartsWithOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(OrOperator), new OrOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(NotEqualOperator), new NotEqualOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(LessOrEqualOperator), new LessOrEqualOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(LessOperator), new LessOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(GreaterOrEqualOperator), new GreaterOrEqualOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(GreaterOperator), new GreaterOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(EqualOperator), new EqualOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(EndsWithOperator), new EndsWithOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(DoesNotStartWithOperator), new DoesNotStartWithOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(DoesNotEndWithOperator), new DoesNotEndWithOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(DoesNotContainOperator), new DoesNotContainOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(ContainsOperator), new ContainsOperatorExpressionBuilder());
            this.operatorExpressionBuilderMap.Add(typeof(AndOperator), new AndOperatorExpressionBuilder());
        }

        /// <summary>
        /// Builds the the expression representing the specified operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <returns>An expression tree representing the specified operation.</returns>
        public Expression Build(Operation operation)
        {
            Guard.ArgumentIsNotNull(operation, "operation");
            // An operator type with no registered builder is resolved through its
            // OperatorExpressionBuilderAttribute; if there is none, the lookup below returns null
            // and the call on it throws.
            if (!this.operatorExpressionBuilderMap.ContainsKey(operation.Operator.GetType()))
            {
                return CreateExpressionBuilder<IOperatorExpressionBuilder, OperatorExpressionBuilderAttribute>(operation.Operator.GetType()).Build(this, operation);
            }

            return this.operatorExpressionBuilderMap[operation.Operator.GetType()].Build(this, operation);
        }

        /// <summary>
        /// Builds the the expression representing the specified operand.
        /// </summary>
        /// <param name="operand">The operand.</param>
        /// <returns>An expression tree representing the specified operand.</returns>
        public Expression Build(Operand operand)
        {
            Guard.ArgumentIsNotNull(operand, "operand");
            // An operand type with no registered builder is resolved through its
            // OperandExpressionBuilderAttribute, in the same way as operators.
            if (!this.operandExpressionBuilderMap.ContainsKey(operand.GetType()))
            {
                return CreateExpressionBuilder<IOperandExpressionBuilder, OperandExpressionBuilderAttribute>(operand.GetType()).Build(this, operand);
            }

            return this.operandExpressionBuilderMap[operand.GetType()].Build(this, operand);
        }

        /// <summary>
        /// Gets the parameter expression.
        /// </summary>
        public ParameterExpression ParameterExpression { get; private set; }

        /// <summary>
        /// This returns null when the type has no matching attribute or when the attribute names a
        /// builder that does not implement TExpressionBuilder.
        /// </summary>
        private static TExpressionBuilder CreateExpressionBuilder<TExpressionBuilder, TExpressionBuilderAttribute>(Type type) where TExpressionBuilder : class where TExpressionBuilderAttribute : Attribute, IExpressionBuilderType
        {
            TExpressionBuilder expressionBuilder = null;
            // Passing true makes attributes declared on base types count as well.
            TExpressionBuilderAttribute attribute = type.GetCustomAttribute<TExpressionBuilderAttribute>(true);
            if (attribute != null && typeof(TExpressionBuilder).IsAssignableFrom(attribute.BuilderType))
            {
                // A new builder instance is created on every lookup; the result is not added to
                // the maps.
                expressionBuilder = attribute.BuilderType.CreateInstance<TExpressionBuilder>();
            }

            return expressionBuilder;
        }

        /// <summary>
        /// Adds the precondition expression relevant to the operation being built.
        /// </summary>
        /// <param name="parameterExpression">The parameter expression.</param>
        /// <param name="expression">The expression.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>The updated expression tree.</returns>
        public static Expression AddPrecondition(Expression parameterExpression, Expression expression, BinaryOperation operation)
        {
            Guard.ArgumentIsNotNull(operation, "operation");
            FieldMetadata fieldMetadata = operation.LeftOperand as FieldMetadata;
            ValueOperand valueOperand = operation.RightOperand as ValueOperand;
            // String fields get a null guard so that calls such as ToUpper or EndsWith are not
            // made on a null property.
            if (fieldMetadata != null)
            {
                Type fieldType = Type.GetType(fieldMetadata.FieldTypeQualifiedName);
                Type entityType = Type.GetType(fieldMetadata.EntityTypeQualifiedName);
                if (entityType != null && fieldType != null && typeof(string).IsAssignableFrom(fieldType))
                {
                    // A right operand that is not a ValueOperand is treated like a non-empty value,
                    // so the original expression is kept behind the null guard.
                    if (valueOperand == null || !string.IsNullOrEmpty(valueOperand.Value as string))
                    {
                        var nullExperssion = Expression.Constant(null, typeof(string));
                        var propertyExpression = FieldMetadataExpressionBuilder.BuildPropertyExpression(fieldMetadata, parameterExpression);
                        // AndAlso with the null check on the left short-circuits, so the original
                        // call runs only when the property is non-null.
                        var equalExpssion = Expression.NotEqual(propertyExpression, nullExperssion);

                        // Build and chain the expression together
                        expression = Expression.AndAlso(equalExpssion, expression);
                    }
                    else
                    {
                        // For an empty or null value, the original expression is discarded and
                        // replaced by an IsNullOrEmpty test. "= ''" then matches both null and
                        // empty strings.
                        var propertyExpression = FieldMetadataExpressionBuilder.BuildPropertyExpression(fieldMetadata, parameterExpression);
                        var isNullOrEmptyMethod = typeof(string).GetMethod("IsNullOrEmpty");
                        expression = Expression.Call(isNullOrEmptyMethod, propertyExpression);

                        // Invert the whole expression when doing a DoesNotEqual.  (False) == (IsNullOrEmpty)
                        if (operation.Operator is NotEqualOperator)
                        {
                            // For "not equal" and an empty value, the test becomes "has text",
                            // because the original comparison was thrown away above.
                            expression = Expression.Not(expression);
                        }
                    }
                }
            }

            // Nested null guards are applied to every result, including the non-string case.
            return AddPropertyNullExpression(fieldMetadata, parameterExpression, expression);
        }

        private static Expression AddPropertyNullExpression(FieldMetadata fieldMetadata, Expression parameterExpression, Expression expression)
        {
            // This throws when the left operand is not a FieldMetadata, because fieldMetadata is
            // then null.
            Guard.ArgumentIsNotNull(fieldMetadata, "fieldMetadata");
            Type entityType = Type.GetType(fieldMetadata.EntityTypeQualifiedName);
            if (entityType == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Could not create type: {0}", fieldMetadata.EntityTypeQualifiedName));
            }

            // Guards are added only when there are at least two nesting levels; a single level
            // gets no null check on its intermediate property.
            if (fieldMetadata.NestedFieldPropertyMetadata != null && fieldMetadata.NestedFieldPropertyMetadata.NestedFieldPropertyMetadata != null)
            {
                // Add an and null checking
                var nullExpression = Expression.Constant(null, Type.GetType(fieldMetadata.NestedFieldPropertyMetadata.FieldTypeQualifiedName));
                // The first nested property is read directly from the parameter, which matches the
                // path built by BuildPropertyExpression.
                var propertyExpression = Expression.Property(parameterExpression, entityType.GetProperty(fieldMetadata.NestedFieldPropertyMetadata.FieldName));
                var notEqualExpression = Expression.NotEqual(propertyExpression, nullExpression);
                // The recursion adds a not-null test for each deeper intermediate property, from
                // the outside in.
                var propertyNullExpression = BuildPropertyNullExpression(fieldMetadata.NestedFieldPropertyMetadata, propertyExpression, notEqualExpression);

                // Build and chain the expression together
                expression = Expression.AndAlso(propertyNullExpression, expression);
            }

            return expression;
        }

        private static Expression BuildPropertyNullExpression(FieldPropertyMetadata fieldPropertyMetadata, Expression propertyExpression, Expression expression)
        {
            Guard.ArgumentIsNotNull(fieldPropertyMetadata, "fieldPropertyMetadata");

            Type entityType = Type.GetType(fieldPropertyMetadata.FieldTypeQualifiedName);
            if (entityType == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Could not create type: {0}", fieldPropertyMetadata.FieldTypeQualifiedName));
            }

            // Recursion stops one level before the leaf, so the final property itself is never
            // null-checked here.
            if (fieldPropertyMetadata.NestedFieldPropertyMetadata != null && fieldPropertyMetadata.NestedFieldPropertyMetadata.NestedFieldPropertyMetadata != null)
            {
                var nullExpression = Expression.Constant(null, Type.GetType(fieldPropertyMetadata.NestedFieldPropertyMetadata.FieldTypeQualifiedName));
                propertyExpression = Expression.Property(propertyExpression, entityType.GetProperty(fieldPropertyMetadata.NestedFieldPropertyMetadata.FieldName));

                // Each deeper check is appended to the right, so AndAlso tests the outer
                // properties first and stops before dereferencing a null.
                expression = Expression.AndAlso(expression, Expression.NotEqual(propertyExpression, nullExpression));
                expression = BuildPropertyNullExpression(fieldPropertyMetadata.NestedFieldPropertyMetadata, propertyExpression, expression);
            }

            return expression;
        }

        /// <summary>
        /// Checks if the where clause contains a non nullable type and a null.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns><c>true</c> if a non nullable value type field is compared with a null value; otherwise, <c>false</c>.</returns>
        public static bool NullValueTypeMismatch(Operand left, Operand right)
        {
            bool mismatch = false;
            FieldMetadata fieldMetadata = left as FieldMetadata;
            ValueOperand valueOperand = right as ValueOperand;
            if (fieldMetadata != null)
            {
                Type fieldType = Type.GetType(fieldMetadata.FieldTypeQualifiedName);
                Type entityType = Type.GetType(fieldMetadata.EntityTypeQualifiedName);
                // A mismatch needs both types to resolve; if a type name cannot be loaded, the
                // result is false.
                if (entityType != null && fieldType != null && fieldType.IsValueType && !IsNullable(fieldType) && valueOperand != null && valueOperand.Value == null)
                {
                    mismatch = true;
                }
            }

            return mismatch;
        }

        // Determine if the type provided is a nullable generic.

        /// <summary>
        /// Determines whether the type is a nullable.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns><c>true</c> if the type is a nullable generic type; otherwise, <c>false</c>.</returns>
        public static bool IsNullable(Type type)
        {
            // This detects only Nullable<T>; reference types return false even though they accept
            // null.
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>
        /// Gets the generic type if the type is Nullable.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The underlying type if the type is nullable; otherwise, the type itself.</returns>
        /// <exception cref="System.ArgumentNullException">type</exception>
        public static Type GetGenericType(Type type)
        {
            Guard.ArgumentIsNotNull(type, "type");
            if (IsNullable(type))
            {
                // Nullable<T> has exactly one generic argument, so index 0 is the underlying type.
                type = type.GetGenericArguments()[0];
            }

            return type;
        }
    }
}
