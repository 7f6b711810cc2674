namespace Cyravex.IO.Excel
{
    /// <summary>
    /// An Excel result or operation is not valid.
    /// </summary>
    public class ExcelException : Exception
    {
        public ExcelException(string message) : base(message)
        {
        }

        public ExcelException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
