/*
 * Current property whose only own member is the fixed Id it reports; value and optional available
 * values pass unchanged to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecAc1At1000VPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecAc1At1000VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_AC1_1000V";
}
