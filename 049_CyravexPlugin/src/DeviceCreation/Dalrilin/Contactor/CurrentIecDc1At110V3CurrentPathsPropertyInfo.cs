/*
 * Current property that differs from CurrentPropertyInfo only by its fixed Id; the value and the
 * optional allowed values go straight to the base constructor.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecDc1At110V3CurrentPathsPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecDc1At110V3CurrentPathsPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_DC1_110V_3Bahn";
}
