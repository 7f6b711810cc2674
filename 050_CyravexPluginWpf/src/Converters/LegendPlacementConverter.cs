/*
 * Translates the plugin's LegendPlacement values into C1Chart LegendPosition values, one to one by
 * name, for binding a chart's legend position. Inputs that are not a LegendPlacement, and enum
 * values with no matching arm, return Binding.DoNothing, which leaves the target property
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using C1.WPF.C1Chart;
using Cyravex.Plugin.Wpf.Controls;

namespace Cyravex.Plugin.Wpf.Converters;

/// <summary>
/// Converter to convert legend placement to c1charts legend position enum
/// </summary>
class LegendPlacementConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not LegendPlacement legendPlacement)
        {
            return Binding.DoNothing;
        }

        // For example, LegendPlacement.TopCenter becomes LegendPosition.TopCenter, while a value
        // cast from an undefined integer reaches the discard arm.
        return legendPlacement switch
        {
            LegendPlacement.Left => LegendPosition.Left,
            LegendPlacement.Top => LegendPosition.Top,
            LegendPlacement.Right => LegendPosition.Right,
            LegendPlacement.Bottom => LegendPosition.Bottom,
            LegendPlacement.TopLeft => LegendPosition.TopLeft,
            LegendPlacement.TopCenter => LegendPosition.TopCenter,
            LegendPlacement.TopRight => LegendPosition.TopRight,
            LegendPlacement.BottomLeft => LegendPosition.BottomLeft,
            LegendPlacement.BottomCenter => LegendPosition.BottomCenter,
            LegendPlacement.BottomRight => LegendPosition.BottomRight,
            _ => Binding.DoNothing
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returning DoNothing means a two-way binding never updates its source from the chart
        // side.
        return Binding.DoNothing;
    }
}
