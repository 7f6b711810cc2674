/*
 * Current property whose sole addition is a fixed Id string; constructor arguments are handed
 * unchanged to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecAc1At690VPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecAc1At690VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_AC1_690V";
}
