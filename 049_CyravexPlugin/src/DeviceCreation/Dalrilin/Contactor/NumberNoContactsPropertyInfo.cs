/*
 * Numeric property that forwards its value and optional bounds to NumberPropertyInfo, like its NC
 * sibling.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;


public class NumberNoContactsPropertyInfo(
    ValueWithUnit value,
    ValueWithUnit? min = null,
    ValueWithUnit? max = null)
    : NumberPropertyInfo(value, min, max)
{
    /// <summary>
    /// Only this fixed key sets it apart from NumberNcContactsPropertyInfo.
    /// </summary>
    internal override string Id => $"MainArticleSelection.NumberNOContacts";
}
