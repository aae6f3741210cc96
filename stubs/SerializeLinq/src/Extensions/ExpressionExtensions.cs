/*
 * Stand-in for Serialize.Linq's ExpressionExtensions (the Serialize.Linq NuGet package is not
 * served here): only ToExpressionNode, which wraps the expression in the in-process node.
 */
using System.Linq.Expressions;
using Serialize.Linq.Nodes;

namespace Serialize.Linq.Extensions
{
    /// <summary>
    /// Turns expressions into nodes that can be passed to the service.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Makes the node that stands for the expression.
        /// </summary>
        public static ExpressionNode ToExpressionNode(this Expression expression)
        {
            return new ExpressionNode(expression);
        }
    }
}
