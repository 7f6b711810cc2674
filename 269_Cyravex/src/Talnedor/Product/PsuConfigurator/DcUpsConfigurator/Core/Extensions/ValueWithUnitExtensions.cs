using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Extensions;

/// <summary>
/// Extensions methods for <see cref="ValueWithUnit"/> 
/// </summary>
static class ValueWithUnitExtensions
{
    /// <summary>
    /// Round down the <see cref="ValueWithUnit.AsDouble"/> of this to the nearest integer value for a given <see cref="Unit"/> 
    /// </summary>
    /// <param name="value">The <see cref="ValueWithUnit"/> that has to be rounded down</param>
    /// <param name="targetUnit">The <see cref="Unit"/> of which the value should be rounded down</param>
    /// <returns>The value of <paramref name="value"/> rounded down to its nearest integer value</returns>
    public static ValueWithUnit RoundDown(this ValueWithUnit value, Unit targetUnit)
    {
        // The int cast truncates toward zero, so 3.7 becomes 3. The result carries targetUnit,
        // whatever unit the input had, so no conversion takes place.
        return ((int)(value.AsDouble())).As(targetUnit);
    }
}
