/*
 * Sets a selectable filter from a text value, but only when the text maps to one of the filter's
 * AvailableValues; otherwise the current selection is left unchanged. The overloads cover plain
 * strings, nullable enums and nullable ints.
 */
using System;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseBase.ViewModels
{
    public static class FilterExtensions
    {
        public static void ParseFromString(this ISelectable<string> filter, string value)
        {
            ArgumentValidator.AssertNotNull(() => filter);
            if (filter.AvailableValues.Contains(value))
            {
                filter.SelectedValue = value;
            }
        }

        public static void ParseFromString<TEnum>(this ISelectable<TEnum?> filter, string stringvalue) where TEnum : struct, Enum
        {
            ArgumentValidator.AssertNotNull(() => filter);
            // Enum.TryParse accepts member names or numeric text, case-sensitively; a parsed value
            // not in AvailableValues is ignored.
            if (Enum.TryParse(stringvalue, out TEnum parsedValue) && filter.AvailableValues.Contains(parsedValue))
            {
                filter.SelectedValue = parsedValue;
            }
        }

        public static void ParseFromString(this ISelectable<int?> filter, string stringvalue)
        {
            ArgumentValidator.AssertNotNull(() => filter);
            // NumberStyles.None allows digits only, so "12" parses while "-3", "+3" or " 12" fail
            // and leave the selection as it was.
            if (int.TryParse(stringvalue, NumberStyles.None, CultureInfo.InvariantCulture, out int parsedValue) && filter.AvailableValues.Contains(parsedValue))
            {
                filter.SelectedValue = parsedValue;
            }
        }
    }
}
