using System.Globalization;
using C1.WPF.Excel;
using Cyravex.IO.Excel;

namespace Cyravex.Windows.Extensions.ComponentOne.Excel;

/// <summary>
/// Service for handling excel documents, by using the external api of ComponentOne framework
/// </summary>
public class ExcelService : IExcelSerivce
{
    /// <summary>
    /// Reads values from cells of a given sheet and returns them.
    /// </summary>
    /// <param name="sheet">
    /// Sheet from which the values of the cells (cell-values) should get loaded
    /// </param>
    /// <param name="row">
    /// Defines the row in the sheet to start reading
    /// </param>
    /// <param name="column">
    /// Defines the column in the sheet to start reading
    /// </param>
    /// <param name="rowCount">
    /// How much rows of the sheet should read
    /// </param>
    /// <param name="columnCount">
    /// How much columns of the sheet should be read
    /// </param>
    /// <returns>
    /// A two dimensional string array, containing the texts of the read cells.
    /// </returns>
    public string[,] ReadDataFromSheet(ExcelSheetInfo sheet, int row, int column, int rowCount = 1, int columnCount = 1)
    {
        // Only sheets produced by this service carry an XLSheet; any other ExcelSheetInfo yields
        // an empty 0x0 array instead of an exception.
        var xls = (sheet as XlSheetInfo)?.Sheet;
        if (xls == null) {
            return new string[0,0];
        }

        var result = new string[rowCount, columnCount];
        for (var i = 0; i < rowCount; i++)
        {
            for (var o = 0; o < columnCount; o++)
            {
                // Indices are offsets from the start cell, so row 2, column 3 with a 2x2 block
                // reads cells [2..3, 3..4].
                var val = xls[i + row, o + column].Text;
                // Cells with no text become empty strings, so callers never see null entries.
                result[i, o] = val?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
            }
        }

        return result;
    }

    /// <inheritdoc />
    public ExcelFileInfo? ReadFileInfo(string fileName)
    {
        // Only IO failures are turned into null; other exceptions from opening or loading
        // propagate.
        try {
            using var stream = System.IO.File.OpenRead(fileName);
            return ReadFileInfo(stream);
        } catch (System.IO.IOException) {
            return null;
        }
    }
    
    /// <inheritdoc />
    public ExcelFileInfo? ReadFileInfo(System.IO.Stream stream)
    {
        try {
            var book = new C1XLBook();
            // The stream is always parsed as OpenXml, so older binary workbooks are not read as
            // such here.
            book.Load(stream, FileFormat.OpenXml, true);
            return new ExcelFileInfo(
                book.Sheets.Cast<XLSheet>()
                           .Select(s => new XlSheetInfo(s))
            );
        } catch (System.IO.IOException) {
            return null;
        }
    }
    
    /// <summary>
    /// Keeps the loaded sheet so ReadDataFromSheet can read cells from the same book later.
    /// </summary>
    private sealed class XlSheetInfo : ExcelSheetInfo
    {
        public XlSheetInfo(XLSheet sheet)
            : base(sheet.Name, sheet.Rows.Count, sheet.Columns.Count)
        {
            Sheet = sheet;
        }

        internal XLSheet Sheet { get; }
    }
}
