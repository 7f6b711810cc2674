/*
 * Computes a port container's height from two bound values: the first must be a Visualization and
 * the last a non-empty collection of ports. Top-level containers get one of two heights split at
 * four ports. Nested containers get one of two heights split at a single port. Any other
 * Visualization value throws NotSupportedException.
 */
using Desktop.DQ.UI.Frontend.Commons.Enums;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters;

public sealed class PortContainerHeightConverter : MarkupExtension, IMultiValueConverter
{
    private const double _topLevel4SocketHeight = 170;
    private const double _topLevel6SocketHeight = 232;
    private const double _nested1SocketHeight = 56;
    private const double _nested2SocketHeight = 101;
    public object Convert(object?[]? values, Type targetType,
        object parameter, CultureInfo culture)
    {
        object? visualizationValue = values?.FirstOrDefault();
        if (visualizationValue is not Visualization visualization)
        {
            return Binding.DoNothing;
        }

        // Only the count of the last value matters; a null, non-collection or empty last value
        // leaves the target unchanged.
        if (values?.LastOrDefault() is not ICollection portViewModels ||
            portViewModels.Count <= 0)
        {
            return Binding.DoNothing;
        }

        return visualization switch
        {
            Visualization.TopLevel => ConvertForTopLevel(portViewModels.Count),

            Visualization.Nested => ConvertForNested(portViewModels.Count),

            _ => throw new NotSupportedException($"Visualization type {visualization} is not supported.")
        };
    }

    /// <summary>
    /// For example, 1 to 4 ports give 170, while 5, 6 or more ports give 232.
    /// </summary>
    public static double ConvertForTopLevel(int portCount)
    {
        if (portCount <= 4)
        {
            return _topLevel4SocketHeight;
        }
        else
        {
            return _topLevel6SocketHeight;
        }
    }

    /// <summary>
    /// A count of 1 gives 56 and every other count gives 101; Convert never passes zero because it
    /// rejects empty collections.
    /// </summary>
    public static double ConvertForNested(int portCount)
    {
        if (portCount == 1)
        {
            return _nested1SocketHeight;
        }
        else
        {
            return _nested2SocketHeight;
        }
    }

    #region IMultiValueConverter implementation
    public object[] ConvertBack(object value,
        Type[] targetTypes, object parameter,
        CultureInfo culture)
    {
        return [Binding.DoNothing];
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
    #endregion IMultiValueConverter implementation
}
