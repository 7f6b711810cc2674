// Added for the build: selects a data grid cell by row and column, as the load cycle tables of 172 do on a cell move.
using System.Windows.Controls;

namespace Desktop.Common.UI.Extensions
{
    public static class DataGridExtensions
    {
        /// <summary>Makes the cell at the given row and column current and selects it; indexes outside the grid are ignored.</summary>
        public static void SelectCellByIndex(this DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGrid.Items.Count || columnIndex < 0 || columnIndex >= dataGrid.Columns.Count)
            {
                return;
            }

            var cell = new DataGridCellInfo(dataGrid.Items[rowIndex], dataGrid.Columns[columnIndex]);
            dataGrid.CurrentCell = cell;
            if (dataGrid.SelectionUnit == DataGridSelectionUnit.FullRow)
            {
                dataGrid.SelectedIndex = rowIndex;
            }
            else
            {
                dataGrid.SelectedCells.Clear();
                dataGrid.SelectedCells.Add(cell);
            }
        }
    }
}
