/*
 * Holds the sheet descriptions of one Excel file, copying the given sequence into an array once at
 * construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.IO.Excel
{
    public class ExcelFileInfo
    {
        public ExcelFileInfo(IEnumerable<ExcelSheetInfo> sheetInfos)
        {
            Sheets = sheetInfos.ToArray();
        }

        public IReadOnlyList<ExcelSheetInfo> Sheets { get; }
    }
}
