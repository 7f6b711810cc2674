using System;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    /// <summary>
    /// A cell that can't be converted; Row and Cell are 1-based, as the serializer passes them.
    /// </summary>
    public class CsvParseException : Exception
    {
        public CsvParseException(string message) : base(message)
        {
        }

        public CsvParseException(int row, int cell, Exception innerException)
            : base($"CSV parse error in row {row}, cell {cell}", innerException)
        {
            Row = row;
            Cell = cell;
        }

        public int Row { get; }

        public int Cell { get; }
    }
}
