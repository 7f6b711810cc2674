namespace Cyravex
{
    /// <summary>
    /// Trimming of whole strings (the framework trims single characters).
    /// </summary>
    public static class StringTrimExtension
    {
        /// <summary>
        /// Removes every trailing occurrence of <paramref name="trimString"/>, e.g. "a;b;;" trimmed by
        /// ";" gives "a;b". An empty trim string changes nothing.
        /// </summary>
        public static string TrimEnd(this string value, string trimString)
        {
            if (value == null || string.IsNullOrEmpty(trimString))
            {
                return value;
            }

            while (value.EndsWith(trimString, StringComparison.Ordinal))
            {
                value = value.Substring(0, value.Length - trimString.Length);
            }

            return value;
        }
    }
}
