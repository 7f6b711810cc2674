/*
 * Turns a property value looked up for a product key into an int, directly for number units and by
 * parsing its text otherwise.
 */
using System.Globalization;
using Cyravex.Business.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Business.ProductDefinition.Helper;

public class UnitHelper
{
    public static int GetNumericValue(IBaseProductService productService, string key, string mlfb)
    {
        var valueWithUnit = productService.GetPropertyValueById(mlfb, key, true);
        return GetNumericValue(valueWithUnit);
    }

    public static int GetNumericValue(ValueWithUnit valueWithUnit)
    {
        if (valueWithUnit.Unit.IsNumberUnit())
        {
            return valueWithUnit.AsInt();
        }

        // Empty text counts as 0; other non-integer text makes Convert.ToInt32 throw.
        var valueString = valueWithUnit.AsString(null, false);
        if (string.IsNullOrEmpty(valueString))
        {
            return 0;
        }

        var quantity = Convert.ToInt32(valueString, CultureInfo.CurrentCulture);
        return quantity;
    }
}
