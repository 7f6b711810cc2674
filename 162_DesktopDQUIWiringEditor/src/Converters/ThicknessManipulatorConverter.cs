/*
 * Grows a bound Thickness by the same amount on all four sides when a bound flag is true, reading
 * the amount from the converter parameter string. For example, a true flag, a thickness of 2 on
 * every side and the parameter "1.5" give 3.5 on each side. A false flag returns the thickness
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters;

public class ThicknessManipulatorConverter : MarkupExtension, IMultiValueConverter
{
    public object Convert(object[] values, Type targetType,
        object parameter, CultureInfo culture)
    {
        // Fewer than two values, wrong value types or an unparsable parameter leave the target
        // unchanged. Parsing uses the current thread culture, not the culture argument.
        if (values != null && values.Length > 1)
        {
            if (values[0] is bool condition &&
                values[1] is Thickness thickness &&
                double.TryParse((string)parameter, out double increment))
            {
                if (condition)
                {
                    thickness.Left += increment;
                    thickness.Right += increment;
                    thickness.Top += increment;
                    thickness.Bottom += increment;
                }
                return thickness;
            }
        }

        return Binding.DoNothing;
    }

    public object[] ConvertBack(object value,
        Type[] targetTypes,
        object parameter,
        CultureInfo culture)
    {
        return (object[])Binding.DoNothing;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
