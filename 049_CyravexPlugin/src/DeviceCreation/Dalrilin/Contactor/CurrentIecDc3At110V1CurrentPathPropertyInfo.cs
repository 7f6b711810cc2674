/*
 * Current property whose only member of its own is the fixed Id; the value and optional available
 * values are forwarded as given to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecDc3At110V1CurrentPathPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecDc3At110V1CurrentPathPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_DC3_110V_1Bahn";
}
