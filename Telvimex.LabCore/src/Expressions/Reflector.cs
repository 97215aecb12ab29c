using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Telvimex.LabCore.Expressions
{
    /// <summary>
    /// Gets members of <typeparamref name="T"/> from expressions that use them, so that they are
    /// named in compiled code rather than in strings.
    /// </summary>
    public static class Reflector<T>
    {
        /// <summary>
        /// The method called by the body of the expression.
        /// </summary>
        public static MethodInfo GetMethod(Expression<Action<T>> method)
        {
            return GetMethodInfo(method);
        }

        /// <summary>
        /// The method called by the body of the expression, with one argument.
        /// </summary>
        public static MethodInfo GetMethod<TArg>(Expression<Action<T, TArg>> method)
        {
            return GetMethodInfo(method);
        }

        /// <summary>
        /// The property read by the body of the expression.
        /// </summary>
        public static PropertyInfo GetProperty<TResult>(Expression<Func<T, TResult>> property)
        {
            Guard.ArgumentIsNotNull(property, "property");

            Expression body = property.Body;
            if (body.NodeType == ExpressionType.Convert)
            {
                body = ((UnaryExpression)body).Operand;
            }

            var member = body as MemberExpression;
            var propertyInfo = member != null ? member.Member as PropertyInfo : null;
            if (propertyInfo == null)
            {
                throw new ArgumentException("The expression does not read a property.", "property");
            }

            return propertyInfo;
        }

        private static MethodInfo GetMethodInfo(LambdaExpression method)
        {
            Guard.ArgumentIsNotNull(method, "method");

            var call = method.Body as MethodCallExpression;
            if (call == null)
            {
                throw new ArgumentException("The expression does not call a method.", "method");
            }

            return call.Method;
        }
    }
}
