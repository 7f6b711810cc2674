/*
 * Cleans the value before the base converter sees it: its text loses all spaces, then slashes and
 * parentheses, so "A / (B)" becomes "AB". Null stays null and an empty string stays empty.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Converters;

internal class ProgramTextConverter : Cyravex.Talnedor.Base.UserSelection.Engine.Converters.ProgramTextConverter
{
	public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var newValue = value?.ToString();

		if (!string.IsNullOrEmpty(newValue))
		{
			newValue = newValue.Replace(" ", "");
			// Slashes and parentheses are removed.
			newValue = Regex.Replace(newValue, @"[/()]+", "");
		}

		return base.Convert(newValue, targetType, parameter, culture);
	}
}
