/*
 * Reverses any sequence of port view models into a new array for display, so the last port is
 * shown first. Any other value leaves the binding target unchanged, and ConvertBack does nothing.
 */
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters;

public sealed class PortArrangerConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is IEnumerable<PortViewModel> ports)
        {
            return ports.Reverse().ToArray();
        }

        return Binding.DoNothing;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
