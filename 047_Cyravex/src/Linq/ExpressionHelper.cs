/*
 * Expression tree builders plus a structural comparison that handles only a few node kinds.
 */
namespace Cyravex.Linq
{
    using System;
    using System.Linq.Expressions;

    public class ExpressionHelper
    {
        public static Expression<Predicate<T>> ConvertToExpression<T>(Predicate<T> predicate)
        {
            var parameter = Expression.Parameter(typeof(T), "x");
            // Wrapping the delegate in a lambda captures it as a closure field, so the body is a
            // member access that the Invoke node calls with parameter x.
            Expression<Func<Predicate<T>>> expr = () => predicate;

            return Expression.Lambda<Predicate<T>>(Expression.Invoke(expr.Body, parameter), parameter);
        }

        public static UnaryExpression CreateCharIncrementExpression()
        {
            // Held in a local so the lambda captures it as a closure member instead of a constant;
            // Quote then wraps the lambda as a nested expression tree.
            var incValue = (char)1;
            return Expression.Quote((Expression<Func<char, char>>)(x => (char)(x + incValue)));
        }

        /// <summary>
        /// Lambda nodes compare only their bodies, not their parameters. MemberAccess compares the
        /// member but not its target, so a.Name equals b.Name. TypeIs compares the tested type. Any
        /// other kind that passes the node-type and type checks throws NotImplementedException.
        /// </summary>
        public static bool ExpressionEqual(Expression x, Expression y)
        {
            if (x == y)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            if (x.NodeType != y.NodeType || x.Type != y.Type)
            {
                return false;
            }
            
            switch (x.NodeType)
            {
                case ExpressionType.Lambda:
                    return ExpressionEqual(((LambdaExpression)x).Body, ((LambdaExpression)y).Body);
                case ExpressionType.MemberAccess:
                    var mex = (MemberExpression)x;
                    var mey = (MemberExpression)y;
                    return mex.Member == mey.Member;
                case ExpressionType.TypeIs:
                    var bx = (TypeBinaryExpression)x;
                    var by = (TypeBinaryExpression)y;
                    return bx.TypeOperand == by.TypeOperand;
                default:
                    throw new NotImplementedException(x.NodeType.ToString());
            }
         }
    }
}
