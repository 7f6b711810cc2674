// A plain grid of text cells with named columns (missing from the tree; the modular-device configurator's pin
// assignment builds one and converts it to a DataTable).
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Data
{
    public class Table
    {
        public Table(int rowCount, IEnumerable<string> columnNames)
        {
            Columns = columnNames.Select(name => new TableColumn(name)).ToList();
            Rows = Enumerable.Range(0, rowCount).Select(_ => new TableRow(Columns.Count)).ToList();
        }

        public IList<TableColumn> Columns { get; }

        public IList<TableRow> Rows { get; }

        public void SetCellContent(int rowIndex, int columnIndex, string content)
        {
            Rows[rowIndex].ColumnsContent[columnIndex] = content;
        }
    }

    public class TableColumn
    {
        public TableColumn(string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; }
    }

    public class TableRow
    {
        public TableRow(int columnCount)
        {
            ColumnsContent = new string[columnCount];
        }

        public string[] ColumnsContent { get; }
    }
}
