/*
 * Voltage property whose sole addition is a fixed Id string; both constructor arguments are
 * forwarded as given to VoltagePropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem;

public class SupplyVoltageDcPropertyInfo : VoltagePropertyInfo
{
    public SupplyVoltageDcPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value,
        availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.SupplyVoltageDc";
}
