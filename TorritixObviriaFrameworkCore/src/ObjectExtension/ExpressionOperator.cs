using System;
using System.Linq.Expressions;

namespace Torritix.Obviria.FrameworkCore.ObjectExtension
{
    /// <summary>
    /// Joins predicate expressions into one over the first one's parameter.
    /// </summary>
    public static class ExpressionOperator
    {
        /// <summary>
        /// True when both predicates are true; the second is evaluated only when the first is.
        /// </summary>
        public static Expression<Predicate<T>> And<T>(this Expression<Predicate<T>> first, Expression<Predicate<T>> second)
        {
            return Expression.Lambda<Predicate<T>>(Expression.AndAlso(first.Body, Expression.Invoke(second, first.Parameters)), first.Parameters);
        }

        /// <summary>
        /// True when either predicate is true; the second is evaluated only when the first is false.
        /// </summary>
        public static Expression<Predicate<T>> Or<T>(this Expression<Predicate<T>> first, Expression<Predicate<T>> second)
        {
            return Expression.Lambda<Predicate<T>>(Expression.OrElse(first.Body, Expression.Invoke(second, first.Parameters)), first.Parameters);
        }
    }
}
