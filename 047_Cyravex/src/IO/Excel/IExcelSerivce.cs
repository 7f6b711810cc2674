/*
 * Reads Excel file info from a path or stream, and a block of sheet cells as strings.
 */
using System.IO;

namespace Cyravex.IO.Excel
{
    public interface IExcelSerivce
    {
        ExcelFileInfo ReadFileInfo(string fileName);

        /// <summary>
        /// Row and column counts default to 1, so omitting them reads a single cell.
        /// </summary>
        string[,] ReadDataFromSheet(ExcelSheetInfo sheet, int row, int column, int rowCount = 1, int columnCount = 1);

        ExcelFileInfo ReadFileInfo(Stream stream);
    }
}
