/*
 * Base for sheet descriptions that fixes a sheet's name and its row and column counts at
 * construction.
 */
namespace Cyravex.IO.Excel
{
    public abstract class ExcelSheetInfo
    {
        protected ExcelSheetInfo(string name, int rows, int columns)
        {
            this.Name = name;
            this.Rows = rows;
            this.Columns = columns;
        }

        public int Columns { get; }
        public string Name { get; }
        public int Rows { get; }
    }
}
