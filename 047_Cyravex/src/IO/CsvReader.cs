/*
 * Parses delimited text character by character into records and loads them into a DataTable whose
 * columns are all strings. The factories only capture how to open a reader, so every GetCsvContent
 * call opens and reads the source again. ReadRecords yields one list of fields per line.
 * GetCsvContent uses the first list as column names when WithHeader is set and adds further
 * columns whenever a record is longer than the table.
 */
using System.Data;
using System.Globalization;
using System.Text;

namespace Cyravex.IO
{
    /// <summary>
    /// Reads a CSV file into a <see cref="DataTable" />; the first line gives the column names when
    /// the file has a header (else the columns are Column1, Column2, ...). Quoted fields may hold
    /// the separator, doubled quotes and line breaks.
    /// </summary>
    public class CsvReader
    {
        internal const string DefaultSeparator = ";";

        /// <summary>
        /// A new reader is opened on each call to GetCsvContent, and that call disposes it.
        /// </summary>
        private readonly Func<TextReader> _openReader;

        private CsvReader(Func<TextReader> openReader, bool withHeader, string separator)
        {
            _openReader = openReader;
            WithHeader = withHeader;
            CsvElementSeperator = separator;
        }

        public string CsvElementSeperator { get; }

        public bool WithHeader { get; }

        /// <summary>
        /// Without a separator the list separator of <paramref name="localeForCsv" /> is used, and
        /// without that a semicolon.
        /// </summary>
        public static CsvReader CreateCsvReader(string sourceFile, bool withHeader, string csvElementSeperator = null, CultureInfo localeForCsv = null)
        {
            if (string.IsNullOrEmpty(sourceFile))
            {
                throw new ArgumentNullException(nameof(sourceFile));
            }

            return new CsvReader(() => new StreamReader(sourceFile, Encoding.UTF8, true), withHeader, Separator(csvElementSeperator, localeForCsv));
        }

        public static CsvReader CreateCsvReader(Stream stream, bool withHeader, string csvElementSeperator = null, CultureInfo localeForCsv = null)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            // The final argument keeps the stream open when the reader is disposed, so the caller
            // still owns it. Byte order marks are detected, and UTF-8 is used otherwise.
            return new CsvReader(() => new StreamReader(stream, Encoding.UTF8, true, 1024, true), withHeader, Separator(csvElementSeperator, localeForCsv));
        }

        private static string Separator(string separator, CultureInfo locale)
        {
            if (!string.IsNullOrEmpty(separator))
            {
                return separator;
            }

            // An explicit separator wins. Otherwise the culture's list separator is used, and with
            // no culture a semicolon.
            return locale?.TextInfo.ListSeparator ?? DefaultSeparator;
        }

        public DataTable GetCsvContent()
        {
            var table = new DataTable();
            using (var reader = _openReader())
            {
                var first = true;
                foreach (var fields in ReadRecords(reader))
                {
                    if (first && WithHeader)
                    {
                        foreach (var name in fields)
                        {
                            // DataTable rejects duplicate column names, so a header that repeats a
                            // name throws here.
                            table.Columns.Add(name);
                        }

                        first = false;
                        continue;
                    }

                    first = false;
                    // A record longer than the table adds numbered columns. With header "a;b" and
                    // record "1;2;3", a third column "Column3" is added. A shorter record leaves
                    // its trailing cells empty.
                    while (table.Columns.Count < fields.Count)
                    {
                        table.Columns.Add("Column" + (table.Columns.Count + 1));
                    }

                    table.Rows.Add(fields.Cast<object>().ToArray());
                }
            }

            return table;
        }

        private IEnumerable<List<string>> ReadRecords(TextReader reader)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            var inQuotes = false;
            var any = false;
            int c;
            while ((c = reader.Read()) >= 0)
            {
                var ch = (char)c;
                any = true;
                if (inQuotes)
                {
                    if (ch == '"')
                    {
                        // Inside quotes, a doubled quote stands for one literal quote, and a
                        // single quote ends the quoted part.
                        if (reader.Peek() == '"')
                        {
                            field.Append('"');
                            reader.Read();
                        }
                        else
                        {
                            inQuotes = false;
                        }
                    }
                    else
                    {
                        field.Append(ch);
                    }
                }
                else if (ch == '"')
                {
                    // A quote opens a quoted part anywhere outside quotes, and the quote itself is
                    // not kept.
                    inQuotes = true;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    // "\r\n" counts as one line end. A blank line still yields a record with one
                    // empty field.
                    if (ch == '\r' && reader.Peek() == '\n')
                    {
                        reader.Read();
                    }

                    fields.Add(field.ToString());
                    yield return fields;
                    // A fresh list is started because the one just yielded belongs to the
                    // consumer.
                    fields = new List<string>();
                    field.Clear();
                    any = false;
                }
                else
                {
                    field.Append(ch);
                    // The separator is found by checking the end of the growing field, which also
                    // works for separators of several characters. For x;"a;b";y, the field reaches
                    // "a;b;" after the closing quote, drops the trailing ";", and stores "a;b".
                    if (field.Length >= CsvElementSeperator.Length && field.ToString().EndsWith(CsvElementSeperator, StringComparison.Ordinal))
                    {
                        field.Length -= CsvElementSeperator.Length;
                        fields.Add(field.ToString());
                        field.Clear();
                    }
                }
            }

            // Text after the last line end still forms a final record, while a file that ends with
            // a line end adds no empty record.
            if (any)
            {
                fields.Add(field.ToString());
                yield return fields;
            }
        }
    }
}
