using System.Linq.Expressions;

namespace Telvimex.LabCore.Expressions
{
    /// <summary>
    /// Base class for restricting what types of expressions are allowed while traversing the
    /// <see cref="Expression"/> tree.  Disallowed visits will cause an exception to be thrown.
    /// </summary>
    public abstract class RestrictedVisitor : ExpressionVisitor
    {
        /// <summary>
        /// Derived visitors decide which node types are allowed. Any other type found anywhere in
        /// the tree stops the visit.
        /// </summary>
        protected abstract bool IsAllowed(ExpressionType nodeType);

        /// <summary>
        /// Visits the specified <see cref="Expression"/>.
        /// </summary>
        /// <param name="node">The <see cref="Expression"/> currently being visited.</param>
        /// <returns><see cref="Expression"/> representing the currently visited <see cref="Expression"/>.
        /// This return value is used to reconstruct the expression tree.</returns>
        public override Expression Visit(Expression node)
        {
            // Null nodes go to the base visitor unchecked.
            if (node != null)
            {
                // The check runs before descending, so a disallowed parent fails before its
                // children are visited.
                Guard.OperationIsValid(IsAllowed(node.NodeType), "Expressions of type '{0}' are not allowed.", node.NodeType);
            }

            return base.Visit(node);
        }
    }
}
