/*
 * Adds ReplaceFirst, which swaps only the first ordinal match: "a.b.c" with "." to "-" gives
 * "a-b.c".
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

public static class StringExtensions
{
    public static string ReplaceFirst(this string text, string search, string replace)
    {
        int pos = text.IndexOf(search, StringComparison.Ordinal);
        if (pos < 0)
        {
            return text;
        }

        return text[..pos] + replace + text[(pos + search.Length)..];
    }
} 
