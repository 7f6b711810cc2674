/*
 * Converts between primitive values and strings through the invariant culture, for text that must
 * read the same under any user culture. The parsing methods return a default value instead of
 * throwing on unparsable input, except for StringToBool.
 */
using System.Globalization;

namespace Cyravex.Base.Globalization;

public static class InvariantCultureConverter
{
    public static string BoolToString(bool value)
    {
        // bool.ToString gives "True" or "False" regardless of culture, and StringToBool parses
        // these back case-insensitively.
        return value.ToString();
    }

    public static string DoubleToString(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string IntToString(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string NullableIntToString(int? value)
    {
        // Null maps to an empty string, and StringToNullableInt maps an empty string back to null.
        return value?.ToString() ?? string.Empty;
    }

    public static string ObjectToString(object value)
    {
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public static bool StringToBool(string value)
    {
        // Null or empty input gives false. Any other text must be "true" or "false", or bool.Parse
        // throws a FormatException.
        return !string.IsNullOrEmpty(value) && bool.Parse(value);
    }

    public static double StringToDouble(string value)
    {
        // Returns 0 when the text does not parse under the invariant culture; otherwise the result
        // comes from an invariant-culture conversion.
        return !double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var result) ? result : Convert.ToDouble(value, CultureInfo.InvariantCulture);
    }

    public static int StringToInt(string value)
    {
        // Returns 0 when the text fails int.TryParse. Otherwise the text is converted again with
        // the invariant culture.
        return !int.TryParse(value, out var result) ? result : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }

    public static int? StringToNullableInt(string value)
    {
        // Text that is not an integer gives null, so "" and "abc" both return null.
        return !int.TryParse(value, out _) ? null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }
}
