using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Limits.Converters;

/// <summary>
/// Liefert zu einer Zelle der Limits-Tabelle die jeweilige Eigenschaft der wertetragenden Komponenten [CalculationResult]
/// </summary>
public class CellDetailsTypeConverter : IValueConverter
{
	#region Constants

	/// <summary>
	/// Benannte Eigenschaft, die ihn der ConverterParameter übergeben werden kann
	/// </summary>
	public const string Value = "Value";

	/// <summary>
	/// Benannte Eigenschaft, die ihn der ConverterParameter übergeben werden kann
	/// </summary>
	public const string Completed = "Completed";

	/// <summary>
	/// Benannte Eigenschaft, die ihn der ConverterParameter übergeben werden kann
	/// </summary>
	public const string IsSummary = "IsSummary";

	/// <summary>
	/// Benannte Eigenschaft, die ihn der ConverterParameter übergeben werden kann
	/// </summary>
	public const string IsEditable = "IsEditable";

	#endregion


	#region Methods

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Prüfung muss vorhanden sein, da beim Hinzufügen zur LimitTabelle vom Designer-Viewmodel aufgerufen wird und das übergebene 'value' null ist
		if (value is not DataGridCell currentCell)
		{
			// A null value, seen when the designer view model adds the cell to the limits table,
			// falls back to a neutral default for the requested property.
			return DefaultValue(parameter.ToString());
		}

		// DataContext der übergebenen Zelle enthält die aktuelle Zeile
		if (currentCell.DataContext is not DataRowView currentRow)
		{
			return DefaultValue(parameter.ToString());
		}

		// Aus der aktuellen Zeile wird der Zellennhalt der aktuellen Spalte wiederum in ein View verwandelt und hinzugefügt
		if (currentRow[currentCell.Column.SortMemberPath] is not CalculationResult result)
		{
			return DefaultValue(parameter.ToString());
		}

		switch (parameter.ToString())
		{
			case Value:
				// Bei Summen und Betriebsdaten wird hier eine Ausnahme geworfen
				return result.ValueWithUnit.AsLimitsDisplayValue(culture);
			case Completed:
				// The "not completed" marker is visible while the calculation is incomplete.
				return result.IsCompleted ? Visibility.Collapsed : Visibility.Visible;
			case IsSummary:
				return result.IsSummary;
			default:
				// IsEditable has a default value but no case here, so with a real
				// CalculationResult it throws.
				throw new NotImplementedException();
		}
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Returns the value type each parameter's binding expects: an empty string, Visible, false, or
	/// null for unknown names.
	/// </summary>
	private static object DefaultValue(string returnType)
	{
		switch (returnType)
		{
			case Value:
				return string.Empty;
			case Completed:
				return Visibility.Visible;
			case IsSummary:
			case IsEditable:
				return false;
			default:
				return null;
		}
	}

	#endregion
}
