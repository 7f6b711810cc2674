using Cyravex.Reflection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Cyravex
{
    /// <summary>
    /// Static class to provide extensions to <see cref="Object">object</see>.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Enumerate the object ancestor type hierarchy.
        /// </summary>
        /// <param name="fromObject">The object enumerated ancestors from.</param>
        /// <returns>The ancestor type.</returns>
        public static IEnumerable<Type> GetAncestors(this Object fromObject)
        {
            // Throws NullReferenceException on a null receiver; the first element yielded is the
            // object's own runtime type.
            Type crntType = fromObject.GetType();
            while (null != crntType)
            {
                yield return crntType;
                // The loop ends after System.Object, whose BaseType is null.
                crntType = crntType.BaseType;
            }
        }

        /// <summary>
        /// Checks if the specified <paramref name="type" /> contains the specified field <paramref name="fieldName" />.
        /// </summary>
        /// <param name="type">The <see cref="Type" /> to check.</param>
        /// <param name="fieldName">The name of the field to check for.</param>
        /// <returns><see langword="true" /> if the field exists, <see langword="false" /> otherwise.</returns>
        public static Boolean ContainsField(Type type, String fieldName)
        {
            return ReflectionHelper.ContainsField(type, fieldName);
        }

        /// <summary>
        /// Checks if the specified <paramref name="type" /> contains the specified property <paramref name="propertyName" />.
        /// </summary>
        /// <param name="type">The <see cref="Type" /> to check.</param>
        /// <param name="propertyName">The name of the property to check for.</param>
        /// <returns><see langword="true" /> if the property exists, <see langword="false" /> otherwise.</returns>
        public static Boolean ContainsProperty(Type type, String propertyName)
        {
            return ReflectionHelper.ContainsProperty(type, propertyName);
        }

        /// <summary>
        /// Deep clone the object to a new instance.
        /// </summary>
        /// <param name="obj">The object to clone from.</param>
        /// <param name="allowNull">
        /// <see langword="true" /> if allow cloning a <see langword="null" /> value
        /// where will cause to return a <see langword="null" /> value; <see langword="false" /> to throw an exception.
        /// </param>
        /// <returns>A deeply cloned object.</returns>
        public static Object DeepClone(this Object obj, Boolean allowNull = false)
        {
            // A null receiver is allowed because this is an extension method, so the call syntax
            // does not catch it.
            if (null == obj)
            {
                if (!allowNull)
                {
                    throw new ArgumentNullException("obj");
                }

                return null;
            }

            // The object graph must be marked serializable for BinaryFormatter; otherwise
            // Serialize throws SerializationException.
            var ms = new MemoryStream();
            IFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, obj);
            // The stream must be rewound to the start before Deserialize reads from it.
            ms.Seek(0, SeekOrigin.Begin);
            var deepCloned = bf.Deserialize(ms); ms.Close();
            return deepCloned;
        }

        /// <summary>
        /// Checks if object A equals object B, both of which allows null reference.
        /// </summary>
        /// <param name="objA">Object A.</param>
        /// <param name="objB">Object B.</param>
        /// <returns><see langword="true" /> if both objects equal, <see langword="false" /> otherwise.</returns>
        public static Boolean EqualsAllowNull(this Object objA, Object objB)
        {
            // Reference equality handles both-null and same-instance inputs; value types boxed
            // separately fail this test and fall through to Equals.
            if (objA == objB)
            {
                return true;
            }

            if (null == objA)
            {
                // Reached only when objA is null and objB is not, so this always returns false.
                return objB == null;
            }

            return objA.Equals(objB);
        }

        /// <summary>
        /// Gets the hash code of the specified <paramref name="obj" />.
        /// </summary>
        /// <param name="obj">The object to get hash code.</param>
        /// <returns>The hash code generated correspond to the object.</returns>
        public static Int32 GetObjectHashCode(this Object obj)
        {
            // Gives the identity hash even when the type overrides GetHashCode, which makes it
            // usable for reference-based lookups.
            return RuntimeHelpers.GetHashCode(obj);
        }

        /// <summary>
        /// Retrieves the property name from a property expression.
        /// </summary>
        /// <param name="obj">The target object.</param>
        /// <param name="propertyExpression">The property expression.</param>
        /// <returns>The property name string.</returns>
        public static String GetPropertyName(this Object obj, Expression<Func<Object>> propertyExpression)
        {
            // The obj receiver is not used; it only makes the method available as an extension
            // call.
            return ReflectionHelper.GetPropertyName(propertyExpression);
        }

        /// <summary>
        /// Checks if the specified <paramref name="obj" /> can be nullable.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to check.</param>
        /// <returns>
        /// <see langword="true" /> if <paramref name="obj" /> can be nullable;
        /// <see langword="false" /> otherwise.
        /// </returns>
        /// <remarks>All reference types and <see cref="Nullable" /> types can be nullable.</remarks>
        public static Boolean IsNullable(this Object obj)
        {
            // A null receiver counts as nullable, because only a reference or a Nullable value can
            // be null.
            return null == obj || TypeExtension.IsNullable(obj.GetType());
        }

        /// <summary>
        /// Checks if the specified <paramref name="value" /> type is numeric.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns><see langword="true" /> if type is numeric; otherwise, <see langword="false" />.</returns>
        /// <summary>The value as a truth value: a bool itself, a text read as "true"/"false", a number as non-zero; false otherwise.</summary>
        public static Boolean ToBool(this Object value)
        {
            switch (value)
            {
                case Boolean b:
                    return b;
                case String s:
                    return Boolean.TryParse(s, out var parsed) && parsed;
                case IConvertible convertible when value.IsNumeric():
                    return convertible.ToDouble(System.Globalization.CultureInfo.InvariantCulture) != 0;
                default:
                    return false;
            }
        }

        public static Boolean IsNumeric(this Object value)
        {
            // Throws NullReferenceException for null, unlike IsScalarType, which returns false.
            return TypeExtension.IsNumeric(value.GetType());
        }

        /// <summary>
        /// Checks if the specified <paramref name="value" /> type is scalar.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns><see langword="true" /> if type is scalar; otherwise, <see langword="false" />.</returns>
        public static Boolean IsScalarType(this Object value)
        {
            // A null value is reported as not scalar instead of throwing.
            return (null != value) && TypeExtension.IsScalarType(value.GetType());
        }

        /// <summary>
        /// Serialize the object to byte array.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        /// <returns>The serialized byte array.</returns>
        public static Byte[] Serialize(this Object obj)
        {
            return Runtime.Serialization.SerializationHelper.Serialize(obj);
        }
        /// <summary>
        /// Integers count as truthy only when positive, so "-1" and "0" are false, and strings
        /// other than integers or "true"/"false" are false.
        /// </summary>
        public static bool IsTruthy(this Object obj)
        {
            if (obj == null) return false;
            if (obj is bool) return (bool)obj;
            var stringValue = obj.ToString();
            int intValue;
            if (int.TryParse(stringValue, out intValue)) return (intValue) > 0;
            bool boolValue;
            return bool.TryParse(stringValue, out boolValue) && (boolValue);
        }
        public static bool IsFalsy(this Object obj)
        {
            // Null returns false here as well, so null is neither truthy nor falsy.
            if (obj == null) return false;
            if (obj is bool) return !(bool)obj;
            var stringValue = obj.ToString();
            int intValue;
            // Zero and negative integers are falsy, which is the exact complement of IsTruthy for
            // integer text.
            if (int.TryParse(stringValue, out intValue)) return intValue <= 0;
            bool boolValue;
            return bool.TryParse(stringValue, out boolValue) && !(boolValue);
        }
    }
}
