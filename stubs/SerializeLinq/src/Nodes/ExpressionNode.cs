/*
 * Stand-in for Serialize.Linq's ExpressionNode (the Serialize.Linq NuGet package is not served
 * here). The real node is a serializable tree that the service turns back into an expression; this
 * one holds the expression itself, which is enough because the stand-in service runs in process.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Serialize.Linq.Nodes
{
    /// <summary>
    /// Carries an expression from the client to the service.
    /// </summary>
    [DataContract]
    public class ExpressionNode
    {
        private readonly Expression _Expression;

        internal ExpressionNode(Expression expression)
        {
            _Expression = expression;
        }

        /// <summary>
        /// Gives back the expression that the node was made from, as <typeparamref name="TDelegate"/>.
        /// </summary>
        public Expression<TDelegate> ToExpression<TDelegate>()
        {
            return (Expression<TDelegate>)_Expression;
        }
    }
}
