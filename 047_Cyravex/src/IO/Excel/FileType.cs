namespace Cyravex.IO.Excel
{
    public enum FileType
    {
        /// <summary>
        /// Source or target format: CSV, Excel file or Excel stream.
        /// </summary>
        Csv,
        Excel,
        ExcelStream,

        // the names the excel file reader and writer use
        CSV = Csv,
        Stream = ExcelStream,
    }
}
