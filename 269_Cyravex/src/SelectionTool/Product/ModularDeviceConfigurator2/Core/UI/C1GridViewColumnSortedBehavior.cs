/*
 * Attached behavior for a C1DataGrid. Setting IsColumnSortingEnabled hooks the grid's SortChanged
 * and KeyDown events. After a sort, the sorted column's name and direction are written into the
 * ColumnSorting and SortDirection attached properties on the grid, where bindings can read them.
 * On Ctrl+C, the selected cells are gathered column by column into a DataTable. That table goes to
 * the clipboard as CSV text through an IClipboard instance from the service locator.
 */
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using C1.WPF.DataGrid;
using Cyravex.Collections;
using Cyravex.Data;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Clipboard;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI;

public class C1GridViewColumnSortedBehavior
{
	public static readonly DependencyProperty ColumnSortingProperty =
		DependencyProperty.RegisterAttached("ColumnSorting", typeof(string), typeof(C1GridViewColumnSortedBehavior),
			new UIPropertyMetadata(string.Empty));

	public static readonly DependencyProperty SortDirectionProperty =
		DependencyProperty.RegisterAttached("SortDirection", typeof(string), typeof(C1GridViewColumnSortedBehavior),
			new UIPropertyMetadata(string.Empty));

	public static readonly DependencyProperty IsColumnSortingEnabledProperty =
		DependencyProperty.RegisterAttached("IsColumnSortingEnabled", typeof(bool),
			typeof(C1GridViewColumnSortedBehavior),
			new PropertyMetadata(OnIsEnabledChanged));


	public static string GetColumnSorting(DependencyObject obj) => (string)obj.GetValue(ColumnSortingProperty);

	public static bool GetIsColumnSortingEnabled(UIElement element) =>
		(bool)element.GetValue(IsColumnSortingEnabledProperty);

	public static string GetSortDirection(DependencyObject obj) => (string)obj.GetValue(SortDirectionProperty);

	private static void OnGridViewSorted(object sender, DataGridSortChangedEventArgs dataGridSortChangedEventArgs)
	{
		if (!(sender is C1DataGrid))
			return;

		var sortedColumns = dataGridSortChangedEventArgs.NewSortedColumns;

		if (sortedColumns == null)
			return;

		// Both loops overwrite the same single-valued properties, so with several sorted columns
		// only the last column's name and direction remain.
		sortedColumns.ForEach(sortedColumn => SetColumnSorting((DependencyObject)sender, sortedColumn.Column.Name));
		sortedColumns.ForEach(sortedColumn =>
			SetSortDirection((DependencyObject)sender, sortedColumn.Column.SortState.Direction.ToString()));
	}

	private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (!(d is C1DataGrid dataGrid))
			return;

		// Handlers are added on every change of the property, including a change to false, and
		// nothing here removes them.
		dataGrid.SortChanged += OnGridViewSorted;
		dataGrid.KeyDown     += OnKeyDown;
	}

	private static void OnKeyDown(object sender, KeyEventArgs args)
	{
		var dataGrid = sender as C1DataGrid;
		if (dataGrid == null)
			return;

		// Modifiers must equal Control exactly, so Ctrl+Shift+C or Ctrl+Alt+C does not copy.
		if (args.Key != Key.C || Keyboard.Modifiers != ModifierKeys.Control)
			return;

		var dataTable    = new DataTable();
		var selectedCols = new System.Collections.Generic.List<IGrouping<DataGridColumn, DataGridCell>>();
		// Columns whose selected cells all have null Text are left out. Each kept column becomes
		// one unnamed DataColumn, in the order the grouping yields them.
		foreach (var grouping in dataGrid.Selection.SelectedCells.GroupBy(cell => cell.Column))
			if (!grouping.All(cell => cell.Text == null))
			{
				dataTable.Columns.Add(new DataColumn());
				selectedCols.Add(grouping);
			}

		if (selectedCols.Any())
		{
			// The row count is the largest group: 3 selected cells in column A and 2 in B give 3
			// rows, and B's third cell stays DBNull.
			var rowCount = selectedCols.Max(item => item.Count());

			for (var i = 0; i < rowCount; i++)
			{
				var dr = dataTable.NewRow();
				dataTable.Rows.Add(dr);
			}
		}

		for (var colSeq = 0; colSeq < selectedCols.Count; colSeq++)
		{
			var grouping = selectedCols[colSeq];

			// Cells are placed by their position inside the grouping, not by their grid row, so
			// each column's selection is packed from the top.
			for (var i = 0; i < grouping.Count(); i++)
			{
				var gridCell = grouping.ElementAt(i);
				dataTable.Rows[i][colSeq] = gridCell.Text;
			}
		}

		// With no usable selection, an empty table is still handed to the clipboard step.
		CopyDataTableToClipboard(dataTable);
	}

	private static void CopyDataTableToClipboard(DataTable table)
	{
		var clipboard = ServiceLocator.Current.GetInstance<IClipboard>();
		// If the locator returns no IClipboard, nothing is copied.
		clipboard?.SetData(ClipboardFormat.Text, table.ToCsv(true));
	}

	public static void SetColumnSorting(DependencyObject obj, string value) => obj.SetValue(ColumnSortingProperty, value);

	public static void SetIsColumnSortingEnabled(UIElement element, bool value) =>
		element.SetValue(IsColumnSortingEnabledProperty, value);

	public static void SetSortDirection(DependencyObject obj, string value) => obj.SetValue(SortDirectionProperty, value);
}
