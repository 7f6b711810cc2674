/*
 * Current property that adds just its fixed Id; the constructor passes its value and the optional
 * list of available values straight to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecDc3At110V2CurrentPathsPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecDc3At110V2CurrentPathsPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_DC3_110V_2Bahn";
}
