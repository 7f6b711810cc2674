/*
 * Picks the DataContext for a compare-grid cell from three bound values: the second must be the
 * DataGridCell and the third the CompareGridView. The first display column keeps the cell's own
 * context, the property row. Any other column is resolved through the view by row index and column
 * index, and the result is null when the cell, row or view cannot be found.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views.Controls
{
	/// <summary>
	/// Converter for binding a DataGridCell's DataContext to its parent CompareItem.
	/// </summary>
	internal class CellDataContextConverter : IMultiValueConverter
	{
		/// <summary>
		/// Converts the DataContext of a cell of the compare grid.
		/// </summary>
		#region IMultiValueConverter Members

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values == null || values.Length != 3)
			{
				return null;
			}

			if (!( values[1] is DataGridCell targetCell ))
			{
				return null;
			}

			if (targetCell.Column.DisplayIndex == 0)
			{
				return targetCell.DataContext;
			}

			DataGridRow dataGridRow = DependencyObjectHelper.TryFindParent<DataGridRow>(targetCell);
			if (dataGridRow == null)
			{
				return null;
			}

			// Column 0 holds property names, so item columns are shifted by one. For example, row
			// 3 in display column 2 asks for property 3 of compare item 1.
			return ( values[2] as CompareGridView )?.GetCompareItemProperty(dataGridRow.GetIndex(), targetCell.Column.DisplayIndex - 1);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
