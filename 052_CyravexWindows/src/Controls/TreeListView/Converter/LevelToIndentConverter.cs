/*
 * Multiplies a tree item's integer depth by the indent width given as the converter parameter, so
 * level 2 with parameter "19" gives 38.
 */
using System;
using System.Windows.Data;

namespace Cyravex.Windows.Controls.TreeListView.Converter;

public class LevelToIndentConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        double indent = 0;
        if (parameter != null)
        {
            // A parameter that cannot be parsed leaves indent at 0, which gives no indentation.
            double.TryParse(parameter.ToString(), out indent);
        }

        return (int)value * indent;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
