/*
 * Voltage property with two ways to build it: from one value with optional available values, or
 * from a min and max pair with optional available min-max pairs. Each form is forwarded unchanged
 * to the matching base constructor.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ControlSupplyVoltageAcDcAc50HzPropertyInfo : VoltagePropertyInfo
{
    public ControlSupplyVoltageAcDcAc50HzPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    public ControlSupplyVoltageAcDcAc50HzPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>>? minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
    {
    }

    internal override string Id => "MainArticleSelection.ControlSupplyVoltageACDC_AC50Hz";
}
