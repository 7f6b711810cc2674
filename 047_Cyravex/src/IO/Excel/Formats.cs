namespace Cyravex.IO.Excel
{
    public enum Formats
    {
        /// <summary>
        /// Shape of data read from a sheet: a data table or a two-dimensional array.
        /// </summary>
        DataTable,
        TwoDimensionArray,

        // the name the excel file reader uses
        TwoDimensionalArray = TwoDimensionArray,
    }
}
