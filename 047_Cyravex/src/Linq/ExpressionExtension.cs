/*
 * Combines two boolean predicate expressions into one lambda joined by short-circuit AND, keeping
 * the first expression's parameter.
 */
namespace Cyravex.Linq
{
    using System;
    using System.Linq.Expressions;

    public static class ExpressionExtension
    {
        public static Expression<Func<T, bool>> AndAlso<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
        {
            var parameter = expr1.Parameters[0];
            // When both lambdas share the same parameter object, their bodies join directly;
            // otherwise the second lambda is invoked with the first one's parameter, so its own
            // parameter stays bound.
            if (parameter == expr2.Parameters[0])
            {
                return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(expr1.Body, expr2.Body), parameter);
            }

            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(expr1.Body, Expression.Invoke(expr2, parameter)), parameter);
        }
    }
}
