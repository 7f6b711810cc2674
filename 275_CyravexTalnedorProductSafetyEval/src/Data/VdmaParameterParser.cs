/*
 * Reads numbers and enum values from child elements of VDMA XML data, returning NaN or the enum
 * default instead of throwing when text is missing or cannot be parsed.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

internal static class VdmaParameterParser
{
    public static double ParseDouble(XElement element, string attributeName, CultureInfo culture)
    {
        return ParseDouble(element.Element(attributeName)?.Value, culture);
    }

    internal static double ParseDouble(string? attributeValue, CultureInfo culture)
    {
        // NumberStyles.Any with the given culture accepts thousands separators, currency signs and
        // exponents; null input simply fails TryParse and yields NaN.
        if (!double.TryParse(attributeValue, NumberStyles.Any, culture, out var dblValue))
        {
            return double.NaN;
        }
        return dblValue;
    }

    public static TEnum? ParseEnum<TEnum>(XElement element, string attributeName)
    {
        var stringValue = element.Element(attributeName)?.Value;
        if (string.IsNullOrWhiteSpace(stringValue))
        {
            return default;
        }

        // Underscores are removed and names are compared ignoring case, so the XML text need not
        // match an enum name's exact spelling.
        stringValue = stringValue.Replace("_", "");
        foreach (var currentEnum in Enum.GetNames(typeof(TEnum)))
        {
            if (currentEnum.Equals(stringValue, StringComparison.InvariantCultureIgnoreCase))
            {
                return (TEnum)Enum.Parse(typeof(TEnum), currentEnum);
            }
        }

        return default;
    }
}
