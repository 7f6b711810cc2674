/*
 * Current property whose sole addition is the fixed Id it returns; the constructor hands its value
 * and optional available values unchanged to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecDc1At24V1CurrentPathPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecDc1At24V1CurrentPathPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_DC1_24V_1Bahn";
}
