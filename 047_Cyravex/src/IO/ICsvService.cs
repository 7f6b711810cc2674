/*
 * Contract for CSV input and output. A writer is created for a file, with or without a header and
 * with an optional separator. Columns are added to it, each pairing header text with a function
 * that turns an item into a cell string. The writer is then filled from items, either into the
 * file or into a returned stream, and finished with an encoding. Readers are created separately
 * for a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Cyravex.IO
{
    public interface ICsvService
    {
        void CreateCsvColumn<TItem>(CsvWriter<TItem> csvWriter, string headerText, Func<TItem, string> func);

        CsvReader CreateCsvReader(string fileName, bool withHeader, string csvElementSeperator = null);

        CsvWriter<TItem> CreateCsvWriter<TItem>(string fileName, bool withHeader, string csvElementSeperator = null);

        void FinishCsvWriter<TItem>(CsvWriter<TItem> csvWriter, Encoding encoding);

        void WriteCsvFileContent<TItem>(CsvWriter<TItem> csvWriter, IEnumerable<TItem> items);

        Stream WriteCsvStream<TItem>(CsvWriter<TItem> csvWriter, IEnumerable<TItem> items);
    }
}
