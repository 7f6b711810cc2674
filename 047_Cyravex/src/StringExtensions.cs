// String helpers that the selection tool's order list, compare grid and configurators call (missing from the first commit).
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Cyravex
{
    public static class StringExtensions
    {
        /// <summary>The text repeated the given number of times (empty for a count below one).</summary>
        public static string Repeat(string text, int count)
        {
            if (string.IsNullOrEmpty(text) || count <= 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder(text.Length * count);
            for (var i = 0; i < count; i++)
            {
                builder.Append(text);
            }

            return builder.ToString();
        }

        /// <summary>The digits of the text in their order, e.g. "1.234 pcs" gives "1234"; "0" when it holds none.</summary>
        public static string ExtractDigits(this string text)
        {
            var digits = new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
            return digits.Length == 0 ? "0" : digits;
        }

        /// <summary>
        /// Formats the text with the arguments (current culture). On a format error the result is the unformatted text
        /// and false is returned.
        /// </summary>
        public static bool TryFormat(this string format, out string result, params object[] args)
        {
            if (format == null)
            {
                result = null;
                return false;
            }

            try
            {
                result = string.Format(CultureInfo.CurrentCulture, format, args);
                return true;
            }
            catch (FormatException)
            {
                result = format;
                return false;
            }
        }
    }
}
