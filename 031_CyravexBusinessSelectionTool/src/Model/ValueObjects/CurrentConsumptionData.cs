/*
 * Groups a voltage type, a voltage, and typical and maximum current consumption as unit-tagged
 * values. Each starts as a null value in string units, volts or milliamperes rather than as a null
 * reference. ToString joins the four with " | ".
 */
using System.Diagnostics;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects;

[DebuggerDisplay("Type={VoltageType.AsDisplayValue()}, Voltage={Voltage.AsDisplayValue()}, CurrentConsumption={CurrentConsumption.AsDisplayValue()}, CurrentConsumptionMax={CurrentConsumptionMax.AsDisplayValue()}")]
public sealed class CurrentConsumptionData
{
    public ValueWithUnit CurrentConsumption { get; set; } = ValueWithUnit.CreateNull(Unit.MilliAmpere);

    public ValueWithUnit CurrentConsumptionMax { get; set; } = ValueWithUnit.CreateNull(Unit.MilliAmpere);

    public ValueWithUnit Voltage { get; set; } = ValueWithUnit.CreateNull(Unit.Volt);

    public ValueWithUnit VoltageType { get; set; } = ValueWithUnit.CreateNull(Unit.String);

    /// <summary>
    /// True only when all four values are non-null references and none holds a null value. A
    /// missing maximum alone makes it false.
    /// </summary>
    public bool IsComplete => VoltageType != null && !VoltageType.IsNull && Voltage != null && !Voltage.IsNull && CurrentConsumption != null && !CurrentConsumption.IsNull && CurrentConsumptionMax != null && !CurrentConsumptionMax.IsNull;

    public override string ToString()
    {
        return $"{VoltageType.AsString()} | {Voltage.AsDisplayValue()} | {CurrentConsumption.AsDisplayValue()} | {CurrentConsumptionMax.AsDisplayValue()}";
    }
}
