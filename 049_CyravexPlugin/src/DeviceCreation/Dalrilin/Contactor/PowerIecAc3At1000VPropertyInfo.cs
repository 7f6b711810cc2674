/*
 * Power property that reports a fixed Id and otherwise relies on PowerIecPropertyInfo, which
 * receives both constructor arguments unchanged.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class PowerIecAc3At1000VPropertyInfo : PowerIecPropertyInfo
{
    public PowerIecAc3At1000VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.PowerIEC_AC3_1000V";
}
