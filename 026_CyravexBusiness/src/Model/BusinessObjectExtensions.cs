// Typed reads of a business object's graph properties, as the selection-tool views and services call them.
using System.Globalization;

namespace Cyravex.Business.Model
{
    public static class BusinessObjectExtensions
    {
        /// <summary>
        /// Reads the property <paramref name="propertyName"/> as <typeparamref name="T"/>. A missing
        /// property, or one whose stored value can't be converted, reads as the default of T; a value
        /// stored in another convertible form (e.g. the text "True" or a boxed int) is converted.
        /// </summary>
        public static T GetPropertyValue<T>(this IBusinessObject businessObject, string propertyName)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            var value = businessObject.GetProperty(propertyName);
            if (value is null)
            {
                return default;
            }

            if (value is T typed)
            {
                return typed;
            }

            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is not IConvertible)
            {
                return default;
            }

            try
            {
                return (T)Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
            }
            catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
            {
                return default;
            }
        }
    }
}
