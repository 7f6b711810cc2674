using Cyravex.Text;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Cyravex
{
    /// <summary>
    /// Static class to provide helper methods for general object type.
    /// </summary>
    public static class ObjectHelper
    {
        /// <summary>
        /// Determines whether the specific <paramref name="value" /> is a string object, and it is null or empty.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns><see langword="true" /> if specified <paramref name="value" /> is a string object and it is null or empty; otherwise, <see langword="false" />.</returns>
        public static Boolean IsStringAndNullOrEmpty(Object value)
        {
            // A non-string value becomes null after the cast, so this returns true for any
            // non-string object, including numbers.
            var str = value as String;

            return String.IsNullOrEmpty(str);
        }

        /// <summary>
        /// Tries to retrieve the value pointed out by the specified <paramref name="propertyExpression" />.
        /// </summary>
        /// <typeparam name="T">The type to retrieve.</typeparam>
        /// <param name="propertyExpression">The property express to retrieve value from.</param>
        /// <returns>The value retrieved, or <see langword="default(T)" /> if failed.</returns>
        public static T TryGetValue<T>(Expression<Func<T>> propertyExpression)
        {
            // Only a member access such as () => a.B.C qualifies; a method call or constant body
            // returns the default.
            var lambdaBody = propertyExpression.Body as MemberExpression;

            if (null == lambdaBody)
            {
                return default(T);
            }

            // The owner must itself be a member access, so () => localVar.Prop works through the
            // closure field, but a static member such as () => Type.Prop does not.
            var valueExpression = lambdaBody.Expression as MemberExpression;

            if (null == valueExpression)
            {
                return default(T);
            }

            // Compiling the owner expression costs time on every call, because no cache is kept.
            var outside = Expression.Lambda<Func<Object>>(Expression.Convert(valueExpression, typeof(Object))).Compile()();

            if (null == outside)
            {
                return default(T);
            }

            // Looked up on the runtime type by name, so a field, or a property hidden by a derived
            // class, can change the result; an ambiguous overload throws AmbiguousMatchException.
            var property = outside.GetType().GetProperty(lambdaBody.Member.Name);

            if (null == property)
            {
                return default(T);
            }

            // The cast throws InvalidCastException if the property's value is not a T; a null
            // value for a value type T throws NullReferenceException.
            return (T)property.GetValue(outside, null);
        }

        /// <summary>
        /// Tries to retrieve the value pointed out by the specified <paramref name="propertyExpression" />.
        /// </summary>
        /// <typeparam name="T">The type to retrieve.</typeparam>
        /// <param name="propertyExpression">The property express to retrieve value from.</param>
        /// <param name="defaultValue">The value to return if retrieve failed.</param>
        /// <returns>The value retrieved, or <c>defaultValue</c> if failed.</returns>
        public static T TryGetValue<T>(Expression<Func<T>> propertyExpression, T defaultValue)
        {
            // Same steps as the overload above, but each failure returns defaultValue instead of
            // default(T).
            var lambdaBody = propertyExpression.Body as MemberExpression;

            if (null == lambdaBody)
            {
                return defaultValue;
            }

            var valueExpression = lambdaBody.Expression as MemberExpression;

            if (null == valueExpression)
            {
                return defaultValue;
            }

            var outside = Expression.Lambda<Func<Object>>(Expression.Convert(valueExpression, typeof(Object))).Compile()();

            if (null == outside)
            {
                return defaultValue;
            }

            // A field named like the member gives null here, so fields always yield defaultValue.
            var property = outside.GetType().GetProperty(lambdaBody.Member.Name);

            if (null == property)
            {
                return defaultValue;
            }

            return (T)property.GetValue(outside, null);
        }
    }
}
