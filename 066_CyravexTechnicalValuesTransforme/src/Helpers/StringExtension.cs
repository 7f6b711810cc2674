/*
 * Reverses the characters of a string as an extension method, returning an empty string for null
 * or empty input.
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Helpers;

public static class StringExtension
{
    public static string Reverse(this string source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return string.Empty;
        }

        var charArray = source.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }
}
