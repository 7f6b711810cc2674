/*
 * Voltage property that adds only its fixed Id; the value and optional available values go
 * unchanged to VoltagePropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem;

public class SupplyVoltageAcPropertyInfo : VoltagePropertyInfo
{
    public SupplyVoltageAcPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value,
        availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.SupplyVoltageAc";
}
