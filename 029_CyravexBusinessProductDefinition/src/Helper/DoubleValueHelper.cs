/*
 * Parses objects as doubles through their string form, using NumberStyles.Any with the invariant
 * culture so results don't depend on the machine's locale.
 */
using System.Globalization;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.Helper;

public class DoubleValueHelper
{
    public static bool IsDouble(object value)
    {
        return double.TryParse(
            value.ToString(), 
            NumberStyles.Any, 
            CultureInfo.InvariantCulture, 
            out _);
    }
    
    /// <summary>
    /// Unlike IsDouble, this throws a FormatException when the text is not a number.
    /// </summary>
    public static double ParseToDouble(object value)
    {
        return double.Parse(value.ToString(),
            NumberStyles.Any, 
            CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns a boxed double when parsing succeeds, otherwise the input's string form, or null for
    /// null input, whose empty text never parses.
    /// </summary>
    public static object TryParseValueToDouble(object tmpValue)
    {
        var value = string.Empty;
        if (tmpValue is Value)
        {
            value = (tmpValue as Value).ToString();
        }
        else if (tmpValue != null)
        {
            value = tmpValue.ToString();
        }

        if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
        {
            return result;
        }
        else if (tmpValue != null)
        {
            return tmpValue.ToString();
        }
        else
        {
            return null;
        }
    }
}
