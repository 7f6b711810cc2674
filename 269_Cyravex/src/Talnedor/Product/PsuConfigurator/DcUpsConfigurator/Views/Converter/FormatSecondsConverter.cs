// FormatSecondsConverter: shows a duration given in seconds (number or value with unit) as hours:minutes:seconds.
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Converter
{
    /// <summary>
    /// Whole seconds, e.g. 75 gives "0:01:15" and 3725 gives "1:02:05"; hours are not wrapped at a day.
    /// A missing value gives null.
    /// </summary>
    internal class FormatSecondsConverter : IValueConverter
    {
        public static FormatSecondsConverter Instance { get; } = new();

        public string Convert(double seconds)
        {
            var time = TimeSpan.FromSeconds(Math.Round(seconds, MidpointRounding.AwayFromZero));
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1:mm\\:ss}", (int)time.TotalHours, time);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                null => null,
                ValueWithUnit { IsNull: true } => null,
                ValueWithUnit withUnit => Convert(withUnit.AsDouble()),
                IConvertible number => Convert(System.Convert.ToDouble(number, CultureInfo.InvariantCulture)),
                _ => null
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
