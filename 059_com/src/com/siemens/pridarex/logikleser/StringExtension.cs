/*
 * Replaces only the first occurrence of search and returns text unchanged when it is absent; this
 * IndexOf overload compares using the current culture.
 */
using System;


namespace com.siemens.pridarex.logikleser
{
    public static class StringExtension
    {
        public static string ReplaceFirst(this string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
    }
}
