/*
 * Wraps one screen size value for the filter list and shows it formatted for the requested
 * culture.
 */
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class ScreenSizeFilterValue : IFilterValue
    {
        public ValueWithUnit Value { get; }

        public ScreenSizeFilterValue(ValueWithUnit value) => Value = value;
        public string GetText(CultureInfo culture) => Value.AsDisplayValue(culture);
    }
}
