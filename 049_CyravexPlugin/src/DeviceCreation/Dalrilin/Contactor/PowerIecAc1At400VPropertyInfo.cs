/*
 * Power property differing from its base only by the Id string; constructor arguments go straight
 * to PowerIecPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class PowerIecAc1At400VPropertyInfo : PowerIecPropertyInfo
{
    public PowerIecAc1At400VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.PowerIEC_AC1_400V";
}
