/*
 * Resolves a unit from text by trying Unit.ParseName first and then Unit.ParseSymbol; an exception
 * from either attempt is caught, and null is returned when both fail.
 */
using Cyravex.Shared.Units;

namespace Cyravex.TechnicalValuesTransformer.Core.Helpers;

public class UnitHelper
{
    public Unit? TryGetUnit(string unitName)
    {
        try
        {
            var result = Unit.ParseName(unitName);
            return result;
        }
        catch (Exception e)
        {
            try
            {
                var result = Unit.ParseSymbol(unitName);
                return result;
            }
            catch (Exception exception)
            {
                return null;
            }
        }
    }
}
