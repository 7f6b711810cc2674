/*
 * Numeric property that passes its value and optional min and max unchanged to NumberPropertyInfo.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;


public class NumberNcContactsPropertyInfo(
    ValueWithUnit value,
    ValueWithUnit? min = null,
    ValueWithUnit? max = null)
    : NumberPropertyInfo(value, min, max)
{
    /// <summary>
    /// This is a fixed key, because the interpolated string has no placeholders.
    /// </summary>
    internal override string Id => $"MainArticleSelection.NumberNCContacts";
}
