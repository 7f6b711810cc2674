/*
 * Joins the bound value and the converter parameter with an underscore, so value "Save" with
 * parameter "Btn" gives "Save_Btn" and a null value gives "_Btn".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters;

public class AutomationIdSuffixConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return $"{value}_{parameter}";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
