/*
 * Reads a text file line by line and turns each non-empty line into a CsvRow. Rows are produced
 * lazily, so the file is read only as GetRows is enumerated, and the reader must stay undisposed
 * until then.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    public sealed class CsvFileReader : IDisposable
    {
        private StreamReader _csvStream;

        public CsvFileReader(string fileName)
        {
            _csvStream = File.OpenText(fileName);
        }

        public void Dispose()
        {
            if (_csvStream != null)
            {
                _csvStream.Dispose();
                _csvStream = null;
            }
        }

        public IEnumerable<CsvRow> GetRows()
        {
            // Null until the first non-empty line is seen. It is detected from that line only and
            // reused for every later line.
            char? delimiter = null;
            string line;
            do
            {
                // read a line
                try
                {
                    line = _csvStream.ReadLine();
                }
                catch (IOException i)
                {
                    // Read failures surface as CsvException, with the IOException kept as the
                    // inner exception.
                    throw new CsvException("CSV file read error", i);
                }

                // if the line is empty, ignore it and move on
                if (!string.IsNullOrEmpty(line))
                {
                    // we haven't determined delimiter yet, so we'll do it now
                    if (delimiter == null)
                    {
                        delimiter = CsvTokenizer.GetSepperatorChar(line);
                    }

                    yield return new CsvRow(line, delimiter.Value);
                }
            } while (line != null);
        }
    }
}
