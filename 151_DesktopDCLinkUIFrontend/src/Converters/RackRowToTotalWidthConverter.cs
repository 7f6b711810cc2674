/*
 * Converts a row of rack item view models into its total width in millimetres by summing every
 * item's width in metres, clearances included. A null, empty or differently typed value returns
 * Binding.DoNothing, and ConvertBack never writes back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.Converters;

public class RackRowToTotalWidthConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is BindingList<RackItemViewModel> racks && racks.Any())
        {
            // A missing width adds 0, so widths 0.1, 0.2 and null sum to 0.3 m, which becomes 300
            // mm.
            var totalWidth = racks.Sum(d => d.Item.Dimensions.Width.GetValueOrDefault());

            var heightConverter = UnitConverterFactory.MakeUnitConverter();

            return heightConverter.Convert(totalWidth, UnitId.Meter, UnitId.Millimeter);
        }

        return Binding.DoNothing;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
