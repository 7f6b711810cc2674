/*
 * Splits raw CSV lines into fields, treating double-quoted stretches as opaque so delimiters
 * inside quotes don't split them. CsvFileReader calls GetSepperatorChar once on the first line and
 * Tokenize on every line. Tokenize splits each line, then trims each field and removes its quotes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    internal static class CsvTokenizer
    {
        public static string[] Tokenize(string row, char sepperator)
        {
            return row.SplitByToken(sepperator).Select(RemoveQoutes).ToArray();
        }

        /// <summary>
        /// Returns whichever of tab, semicolon or comma appears first outside quotes, so for
        /// "a,b";c it returns ';'. A line with none of them, such as a single-column header,
        /// throws.
        /// </summary>
        public static char? GetSepperatorChar(string row)
        {
            var insideQuotes = false;
            for (var i = 0; i < row.Length; i++)
            {
                if (row[i] == '"')
                {
                    insideQuotes = !insideQuotes;
                }

                if (insideQuotes)
                {
                    continue;
                }

                if (row[i] == '\t')
                {
                    return '\t';
                }

                if (row[i] == ';')
                {
                    return ';';
                }

                if (row[i] == ',')
                {
                    return ',';
                }
            }

            throw new CsvException("Column delimiter couldn't be determined");
        }
        
        /// <summary>
        /// Always yields the text after the last delimiter, so "a,b," gives a, b and an empty
        /// field.
        /// </summary>
        private static IEnumerable<string> SplitByToken(this string str, char sepperator)
        {
            var p = 0;
            var inQuotes = false;
            for (var i = 0; i < str.Length; i++)
            {
                if (str[i] == '"')
                {
                    inQuotes = !inQuotes;
                }

                if (inQuotes || (str[i] != sepperator))
                {
                    continue;
                }

                yield return str.Substring(p, i - p);
                p = i + 1;
            }

            yield return str.Substring(p);
        }

        /// <summary>
        /// Trims before removing quotes, so a quoted " a " keeps its inner spaces. Every quote is
        /// removed, including doubled ones inside a field.
        /// </summary>
        private static string RemoveQoutes(this string input)
        {
            return input.Trim().Replace("\"", "");
        }
    }
}
