using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views.Controls
{

	/// <summary>
	/// Converter for data context conversion  from compareitem to header item.
	/// </summary>
	internal class HeaderDataContextConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Members

		/// <summary>
		/// Converts the DataContext of a column header.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values == null || values.Length != 2)
			{
				return null;
			}

			// Sender  is current header
			// All comparing compareItems are members of the target CompareGridView 
			if ( !( values[0] is DataGridColumnHeader targetCell ) )
			{
				return null;
			}

			// Column 0 yields index -1, which ElementAt rejects, so the header template must not
			// be used on the properties column.
			return ( values[1] as CompareGridView )?.GetCompareItems(targetCell.DisplayIndex - 1);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
