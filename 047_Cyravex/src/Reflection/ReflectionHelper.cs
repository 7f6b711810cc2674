using System.Linq.Expressions;
using System.Reflection;

namespace Cyravex.Reflection
{
    /// <summary>
    /// Reflection lookups: member names from expressions, fields and properties of a type
    /// (public and non-public, declared or inherited).
    /// </summary>
    public static class ReflectionHelper
    {
        private const BindingFlags AllInstanceAndStatic = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        public static bool ContainsField(Type type, string fieldName)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                if (current.GetField(fieldName, AllInstanceAndStatic) != null)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool ContainsProperty(Type type, string propertyName)
        {
            return type.GetProperties(AllInstanceAndStatic).Any(p => p.Name == propertyName);
        }

        /// <summary>
        /// The name of the member that the expression (e.g. () => Name) reads.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(nameof(propertyExpression));
            }

            Expression body = propertyExpression.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            if (body is MemberExpression member)
            {
                return member.Member.Name;
            }

            throw new ArgumentException("expression is not a member access", nameof(propertyExpression));
        }
    }
}

namespace Cyravex
{
    /// <summary>
    /// Classifies types: nullable, numeric, scalar (values stored as a single text), generic
    /// interfaces implemented.
    /// </summary>
    public static class TypeExtension
    {
        public static bool IsNullable(this Type type)
        {
            return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
        }

        public static bool IsNumeric(this Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
            {
                return false;
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Primitives, enums, string, decimal, DateTime, TimeSpan, Guid and their nullable forms.
        /// </summary>
        public static bool IsScalarType(this Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        public static bool ImplementsGenericInterface(this Type type, Type genericInterface)
        {
            return type.GetInterfaces().Concat(type.IsInterface ? new[] { type } : Type.EmptyTypes)
                .Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericInterface);
        }
    }
}
