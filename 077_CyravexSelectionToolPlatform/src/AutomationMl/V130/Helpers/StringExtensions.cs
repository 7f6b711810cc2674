/*
 * Replaces only the first ordinal match of search and returns the text unchanged when there is
 * none. For example, ReplaceFirst("a.b.c", ".", "-") gives "a-b.c".
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

public static class StringExtensions
{
    public static string ReplaceFirst(this string text, string search, string replace)
    {
        var pos = text.IndexOf(search, StringComparison.Ordinal);
        if (pos < 0)
        {
            return text;
        }

        return text.Substring(0, pos) + replace + text[(pos + search.Length)..];
    }
}
