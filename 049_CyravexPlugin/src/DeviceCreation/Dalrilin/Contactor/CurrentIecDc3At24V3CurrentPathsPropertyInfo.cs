/*
 * Current property adding only its fixed Id string; the constructor forwards its value and
 * optional list of available values as given to the base.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentIecDc3At24V3CurrentPathsPropertyInfo : CurrentPropertyInfo
{
    public CurrentIecDc3At24V3CurrentPathsPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentIEC_DC3_24V_3Bahn";
}
