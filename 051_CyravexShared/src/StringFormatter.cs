/*
 * Fills parameters into text in two ways. Format doubles each brace group whose first character
 * after '{' is not a digit, passes the result to string.Format, and returns the untouched format
 * if that throws. SimpleFormat replaces each {i} token with plain text.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Cyravex.Shared;

public static class StringFormatter
{
    /// <summary>
    /// Matches '{', one non-digit, then everything up to the next '}': "{name}" matches, but "{0}"
    /// and "{0:N2}" do not.
    /// </summary>
    private static readonly Regex NonFormatPattern = new("({\\D{1}[^}]*})");

    public static string Format(string format, params object[]? parameters)
    {
        // With no parameters the format is returned as is, so doubled braces such as "{{" stay
        // doubled.
        if (parameters == null || parameters.Length == 0)
        {
            return format;
        }

        try
        {
            // Escape doubles non-index brace groups and string.Format collapses them again, so
            // the literal groups come through unchanged and the inserted values stay as given.
            return string.Format(Escape(format), parameters);
        }
        catch (FormatException)
        {
            return format;
        }
    }

    public static string SimpleFormat(this string baseString, params object?[]? parameter)
    {
        if (string.IsNullOrEmpty(baseString))
        {
            return string.Empty;
        }

        parameter ??= [];

        var builder = new StringBuilder(baseString);

        for (var index = 0; index < parameter.Length; index++)
        {
            // Replaces every occurrence in index order, so "{0}/{0}" with ["a"] gives "a/a". A
            // null element inserts nothing, and a value that contains a later token such as "{1}"
            // is itself replaced.
            builder.Replace($"{{{index}}}", parameter[index]?.ToString() ?? string.Empty);
        }

        return builder.ToString();
    }

    private static string Escape(string formatString)
        => NonFormatPattern.Replace(formatString, match => "{" + match.Groups[0]?.ToString() + "}");

    private static string Unescape(string formatted) => formatted.Replace("{{", "{").Replace("}}", "}");
}
