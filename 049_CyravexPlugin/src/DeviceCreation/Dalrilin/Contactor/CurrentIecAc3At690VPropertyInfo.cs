/*
 * Current property differing from its base only in the Id string; constructor arguments are
 * forwarded unchanged to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecAc3At690VPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecAc3At690VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_AC3_690V";
}
