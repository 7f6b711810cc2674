/*
 * Turns buffered items into CSV text. AddColumn fixes the columns in call order and AddItems keeps
 * items in memory. Write, or WriteFile through it, then emits an optional header and one line per
 * item, with each field passed through Escape.
 */
using System.Text;

namespace Cyravex.IO
{
    /// <summary>
    /// Writes items as CSV: one column per <see cref="AddColumn" /> (header text and value
    /// selector), an optional header line, and fields quoted when they hold the separator, a
    /// quote or a line break.
    /// </summary>
    public class CsvWriter<TItem>
    {
        /// <summary>
        /// Insertion order is column order; each pair holds the header text and the selector that
        /// yields that column's field for an item.
        /// </summary>
        private readonly List<KeyValuePair<string, Func<TItem, string>>> _columns = new List<KeyValuePair<string, Func<TItem, string>>>();
        /// <summary>
        /// Items stay here after writing, so a second Write emits them again.
        /// </summary>
        private readonly List<TItem> _items = new List<TItem>();

        public CsvWriter(string fileName, bool withHeader, string csvElementSeperator = null)
        {
            FileName = fileName;
            WithHeader = withHeader;
            // A null or empty separator falls back to the reader's default separator.
            CsvElementSeperator = string.IsNullOrEmpty(csvElementSeperator) ? CsvReader.DefaultSeparator : csvElementSeperator;
        }

        public string CsvElementSeperator { get; }

        public string FileName { get; }

        public bool WithHeader { get; }

        public void AddColumn(string headerText, Func<TItem, string> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }

            _columns.Add(new KeyValuePair<string, Func<TItem, string>>(headerText, func));
        }

        public void AddItems(IEnumerable<TItem> items)
        {
            _items.AddRange(items);
        }

        /// <summary>
        /// Writes the header (if wanted) and the collected items.
        /// </summary>
        public void Write(TextWriter writer)
        {
            if (WithHeader)
            {
                // Header texts are escaped the same way as fields.
                writer.WriteLine(string.Join(CsvElementSeperator, _columns.Select(c => Escape(c.Key))));
            }

            foreach (var item in _items)
            {
                writer.WriteLine(string.Join(CsvElementSeperator, _columns.Select(c => Escape(c.Value(item)))));
            }

            // Flushing pushes the text into the underlying stream even when the caller keeps the
            // writer open.
            writer.Flush();
        }

        public void WriteFile(Encoding encoding)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                throw new InvalidOperationException("the csv writer has no file name");
            }

            // Passing false overwrites any existing file, and a null encoding means UTF-8.
            using (var writer = new StreamWriter(FileName, false, encoding ?? Encoding.UTF8))
            {
                Write(writer);
            }
        }

        private string Escape(string value)
        {
            // A null field from a selector is written as an empty field.
            value = value ?? string.Empty;
            if (value.Contains(CsvElementSeperator) || value.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0)
            {
                // Embedded quotes are doubled inside the surrounding quotes; for example, a"b
                // becomes "a""b".
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }

            return value;
        }
    }
}
