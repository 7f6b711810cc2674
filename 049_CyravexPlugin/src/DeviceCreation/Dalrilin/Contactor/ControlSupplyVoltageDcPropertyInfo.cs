/*
 * Single-value voltage property that adds only its fixed Id; the value and optional available
 * values are passed as given to VoltagePropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ControlSupplyVoltageDcPropertyInfo : VoltagePropertyInfo
{
    public ControlSupplyVoltageDcPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.ControlSupplyVoltageDC";
}
