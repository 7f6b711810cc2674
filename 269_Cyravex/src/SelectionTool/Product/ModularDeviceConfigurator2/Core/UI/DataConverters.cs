/*
 * Value converters for WPF bindings, turning bound values into display text, a padding string and
 * background brushes. Where localized text is needed, the product and locale services come from
 * the service locator. No converter here supports ConvertBack, so each can be used only in one-way
 * bindings.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI;

public class DoNothingConverter : IValueConverter
{
	/// <summary>
	/// Passes the value through unchanged.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value;

	public object
		ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotImplementedException();
}

public class MlfbTextConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Null in gives null out. Null is also returned when either service is missing, so the
		// binding shows nothing.
		if (value == null)
			return null;

		var serviceLocator = ServiceLocator.Current;

		var productService = serviceLocator.GetInstance<IProductService>();
		if (productService == null)
			return null;

		var localeService = serviceLocator.GetInstance<ILocaleAppComponent>();
		if (localeService == null)
			return null;

		var mlfb = value.ToString();
		// Gives the product service's text for the number, then the number in parentheses: text T
		// for number N yields "T (N)".
		return $"{productService.GetIdText(mlfb, localeService.CurrentCulture, false)} ({mlfb})";
	}

	public object
		ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotImplementedException();
}

public class NestingToLeftPaddingConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// A missing or unparsable parameter leaves the factor at 0, so there is no padding. The
		// parsing uses the current culture.
		var nestingFactor = 0d;
		if (parameter != null)
			double.TryParse(parameter.ToString(), out nestingFactor);

		// The value must be a boxed int, or the cast throws. Nesting level 2 with parameter "15"
		// gives "30 0 0 0", a left-only margin of 30.
		var left = (int)value * nestingFactor;
		return $"{left} 0 0 0";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}

public class TechnicalRowHeaderBackgroundConverter : IMultiValueConverter
{
	public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
	{
		// (DataGrid Cell) Item-Zeile
		var dataRowView = values[0] as DataRowView;
		// (DataGrid Cell) Column
		var dataGridCellColumn = values[1] as DataGridColumn;
		// Returns null, not a brush, when the bound values are not a DataRowView and a
		// DataGridColumn.
		if (dataRowView == null || dataGridCellColumn == null)
			return null;

		// The column's SortMemberPath names the DataRowView field that holds the row header
		// object.
		var rowItem =
			dataRowView[dataGridCellColumn.SortMemberPath] as
				TechnicalCompareRowHeader;
		// Cells that hold no TechnicalCompareRowHeader stay transparent. Header rows get the
		// darker gray and all other rows the lighter gray.
		if (rowItem == null)
			return Brushes.Transparent;

		if (rowItem.IsHeaderType)
			return new BrushConverter().ConvertFrom("#FFA3A3A3") as SolidColorBrush;

		return new BrushConverter().ConvertFrom("#FFCCCCCC") as SolidColorBrush;
	}

	public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) =>
		throw new NotImplementedException();
}
