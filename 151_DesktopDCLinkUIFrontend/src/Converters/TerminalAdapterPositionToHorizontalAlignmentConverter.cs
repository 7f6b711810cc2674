/*
 * Lets XAML align a terminal adapter element by mapping its position to a HorizontalAlignment. A
 * value that is not a TerminalAdapterPosition, including null, returns Binding.DoNothing. UNKNOWN
 * or any other enum value throws InvalidOperationException inside the binding, so the bound
 * position must already be Left or Right. ConvertBack leaves the source untouched.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Desktop.DCLink.UI.Frontend.Converters;

public sealed class TerminalAdapterPositionToHorizontalAlignmentConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        TerminalAdapterPosition position;
        if (value is TerminalAdapterPosition tapPosition)
        {
            position = tapPosition;
        }
        else
        {
            return Binding.DoNothing;
        }

        return position switch
        {
            TerminalAdapterPosition.Left => HorizontalAlignment.Left,
            TerminalAdapterPosition.Right => HorizontalAlignment.Right,
            TerminalAdapterPosition.UNKNOWN => throw new InvalidOperationException(
                "Position of the Terminal Adapter is Unknown"),
            _ => throw new InvalidOperationException("Unsupported case"),
        };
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
