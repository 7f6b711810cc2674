using System.Text;

namespace Cyravex.IO
{
    /// <summary>
    /// Builds CSV writers and readers: columns are added to a writer, its items collected, and the
    /// content finished into its file or into a stream.
    /// </summary>
    public class CsvService : ICsvService
    {
        public void CreateCsvColumn<TItem>(CsvWriter<TItem> csvWriter, string headerText, Func<TItem, string> func)
        {
            csvWriter.AddColumn(headerText, func);
        }

        public CsvReader CreateCsvReader(string fileName, bool withHeader, string csvElementSeperator = null)
        {
            return CsvReader.CreateCsvReader(fileName, withHeader, csvElementSeperator);
        }

        public CsvWriter<TItem> CreateCsvWriter<TItem>(string fileName, bool withHeader, string csvElementSeperator = null)
        {
            return new CsvWriter<TItem>(fileName, withHeader, csvElementSeperator);
        }

        public void FinishCsvWriter<TItem>(CsvWriter<TItem> csvWriter, Encoding encoding)
        {
            csvWriter.WriteFile(encoding);
        }

        public void WriteCsvFileContent<TItem>(CsvWriter<TItem> csvWriter, IEnumerable<TItem> items)
        {
            csvWriter.AddItems(items);
        }

        /// <summary>
        /// Returns the content (UTF-8) in a stream positioned at its start.
        /// </summary>
        public Stream WriteCsvStream<TItem>(CsvWriter<TItem> csvWriter, IEnumerable<TItem> items)
        {
            csvWriter.AddItems(items);
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true);
            csvWriter.Write(writer);
            writer.Dispose();
            stream.Position = 0;
            return stream;
        }
    }
}
