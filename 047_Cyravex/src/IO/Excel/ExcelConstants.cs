/*
 * Constant holder for Excel work; its one member names a default worksheet.
 */
namespace Cyravex.IO.Excel
{
    public struct ExcelConstants
    {
        public const string DefaultSheetName = "Table1";
    }
}
