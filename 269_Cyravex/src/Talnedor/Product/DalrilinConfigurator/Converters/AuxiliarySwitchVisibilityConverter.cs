/*
 * A multi-binding converter that decides whether an auxiliary switch indicator is shown. It
 * expects seven values: an article number, three requested counts (upper auxiliary, lower
 * auxiliary, electronic module), and the three matching property keys. It returns Visible as soon
 * as any requested count exceeds the maximum read for that key from the product service; otherwise
 * it returns Collapsed. Wrong input, or a missing upper key, also gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Converters;

internal class AuxiliarySwitchVisibilityConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values == null ||
            values.Length != 7 ||
            values[0] is not string mlfb)
        {
            return Visibility.Collapsed;
        }

        // Unset binding values count as zero; any other value goes through Convert.ToInt32.
        int GetCount(object valueToConvert)
        {
            return valueToConvert != DependencyProperty.UnsetValue
                ? System.Convert.ToInt32(valueToConvert)
                : 0;
        }

        int upperAuxiliaryCount = GetCount(values[1]);
        int lowerAuxiliaryCount = GetCount(values[2]);
        int electronicCount = GetCount(values[3]);

        var upperAuxiliaryPropertyKey = values[4] as string;
        var lowerAuxiliaryPropertyKey = values[5] as string;
        var electronicModulePropertyKeyModule = values[6] as string;

        // Without an upper key the result is Collapsed, even if the lower or electronic keys are
        // set.
        if (string.IsNullOrWhiteSpace(upperAuxiliaryPropertyKey))
        {
            return Visibility.Collapsed;
        }

        IBaseProductService service = ServiceLocator.Current.GetInstance<IBaseProductService>();

        if (NeedsAuxiliarySwitch(service, mlfb, upperAuxiliaryPropertyKey, upperAuxiliaryCount))
        {
            return Visibility.Visible;
        }

        if (NeedsAuxiliarySwitch(service, mlfb, lowerAuxiliaryPropertyKey, lowerAuxiliaryCount))
        {
            return Visibility.Visible;
        }

        if (NeedsAuxiliarySwitch(service, mlfb, electronicModulePropertyKeyModule, electronicCount))
        {
            return Visibility.Visible;
        }

        return Visibility.Collapsed;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// An empty key gives a maximum of 0, so any positive request needs a switch. Example: a
    /// maximum of 2 with 3 requested returns true; with 2 requested it returns false.
    /// </summary>
    private static bool NeedsAuxiliarySwitch(IBaseProductService service, string mlfb, string modulePropertyKey, int requestedCount)
    {
        int maxCount = string.IsNullOrEmpty(modulePropertyKey)
            ? 0
            : UnitHelper.GetNumericValue(service, modulePropertyKey, mlfb);

        return requestedCount > maxCount;
    }
}
