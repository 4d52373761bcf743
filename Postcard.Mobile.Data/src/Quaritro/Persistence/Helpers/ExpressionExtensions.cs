/*
 * Combines two boolean predicates into a single lambda joined with AndAlso.
 */
using System;
using System.Linq.Expressions;

namespace Quaritro.Persistence.Helpers
{
    public static class ExpressionExtensions
    {
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            var parameter = left.Parameters[0];
            // The right body still refers to its own parameter. Rewriting it to the left parameter
            // gives a lambda with a single parameter, which can then be compiled or translated as
            // one expression.
            var rightBody = new ReplaceParameterVisitor(right.Parameters[0], parameter).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, rightBody), parameter);
        }

        private class ReplaceParameterVisitor : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ReplaceParameterVisitor(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Only that exact parameter instance is swapped; any other parameter is visited
                // normally.
                return node == _from ? _to : base.VisitParameter(node);
            }
        }
    }
}
