using System;
using System.Linq.Expressions;

namespace Cyravex
{
    /// <summary>
    /// Thrown by a property setter that is given null (or an empty text) where a value is required.
    /// </summary>
    public class PropertyIsNullException : ArgumentNullException
    {
        public PropertyIsNullException(Expression<Func<object>> property)
            : base(PropertyName(property), "property '" + PropertyName(property) + "' must not be null")
        {
        }

        internal static string PropertyName(Expression<Func<object>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return (body as MemberExpression)?.Member.Name;
        }
    }

    /// <summary>
    /// Thrown by a property setter that is given a value it does not accept.
    /// </summary>
    public class PropertySetterException : ArgumentException
    {
        public PropertySetterException(Expression<Func<object>> property, object value)
            : base("value '" + value + "' is not valid for property '" + PropertyIsNullException.PropertyName(property) + "'",
                PropertyIsNullException.PropertyName(property))
        {
            Value = value;
        }

        /// <summary>The rejected value.</summary>
        public object Value { get; }
    }
}
