using System;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    /// <summary>
    /// A CSV file that can't be read or whose header doesn't fit the target type.
    /// </summary>
    public class CsvException : Exception
    {
        public CsvException(string message) : base(message)
        {
        }

        public CsvException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
