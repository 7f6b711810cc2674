/*
 * Wraps a DataTable for printing with column-header and grid-line flags, both on by default; the
 * table is fixed after construction.
 */
using System.Data;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects
{
    public class PrintDataTable
    {
        public PrintDataTable(DataTable table)
        {
            Table = table;
            ShowColumnHeaders = true;
            ShowGridLines = true;
        }

        public bool ShowColumnHeaders { get; set; }
        public bool ShowGridLines { get; set; }
        public DataTable Table { get; private set; }
    }
}
