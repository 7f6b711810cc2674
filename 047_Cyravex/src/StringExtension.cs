namespace Cyravex
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// The interned instance of the string (equal strings then share one instance); null stays null.
        /// </summary>
        public static string InternOrNull(this string value)
        {
            return value == null ? null : string.Intern(value);
        }

        /// <summary>
        /// Puts <paramref name="indent" /> in front of every line of the text.
        /// </summary>
        public static string Indent(this string text, string indent)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(indent))
            {
                return text;
            }

            return indent + text.Replace("\n", "\n" + indent);
        }

        /// <summary>
        /// How often <paramref name="part" /> occurs in the text (without overlaps).
        /// </summary>
        public static int Count(this string value, string part)
        {
            if (string.IsNullOrEmpty(part))
            {
                return 0;
            }

            var count = 0;
            for (var index = value.IndexOf(part, StringComparison.Ordinal); index >= 0; index = value.IndexOf(part, index + part.Length, StringComparison.Ordinal))
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// The character at <paramref name="index" /> as a string.
        /// </summary>
        public static string CharAt(this string value, int index)
        {
            return value[index].ToString();
        }

        /// <summary>
        /// The text with the characters from <paramref name="index" /> on replaced by <paramref name="replacement" />.
        /// </summary>
        public static string Replace(this string value, int index, string replacement)
        {
            return value.Substring(0, index) + replacement + value.Substring(Math.Min(value.Length, index + replacement.Length));
        }

        /// <summary>
        /// The text without any white-space characters.
        /// </summary>
        public static string RemoveWhiteSpace(this string value)
        {
            return new string(value.Where(character => !char.IsWhiteSpace(character)).ToArray());
        }

        /// <summary>
        /// The text parsed as an integer (invariant culture); throws if it is none.
        /// </summary>
        public static int ParseToInt(this string value)
        {
            return int.Parse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Key/value pair comparison.
    /// </summary>
    public static class KeyValuePairExtension
    {
        /// <summary>
        /// Key and value equal, where a null value equals only a null value.
        /// </summary>
        public static bool EqualsAcceptsNull<TKey, TValue>(this KeyValuePair<TKey, TValue> left, KeyValuePair<TKey, TValue> right)
        {
            return Equals(left.Key, right.Key) && Equals(left.Value, right.Value);
        }
    }
}
