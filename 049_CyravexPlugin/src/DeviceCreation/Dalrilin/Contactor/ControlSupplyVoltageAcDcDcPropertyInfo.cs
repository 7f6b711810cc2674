/*
 * Voltage property offering a single-value constructor and a min-max constructor with optional
 * allowed pairs. Each passes its arguments unchanged to the base, and the class itself adds only
 * its fixed Id.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ControlSupplyVoltageAcDcDcPropertyInfo : VoltagePropertyInfo
{
    public ControlSupplyVoltageAcDcDcPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    public ControlSupplyVoltageAcDcDcPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>>? minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
    {
    }

    internal override string Id => "MainArticleSelection.ControlSupplyVoltageACDC_DC";
}
