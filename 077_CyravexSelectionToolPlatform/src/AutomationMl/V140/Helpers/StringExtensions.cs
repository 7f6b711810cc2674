/*
 * Replaces only the first ordinal match of a search string, returning the text unchanged when
 * there is no match.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers
{
    public static class StringExtensions
    {
        public static string ReplaceFirst(this string text, string search, string replace)
        {
            int pos = text.IndexOf(search, System.StringComparison.Ordinal);
            if (pos < 0)
            {
                return text;
            }

            // Example: "a-b-b" with "b" replaced by "x" gives "a-x-b".
            return text[..pos] + replace + text[(pos + search.Length)..];
        }
    }
}
