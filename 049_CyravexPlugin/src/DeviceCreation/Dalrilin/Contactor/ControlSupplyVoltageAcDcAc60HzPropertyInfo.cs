/*
 * Voltage property that can be built either from a single value or from a min and max pair, each
 * with its optional list of allowed entries. Both forms pass straight to the matching
 * VoltagePropertyInfo constructor.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ControlSupplyVoltageAcDcAc60HzPropertyInfo : VoltagePropertyInfo
{
    public ControlSupplyVoltageAcDcAc60HzPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    public ControlSupplyVoltageAcDcAc60HzPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>>? minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
    {
    }

    internal override string Id => "MainArticleSelection.ControlSupplyVoltageACDC_AC60Hz";
}
