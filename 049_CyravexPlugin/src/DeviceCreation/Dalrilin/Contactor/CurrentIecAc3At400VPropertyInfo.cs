/*
 * Current property whose only own member is the fixed Id; both constructor arguments go unchanged
 * to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecAc3At400VPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecAc3At400VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_AC3_400V";
}
