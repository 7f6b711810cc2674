/*
 * Converts a row of rack item view models into the row's displayed height: the tallest item's
 * height converted from metres to millimetres, or the text "n/a". A null, empty or differently
 * typed value returns Binding.DoNothing, and the binding is one-way.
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

public class RackRowToMaxHeightConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is BindingList<RackItemViewModel> racks && racks.Any())
        {
            // If every item in the row is a clearance (adapters and jumpers are clearance
            // subtypes), the row shows "n/a" instead of a height.
            if (racks.All(x =>
                    x.Item.TypeInfo.MainType is Shared.DCLink.DomainModel.Enums.ArrangementItemType.Clearance))
            {
                return "n/a";
            }

            // When clearances are mixed with other items, they still take part in the maximum. A
            // missing height counts as 0, so heights 0.4, 0.35 and null give 0.4 m, which is
            // converted to 400 mm.
            var maxHeight = racks.Max(vm => vm.Item.Dimensions.Height.GetValueOrDefault());

            var heightConverter = UnitConverterFactory.MakeUnitConverter();

            return heightConverter.Convert(maxHeight, UnitId.Meter, UnitId.Millimeter);
        }

        return Binding.DoNothing;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
