using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Globalization;

namespace Cyravex.Data
{
    /// <summary>
    /// Specifies some behaviours for handling DataTable instances.
    /// </summary>
    public static class DataTableExtension
    {
        /// <summary>
        /// Represents the tabulator seperator ([TAB]).
        /// </summary>
        private const string Tabulator = "\t";

        /// <summary>
        /// Gets the current culture column seperator.
        /// </summary>
        public static string Seperator
        {
            // This is read on every call and depends on the current culture. For example, en-US
            // gives "," and de-DE gives ";".
            get { return CultureInfo.CurrentCulture.TextInfo.ListSeparator; }
        }

        /// <summary>
        /// Builds the text.
        /// </summary>
        /// <param name="sourceTable">The source table.</param>
        /// <param name="includeHeaders">A value indicating whether header is included.</param>
        /// <param name="seperator">The seperator.</param>
        /// <returns>Returns the a text according to given header and seperator.</returns>
        private static string BuildText(DataTable sourceTable, bool includeHeaders, string seperator)
        {
            var builder = new StringBuilder();

            // Column names are quoted the same way as cell values, so a header such as a"b becomes
            // "a""b".
            if (includeHeaders)
            {
                builder.AppendLine(string.Join(seperator,
                    sourceTable.Columns.Cast<DataColumn>().Select(column => QuoteValue(column.ColumnName)).ToArray()));
            }

            // Loop through all rows, and then loop through each column.                
            foreach (var array in sourceTable.Rows.Cast<DataRow>().Select(row => row.ItemArray.Select(o => QuoteValue(o.ToString())).ToArray()))
            {
                // AppendLine uses Environment.NewLine and also ends the last row, so the output
                // always ends with a line break. An empty table with headers gives only the header
                // line.
                builder.AppendLine(string.Join(seperator, array));
            }

            // Return the text.
            return builder.ToString();            
        }

        /// <summary>
        /// Quotes the value by enclosing it in double quotes and doubling contained double quotes.
        /// </summary>
        /// <param name="text">The text to quote.</param>
        /// <returns>Returns the quoted text.</returns>
        private static string QuoteValue(string text)
        {
            // ReSharper disable once StringLiteralTypo
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Projects the given datatable to text with current culture seperator.
        /// </summary>
        /// <param name="sourceTable">The source table.</param>
        /// <param name="includeHeaders">A value indicating whether header is included.</param>
        /// <returns>Returns the a CSV text <paramref name="sourceTable"/> instance.</returns>
        public static string ToCsv(this DataTable sourceTable, bool includeHeaders = true)
        {
            return BuildText(sourceTable, includeHeaders, Seperator);
        }

        /// <summary>
        /// Projects the given datatable to text with tabulator seperator.
        /// </summary>
        /// <param name="sourceTable">The source table.</param>
        /// <param name="includeHeaders">A value indicating whether header is included.</param>
        /// <returns>Returns the a text <paramref name="sourceTable"/> instance, seperated with tabulators and without double quotes.</returns>
        public static string ToTabbedText(this DataTable sourceTable, bool includeHeaders = true)
        {
            // Removing every quote also removes quotes that were part of the data. For example, a
            // cell holding 5" is written as 5.
            return BuildText(sourceTable, includeHeaders, Tabulator).Replace("\"", string.Empty);
        }
    }
}
