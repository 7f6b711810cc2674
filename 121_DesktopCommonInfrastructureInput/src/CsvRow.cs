/*
 * Holds one record as an array of field strings. It is built either by tokenizing a raw line with
 * a given delimiter or from ready-made fields, and offers indexed, enumerable and ranged access to
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    public class CsvRow : IEnumerable<string>
    {
        private readonly string[] _contents;

        public CsvRow(string inputRow, char delimiter)
        {
            // An empty line is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(inputRow))
            {
                throw new ArgumentNullException("inputRow");
            }

            _contents = CsvTokenizer.Tokenize(inputRow, delimiter);
        }

        public CsvRow(params string[] fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }

            _contents = fields;
        }

        public CsvRow(IEnumerable<string> fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }

            _contents = fields.ToArray();
        }

        /// <summary>
        /// The end column is exclusive: ExtractRange(2, 5) skips two fields and takes three, giving
        /// columns 2, 3 and 4.
        /// </summary>
        public CsvRow ExtractRange(int startColumn, int endColumn)
        {
            endColumn -= startColumn;
            return new CsvRow(_contents.Skip(startColumn).Take(endColumn));
        }

        /// <summary>
        /// Throws for an index at or past ColumnCount, so callers check ColumnCount first.
        /// </summary>
        public string this[int i] => _contents[i];

        #region IEnumerable Members

        public IEnumerator<string> GetEnumerator()
        {
            for (var i = 0; i < _contents.Length; i++)
            {
                yield return _contents[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _contents.GetEnumerator();
        }

        #endregion

        public int ColumnCount => _contents.Length;
    }
}
