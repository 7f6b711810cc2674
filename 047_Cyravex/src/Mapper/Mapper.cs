namespace Cyravex.Mapper
{
    using System;
    using System.Reflection;

    using Cyravex.Attributes;
    using Cyravex.Validation;

    /// <summary>
    /// Copies public instance property values by name between objects of possibly different types,
    /// skipping target properties marked with DoNotMapAttribute.
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// Maps all same named properties with the same type or generic type from source to target
        /// </summary>
        /// <typeparam name="T">Returnetype</typeparam>
        /// <param name="source">Objecttype which have property values</param>
        public static T MapData<T>(object source)
        {
            source.NotNull(nameof(source));
            // T needs a public parameterless constructor; otherwise Activator throws before any
            // property is read.
            var target = (T)Activator.CreateInstance(typeof(T));
            var sourceType = source.GetType();
            var targetType = target.GetType();

            foreach (var siProp in sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                try
                {
                    var tiProp = targetType.GetProperty(siProp.Name, BindingFlags.Public | BindingFlags.Instance);
                    if (tiProp != null)
                    {
                        // Inherited DoNotMap attributes count here, unlike in TransferData.
                        var doNotMapCustomAttribute = Attribute.GetCustomAttributes(tiProp, typeof(DoNotMapAttribute), true);
                        if (doNotMapCustomAttribute.Length == 0)
                        {
                            // A type mismatch or a missing setter raises ArgumentException, which
                            // only skips this property.
                            tiProp.SetValue(target, siProp.GetValue(source));
                        }
                    }
                }
                catch (ArgumentException ex)
                {
                    // ignored
                    string.IsNullOrEmpty(ex.Message);
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a getter that throws, discards the whole result
                    // and returns default(T).
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        return default(T);
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Maps also all same named properties with the same type or generic type from source to target
        /// </summary>
        /// <typeparam name="T">Returnetype</typeparam>
        /// <param name="source">Objecttype which have property values</param>
        /// <param name="target">Objecttype which can have properties</param>
        public static T TransferData<T>(object source, object target)
        {
            source.NotNull(nameof(source));
            target.NotNull(nameof(target));
            var sourceType = source.GetType();
            var targetType = target.GetType();

            foreach (var siProp in sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                try
                {
                    var tiProp = targetType.GetProperty(siProp.Name, BindingFlags.Public | BindingFlags.Instance);

                    if (tiProp != null)
                    {
                        // Passing false means an attribute declared on an overridden base property
                        // is not seen.
                        var doNotMapCustomAttribute = tiProp.GetCustomAttributes(typeof(DoNotMapAttribute), false);
                        if (doNotMapCustomAttribute.Length == 0)
                        {
                            tiProp.SetValue(target, siProp.GetValue(source));
                        }
                    }
                }
                catch (ArgumentException ex)
                {
                    // ignored
                    string.IsNullOrEmpty(ex.Message);
                }
                catch (Exception ex)
                {
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        return default(T);
                    }
                }
            }

            // The cast throws InvalidCastException if target is not a T; this is outside the try.
            return (T)target;
        }
    }
}
