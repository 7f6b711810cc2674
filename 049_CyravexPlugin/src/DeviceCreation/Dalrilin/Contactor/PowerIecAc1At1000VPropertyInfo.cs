/*
 * Power property whose only own member is the fixed Id; both constructor arguments pass unchanged
 * to PowerIecPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class PowerIecAc1At1000VPropertyInfo : PowerIecPropertyInfo
{
    public PowerIecAc1At1000VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.PowerIEC_AC1_1000V";
}
