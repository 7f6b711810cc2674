/*
 * Voltage property whose only behaviour of its own is its fixed Id; the value and optional
 * available values go unchanged to the VoltagePropertyInfo constructor.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ControlSupplyVoltageAc50HzPropertyInfo : VoltagePropertyInfo
{
    public ControlSupplyVoltageAc50HzPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.ControlSupplyVoltageAC50Hz";
}
