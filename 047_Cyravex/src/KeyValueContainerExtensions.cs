using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex
{
    /// <summary>
    /// Typed reads of the values of a key-value container (graph element properties). Values may be
    /// stored typed or as text (as read from XML); text is read culture-invariant. A missing key or
    /// a value that is not of the asked kind gives null.
    /// </summary>
    public static class KeyValueContainerExtensions
    {
        public static int? GetKeyValueAsInt(this IKeyValueContainer<string, object> container, string key) => AsInt(container[key]);

        public static int? GetKeyValueAsInt32(this IDictionary<string, object> dictionary, string key) =>
            AsInt(dictionary.TryGetValue(key, out var value) ? value : null);

        public static double? GetKeyValueAsDouble(this IKeyValueContainer<string, object> container, string key) => AsDouble(container[key]);

        public static double? GetKeyValueAsDouble(this IDictionary<string, object> dictionary, string key) =>
            AsDouble(dictionary.TryGetValue(key, out var value) ? value : null);

        public static bool? GetKeyValueAsBoolean(this IKeyValueContainer<string, object> container, string key) => AsBoolean(container[key]);

        public static bool? GetKeyValueAsBoolean(this IDictionary<string, object> dictionary, string key) =>
            AsBoolean(dictionary.TryGetValue(key, out var value) ? value : null);

        /// <summary>The value under a key of any kind (e.g. an enum id) as int; null when missing or not a number.</summary>
        public static int? GetKeyValueAsInt32<TKey>(this IDictionary<TKey, object> dictionary, TKey key) =>
            AsInt(dictionary.TryGetValue(key, out var value) ? value : null);

        /// <summary>The value under a key of any kind (e.g. an enum id) as bool; null when missing or not a truth value.</summary>
        public static bool? GetKeyValueAsBoolean<TKey>(this IDictionary<TKey, object> dictionary, TKey key) =>
            AsBoolean(dictionary.TryGetValue(key, out var value) ? value : null);

        /// <summary>
        /// Removes the entry of that key when there is one; false when there was none.
        /// </summary>
        public static bool TryRemove<TKey, TValue>(this IKeyValueContainer<TKey, TValue> container, TKey key)
        {
            return container.ContainsKey(key) && container.RemoveProperty(key);
        }

        /// <summary>
        /// The value under the key, if the container holds the key.
        /// </summary>
        public static bool TryGetValue<TKey, TValue>(this IKeyValueContainer<TKey, TValue> container, TKey key, out TValue value)
        {
            if (container.ContainsKey(key))
            {
                value = container[key];
                return true;
            }

            value = default(TValue);
            return false;
        }

        private static int? AsInt(object value)
        {
            switch (value)
            {
                case null: return null;
                case int i: return i;
                case string s: return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed) ? parsed : null;
                case IConvertible convertible:
                    try { return convertible.ToInt32(CultureInfo.InvariantCulture); }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return null; }
                default: return null;
            }
        }

        private static double? AsDouble(object value)
        {
            switch (value)
            {
                case null: return null;
                case double d: return d;
                case string s: return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) ? parsed : null;
                case IConvertible convertible:
                    try { return convertible.ToDouble(CultureInfo.InvariantCulture); }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return null; }
                default: return null;
            }
        }

        /// <summary>
        /// true/false as bool or text ("True", "false"); integer text counts as true when positive,
        /// as <see cref="ObjectExtension.IsTruthy"/> does.
        /// </summary>
        private static bool? AsBoolean(object value)
        {
            if (value == null)
            {
                return null;
            }

            if (value is bool b)
            {
                return b;
            }

            var text = value.ToString();
            if (bool.TryParse(text, out var parsed))
            {
                return parsed;
            }

            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number > 0 : null;
        }

        /// <summary>
        /// As <see cref="GetKeyValueAsBoolean"/>, a missing or unreadable value counting as false.
        /// </summary>
        public static bool GetKeyValueAsBool(this IKeyValueContainer<string, object> container, string key)
        {
            return container.GetKeyValueAsBoolean(key) ?? false;
        }
    }
}
