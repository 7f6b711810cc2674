/*
 * Voltage property that adds nothing but its fixed Id; both constructor arguments are forwarded as
 * given to VoltagePropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ControlSupplyVoltageAc60HzPropertyInfo : VoltagePropertyInfo
{
    public ControlSupplyVoltageAc60HzPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.ControlSupplyVoltageAC60Hz";
}
